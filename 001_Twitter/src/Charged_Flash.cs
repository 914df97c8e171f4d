/*
 * Gives the controller this flash's sprite and animator through a "set" plus class name message.
 */
using UnityEngine;

public class Charged_Flash : MonoBehaviour 
{
    public tk2dSprite FlashSprite;
    public tk2dSpriteAnimator FlashAnimator;

    public GameObject Ani_Controller;

    void Awake()
    {
        Ani_Controller.SendMessage("set" + GetType().Name, this);
    }

}
