/*
 * Acts as a button: a press and release over it posts com=1 with the saved clear stage as point to
 * the share server. On success it shows the tweet confirm panel and puts the reply text into
 * TweetMessage1. On a network error it shows the error panel instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndTwitterBottun : MonoBehaviour
{
	public string getMessageUrl = "http://share-server.example/shingekimegata/twitter/str.php";
	
	public virtual void  Start ()
	{
		getMessageUrl = "http://share-server.example/shingekimegata/twitter/str.php";
	}
	
	/// <summary>
	/// Entering adds 1 and pressing adds 1, so a value of 2 on release means the pointer is still
	/// over the button.
	/// </summary>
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
			// Dropping back to 1 leaves the pointer counted as inside, so a second click can reach
			// 2 again.
			this.state--;
			WWWForm form = new WWWForm();
			form.AddField("com", 1);
			form.AddField("point", Crypt.GetInt("myClearStage"));
			var www = new WWW(this.getMessageUrl, form);
			yield return www;
			// Any non-empty error string sends DisplayError, and the confirm panel stays hidden.
			if (!string.IsNullOrEmpty(www.error)) {
				GameObject.Find("ErrorMessage").SendMessage("DisplayError");
			} else {
				GameObject.Find("TwitterSendCheck").SendMessage("DisplayThis");
				(GameObject.Find("TweetMessage1").GetComponent(typeof(TextMesh)) as TextMesh).text = www.text;
			}
		} else {
			this.state--;
			if (this.state < 0) {
				this.state = 0;
			}
		}
	}
	
	public virtual void  OnMouseExit (){
		if(state > 0)state--;
	}
}
