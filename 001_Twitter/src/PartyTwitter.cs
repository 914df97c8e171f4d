/*
 * Sends the stored invite code and party name to a server, then opens a Twitter compose page with
 * the reply. The mouse handlers share one counter, so only a press that is released over the
 * object triggers it.
 */
using UnityEngine; 
using System.Collections; 

public class PartyTwitter : MonoBehaviour{
   
	public int state = 0;
	public string getMessageUrl = "http://game-server.example/twitter/str.php";
	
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
		
		// Entering and pressing give 2; dropping back to 1 keeps the hover count that OnMouseExit
		// will undo.
		if(state == 2){
			state = state - 1;
			WWWForm form = new WWWForm();
			form.AddField("com", 3);
			form.AddField("invite_code", Crypt.GetString("invite_code"));
			form.AddField("party_name", Crypt.GetString("partyname"));
			WWW www = new WWW(getMessageUrl, form);
			
			yield return www;
			Debug.Log(www.text);
			if(www.text != string.Empty){
				// jump to twitter
				string format = "https://twitter.com/intent/tweet?&text={0}";
				// Escaping keeps the reply's characters from breaking the query string.
				string url = string.Format(format, WWW.EscapeURL(www.text));
				Application.OpenURL(url);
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
