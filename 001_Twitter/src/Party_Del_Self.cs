/*
 * Confirmation screen for leaving the party: it shows the stored party name over TextArea. Yes
 * sends an encrypted retire request, then clears the party keys kept through Crypt. No and Close
 * both return to the NewRanking scene.
 */
using UnityEngine;
using System.Collections;

public class Party_Del_Self : MonoBehaviour {
	
	public GUIStyle myStyle;
	public GUIStyle myTextStyle;
	private bool isVisible;
	private bool isVisible_PoP;
	
	public Font font;
	
	public tk2dSprite PoPSprite;
	public GameObject PoPText;
	
	public GameObject Yes;
	public GameObject No;
	
	public GameObject Close;
	
	public GameObject TextArea;
	public Camera UICamera;
	
	private string PartyUrl = "http://game-api.example/regist_party.php";
	private string stringToEdit = string.Empty;
	
	/// <summary>
	/// Counts Yes presses; only the first starts the request, so later taps don't send it again.
	/// </summary>
	public int cnt;
	
	void Start () {
		Time.timeScale=1;
		PartyUrl = "http://game-api.example/regist_party.php";
		stringToEdit = Crypt.GetString("partyname");
		isVisible = true;
	}
	void OnMouseYes() {
		PoPSprite.SetSprite("endress_pop15");
		cnt++;
		if (cnt == 1) {
			StartCoroutine("PartyRegistCheck");
		}
		Close.transform.renderer.enabled = true;
		Close.transform.collider.enabled = true;
		Yes.transform.renderer.enabled = false;
		Yes.transform.collider.enabled = false;
		No.transform.renderer.enabled = false;
		No.transform.collider.enabled = false;
	}
	void OnMouseNo() {
		Application.LoadLevel("NewRanking");
	}
	
	void OnMouseClose() {
		Application.LoadLevel("NewRanking");
	}
	
	void OnGUI(){
		
		// GUIStyle is a reference type, so this edits the current skin's text field style in
		// place, every frame.
		myTextStyle = GUI.skin.textField;
		myTextStyle.wordWrap = false;
		myTextStyle.font = font;
		myTextStyle.fontSize = 40;
		myTextStyle.alignment = TextAnchor.MiddleLeft;
		myTextStyle.normal.background = null;
		myTextStyle.normal.textColor = Color.black;	//color to text
		myTextStyle.onNormal.background = null;
		myTextStyle.onNormal.textColor = Color.black;	//color to text
		myTextStyle.focused.background = null;
		myTextStyle.focused.textColor = Color.black;	//color to text
		myTextStyle.hover.background = null;
		myTextStyle.hover.textColor = Color.black;	//color to text
		
		// Projects TextArea's world bounds through UICamera to pixel edges; screen y grows upward,
		// so max.y gives the upper edge.
		int left = (int)UICamera.WorldToScreenPoint(new Vector3(TextArea.renderer.bounds.min.x, 0, 0)).x;
		int top = (int)UICamera.WorldToScreenPoint(new Vector3(0, TextArea.renderer.bounds.min.y, 0)).y;
		int right = (int)UICamera.WorldToScreenPoint(new Vector3(TextArea.renderer.bounds.max.x, 0, 0)).x;
		int bottom = (int)UICamera.WorldToScreenPoint(new Vector3(0, TextArea.renderer.bounds.max.y, 0)).y;
		
		int _width = right - left;
		int _height = bottom - top;
		// GUI rects measure y from the top, so the upper edge is flipped: on a 960-pixel-high
		// screen, 700 becomes 260.
		bottom = Screen.height - bottom;
		
		if(!isVisible_PoP && isVisible){
			GUI.Label (new Rect (left,bottom,_width,_height), stringToEdit, myTextStyle);
		}
	}
	
	private IEnumerator PartyRegistCheck() {
	    // Post the URL to the site and create a download object to get the result.
			WWWForm form = new WWWForm();
			
			// retire carries only the party and user hashes; the string is encrypted into form
			// field d, and the version goes in the URL.
			string data_memo = "mode=retire&partyhash="+Crypt.GetString("partyhash")+"&userhash="+Crypt.GetString("myHash");

			form.AddField( "d", Crypt.Encrypt(data_memo));
			Debug.Log(Crypt.Encrypt(data_memo));
			
			Handheld.StartActivityIndicator();
			
			WWW www = new WWW(PartyUrl+"?version="+Crypt.GetString("version"),form);
			
			yield return www;

			
			Handheld.StopActivityIndicator();
			
			Debug.Log (www.text);
			
			// Wipes the party hash, invite code, name and leader flag once the request finishes.
			Crypt.SetString("partyhash",string.Empty);
			Crypt.SetString("invite_code",string.Empty);
			Crypt.SetString("partyname",string.Empty);
			Crypt.SetInt("leader",0);
    }
}
