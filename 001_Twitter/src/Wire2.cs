/*
 * On Awake, registers itself with Helper_Manager by sending "set" plus its class name ("setWire2")
 * with itself as the argument.
 */
using UnityEngine;

public class Wire2 : MonoBehaviour
{
    public tk2dSprite WireSprite;
    public GameObject Helper_Manager;

    void Awake(){
        Helper_Manager.SendMessage("set" + GetType().Name, this);
    }
}
