/*
 * Hands this component to the controller object through a message named "set" plus the class name.
 */
using UnityEngine;

public class Ani_Human_Efect : MonoBehaviour 
{
    public tk2dSprite Ani_EfectSprite;
    public tk2dSpriteAnimator Ani_EfectSpriteAnimator;

    public GameObject Ani_Controller;

    void Awake()
    {
        // Renaming the class changes the message name, so the controller's receiving method must
        // be renamed with it.
        Ani_Controller.SendMessage("set" + GetType().Name, this);
    }

}
