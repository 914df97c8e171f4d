/*
 * Opens the OAuth start page with tw_flg=2 and the stored local_meter score, in any scene, once
 * the pointer has entered and pressed the object.
 */
using UnityEngine;


public class Social_Twitter2 : MonoBehaviour {
    
	public int state = 0;
	
	public int LocalScore;

	public string acceseUrl = "http://game-server.example/twitter/oauth-start.php";
	
	// Use this for initialization
	void Start () {
		acceseUrl = "http://game-server.example/twitter/oauth-start.php";
	}
	
	void OnMouseDown(){
		state = state+1;
	}
	
	void OnMouseEnter(){
		state = state+1;	
	}
	
	void OnMouseUp(){
		if(state == 2){
			state = state - 1;
				LocalScore = Crypt.GetInt("local_meter", 0);
				Application.OpenURL(acceseUrl + "?tw_flg=2&point=" +LocalScore);
		}
		else{
			// A release without both enter and press lowers the counter, floored at 0.
			state = state -1;	
			if(state < 0){
				state = 0;	
			}
		}
	}
	
	void OnMouseExit(){
		
		if(state > 0){
			state = state -1;
		}
	}
}
