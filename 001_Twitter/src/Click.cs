/*
 * On click, sends the object named Manager a message made of this object's name plus OnMouseDown.
 */
using UnityEngine;

public class Click : MonoBehaviour {
	
	void OnMouseDown()
	{
		GameObject.Find("Manager").SendMessage(this.name + "OnMouseDown");
		Debug.Log(this.name + "OnMouseDown");
	}
}
