/*
 * Pauses the game on a tap or when the application pauses, and resumes or restarts from the
 * buttons it shows. PauseGame turns off touch, stops the sound, sets the time scale to 0 and shows
 * the overlay; play_btnpush reverses each of these steps.
 */
using UnityEngine;

public class PauseBtn : MonoBehaviour {

	public GameObject Stop_BG;
	public GameObject Retry_Btn;
	public GameObject Play_Btn;
	public GameObject Armin_Controller;
	public GameObject AdWebViewFull_Frame;
	public GameObject AdWebViewFull;
	public GameObject AdWebViewIcon;
	bool start = true;


	void Start () {
	Time.timeScale = 1.0f;
	}

	void OnApplicationPause(bool pause)
	{
		if(pause)
			PauseGame();
	}

	void OnMouseDown(){
		PauseGame();
	}

	void PauseGame() {
		// start is false while paused, so a second pause request sends no messages and leaves the
		// overlay as it is until play_btnpush resets it.
		if(start){
			Armin_Controller.SendMessage("TouchFalse");
			Camera.main.SendMessage("Sound_Stop");
			Time.timeScale = 0.0f;
			Stop_BG.transform.renderer.enabled = true;
			Stop_BG.transform.collider.enabled = true;
			Retry_Btn.transform.renderer.enabled = true;
			Retry_Btn.transform.collider.enabled = true;
			Play_Btn.transform.renderer.enabled = true;
			Play_Btn.transform.collider.enabled = true;
			start = false;
		}

	}
	void play_btnpush(){
		Armin_Controller.SendMessage("Input_Touch_true");
		Camera.main.SendMessage("Sound_Start");
		Time.timeScale = 1.0f;
		Stop_BG.transform.renderer.enabled = false;
		Stop_BG.transform.collider.enabled = false;
		Retry_Btn.transform.renderer.enabled = false;
		Retry_Btn.transform.collider.enabled = false;
		Play_Btn.transform.renderer.enabled = false;
		Play_Btn.transform.collider.enabled = false;
		start = true;
		
	}
	void retry_btnpush(){
		// The time scale is global and carries over into the loaded scene, so it is restored
		// first.
		Time.timeScale = 1.0f;
		Application.LoadLevel ("Stage");
	}
	
}
