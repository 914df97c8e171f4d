/*
 * Acts as a button: a click posts com=0 to the share server and then sends DisplayThis2 to the
 * confirm panel object. On success the reply fills TweetMessage1, and on a request error the error
 * panel is shown. Display brings the button forward to z -0.75.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartTwitter : MonoBehaviour
{
	public string getMessageUrl = "http://share-server.example/bikini/twitter/str.php";
	
	public string[] message;
	public int length;
	public int stage_num;
	
	// Use this for initialization
	public virtual void  Start ()
	{
		// Start replaces the field's value, so a URL set in the inspector is overwritten when the
		// scene runs.
		getMessageUrl = "http://share-server.example/shingekimegata/twitter/str.php";
	}
	
	public int state=0;
	
	public virtual void  OnMouseDown (){
		state++;
	}
	
	public virtual void  OnMouseEnter (){
		state++;
	}
	
	public virtual IEnumerator OnMouseUp() //ボタンを押したとき
	{
		// For example, enter gives 1 and press gives 2, so the release posts the request.
		if (2 == this.state) {
			this.state--;
			WWWForm form = new WWWForm();
			form.AddField("com", 0);
			var www = new WWW(this.getMessageUrl, form);
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				GameObject.Find("ErrorMessage").SendMessage("DisplayError");
			} else {
				GameObject.Find("TwitterSendCheck").SendMessage("DisplayThis2");
				(GameObject.Find("TweetMessage1").GetComponent(typeof(TextMesh)) as TextMesh).text = www.text;
			}
		} else {
			// Exiting after the press leaves 1 at release, and this drops it to 0 with no request
			// sent.
			this.state--;
			if (this.state < 0) {
				this.state = 0;
			}
		}
	}
	
	public virtual void  OnMouseExit (){
		if(state > 0)state--;
	}
	
	public virtual void  Display (){
		var temp = this.transform.position;
		temp.z = -0.75f;
		this.transform.position = temp;
	}
}
