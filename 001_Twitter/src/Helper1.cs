/*
 * Registers this component with the helper manager under "set" plus its class name.
 */
using UnityEngine;

public class Helper1 : MonoBehaviour 
{
    public tk2dSprite HelpSprite;

    public GameObject Helper_Manager;


    void Awake()
    {
        Helper_Manager.SendMessage("set" + GetType().Name, this);
    }
}
