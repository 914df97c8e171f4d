/*
 * Posts the stored local_meter score to the server. A non-empty reply shows the TwitterSendCheck
 * panel with the reply in TweetMessage1, and an empty reply calls DisplayError on ErrorMessage
 * instead.
 */
using UnityEngine; 
using System.Collections; 

public class Social_TwitterBotton2 : MonoBehaviour{
    
	public int state = 0;
	
		
	public string getMessageUrl = "http://game-server.example/twitter/str.php";
	public int LocalScore;
	
	
    // Use this for initialization
    void Start(){
     	// Set your server url
     	getMessageUrl = "http://game-server.example/twitter/str.php";
    }   
     
	void OnMouseDown(){
		state = state+1;
	}
	
	void OnMouseEnter(){
		state = state+1;	
	}
	
	IEnumerator OnMouseUp(){
		
		if(state == 2){
			state = state - 1;
			WWWForm form = new WWWForm();
			form.AddField("com", 2);
			LocalScore = Crypt.GetInt("local_meter", 0);
			form.AddField("point", LocalScore);
			
			WWW www = new WWW(getMessageUrl, form);
			
			yield return www;
			
			if(www.text != string.Empty){
				// All three objects must exist in the scene under these exact names.
				// Social_TwitterSendCheck handles DisplayThis.
				GameObject.Find("TwitterSendCheck").SendMessage("DisplayThis");
				GameObject.Find("TweetMessage1").GetComponent<TextMesh>().text = www.text;
			}
			else{
				GameObject.Find("ErrorMessage").SendMessage("DisplayError");
			}
		
		} 
		else{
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
