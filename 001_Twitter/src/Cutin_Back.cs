/*
 * Sends this component to the helper manager on Awake as "set" plus its class name.
 */
using UnityEngine;

public class Cutin_Back : MonoBehaviour 
{
    public tk2dSprite CutinBackSprite;
    public GameObject Helper_Manager;


    void Awake()
    {
        Helper_Manager.SendMessage("set" + GetType().Name, this);
    }
}
