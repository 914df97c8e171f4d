/*
 * Moves the error panel out of view to z -15 at start, and brings it forward to z -2 when
 * DisplayError arrives.
 */
using UnityEngine;

[System.Serializable]
public class ErrorMessage : MonoBehaviour
{
	
	
	// Use this for initialization
	public virtual void  Start (){
		var temp = this.transform.position;
		temp.z = -15;
		this.transform.position = temp;
	}
	
	public virtual void  DisplayError (){
		var temp = this.transform.position;
		temp.z = -2;
		this.transform.position = temp;
	}
}
