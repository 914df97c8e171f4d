/*
 * Shows the tweet confirm panel by moving it from z -15 to z -3, and hides it by moving it back.
 * While the panel is shown, the colliders of the two mode buttons are turned off so they cannot be
 * clicked. HideThis turns them on again.
 */
using UnityEngine;
[System.Serializable]
public enum ConstraintAxis {
    X,
    Y,
    Z
}

[System.Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers,
}


[System.Serializable]
public class TwitterSendCheck : MonoBehaviour
{
	/// <summary>
	/// Both must be set in the inspector, because DisplayThis and HideThis use them directly.
	/// </summary>
	public GameObject Mission_Btn;
	public GameObject Endress_Btn;
	
	// Use this for initialization
	public virtual void  Start (){
		var temp = this.transform.position;
		temp.z = -15;
		this.transform.position = temp;
	}
	
	public virtual void  DisplayThis(){
		var temp = this.transform.position;
		temp.z = -3;
		this.transform.position = temp;
		
		// With their colliders off, these buttons stop getting mouse events behind the panel.
		Mission_Btn.transform.collider.enabled = false;
		Endress_Btn.transform.collider.enabled = false;
	}
	
	public virtual void  HideThis(){
		var temp = this.transform.position;
		temp.z = -15;
		this.transform.position = temp;
		
		Mission_Btn.transform.collider.enabled = true;
		Endress_Btn.transform.collider.enabled = true;
	}
}
