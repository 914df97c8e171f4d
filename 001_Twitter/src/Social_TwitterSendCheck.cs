/*
 * Shows or hides a panel by moving it between z -15 and z -3. DisplayThis2 and DisplayThis3 also
 * record tweet_flg, which Social_Twitter reads.
 */
using UnityEngine;

public class Social_TwitterSendCheck : MonoBehaviour {

	void Start () {
	transform.position = new Vector3(320,500,-15);
	}

    void DisplayThis(){
        transform.position = new Vector3(320,500,-3);
    }
	
	void DisplayThis2(){
        PlayerPrefs.SetInt("tweet_flg", 0);
		renderer.enabled = true;
		transform.position = new Vector3(320,2500,-8);
	}
	
	void DisplayThis3(){
        PlayerPrefs.SetInt("tweet_flg", 1);
		renderer.enabled = true;

		transform.position = new Vector3(320,2500,-8);

	}

	void HideThis(){
		transform.position = new Vector3(320,500,-15);
	}
}
