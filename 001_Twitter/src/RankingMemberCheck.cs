/*
 * Asks the server whether the player is registered and loads Regist or Ranking to match.
 * MemberCheck posts the stored hash and score and shows the activity indicator while waiting. It
 * then compares the whole reply text exactly with check_member=0 or check_member=1.
 */
using UnityEngine;
using System.Collections;

public class RankingMemberCheck : MonoBehaviour {
	
	private string memberCheckUrl = "http://game-server.example/shingekirittai/member_check.php";
	
	void Start(){
		
	}
	
	IEnumerator MemberCheck(){

		
		string _hash = Crypt.GetString("myHash");
		// The score comes from plain PlayerPrefs, while the hash is read through Crypt.
		int _score = PlayerPrefs.GetInt("myScore");

	
		WWWForm form = new WWWForm();
		form.AddField("myHash",_hash);
		form.AddField("myScore",_score);
		
		WWW www = new WWW(memberCheckUrl,form);
		
		Handheld.StartActivityIndicator();
		yield return www;
			
		if(www.text == "check_member=0")
		{
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("Regist");
			Handheld.StopActivityIndicator();
		}
		else if(www.text == "check_member=1")
		{
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("Ranking");
			Handheld.StopActivityIndicator();
		}
		else if (www.error != string.Empty){
			Handheld.StopActivityIndicator();
			Debug.Log(www.error);
		}
	}
}
