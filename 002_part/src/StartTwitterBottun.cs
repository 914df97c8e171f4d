/*
 * Works like StartTwitter: a click posts com=0 to the share server, sends DisplayThis to show the
 * confirm panel, and writes the reply into TweetMessage1. A request error shows the error panel.
 * Display moves the button to z -0.75.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartTwitterBottun : MonoBehaviour
{
	public string getMessageUrl = "http://share-server.example/bikini/twitter/str.php";

	public string[] message;
	public int length;
	public int stage_num;

	public virtual void  Start ()
	{
		// Whatever URL the field held before, this value is the one used once the scene starts.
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
		if (2 == this.state) {
			this.state--;
			WWWForm form = new WWWForm();
			form.AddField("com", 0);
			var www = new WWW(this.getMessageUrl, form);
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				GameObject.Find("ErrorMessage").SendMessage("DisplayError");
			} else {
				GameObject.Find("TwitterSendCheck").SendMessage("DisplayThis");
				(GameObject.Find("TweetMessage1").GetComponent(typeof(TextMesh)) as TextMesh).text = www.text;
			}
		} else {
			// Example: enter (1), press (2), exit (1), release here (0), so no request is made.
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
