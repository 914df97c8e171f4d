/*
 * Shows a name entry window. After the decide button is pressed, a confirmation window showing the
 * entered name is drawn over it. Yes registers the name with the server and no reloads the Regist
 * scene. OnGUI redraws both windows every frame, and isVisible is the only state linking the
 * steps. MemberRegistCheck stores the name through Crypt, posts the encrypted hash and name, then
 * loads CharaSelect or Ranking depending on the ScreenTransition preference.
 */
using UnityEngine;
using System.Collections;

public class MemberRegist : MonoBehaviour {
	
	public GUIStyle myStyle;
	public GUIStyle myTextStyle;
	public Texture2D windowTex;
	public Texture2D windowTex2;
	public Texture2D decideButtonTex;
	public Texture2D yesButtonTex;
	public Texture2D noButtonTex;
	bool isVisible = false;
	public Font font;
	
	private string memberCheckUrl = "http://game-server.example/hiza_lifting/member_check.php";
	private string memberRegistUrl = "http://game-server.example/shingekimegata/regist_score.php";	
	
	/// <summary>
	/// Limited to 8 characters by the TextField in DoMyWindow.
	/// </summary>
	string stringToEdit = string.Empty;

	
	void Start()
	{
				
		// Restores normal time in case an earlier scene left timeScale at 0, since it carries
		// across scene loads.
		Time.timeScale=1;
		
	}
	
	void OnGUI()
	{
		// GUIStyle is a class, so this edits the skin's shared textField style and affects other
		// text fields drawn with that skin.
		myTextStyle = GUI.skin.textField;
		myTextStyle.wordWrap = false;
		myTextStyle.font = font;
		myTextStyle.fontSize = 40;
		myTextStyle.alignment = TextAnchor.MiddleCenter;
		myTextStyle.normal.background = null;
		myTextStyle.normal.textColor = Color.black;
		myTextStyle.onNormal.background = null;
		myTextStyle.onNormal.textColor = Color.black;
		myTextStyle.focused.background = null; //フォーカス時の背景を透明化
		myTextStyle.focused.textColor = Color.black; // フォーカス時のテキストの色を黒に
		myTextStyle.hover.background = null;//ホバー時の背景を透明化
		myTextStyle.hover.textColor = Color.black;
		
		Rect position = new Rect(Screen.width/2-225, Screen.height/6, 450, 650);
		position = GUI.Window(0, position, DoMyWindow, windowTex, myStyle);
	
		// GUI.enabled stays in effect for every control drawn later in this OnGUI call, so the
		// second window only appears and accepts input once decide is pressed.
		GUI.enabled = isVisible;
	
		if(GUI.enabled){
			Rect position2 = new Rect(Screen.width/2-225, Screen.height/6, 450, 650);
			position2 = GUI.Window(0, position2, DoMyWindow2, windowTex2, myStyle);		
		}
	}

	
	void DoMyWindow(int windowID)
    {
		
		stringToEdit = GUI.TextField( new Rect( 20, 160, 400, 70 ), stringToEdit, 8 );
		
		if(GUI.Button(new Rect(150, 300, 200, 70), decideButtonTex,myStyle))
		{
			isVisible = true;
		}
		
	}
	
	void DoMyWindow2(int windowID)
    {
        GUI.Label(new Rect(20, 160, 400, 70), stringToEdit, myTextStyle);
		
		if(GUI.Button(new Rect(270, 300, 200, 70), noButtonTex, myStyle))
		{
			Application.LoadLevel("Regist");
		}
		if(GUI.Button(new Rect(50, 300, 200, 70), yesButtonTex, myStyle))
		{
			StartCoroutine ("MemberRegistCheck");
		}
		
	}
	
	IEnumerator MemberRegistCheck(){
		
		if(stringToEdit == string.Empty)
		{
			// An empty entry is replaced by a fixed default name before it is stored and sent.
			stringToEdit = "ななし";
		}
		
		Crypt.SetString("name",stringToEdit);

		WWWForm form = new WWWForm();
		
		// Builds a query-style string such as hash=abc&name=player, which is encrypted as a whole
		// and sent as the single form field d.
		string md5String = "hash="+Crypt.GetString("myHash")+"&name="+Crypt.GetString("name");
		
		form.AddField("d" , Crypt.Encrypt(md5String));
		Debug.Log(Crypt.Encrypt(md5String));
		
		
		// The stored version goes in the URL query, while the encrypted payload goes in the POST
		// body.
		WWW www = new WWW(memberRegistUrl+"?version="+Crypt.GetString("version"),form);
		
		Handheld.StartActivityIndicator();
		yield return www;
		Handheld.StopActivityIndicator();
		
		Debug.Log(www.text);
		
		// A missing ScreenTransition key reads as 0, so it leads to CharaSelect; any non-zero
		// value leads to Ranking.
		if(PlayerPrefs.GetInt("ScreenTransition")==0)
		{ 
			Application.LoadLevel("CharaSelect");
		}
		else
		{
			Application.LoadLevel("Ranking");
		}
	}
	
	
	
}
