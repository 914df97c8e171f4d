/*
 * Lets the player join a party by typing an invite code. OK on an empty field only shows an error
 * popup; otherwise PartyRegistCheck posts the player's score registration, then posts an encrypted
 * join request. A reply of joinerror2 or joinerror3 opens one of two error popups; any other reply
 * is decrypted as XML whose hash, invite code and name are stored, with leader set to 0, before
 * the success popup. OnGUI picks the field or label and its screen rectangle from the flags the
 * popup methods set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
public class RegistPartyCode : MonoBehaviour {
	public GUIStyle myStyle = null;
	public GUIStyle myTextStyle = null;
	/// <summary>
	/// isVisible hides the text field; isVisible_error and isVisible_error2 draw the entry as a
	/// label in TextArea1; isVisible_PoP overrides all three and draws it in TextArea2.
	/// </summary>
	bool isVisible = false;
	bool isVisible_error = false;
	bool isVisible_error2 = false;
	bool isVisible_PoP = false;
	public Font font;
	string memberRegistUrl = "http://game-server.example/shingekimegata/regist_score.php";
	string PartyUrl = "http://game-server.example/shingekimegata/regist_party.php";
	string stringToEdit = string.Empty;
	public tk2dSprite PoPSprite;
	public GameObject PoPText, Ok, Cansel ,OnMore ,Close ,Close2 ,TextArea ,TextArea1 ,TextArea2;
	public Camera UICamera;
	/// <summary>
	/// Counts OK taps after a non-empty entry; only the first starts the request, so a second tap
	/// never sends a duplicate join; only a joinerror2 reply resets it, so the retry popup can send again.
	/// </summary>
	public int cnt = 0;

	void Start () {
		Time.timeScale = 1.0f;
		PartyUrl = "http://game-server.example/shingekimegata/regist_party.php";
	
	}

	/// <summary>
	/// An empty field never reaches the server and doesn't touch cnt; it only switches to the error
	/// popup.
	/// </summary>
	void OnMouseOK(){

		if(stringToEdit == string.Empty){
			Display_Error();
		}else{
			cnt++;
			if(cnt == 1){
				StartCoroutine(PartyRegistCheck());
			}
		}
	}	
	
	void OnMouseCansel(){
		// Cancel, like Close, leaves for the NewRanking scene.
		Application.LoadLevel("NewRanking");
	}
	
	
	/// <summary>
	/// Success popup: hides OK and Cancel, shows Close, and sets isVisible_PoP so OnGUI draws
	/// stringToEdit, by then the party name, in TextArea2.
	/// </summary>
	void Display(){
		PoPText.transform.localPosition =new Vector3(325,690,9.0f);
		PoPSprite.SetSprite("endress_pop7");
		Ok.transform.renderer.enabled = false;
		Ok.transform.collider.enabled = false;
		Cansel.transform.renderer.enabled = false;
		Cansel.transform.collider.enabled = false;
		Close.transform.renderer.enabled = true;
		Close.transform.collider.enabled = true;
		isVisible_PoP = true;
	}	
	/// <summary>
	/// Returns from the error popup to entry: clears the code, restores OK and Cancel, hides OnMore
	/// and Close2, and clears all three flags so the text field is drawn again.
	/// </summary>
	void Back(){
		stringToEdit = string.Empty;
		PoPSprite.SetSprite("endress_pop6");
		PoPText.transform.localPosition =new Vector3(325,590,9.0f);
		Ok.transform.renderer.enabled = true;
		Ok.transform.collider.enabled = true;
		Cansel.transform.renderer.enabled = true;
		Cansel.transform.collider.enabled = true;
		OnMore.transform.renderer.enabled = false;
		OnMore.transform.collider.enabled = false;
		
		Close2.transform.renderer.enabled = false;
		Close2.transform.collider.enabled = false;
		isVisible = false;
		isVisible_error = false;
		isVisible_error2 = false;
	}
	/// <summary>
	/// Shared by the empty-input case and the joinerror2 reply; isVisible turns the field into a
	/// label in TextArea1.
	/// </summary>
	void Display_Error(){
		PoPText.transform.localPosition =new Vector3(325,690,9.0f);
		PoPSprite.SetSprite("endress_pop8");
		Ok.transform.renderer.enabled = false;
		Ok.transform.collider.enabled = false;
		Cansel.transform.renderer.enabled = false;
		Cansel.transform.collider.enabled = false;
		OnMore.transform.renderer.enabled = true;
		OnMore.transform.collider.enabled = true;

		Close2.transform.renderer.enabled = true;
		Close2.transform.collider.enabled = true;
		isVisible = true;
		isVisible_error = true;
	}
	/// <summary>
	/// The joinerror3 popup shows Close instead of OnMore and Close2.
	/// </summary>
	void Display_Error2(){
		PoPText.transform.localPosition =new Vector3(325,690,9.0f);
		PoPSprite.SetSprite("endress_pop9");
		Ok.transform.renderer.enabled = false;
		Ok.transform.collider.enabled = false;
		Cansel.transform.renderer.enabled = false;
		Cansel.transform.collider.enabled = false;
		Close.transform.renderer.enabled = true;
		Close.transform.collider.enabled = true;
	
		isVisible = true;
		isVisible_error2 = true;
	}
	
	void OnMouseClose(){
		Application.LoadLevel("NewRanking");
	}
	
	/// <summary>
	/// myTextStyle is assigned the skin's textField style object itself, so these settings also
	/// restyle the TextField drawn below, not just the labels.
	/// </summary>
	void OnGUI(){
		myTextStyle = GUI.skin.textField;
		myTextStyle.wordWrap = false;
		myTextStyle.font = font;
		myTextStyle.fontSize = 40;
		myTextStyle.alignment = TextAnchor.MiddleLeft;
		myTextStyle.normal.background = null;
		myTextStyle.normal.textColor = Color.black;
		myTextStyle.onNormal.background = null;
		myTextStyle.onNormal.textColor = Color.black;
		myTextStyle.focused.background = null;
		myTextStyle.focused.textColor = Color.black;
		myTextStyle.hover.background = null;
		myTextStyle.hover.textColor = Color.black;
		
		// Each edge is projected to screen pixels on its own axis; width holds the bottom edge and
		// maxHeight the top. GUI y runs downward, so the top is flipped: bottom 300 and top 380 on
		// a 960-pixel screen give height 80 at GUI y 580.
		int minWidth = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea.renderer.bounds.min.x,0,0)).x;
		int width = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea.renderer.bounds.min.y,0)).y;
		int maxWidth = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea.renderer.bounds.max.x,0,0)).x;
		int maxHeight = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea.renderer.bounds.max.y,0)).y;		
		int guiWidth = maxWidth - minWidth;
		int guiheight = maxHeight - width ;
		maxHeight = Screen.height - maxHeight;
		
		// Same projection for TextArea1, the error label, and below for TextArea2, the success
		// label.
		int minWidth1 = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea1.renderer.bounds.min.x,0,0)).x;int width1 = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea1.renderer.bounds.min.y,0)).y;
		int maxWidth1 = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea1.renderer.bounds.max.x,0,0)).x;
		int maxHeight1 = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea1.renderer.bounds.max.y,0)).y;
		int guiWidth1 = maxWidth1 - minWidth1;
		int guiheight1 = maxHeight1 - width1 ;
		maxHeight1 = Screen.height - maxHeight1;
		
		
		int minWidth2 = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea2.renderer.bounds.min.x,0,0)).x;int width2 = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea2.renderer.bounds.min.y,0)).y;
		int maxWidth2 = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea2.renderer.bounds.max.x,0,0)).x;
		int maxHeight2 = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea2.renderer.bounds.max.y,0)).y;
		int guiWidth2 = maxWidth2 - minWidth2;
		int guiheight2 = maxHeight2 - width2 ;
		maxHeight2 = Screen.height - maxHeight2;
		if(isVisible_PoP == false){
			if(isVisible == false){
				// GUI.TextField returns the edited text each frame, capped at 8 characters.
				stringToEdit = GUI.TextField (new Rect(minWidth, maxHeight, guiWidth, guiheight), stringToEdit, 8);
				
				
			}
			if(isVisible_error == true){
				GUI.Label (new Rect(minWidth1, maxHeight1, guiWidth1, guiheight1), stringToEdit,myTextStyle);
				
				
			}
			if(isVisible_error2 == true){
				GUI.Label (new Rect(minWidth1, maxHeight1, guiWidth1, guiheight1), stringToEdit,myTextStyle);
				
				
			}
		}else{
			GUI.Label (new Rect(minWidth2, maxHeight2, guiWidth2, guiheight2), stringToEdit,myTextStyle);
		}
	}
	
	
	
	IEnumerator PartyRegistCheck(){

		
		WWWForm userRegistForm = new WWWForm();
		// The player's hash and name go to the score endpoint first; that reply is awaited but
		// never read.
		string userRegistData = "hash=" +Crypt.GetString("myHash")+"&name=" +Crypt.GetString("name")+"&os=" + 1;
		userRegistForm.AddField("d", Crypt.Encrypt(userRegistData));
		Debug.Log(Crypt.Encrypt(userRegistData));
		Debug.Log(memberRegistUrl+ "version"+Crypt.GetString("version"));
		WWW userRegistWww = new WWW(memberRegistUrl+ "?version="+Crypt.GetString("version"),userRegistForm);
		// The activity indicator runs only while each request is pending.
		Handheld.StartActivityIndicator ();
		yield return userRegistWww;
		Handheld.StopActivityIndicator ();
		Debug.Log("--------------------------------------------------------------------------------------------");
		
		
		
		WWWForm form = new WWWForm();
		// The whole query string is encrypted and sent as the single form field d, with the
		// version only in the URL.
		string data = "mode=join&invite_code="+stringToEdit+"&userhash=" + Crypt.GetString("myHash");
		form.AddField("d", Crypt.Encrypt(data));
		Debug.Log(Crypt.Encrypt(data));
		Handheld.StartActivityIndicator ();
		WWW www = new WWW(PartyUrl+"?version="+Crypt.GetString("version"), form);
		yield return www;
		Handheld.StopActivityIndicator ();
		Debug.Log(www.text);
		// Replies are compared as exact strings; joinerror2 resets cnt so OK can send again, while
		// joinerror3 leaves it at 1.
		if(www.text == "joinerror2"){
			Debug.Log ("joinerror2---------------");
			cnt = 0;
			Display_Error();
			yield break;
		}else if(www.text == "joinerror3"){
			Debug.Log ("joinerror3---------------");
			Display_Error2();
			yield break;
		}
		
		// Any other reply must decrypt to XML holding settings/hash, settings/invite_code and
		// settings/name; bad XML or a missing node throws, is logged, and ends the coroutine with
		// no popup.
		try{
			Debug.Log(Crypt.Decrypt(www.text));
			string xmlstring = Crypt.Decrypt(www.text);
			Debug.Log (xmlstring);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xmlstring);
			XmlNodeList nodeListtext = doc.SelectNodes("settings/hash");
			string hashnext = nodeListtext[0].InnerText;
			
			Crypt.SetString ("partyhash",hashnext);
			
			XmlNodeList nodeListtext2 = doc.SelectNodes("settings/invite_code");
			string invite_codenext = nodeListtext2[0].InnerText;
			
			Crypt.SetString ("invite_code",invite_codenext);
			
			XmlNodeList nodeListtext3 = doc.SelectNodes("settings/name");
			string namenext = nodeListtext3[0].InnerText;
			
			Crypt.SetString ("partyname",namenext);
			
			// 0 marks a player who joined; RegistPartyManager stores 1 after creating a party.
			Crypt.SetInt("leader",0);
			
			// The field now holds the party name, which the success popup shows.
			stringToEdit = namenext;
			
		}catch(Exception e){
			Debug.Log(e.Message);
			yield break;
		}
		Display();
		

	}
}
