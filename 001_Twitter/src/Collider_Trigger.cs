/*
 * Reacts when an object tagged "armin" enters this trigger by sending three messages.
 */
using UnityEngine;

public class Collider_Trigger : MonoBehaviour 
{
    public GameObject Manager;
    public GameObject Ani_Controller;
    public GameObject Armin_Controller;
    public GameObject Damage_Efect;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "armin")
        {
            // Tells the animation controller, the manager and the damage effect object about the
            // hit, in that order.
            Ani_Controller.SendMessage("Collider_False");
            Manager.SendMessage("Damage_Cnt");
            Damage_Efect.SendMessage("Damage_Efect");
        }
    }
	
}
