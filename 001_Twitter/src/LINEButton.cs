/*
 * Opens LINE with a prefilled invitation that carries the player's party name and invite code,
 * both read decrypted through Crypt.
 */
using UnityEngine;
using System.Collections;

public class LINEButton : MonoBehaviour {
	private string[] stage_name = new string[]{"0",
												"1-1",
												"1-2",
												"1-3",
												"1-4",
												"1-5",
												"1-6",
												"1-7",
												"1-8",
												"1-9",
												"1-10",
												"1-11",
												"1-12"};
	
	string[] text;
	public int LocalScore;
	
	public string getMessageUrl = "http://share-server.example/shingekimegata/twitter/str.php";

	void Start(){
		// Reassigning here replaces any URL set on the component in the editor.
		getMessageUrl = "http://share-server.example/shingekimegata/twitter/str.php";
	}

IEnumerator Line(){

		Debug.Log("LINE BUTTON PUSHED!");
		
		Application.OpenURL("line://msg/text/【"+Crypt.GetString("partyname")+"】に招待します!!入隊ｺｰﾄﾞは【"+Crypt.GetString("invite_code")+"】だ!!一緒にｽﾘﾙを味わおう♪ｲﾝｽﾄｰﾙはｺｺから♪⇒http://install.example/app【進撃の女型】");

		// Yields once after the URL is handed off, letting the method run as a coroutine.
		yield return new WaitForSeconds(0);
}

}
