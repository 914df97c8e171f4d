/*
 * Hands this shadow component to the controller via "set" plus its class name.
 */
using UnityEngine;

public class Shadow : MonoBehaviour 
{
    public tk2dSprite ShadowSprite;

    public GameObject Ani_Controller;

    void Awake()
    {
        Ani_Controller.SendMessage("set" + GetType().Name, this);
    }
}
