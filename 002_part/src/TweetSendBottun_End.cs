/*
 * A click opens the share server page in the browser with tw_flg=1 and the saved clear stage as
 * point, without waiting for any reply.
 */
using UnityEngine;

[System.Serializable]
public class TweetSendBottun_End : MonoBehaviour
{	
	public string acceseUrl = "http://share-server.example/shingekimegata/twitter/str.php";
	
	public virtual void  Start (){
		
		// This replaces any value set for the field in the inspector.
		acceseUrl = "http://share-server.example/shingekimegata/twitter/str.php";
		
	}
	
	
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
			
			// Score comes from myClearStage, 0 if unsaved; a stored 12 appends
			// "?tw_flg=1&point=12" to the URL.
			Application.OpenURL( this.acceseUrl + "?tw_flg=1" + "&point=" + Crypt.GetInt("myClearStage"));
			
		}else{
			// A release after the pointer has left only lowers the count.
			state--;
			if(state<0)state=0;
		}
	}
	
	public virtual void  OnMouseExit (){
		if(state > 0)state--;
	}
}
