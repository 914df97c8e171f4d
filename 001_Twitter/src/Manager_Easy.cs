/*
 * Runs one stage of the easy mode as a hub that forwards events to the animation and input
 * controllers, the meter, the main camera and six scrolling layers. Its private methods are not
 * called inside the class, so they run when reached by name through Unity messaging. Shakes move
 * only the y of the six layers, either once or over 50 frames driven by Update. A single hit plays
 * a sound and loads the Result scene, while a clear saves the score, shows and tweens the logo,
 * then loads the Stage scene.
 */
using UnityEngine;
using System.Collections;

public class Manager_Easy : MonoBehaviour {
	
	public GameObject Ani_Controller;
	public GameObject Armin_Controller;
	private float Shock_value;
	/// <summary>
	/// Frames the running shake has done, counting up to 50 and reset to 0 when the shake ends.
	/// </summary>
	private int   Shock_cnt;
	public GameObject Middle_Back;
	public GameObject Middle_Center;
	public GameObject Middle_Foward;
	public GameObject Tree_Back;
	public GameObject Tree_Center;
	public GameObject Tree_Foward;
	public GameObject Meter;
	public GameObject Bullet;
	public GameObject Helper_Manager;
	public GameObject Clear_Logo;
	public GameObject Rrepeated_Btn;
	
	private bool shock_w;
	private bool shock_h;
	private bool shock_h_once;
	
	/// <summary>
	/// Spawn point copied from Bullet's scene position in Start, so Start must run before any
	/// launch; slot 0 uses all of it and the other slots reuse its y and z.
	/// </summary>
	private Vector3 Item_Pos;
	
	private int    dmg_cnt;
	
	public AudioClip sound_ahi;
	public AudioClip sound_dmg;
	
	void Sound_PlayAshi(){
		//Audio Player
		audio.clip = sound_ahi;
		audio.Play();
	}
	
	void Start () {
		Time.timeScale = 1;
		Item_Pos  = Bullet.transform.position;

	}
	void Update () {
		// The shake only advances while time scale is exactly 1, so at any other value the count
		// holds and resumes later. Each frame draws a new height in [-0.2, 0.2] for all six
		// layers, and after 50 frames the flag and count reset, leaving the layers at the last
		// height drawn.
		if(shock_h && Time.timeScale == 1){
			if(Shock_cnt < 50){
				Shock_value = Random.Range(-0.2f,0.2f);
				Middle_Back.transform.position  = new Vector3(Middle_Back.transform.position.x  , Shock_value , Middle_Back.transform.position.z);
				Middle_Center.transform.position= new Vector3(Middle_Center.transform.position.x, Shock_value , Middle_Center.transform.position.z);
				Middle_Foward.transform.position= new Vector3(Middle_Foward.transform.position.x, Shock_value , Middle_Foward.transform.position.z);
				Tree_Back.transform.position    = new Vector3(Tree_Back.transform.position.x    , Shock_value , Tree_Back.transform.position.z);
				Tree_Center.transform.position  = new Vector3(Tree_Center.transform.position.x  , Shock_value , Tree_Center.transform.position.z);
				Tree_Foward.transform.position  = new Vector3(Tree_Foward.transform.position.x  , Shock_value , Tree_Foward.transform.position.z);
				Shock_cnt++;
			}else{
				Shock_cnt = 0;
				shock_h   = false;
			}
		}
	}
	
	/// <summary>
	/// Calling this during a running shake keeps the flag set but does not restart the count.
	/// </summary>
	void Back_shock_H(){
		shock_h = true;
	}
	
	/// <summary>
	/// A single smaller jolt: one height in [-0.1, 0.1] on all six layers, plus GoUp_Once on the
	/// main camera.
	/// </summary>
	void Back_shock_once(){
		Shock_value = Random.Range(-0.1f,0.1f);
		Camera.main.SendMessage("GoUp_Once");
		Middle_Back.transform.position  = new Vector3(Middle_Back.transform.position.x  , Shock_value , Middle_Back.transform.position.z);
		Middle_Center.transform.position= new Vector3(Middle_Center.transform.position.x, Shock_value , Middle_Center.transform.position.z);
		Middle_Foward.transform.position= new Vector3(Middle_Foward.transform.position.x, Shock_value , Middle_Foward.transform.position.z);
		Tree_Back.transform.position    = new Vector3(Tree_Back.transform.position.x    , Shock_value , Tree_Back.transform.position.z);
		Tree_Center.transform.position  = new Vector3(Tree_Center.transform.position.x  , Shock_value , Tree_Center.transform.position.z);
		Tree_Foward.transform.position  = new Vector3(Tree_Foward.transform.position.x  , Shock_value , Tree_Foward.transform.position.z);

	}
	
	void GunFull(){
		Meter.SendMessage("Time_Cnt_Stop");
		Ani_Controller.SendMessage("Fiver_Start");
		Armin_Controller.SendMessage("Input_Touch_false");
		Rrepeated_Btn.SendMessage("OnDisplay");
		Camera.main.SendMessage("GoCenter");

	}
	
