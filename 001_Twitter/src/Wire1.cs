/*
 * On Awake, registers itself with Helper_Manager by sending "set" plus its class name ("setWire1")
 * with itself as the argument.
 */
using UnityEngine;

public class Wire1 : MonoBehaviour
{
    public tk2dClippedSprite WireSprite;
    public GameObject Helper_Manager;

    void Awake(){
        Helper_Manager.SendMessage("set" + GetType().Name, this);
    }
}
