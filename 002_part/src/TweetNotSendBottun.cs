/*
 * A click hides the confirm panel, which also turns the mode buttons back on, and clears the
 * message text.
 */
using UnityEngine;

[System.Serializable]
public class TweetNotSendBottun : MonoBehaviour
{
	public int state=0;
	
	public virtual void  OnMouseDown (){
		state++;
	}
	
	public virtual void  OnMouseEnter (){
		state++;
	}
	
	public virtual void  OnMouseUp(){
		if(2 == state){
			state--;
			GameObject.Find("TwitterSendCheck").SendMessage("HideThis");
			(GameObject.Find("TweetMessage1").GetComponent( typeof(TextMesh) ) as TextMesh).text = "";
		}else{
			state--;
			// The count is never allowed below 0.
			if(state<0)state=0;
		}
	}
	
	public virtual void  OnMouseExit (){
		if(state > 0)state--;
	}
}