	void Fiver_End(){
		Meter.SendMessage("Time_Cnt_Start");
		Ani_Controller.SendMessage("Fiver_End");
		Armin_Controller.SendMessage("Input_Touch_true");
	}
	
	void Speed_Fever(){
		Middle_Back.SendMessage("Speed_Fever");
		Middle_Center.SendMessage("Speed_Fever");
		Middle_Foward.SendMessage("Speed_Fever");
		Tree_Back.SendMessage("Speed_Fever");
		Tree_Center.SendMessage("Speed_Fever");
		Tree_Foward.SendMessage("Speed_Fever");
	}
	
	void Speed_Fever_End(){
		Middle_Back.SendMessage("Speed_Fever_End");
		Middle_Center.SendMessage("Speed_Fever_End");
		Middle_Foward.SendMessage("Speed_Fever_End");
		Tree_Back.SendMessage("Speed_Fever_End");
		Tree_Center.SendMessage("Speed_Fever_End");
		Tree_Foward.SendMessage("Speed_Fever_End");
	}
	
	void Speed_Down(){
		Ani_Controller.SendMessage("Speed_Down");
		Middle_Back.SendMessage("Speed_Down");
		Middle_Center.SendMessage("Speed_Down");
		Middle_Foward.SendMessage("Speed_Down");
		Tree_Back.SendMessage("Speed_Down");
		Tree_Center.SendMessage("Speed_Down");
		Tree_Foward.SendMessage("Speed_Down");
	}
	
	void Speed_Up(){
		Ani_Controller.SendMessage("Speed_Up");
		Middle_Back.SendMessage("Speed_Up");
		Middle_Center.SendMessage("Speed_Up");
		Middle_Foward.SendMessage("Speed_Up");
		Tree_Back.SendMessage("Speed_Up");
		Tree_Center.SendMessage("Speed_Up");
		Tree_Foward.SendMessage("Speed_Up");
	}
	
	/// <summary>
	/// Shows and enables the one Bullet and throws it upward at 8 units per second from one of five
	/// slots. Slot 0 uses Item_Pos with the int overload Random.Range(-1,2), so x speed is -1, 0 or
	/// 1; slots 1 and 2 start at x -1.5 and 1.5, slots 3 and 4 at x 1 and -1, each aimed back
	/// toward the centre. Any other Send_Pos turns the bullet on without moving it.
	/// </summary>
	void Bullet_Lift_Came(int Send_Pos){
		Bullet.transform.renderer.enabled = true;
		Bullet.transform.collider.enabled = true;
		if(Send_Pos == 0){
			Bullet.transform.position = new Vector3(Item_Pos.x,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(Random.Range(-1,2),8,0);
		}else if(Send_Pos == 1){
			Bullet.transform.position = new Vector3(-1.5f,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(1,8,0);
		}else if(Send_Pos == 2){
			Bullet.transform.position = new Vector3(1.5f,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(-1,8,0);
		}else if(Send_Pos == 3){
			Bullet.transform.position = new Vector3(1,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(-1.5f,8,0);
		}else if(Send_Pos == 4){
			Bullet.transform.position = new Vector3(-1,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(1.5f,8,0);
		}
	}
	
	/// <summary>
	/// Must be started with StartCoroutine. One hit ends the run: damage sound, Damage_Anime to
	/// Armin_Controller, then Result loads after 0.5 s of scaled time, so the delay depends on the
	/// current time scale.
	/// </summary>
	public IEnumerator Damage_Cnt () {
		audio.clip = sound_dmg;
		audio.Play();
		Armin_Controller.SendMessage("Damage_Anime");
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Result");
	}
	
	void Clear(){
		Ani_Controller.SendMessage("Clear");
		Middle_Back.SendMessage("Speed_Stop");
		Middle_Center.SendMessage("Speed_Stop");
		Middle_Foward.SendMessage("Speed_Stop");
		Tree_Back.SendMessage("Speed_Stop");
		Tree_Center.SendMessage("Speed_Stop");
		Tree_Foward.SendMessage("Speed_Stop");
	}
	
	/// <summary>
	/// Saves the score before anything else, shows the logo with its sound, and 0.05 s later stops
	/// the camera's music and tweens the logo to y 800.2 over 0.5 s with the Go tween library;
	/// Stage loads 6 s after that.
	/// </summary>
	public IEnumerator Clear_moji () {
		Meter.SendMessage("Score_Save");
		Clear_Logo.audio.Play();
		Clear_Logo.transform.renderer.enabled = true;
		yield return new WaitForSeconds(0.05f);
		Camera.main.audio.loop = false;
		Camera.main.audio.Stop();
		Go.to(Clear_Logo.transform,0.5f,new GoTweenConfig().position(new Vector3(Clear_Logo.transform.position.x,800.2f,Clear_Logo.transform.position.z)));
		yield return new WaitForSeconds(6f);
		Application.LoadLevel("Stage");
	}
}
