/*
 * Name-entry screen: OnGUI shows an editable field over TextArea until OK locks the text into a
 * label and swaps in Yes and No. No unlocks and clears the text. The first Yes registers the name
 * with the score server, then loads NewRanking or Ranking.
 */
using UnityEngine;
using System.Collections;

public class RegistManager : MonoBehaviour {
	
	public GUIStyle myStyle;
	public GUIStyle myTextStyle;
	private bool isVisible;
	
	public Font font;
	
	public tk2dSprite PoPText;
	
	public GameObject Ok;
	
	public GameObject Yes;
	public GameObject No;
	
	public GameObject TextArea;
	public Camera UICamera;
	
	private string memberRegistUrl = "http://game-api.example/regist_score.php";
	private string stringToEdit = string.Empty;
	
	/// <summary>
	/// Counts Yes presses; only the first starts MemberRegistCheck.
	/// </summary>
	public int cnt;
	
	void Start () {
		Time.timeScale=1;
	}
	void OnMouseOK() {
		// Locks the field: OnGUI now draws the text as a label.
		isVisible = true;
		PoPText.SetSprite("endress_pop2");
		Ok.transform.renderer.enabled = false;
		Ok.transform.collider.enabled = false;
		Yes.transform.renderer.enabled = true;
		Yes.transform.collider.enabled = true;
		No.transform.renderer.enabled = true;
		No.transform.collider.enabled = true;
	}
	void OnMouseYes() {
		cnt++;
		if (cnt == 1) {
			StartCoroutine("MemberRegistCheck");
		}
	}
	void OnMouseNo() {
		isVisible = false;
		// Returns to the editable state with an emptied field.
		stringToEdit = string.Empty;
		PoPText.SetSprite("endress_pop1");
		Ok.transform.renderer.enabled = true;
		Ok.transform.collider.enabled = true;
		Yes.transform.renderer.enabled = false;
		Yes.transform.collider.enabled = false;
		No.transform.renderer.enabled = false;
		No.transform.collider.enabled = false;
	}
	
	void OnGUI(){
		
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
		
		int left = (int)UICamera.WorldToScreenPoint(new Vector3(TextArea.renderer.bounds.min.x, 0, 0)).x;
		int top = (int)UICamera.WorldToScreenPoint(new Vector3(0, TextArea.renderer.bounds.min.y, 0)).y;
		int right = (int)UICamera.WorldToScreenPoint(new Vector3(TextArea.renderer.bounds.max.x, 0, 0)).x;
		int bottom = (int)UICamera.WorldToScreenPoint(new Vector3(0, TextArea.renderer.bounds.max.y, 0)).y;
		
		int _width = right - left;
		int _height = bottom - top;
		// GUI rects count y from the top, so the projected upper edge is flipped into GUI space.
		bottom = Screen.height - bottom;
		
		// Logs the computed rectangle on every GUI event.
		Debug.Log("_left="+left+"/top="+bottom+"/_width="+_width+"/_height="+_height);
		if(!isVisible){
			// TextField returns the edited text each frame, so it is assigned back; 8 caps the
			// length.
			stringToEdit = GUI.TextField (new Rect (left,bottom,_width,_height), stringToEdit, 8);
		}else{
			GUI.Label (new Rect (left,bottom,_width,_height), stringToEdit, myTextStyle);
		}
	}
	
	private IEnumerator MemberRegistCheck() {
	    
		// An empty entry is replaced by a default name before it is stored and sent.
		if(stringToEdit == string.Empty){
			stringToEdit = "ななし";
		}
		
		Crypt.SetString("name",stringToEdit);
		
		// User regist
		WWWForm userRegistForm = new WWWForm();
		// The name is URL-escaped because it sits inside this &-joined string, which is then
		// encrypted into form field d; os is fixed at 1.
		string userRegistData = "hash="+Crypt.GetString("myHash")+"&name="+WWW.EscapeURL(Crypt.GetString("name"))+"&os="+(1);
		userRegistForm.AddField( "d", Crypt.Encrypt(userRegistData));
		
		Debug.Log(Crypt.Encrypt(userRegistData));
		Debug.Log(memberRegistUrl+"version"+Crypt.GetString("version"));
		WWW userRegistWww = new WWW(memberRegistUrl+"?version="+Crypt.GetString("version"),userRegistForm);
		Handheld.StartActivityIndicator();
		yield return userRegistWww;
		Handheld.StopActivityIndicator();
		Debug.Log (userRegistWww.text);
		
		// A missing ScreenTransition key reads as 0, so NewRanking is the default; any other value
		// loads Ranking.
		if(PlayerPrefs.GetInt("ScreenTransition") == 0){
			Application.LoadLevel("NewRanking");
		}else{
			Application.LoadLevel("Ranking");
		}
    }
}
