/*
 * Asks for a player name on the ranking screen when none is stored yet. Start spawns the Name
 * prefab under the UI camera, renames the clone and caches NameFrame. OnGUI draws an 8-character
 * text field bound to stringToEdit every frame. NameOkOnMouseDown saves that text through Crypt
 * and removes the Name object.
 */
using UnityEngine;

public class RankingManager : MonoBehaviour {
	
	public GameObject UICamera;	
	public GameObject Name;
	public GameObject NameChange;
	public GameObject Formation;	
	public GameObject Ranking;
	
	public GameObject NameObject;
	public GameObject NameChangeObject;
	public GameObject FormationObject;
	public GameObject RankingObject;
	
	public GameObject NameFrame;
	
	public GUIStyle myStyle;
	public GUIStyle myTextStyle;
	public bool isVisible = false;
	public string stringToEdit = string.Empty;
	
	
	void Start()
	{
		if(!Crypt.HasKey("name"))
		{
			Instantiate(Name,new Vector3(0,800,1),Quaternion.identity);	
			// Instantiate names the copy with a (Clone) suffix; renaming it to Name lets
			// NameOkOnMouseDown find and destroy it later.
			GameObject.Find("Name(Clone)").transform.parent = UICamera.transform;
			GameObject.Find("Name(Clone)").name = "Name";
			NameFrame = GameObject.Find("NameFrame");
		}
		
	}
	
	void OnGUI()
	{
		// Edits the skin's shared textField style, not a copy.
		myTextStyle = GUI.skin.textField;
		myTextStyle.wordWrap = false;
		myTextStyle.fontSize = 50;
		myTextStyle.alignment = TextAnchor.MiddleCenter;
		myTextStyle.normal.background = null;
		myTextStyle.normal.textColor = Color.black;
		myTextStyle.onNormal.background = null;
		myTextStyle.onNormal.textColor = Color.black;
		myTextStyle.focused.background = null; //フォーカス時の背景を透明化
		myTextStyle.focused.textColor = Color.black; // フォーカス時のテキストの色を黒に
		myTextStyle.hover.background = null;//ホバー時の背景を透明化
		myTextStyle.hover.textColor = Color.black;
		
		stringToEdit = GUI.TextField( new Rect( 0, 325, 400, 70 ), stringToEdit, 8 );
	
	}
	
	/// <summary>
	/// Matches the message Click sends for an object named NameFrame; it does nothing.
	/// </summary>
	void NameFrameMouseDown()
	{
	}
	
	/// <summary>
	/// Matches Click's message for an object named NameOk. It stores whatever is currently in the
	/// field, including an empty string.
	/// </summary>
	void NameOkOnMouseDown()
	{
		Crypt.SetString("name",stringToEdit);
		Destroy(GameObject.Find("Name"));
	}
	
	
	
}
