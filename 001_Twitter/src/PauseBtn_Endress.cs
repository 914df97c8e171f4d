/*
 * Pauses play when this object is clicked or the app goes to the background, and resumes or
 * restarts from the pause menu. PauseGame stops touch input and sound, sets timeScale to 0, and
 * shows the backdrop and two buttons. play_btnpush reverses each of these steps. retry_btnpush
 * restores time and loads CharaSelect.
 */
using UnityEngine;

public class PauseBtn_Endress : MonoBehaviour
{
	public GameObject Stop_BG;
	public GameObject Retry_Btn;
	public GameObject Play_Btn;
	public GameObject Armin_Controller;
	public GameObject AdWebViewFull_Frame;
	public GameObject AdWebViewFull;
	public GameObject AdWebViewIcon;
	
	/// <summary>
	/// True while running. It blocks a second PauseGame while already paused and is set again only
	/// by play_btnpush.
	/// </summary>
	bool start=true;
	void Start()
	{
		Time.timeScale=1;
	}
	void OnApplicationPause(bool pause)
	{
		// Only the going-to-background call pauses; returning to the app leaves the menu up until
		// play is pressed.
		if(pause){	PauseGame(); }
	}
	void OnMouseDown()
	{
		PauseGame();
	}
	void PauseGame()
	{
		if(start)
		{
			Armin_Controller.SendMessage("TouchFalse");
			Camera.main.SendMessage("Sound_Stop");
			Time.timeScale=0;
			Stop_BG.transform.renderer.enabled=true;
			Stop_BG.transform.collider.enabled=true;
			Retry_Btn.transform.renderer.enabled=true;
			Retry_Btn.transform.collider.enabled=true;
			Play_Btn.transform.renderer.enabled=true;
			Play_Btn.transform.collider.enabled=true;
			start=false;
		
			}			
	}
		
    void play_btnpush()
	{
		Armin_Controller.SendMessage("Input_Touch_true");
		Camera.main.SendMessage("Sound_Start");
		Time.timeScale=1;
		Stop_BG.transform.renderer.enabled=false;
		Stop_BG.transform.collider.enabled=false;
		Retry_Btn.transform.renderer.enabled=false;
		Retry_Btn.transform.collider.enabled=false;
		Play_Btn.transform.renderer.enabled=false;
		Play_Btn.transform.collider.enabled=false;
		start=true;		
	}
	void retry_btnpush()
	{
		// timeScale carries across scene loads, so it must be reset before leaving or the next
		// scene would start frozen.
		Time.timeScale=1;
		Application.LoadLevel("CharaSelect");
	}

}
