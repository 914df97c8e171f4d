/*
 * Scene-switching handlers: each loads a scene by name, and the play entries first increment an
 * encrypted retry counter. Play_View_Selsect must store a stage number before Go_Play_View_Stage,
 * which loads "Play_View" plus that number and posts the new count to a server. Go_Ranking sends
 * the player to Regist when no encrypted name is stored.
 */
using UnityEngine;
using System.Collections;

public class ScreenChanges : MonoBehaviour
{
	public int Stage = 0;
	int Retry_cnt;

	void Go_Title(){
		Application.LoadLevel ("Title");
	}

	void Go_StageSelect(){
		Application.LoadLevel ("Stage");
	}

	void Go_Chara(){
		Application.LoadLevel ("CharaSelect");
	}

	void Go_Play_View(){
		if(Crypt.HasKey("try_count")) {
		} else {
			//フィールドチェック
			Crypt.SetInt("try_count", 0);
		}

		// Example: on the first play the key was just created as 0, so 1 is saved; the next play
		// saves 2.
		Retry_cnt = Crypt.GetInt ("try_count", 0);
		Retry_cnt++;
		Crypt.SetInt ("try_count", Retry_cnt);


		// Written with plain PlayerPrefs, not Crypt, so it must be read back with
		// PlayerPrefs.GetInt; Go_Play_View2 writes 1 instead.
		PlayerPrefs.SetInt("ChoiceNo", 0);
		Application.LoadLevel ("Play_View");

	}

	void Go_Play_View2(){
		if(Crypt.HasKey("try_count")) {
		} else {
			//フィールドチェック
			Crypt.SetInt("try_count", 0);
		}

		Retry_cnt = Crypt.GetInt ("try_count", 0);
		Retry_cnt++;

		//try_count	:retry回数
		Crypt.SetInt ("try_count", Retry_cnt);


		PlayerPrefs.SetInt("ChoiceNo", 1);
		Application.LoadLevel ("Play_View");
	}

	void Play_View_Selsect(int Stageno){

		Stage = Stageno;

		Debug.Log ("Stage" + Stage);
}

	void Go_Play_View_Stage(){
		if(Crypt.HasKey("try_count")) {
		} else {
			//フィールドチェック

			Crypt.SetInt("try_count", 0);
		}

		Retry_cnt = Crypt.GetInt ("try_count", 0);
		Retry_cnt++;
		Debug.Log ("aso__retry" + Retry_cnt);

		// The coroutine receives the already incremented count.
		StartCoroutine(logToServer(Retry_cnt));
		//try_count	:retry回数
		Crypt.SetInt ("try_count", Retry_cnt);

		// Only stages 1 to 42 match; Stage 7 loads "Play_View7", while 0 or 43 loads nothing.
		for(int i = 1; i <= 42; ++i){
			if(Stage == i){
				Application.LoadLevel ("Play_View" + i);
			}
		}
		
	}

	void Go_Ranking(){
		if(Crypt.HasKey("name")) {
			//リストの中にKeyが載っているかどうか
			//名前あり
			Application.LoadLevel ("Ranking");
			
		} else {
			//名前を入力する
			Application.LoadLevel ("Regist");
			// Stored unencrypted, like ChoiceNo, so it is read with PlayerPrefs rather than Crypt.
			PlayerPrefs.SetInt("ScreenTransition", 1);
		}


	}

	IEnumerator logToServer(int Retry_cnt)
	{
		string url = "http://game-server.example/megata_world/clear_update.php";

		WWWForm form = new WWWForm();  

		//自分のハッシュ  
		form.AddField("myHash", Crypt.GetString("myHash"));
	
		form.AddField("RetryCnt", Retry_cnt);
	
		//AID   2015/10/28 追加
		form.AddField("aid", 1007001);
		//OS   2015/10/29 追加
		form.AddField("os", 1);
		WWW www = new WWW(url, form);
		// Waits until the POST completes; the response is not examined.
		yield return www;
	}




}
