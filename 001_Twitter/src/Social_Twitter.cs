/*
 * Opens the server's OAuth start page with query parameters chosen by the current scene name: a
 * plain flag, the cleared-stage label, the stored meter score, or the invite code and party name.
 * The same enter-and-press counter as the other buttons gates the release.
 */
using UnityEngine;

public class Social_Twitter : MonoBehaviour {
	public int num = 0;
	public int numold = 0;
	
	public string acceseUrl = "http://game-server.example/twitter/oauth-start.php";
	
	public int state = 0;
	
	public int LocalScore;
	
	private string lastLogin;
	private string nowLogin;
	
	/// <summary>
	/// Maps a stored clear-stage number to its label, for example 3 gives "1-3". Index 0 is used
	/// when no value is stored.
	/// </summary>
	public string[] stage_name = new string[]{
		"0", "1-1","1-2","1-3","1-4","1-5","1-6","1-7","1-8","1-9","1-10","1-11","1-12"
	};
	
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
			if(Application.loadedLevelName == "Title" || Application.loadedLevelName == "CharaSelect"){
				Application.OpenURL(acceseUrl + "?tw_flg=0");
			}
			else if(Application.loadedLevelName == "Result"){
				Application.OpenURL(acceseUrl + "?tw_flg=1&point=" +stage_name[Crypt.GetInt("myClearStage", 0)]);
			}
			else if(Application.loadedLevelName == "Result2"){
				LocalScore = Crypt.GetInt("local_meter", 0);
				Application.OpenURL(acceseUrl + "?tw_flg=2&point=" +LocalScore);
			}
			else if(Application.loadedLevelName == "NewRanking"){
                // Social_TwitterSendCheck writes tweet_flg, with DisplayThis2 setting 0 and
                // DisplayThis3 setting 1. A missing key reads as 0.
                if (PlayerPrefs.GetInt("tweet_flg")==0){
                    
					Application.OpenURL(acceseUrl + "?tw_flg=0");
                    Debug.Log("aaa");
                }
                else{
					Application.OpenURL(acceseUrl + "?tw_flg=3&invite_code="+Crypt.GetString("invite_code") + "&party_name="+Crypt.GetString("partyname"));
                    Debug.Log("bbb");
                }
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
