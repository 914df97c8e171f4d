/*
 * Runs one stage of the hard mode with the same message hub, layer shakes and clear sequence as
 * Manager_Easy, plus hearts and a second thrown object. The main launcher picks Bullet or Life at
 * random, while Bullet_Lift_Came2 always throws Bullet_g. dmg_cnt links the heart methods:
 * Life_Recovery lowers it and shows a heart, Damage_Cnt raises it and hides one, and the hit that
 * takes it from 0 to 1 loads the Result scene. Its private methods are not called inside the
 * class, so they run when reached by name through Unity messaging.
 */
using UnityEngine;
using System.Collections;

public class Manager_Hard : MonoBehaviour {
	public GameObject Ani_Controller;
	public GameObject Armin_Controller;
	private float Shock_value;
	private int   Shock_cnt;
	public GameObject Middle_Back;
	public GameObject Middle_Center;
	public GameObject Middle_Foward;
	public GameObject Tree_Back;
	public GameObject Tree_Center;
	public GameObject Tree_Foward;
	public GameObject Meter;
	public GameObject Bullet;
	public GameObject Bullet_g;
	public GameObject Life;
	/// <summary>
	/// Object chosen by the latest Bullet_Lift_Came call, either Bullet or Life.
	/// </summary>
	private GameObject Item;
	public GameObject Helper_Manager;
	public GameObject Heart1;
	public GameObject Heart2;
	public GameObject Heart3;
	public GameObject Clear_Logo;
	public GameObject Rrepeated_Btn;
	
	private bool shock_w;
	private bool shock_h;
	private bool shock_h_once;
	
	private Vector3 Item_Pos;
	
	/// <summary>
	/// Starts at 0 with no heart shown; each step below 0 is one visible heart, down to -3 with
	/// Heart1 to Heart3 all shown. Reaching 1 ends the run.
	/// </summary>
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
		// Item_Pos comes from Bullet only, and is also used as the spawn point for Life and
		// Bullet_g.
		Item_Pos  = Bullet.transform.position;
	}
	/// <summary>
	/// Same 50-frame shake as in Manager_Easy: heights in [-0.2, 0.2] on y only, paused while time
	/// scale is not 1.
	/// </summary>
	void Update () {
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
	
	void Back_shock_H(){
		shock_h = true;
	}
	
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
	
	void Bullet_Lift_Came(int Send_Pos){
		// Random.Range(0,10) returns 0 to 9, so 0 to 6 picks Bullet (7 in 10) and 7 to 9 picks
		// Life (3 in 10). The slots and speeds below match the easy launcher, and an unknown
		// Send_Pos enables the picked object without moving it.
		if(Random.Range(0,10)<=6){
			Item = Bullet;
		}else{
			Item = Life;
		}
		Item.transform.renderer.enabled = true;
		Item.transform.collider.enabled = true;
		if(Send_Pos == 0){
			Item.transform.position = new Vector3(Item_Pos.x,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(Random.Range(-1,2),8,0);
		}else if(Send_Pos == 1){
			Item.transform.position = new Vector3(-1.5f,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(1,8,0);
		}else if(Send_Pos == 2){
			Item.transform.position = new Vector3(1.5f,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(-1,8,0);
		}else if(Send_Pos == 3){
			Item.transform.position = new Vector3(1,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(-1.5f,8,0);
		}else if(Send_Pos == 4){
			Item.transform.position = new Vector3(-1,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(1.5f,8,0);
		}
	}
	
	/// <summary>
	/// Same five slots and speeds as Bullet_Lift_Came but always for Bullet_g; a relaunch moves the
	/// same object again.
	/// </summary>
	void Bullet_Lift_Came2(int Send_Pos){
		Bullet_g.transform.renderer.enabled = true;
		Bullet_g.transform.collider.enabled = true;
		if(Send_Pos == 0){
			Bullet_g.transform.position = new Vector3(Item_Pos.x,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(Random.Range(-1,2),8,0);
		}else if(Send_Pos == 1){
			Bullet_g.transform.position = new Vector3(-1.5f,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(1,8,0);
		}else if(Send_Pos == 2){
			Bullet_g.transform.position = new Vector3(1.5f,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(-1,8,0);
		}else if(Send_Pos == 3){
			Bullet_g.transform.position = new Vector3(1,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(-1.5f,8,0);
		}else if(Send_Pos == 4){
			Bullet_g.transform.position = new Vector3(-1,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(1.5f,8,0);
		}
	}
	
	void Life_Recovery(){
		// Adds a heart only when dmg_cnt is 0, -1 or -2, so at -3 it does nothing. Example: from 0
		// it becomes -1 and Heart1 shows; from -2 it becomes -3 and Heart3 shows.
		if(dmg_cnt <= 0 && dmg_cnt >= -2){
			dmg_cnt--;
			if(dmg_cnt == -1){
				Heart1.transform.renderer.enabled = true;
			}else if(dmg_cnt == -2){
				Heart2.transform.renderer.enabled = true;
			}else if(dmg_cnt == -3){
				Heart3.transform.renderer.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Must be started with StartCoroutine. Each call raises dmg_cnt by one, plays the damage
	/// sound, then hides the heart for the new count: -3 to -2 hides Heart3, -1 to 0 hides Heart1.
	/// With no heart left, 0 becomes 1 and the run ends; any later call still counts up and plays
	/// the sound but matches no branch.
	/// </summary>
	public IEnumerator Damage_Cnt () {
		if(dmg_cnt >= -3){
			dmg_cnt++;
			audio.clip = sound_dmg;
			audio.Play();
			if(dmg_cnt == -2){
				Heart3.transform.renderer.enabled = false;
			}else if(dmg_cnt == -1){
				Heart2.transform.renderer.enabled = false;
			}else if(dmg_cnt == 0){
				Heart1.transform.renderer.enabled = false;
			}else if(dmg_cnt == 1){
				// Time scale is set to 1 first because WaitForSeconds uses scaled time, so the 1 s
				// delay before Result does not depend on the scale the game was running at.
				Time.timeScale = 1;
				Armin_Controller.SendMessage("Damage_Anime");
				yield return new WaitForSeconds(1);
				Application.LoadLevel("Result");
			}
		}
	}
	
	/// <summary>
	/// Stops all six layers and sends Clear to Ani_Controller; the logo and scene change are
	/// handled in Clear_moji.
	/// </summary>
	void Clear(){
		Ani_Controller.SendMessage("Clear");
		Middle_Back.SendMessage("Speed_Stop");
		Middle_Center.SendMessage("Speed_Stop");
		Middle_Foward.SendMessage("Speed_Stop");
		Tree_Back.SendMessage("Speed_Stop");
		Tree_Center.SendMessage("Speed_Stop");
		Tree_Foward.SendMessage("Speed_Stop");
	}
	
	public IEnumerator Clear_moji () {
		// Same sequence as in Manager_Easy: save score, show logo, stop the camera music after
		// 0.05 s, tween the logo to y 800.2, and load Stage 6 s later.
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
