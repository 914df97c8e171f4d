/*
 * A click opens the OAuth start page in the browser with tw_flg=0 and sends no score.
 */
using UnityEngine;

[System.Serializable]
public class TweetSendBottun_Start : MonoBehaviour
{	
	public string acceseUrl = "http://share-server.example/shingekimegata/twitter/oauth-start.php";
	
	public virtual void  Start (){
		
		acceseUrl = "http://share-server.example/shingekimegata/twitter/oauth-start.php";
		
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
			
			// The query is added with "?", so the URL must not already carry a query string.
			Application.OpenURL( this.acceseUrl + "?tw_flg=0" );
			
		}else{
			state--;
			if(state<0)state=0;
		}
	}
	
	public virtual void  OnMouseExit (){
		if(state > 0)state--;
	}
}
