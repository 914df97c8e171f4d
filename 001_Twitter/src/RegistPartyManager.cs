/*
 * Lets the player create a party by naming it. OK on an empty name shows a warning; otherwise the
 * name turns into a label and Yes or No confirms. Yes starts PartyRegistCheck, which rejects short
 * names, posts the score registration, generates a party hash and posts an encrypted regist
 * request. The decrypted XML reply supplies the stored hash, invite code and name, leader is set
 * to 1, and the success popup shows the name and invite code.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
public class RegistPartyManager : MonoBehaviour {
	public GUIStyle myStyle = null;
	public GUIStyle myTextStyle = null;
	/// <summary>
	/// isVisible shows the name as a label while confirming; isVisible_PoP switches OnGUI to the
	/// success layout, name in TextArea1 and invite code in TextArea2.
	/// </summary>
	bool isVisible = false;
	bool isVisible_PoP = false;
	public Font font;
	string memberRegistUrl = "http://game-server.example/shingekimegata/regist_score.php";
	string PartyUrl = "http://game-server.example/shingekimegata/regist_party.php";
	string stringToEdit = string.Empty;
	/// <summary>
	/// Filled from the reply's invite_code and shown only on success.
	/// </summary>
	string stringToEditinvitation = string.Empty;
	public tk2dSprite PoPSprite;
	public GameObject PoPText, Ok, Cansel ,Yes ,No ,Close ,TextArea ,TextArea1 ,TextArea2;
	public GameObject warning_Pop;
	public Camera UICamera;
	public int cnt =0;
	
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1.0f;
		PartyUrl = "http://game-server.example/shingekimegata/regist_party.php";
	}
	
	/// <summary>
	/// An empty name only shows the warning; otherwise OK and Cancel give way to Yes and No.
	/// </summary>
	void OnMouseOK(){

		if(stringToEdit == string.Empty){
			warning_Pop.renderer.enabled = true;
		}else{
			isVisible = true;
			PoPSprite.SetSprite("endress_pop2");
			Ok.transform.renderer.enabled = false;
			Ok.transform.collider.enabled = false;
			Cansel.transform.renderer.enabled = false;
			Cansel.transform.collider.enabled = false;
			Yes.transform.renderer.enabled = true;
			Yes.transform.collider.enabled = true;
			No.transform.renderer.enabled = true;
			No.transform.collider.enabled = true;
		}
		
	}
	
	void OnMouseCansel(){
		Application.LoadLevel("NewRanking");
	}
	/// <summary>
	/// Only the first Yes starts registration; the counter resets when a name is rejected or
	/// registration fails, so a later Yes can try again.
	/// </summary>
	void OnMouseYes(){
		cnt++;
		if(cnt ==1){
		StartCoroutine("PartyRegistCheck");
		}
	}
	
	/// <summary>
	/// Success popup: hides Yes and No, shows Close, and sets isVisible_PoP for the two-label
	/// layout.
	/// </summary>
	void Display(){
		PoPSprite.SetSprite("endress_pop5");
		PoPText.transform.localPosition =new Vector3(325,474,9.0f);
		Close.transform.renderer .enabled = true;
		Close.transform.collider.enabled = true;
		Yes.transform.renderer.enabled = false;
		Yes.transform.collider.enabled = false;
		No.transform.renderer.enabled = false;
		No.transform.collider.enabled = false;
		
	
		isVisible_PoP = true;
	}	
	
	/// <summary>
	/// Also used by PartyRegistCheck for a too-short name: clears the name and restores the entry
	/// state with OK and Cancel.
	/// </summary>
	void OnMouseNo(){
		isVisible = false;
		stringToEdit = string.Empty;
		PoPSprite.SetSprite("endress_pop3");
		Ok.transform.renderer.enabled = true;
		Ok.transform.collider.enabled = true;
		Cansel.transform.renderer.enabled = true;
		Cansel.transform.collider.enabled = true;
		Yes.transform.renderer.enabled = false;
		Yes.transform.collider.enabled = false;
		No.transform.renderer.enabled = false;
		No.transform.collider.enabled = false;
	}
	
	void OnMouseClose(){
		Application.LoadLevel("NewRanking");
	}
	
	/// <summary>
	/// myTextStyle is the skin's textField style object itself, so these settings also restyle the
	/// TextField drawn below.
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
		
		// Bottom and top edges are projected separately and the top flipped with Screen.height,
		// since GUI y runs downward.
		int minWidth = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea.renderer.bounds.min.x,0,0)).x;
		int width = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea.renderer.bounds.min.y,0)).y;
		int maxWidth = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea.renderer.bounds.max.x,0,0)).x;
		int maxHeight = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea.renderer.bounds.max.y,0)).y;		
		int guiWidth = maxWidth - minWidth;
		int guiheight = maxHeight - width ;
		maxHeight = Screen.height - maxHeight;
		if(isVisible_PoP == false){
			if(isVisible == false){
				stringToEdit = GUI.TextField (new Rect(minWidth, maxHeight, guiWidth, guiheight), stringToEdit, 8);
				
				
			}else{
				GUI.Label (new Rect(minWidth, maxHeight, guiWidth, guiheight), stringToEdit,myTextStyle);
				
				
			}	
		}else{
			// TextArea1 and TextArea2 are projected only in the success layout, where both labels
			// are drawn.
			int minWidth1 = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea1.renderer.bounds.min.x,0,0)).x;
			int width1 = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea1.renderer.bounds.min.y,0)).y;
			int maxWidth1 = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea1.renderer.bounds.max.x,0,0)).x;
			int maxHeight1 = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea1.renderer.bounds.max.y,0)).y;
			int guiWidth1 = maxWidth1 - minWidth1;
			int guiheight1 = maxHeight1 - width1 ;
			maxHeight1 = Screen.height - maxHeight1;
			
			
			int minWidth2 = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea2.renderer.bounds.min.x,0,0)).x;
			int width2 = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea2.renderer.bounds.min.y,0)).y;
			int maxWidth2 = (int)UICamera.WorldToScreenPoint( new Vector3(TextArea2.renderer.bounds.max.x,0,0)).x;
			int maxHeight2 = (int)UICamera.WorldToScreenPoint ( new Vector3(0,TextArea2.renderer.bounds.max.y,0)).y;
			int guiWidth2 = maxWidth2 - minWidth2;
			int guiheight2 = maxHeight2 - width2 ;
			maxHeight2 = Screen.height - maxHeight2;

			GUI.Label (new Rect(minWidth1, maxHeight1, guiWidth1, guiheight1), stringToEdit,myTextStyle);
			GUI.Label (new Rect(minWidth2, maxHeight2, guiWidth2, guiheight2), stringToEditinvitation,myTextStyle);
			
			
			
		}
	}
	
	
	
	
	IEnumerator PartyRegistCheck(){
		// Length 3 or less is rejected: "abc" fails and "abcd" passes, so with the 8-character
		// field a name has 4 to 8 characters.
		if(stringToEdit.Length <= 3){
			OnMouseNo();
			warning_Pop.renderer.enabled = true;
			cnt = 0;
			yield break;
		}else{
			warning_Pop.renderer.enabled = false;
		}
		
		
		
		WWWForm userRegistForm = new WWWForm();
		// The player's hash and name go to the score endpoint first; that reply is awaited but
		// never read.
		string userRegistData = "hash=" +Crypt.GetString("myHash")+"&name=" +Crypt.GetString("name")+"&os=" + 1;
		userRegistForm.AddField("d", Crypt.Encrypt(userRegistData));
		Debug.Log(Crypt.Encrypt(userRegistData));
		WWW userRegistWww = new WWW(memberRegistUrl+ "?version="+Crypt.GetString("version"),userRegistForm);
		Handheld.StartActivityIndicator ();
		yield return userRegistWww;
		Handheld.StopActivityIndicator ();
		
		
		Crypt.SetString ("partyname",stringToEdit);
		// Clearing partyhash just before the check makes the branch run every time, so each
		// attempt gets a new hash.
		Crypt.SetString ("partyhash",string.Empty);
		if(Crypt.GetString ("partyhash") == string.Empty){
			
			// Int Random.Range excludes its maximum, so both draws have 8 digits: 12345678 and
			// 87654321 give the 16-digit "1234567887654321".
			int a = UnityEngine.Random.Range(11111111,99999999);
			string partyhash = a.ToString();
			int b = UnityEngine.Random.Range(11111111,99999999);
			partyhash = partyhash + b.ToString();
			
			Crypt.SetString ("partyhash",partyhash);
		}
		
		WWWForm form = new WWWForm();
		// The whole query string is encrypted and sent as the single form field d.
		string data = "mode=regist&partyhash="+Crypt.GetString ("partyhash")+"&userhash="+Crypt.GetString("myHash")+"&name="+Crypt.GetString ("partyname");
		form.AddField("d", Crypt.Encrypt(data));
		Debug.Log(Crypt.Encrypt(data));
		Handheld.StartActivityIndicator ();
		WWW www = new WWW(PartyUrl+"?version="+Crypt.GetString("version"), form);
		yield return www;
		Handheld.StopActivityIndicator ();
		Debug.Log(www.text);
		
		
		// The reply must decrypt to XML with settings/hash, settings/invite_code and
		// settings/name; the server's hash and name replace the local ones.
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
			stringToEditinvitation = invite_codenext;
			
			Crypt.SetString ("invite_code",invite_codenext);
			
			XmlNodeList nodeListtext3 = doc.SelectNodes("settings/name");
			string namenext = nodeListtext3[0].InnerText;
			
			Crypt.SetString ("partyname",namenext);
			// 1 marks the creator; RegistPartyCode stores 0 for a player who joined.
			Crypt.SetInt("leader",1);
			
		}catch(Exception e){
			Debug.Log(e.Message);
			cnt = 0;
			yield break;
		}
		Display();

	}
}
