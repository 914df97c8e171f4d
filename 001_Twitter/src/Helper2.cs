/*
 * Registers this component with the helper manager on Awake under "set" plus its class name.
 */
using UnityEngine;

public class Helper2 : MonoBehaviour 
{
    public tk2dSprite HelpSprite2;

    public GameObject Helper_Manager;


    void Awake()
    {
        Helper_Manager.SendMessage("set" + GetType().Name, this);
    }
}
