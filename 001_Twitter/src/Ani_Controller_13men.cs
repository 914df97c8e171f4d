/*
 * Runs a character's scripted attack cycle as a queue of method names: attack_setup fills
 * attack_set_array from one of three tables, and attack_next calls each name in turn through
 * Invoke. Each step method ends by calling attack_next again, from a tween's onComplete, a wait
 * callback or an animation event, so the queue advances only when the step's motion finishes. When
 * the queue runs out, attack_next starts a new attack cycle, or sends Wire_Action after a revive,
 * or plays the clear exit. Clear_flg and Support, set by Clear and Fiver_Start, take effect on the
 * next attack_next call, which rebuilds the queue. Foward_Support_Anime is set by the steps and
 * picks the revive or clear row.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_13men : MonoBehaviour {

private int Attack_Pos;
private int Attack_Cnt;
	
public int Send_Pos;
/// <summary>
/// Speed level, kept in 0..4 by Speed_Up and Speed_Down; Up turns it into a tween speed factor.
/// </summary>
public int AnimeUp;
private int Attack_Num;
private int Camera_Pos;
public int Boomeran_Cnt;
/// <summary>
/// When false, the charged attack still times its sweep, but none of its bottom colliders is
/// switched on.
/// </summary>
public bool Collider_Flg=true;

public float speed;
public float speed_up;
public float jump_speed;
public float jump_yieldTime;
public float punch_yieldTime;
public float boomeran_yieldTime;
public float shadow_speed;
public float jump_change_speed;

public Vector2 armin_pos;
public Vector3 Boomeran_pos;

public GameObject Manager;
public GameObject Helper_Manager;
public GameObject Armin_Controller;
public GameObject Armin;
public GameObject JumpEfect;
public GameObject Collider_C;
public GameObject Collider_L;
public GameObject Collider_R;
public GameObject Collider_C_Bottom;
public GameObject Collider_L_Bottom;
public GameObject Collider_R_Bottom;
public GameObject Mud;
public GameObject Mud2;
public GameObject Smoke;
public tk2dSprite SmokeSprite;
public GameObject Shoot_Btn;
public GameObject Efect_Ray;
public GameObject Boomeran;
public GameObject Throw;
/// <summary>
/// Elements 0 to 2 are shown and hidden through their renderers; element 3 only receives OnSound
/// and OffSound.
/// </summary>
public GameObject [] Warning;
public tk2dSprite Ani_Human;
public GameObject Fook;
public GameObject Ani_Human_Back;

public AudioClip sound_jump;
public AudioClip sound_fall;
public AudioClip sound_hand;
public AudioClip sound_come;
public AudioClip sound_attack;
public AudioClip soundfook;
public AudioClip soundflash;

private Ani ani;
private Shadow shadow;
private Ani_jump_efect jumpefect;
private Charged_Flash Flash;
private Ani_Human_Efect human_efect;

private bool GameOver=false;

public bool FiverTime=false;
public  bool Support=false;
public bool Support_Anime=false;
public bool Ray_flg=false;
public bool Clear_flg=false;
public bool Clear_Anime=false;
public  bool Clear_Logo =false;
public bool Item_flg=false;

/// <summary>
/// Row index into attacks_no or attacks_clear, written by Up, Down, Stay and Charged_End as each
/// step completes.
/// </summary>
public int Foward_Support_Anime=0;
public int shotbtn_cnt=0;

/// <summary>
/// Holds the method names of the current script; now_attack_point is the index of the next one to
/// invoke.
/// </summary>
public System.Collections.ArrayList attack_set_array =		new System.Collections.ArrayList();
public int  now_attack_point =	0;

//armin crash map
private string [][] attacks0 =	new string[][]{
	new string[]{"Stay_wait1f","Charged_Animetion","Stay_wait2f"}
};

//revive
private string [][] attacks_no =	new string[][]{
	new string[]{"Down_Support","Stay_wait5f"},
	new string[]{"Jump_Down_Support","Stay_wait5f"},
	new string[]{"Stay_wait5f"},
	new string[]{"Stay_wait5f_Down"}
};

//clear
private string [][] attacks_clear =	new string[][]{
	new string[]{"Down_Support","Stay_wait01f"},
	new string[]{"Jump_Down_Support","Stay_wait01f"},
	new string[]{"Stay_wait01f"},
	new string[]{"Stay_wait01f_Down"},
	new string[]{"Stay_wait01f_bug"}
};
	/// <summary>
	/// Start reads ani, jumpefect and Flash, so these setters must run before it, or Start throws a
	/// NullReferenceException.
	/// </summary>
	void setAni (Ani o) {ani = o;}
	void setShadow (Shadow o) {shadow = o;}
	void setAni_jump_efect (Ani_jump_efect o) {jumpefect = o;}
	void setCharged_Flash (Charged_Flash o) {Flash = o;}
	void setAni_Human_Efect (Ani_Human_Efect o) {human_efect = o;}

	/// <summary>
	/// Resets the global time scale so WaitForSeconds and the tweens run at normal speed, then
	/// routes the three animators' frame events to this object's handlers.
	/// </summary>
	void Start () {
		Time.timeScale = 1f;
 		attack_set_array = new System.Collections.ArrayList();		
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		
		Start_Animation();
	}

	//=============animation ==============
	void Start_Animation(){
		// Plays Run15 and brightens the sprite, then after 1 second tweens z to 15 over 2 seconds,
		// and 1 second after that starts the first attack cycle.
		if (!GameOver) {
			ani.AniSpriteAnimator.Play("Run15");
			StartCoroutine (GoRGBA255 (ani.AniSprite, 2f, delegate() {}));
			wait(1f,delegate(){
				Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15)) .onComplete(delegate (AbstractGoTween theTween) { //stop player
					wait(1f,delegate(){ani_attack();});//start
				})
				);
			});
		}
	}

	void FeverEnd_Animation(){
		if (!GameOver) {
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f,delegate(){
				Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43)));
				StartCoroutine (GoRGBA40 (ani.AniSprite, 2f, delegate() {}));
			});
		}
	}

	void Clear_Animation(){
		if (!GameOver) {
			Collider_Flg=false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f,delegate(){
				Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43)));
				StartCoroutine (GoRGBA40 (ani.AniSprite, 2f, delegate() {}));
				wait(2f,delegate(){this.Manager.SendMessage("Clear_moji");});
			});
		}
	}


	//=============attack==================
	void ani_attack(){ //anim_start
		// starts_itself is read before attack_setup, because attack_setup clears Clear_flg and
		// Support on the branches where it calls attack_next itself.
		if (!GameOver) {
			bool starts_itself = Clear_flg || Support;
			attack_setup();
			if(!starts_itself){attack_next();}
		}
		
	}
	//set point now when 
	void attack_setup () {
		// The queue and its index are reset together, so a new script always starts from its first
		// name.
		if (!GameOver) {
			attack_set_array.Clear ();
			now_attack_point = 0;
			if(!Clear_flg){
				if(!Support){
					// Every AnimeUp level uses an attacks0 row, so the list is never left empty
					// here; AnimeUp changes only the speed.
					if(attacks0.Length>0){
						string[]attacks = attacks0[	Random.Range(0, attacks0.Length)];
						foreach(string val in attacks){attack_set_array.Add(val);}
					}
				}else{
					Support = false;
					Support_Anime = true;
					// Foward_Support_Anime selects the row, 0..3 here and 0..4 for attacks_clear;
					// Down sets 0 or 3, Charged_End sets 2 and Stay sets 4, so
					// a revive right after Stay uses the last attacks_no row.
					string[]attacks =attacks_no[Mathf.Min(Foward_Support_Anime, attacks_no.Length - 1)];
					foreach(string val in attacks){attack_set_array.Add(val);}
					// attack_setup starts the new script itself, so its caller must not call
					// attack_next again after it returns from here.
					attack_next();
				}
			}else{
				Clear_flg = false;
				Clear_Anime = true;
				string[]attacks =attacks_clear[Foward_Support_Anime];
				foreach(string val in attacks){attack_set_array.Add(val);}
				attack_next();
			}
		}
	}

	/// <summary>
	/// Clear_flg and Support are checked before the queue position, so a clear or revive set in the
	/// middle of a script replaces the rest of that script at the next step.
	/// </summary>
	void attack_next () {
		if (!GameOver) {
			if(!Clear_flg){
				if(!Support){
					if(now_attack_point == attack_set_array.Count) {
						if (!Clear_Anime) {
							if(!Support_Anime){
								ani_attack ();
							}else{
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime = false;
							}
						}else{
							Clear_Animation();
							Clear_Anime = false;
						}
					}else{
						// The name must match a method of this class; Invoke with zero delay calls
						// it, and the index moves on first, so the called step's later attack_next
						// reads the following name.
						string anime_name = (string)attack_set_array[now_attack_point];
						Invoke (anime_name, 0);
						now_attack_point++;
					}
				}else{
					attack_setup();
				}
			}else{
				attack_setup();
			}
		}
	}
	/// <summary>
	/// Switches off all six attack colliders at once.
	/// </summary>
	void Collider_False() {
		Collider_C_Bottom.transform.collider.enabled=false;
		Collider_L_Bottom.transform.collider.enabled=false;
		Collider_R_Bottom.transform.collider.enabled=false;
		Collider_C.transform.collider.enabled=false;
		Collider_L.transform.collider.enabled=false;
		Collider_R.transform.collider.enabled=false;
	}
	void Up(float upkyori) {
		if (!GameOver) {
			// AnimeUp 0 gives a factor of 1.5 and AnimeUp 4 gives 2.5.
			speed_up=(AnimeUp/4.0f)+1.5f;
			if(FiverTime==false){
			// Duration is the distance divided by 43.33 and then by the factor: from z 15 to 2
			// this is 13/43.33 = 0.3, which gives 0.2 s at factor 1.5 and 0.12 s at factor 2.5.
			// With FiverTime true no tween runs and the queue stops at this step.
			speed = (ani.transform.position.z - upkyori)*(1/43.33333f) /speed_up;
				Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,upkyori)) .onComplete(delegate (AbstractGoTween theTween) { 
				Foward_Support_Anime = 0;
				attack_next();
				})
				);
			}
		}
	}

	/// <summary>
	/// Picks Run_Up at z of 15 or more and Run_Stay below it; frame events in those clips then call
	/// Up.
	/// </summary>
	void UpPlayer () {
		if (!GameOver) {
			if(FiverTime==false){
				audio.clip = sound_come;
				audio.Play ();
				if(ani.transform.position.z >= 15){
					ani.AniSpriteAnimator.Play ("Run_Up");
				}else{
					ani.AniSpriteAnimator.Play("Run_Stay");
				}
				
			}
		}
	}

	/// <summary>
	/// Tween time is the distance divided by 13, so a move from z 2 to 15 takes 1 s and a move from
	/// 2 to 10 takes about 0.62 s. Moving away from the target gives a negative time.
	/// </summary>
	void Down (float downPosition) {
		if (!GameOver) {
			speed = (downPosition - ani.transform.position.z)*(1/13f);
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,downPosition)).onComplete (delegate 
			(AbstractGoTween theTween) {
				// Only the targets 15 and 10 change the revive row; any other target keeps the
				// last value.
				if(downPosition==15f){
					Foward_Support_Anime=3;
				}else if(downPosition==10f){
					Foward_Support_Anime=0;
				}
				attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Revive step: backs the character to z 15 at the same 1/13 rate as Down, and does not change
	/// Foward_Support_Anime.
	/// </summary>
	void Down_Support () {
		if (!GameOver) {
			speed = (15f - ani.transform.position.z)*(1/13f);
			ani.AniSpriteAnimator.Play ("Run_Back");
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15f)).onComplete (delegate 
			(AbstractGoTween theTween) {
				attack_next();
			}));
		}
	}
	
	void Down15 () {	
		if (!GameOver) {
			Down (15.0f);
			ani.AniSpriteAnimator.Play ("Run_Back");
		}
	}

	void Down10 () {
		if (!GameOver) {
			Down (10.0f);
			ani.AniSpriteAnimator.Play ("Run5");
		}
	}

	/// <summary>
	/// The exact check z == 15 picks Run15; any other z, including 15.1, gets Run5.
	/// </summary>
	void Stay (float wait_num) {
		if (!GameOver) {
			if(ani.transform.position.z==15f){
				ani.AniSpriteAnimator.Play ("Run15");
			}else{
				ani.AniSpriteAnimator.Play ("Run5");
			}
			// Stay always sets row 4 when it finishes, so a revive queued after any Stay step uses
			// the clamped last attacks_no row.
			wait(wait_num,delegate(){Foward_Support_Anime=4;attack_next();});
		}
	}
	
	void Stay_wait03f () {
		Stay (0.3f);
	}

	void Stay_wait05f () {
		Stay (0.5f);
	}
	
	void Stay_wait1f () {
		Stay (1f);
	}

	void Stay_wait2f () {
		Stay (2.0f);
	}

	void Stay_wait5f () {
		ani.AniSpriteAnimator.Play("Run15");
		Stay (5.0f);
	}

	void Stay_wait5f_Down () {
		Stay (5.0f);
	}

	void Stay_wait01f () {
		ani.AniSpriteAnimator.Play("Run15");
		Stay (0.5f);
	}

	void Stay_wait01f_Down () {
		Stay (0.5f);
	}

	void Stay_wait01f_bug () {
		// Moves z to 15.1 over 0.1 s and advances after the same 0.1 s, without going through Stay
		// or changing Foward_Support_Anime.
		Go.to (ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f)));
		wait(0.1f,delegate(){attack_next();});
	}
	//=================animation event ===========
	void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){
		if (!GameOver) {
			// The checks below are separate ifs and not else-ifs, so a frame tagged with any
			// listed event runs its action no matter which other tags are present.
			if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15"|| clip.name == "Run_Stay") {
				tk2dSpriteAnimationFrame frames = clip.GetFrame(frameNo);			
				// Up_Start in a run clip is what moves the character forward to z 2 and later
				// resumes the queue.
				if (frames.eventInfo == "Up_Start") {
					Up (2f);		
				} if (frames.eventInfo == "Up_Start_Stay") {
					ani.AniSpriteAnimator.Play ("Run5");
					Up (2f);		
				} if (frames.eventInfo == "Ray_Cast" && Ray_flg==true) {
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg=false;
				} if (frames.eventInfo == "Shock_H0" || frames.eventInfo == "Shock_H1") {
					Manager.SendMessage("Back_shock_once");
				} if (frames.eventInfo == "Sound0") {
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
		}
	}
	
	/// <summary>
	/// The jump effect's Jump_Stand frame switches the character to its standing jump clip and
	/// starts fading the effect.
	/// </summary>
	void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){
		if (!GameOver) {
			if (clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame frames = clip.GetFrame(frameNo);
				if (frames.eventInfo == "Jump_Stand") {
					ani.AniSpriteAnimator.Stop ();
					ani.AniSpriteAnimator.Play ("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}				
			}
		}
	}
	
	//==================armin pos armin posiiton armin pos============
	void Punch_Center (){Camera_Pos=0;}
	/// <summary>
	/// These three handlers only record a position code, 0, 1 or 2, in Camera_Pos.
	/// </summary>
	void Punch_Left (){Camera_Pos=1;}
	void Punch_Right (){Camera_Pos=2;}
	
	//=============force charged attack ============================
	void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){
		// The Flash_Big frame is the only way a charged attack returns control to the queue,
		// through Charged_End.
		if (!GameOver) {
			if (clip.name == "Charged_Flash") {
				tk2dSpriteAnimationFrame frames = clip.GetFrame(frameNo);
				if (frames.eventInfo == "Flash_Big") {
					StartCoroutine(Charged_End());
				}
			}
		}
	}
	
	/// <summary>
	/// Queue step with no attack_next of its own; the queue resumes when the flash animation
	/// reaches its Flash_Big frame.
	/// </summary>
	void Charged_Animetion () {
		if (!GameOver) {
			StartCoroutine(Charged_Start());
		}
	}
	IEnumerator Charged_Start () {
		//start part
		audio.clip = sound_come;
		audio.Play ();
		ani.AniSpriteAnimator.Play ("Jump_Before");
		// The integer Random.Range excludes its upper bound, so this gives 0 (right) or 1 (left).
		int charged_attackdirection= Random.Range(0,2);//right or left
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,11f)).onComplete (delegate 
		(AbstractGoTween theTween) {
			if(charged_attackdirection == 0){
				ani.AniSpriteAnimator.Play ("Charged_Fead");//right
			}else{
				ani.AniSpriteAnimator.Play("Charged_Fead_left");//left
			}
		}));
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		// The two branches mirror each other: the left side flips the rotation by 180 degrees and
		// negates the x offsets and the sweep targets.
		if(charged_attackdirection == 0){//rightplay
			Fook.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			Ani_Human.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			Fook.transform.localPosition = new Vector3 (1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3 (1f, -0.45f, 1.25f);
			charged_attack=9;
			charged_attacknum=0;
			charged_attack_human=-1;
			charged_attack_fook=-2;
		}else{//left
			Fook.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			Ani_Human.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			Fook.transform.localPosition = new Vector3 (-1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3 (-1f, -0.45f, 1.25f);
			charged_attack=-9f;
			charged_attacknum=1;
			charged_attack_human=1f;
			charged_attack_fook=2f;
		}
		
		yield return new WaitForSeconds (0.1f);
		//prepare attack
		Go.to(ani.transform, 0.4f, new GoTweenConfig().position(new Vector3(charged_attack,ani.transform.position.y,2f)));
		yield return new WaitForSeconds (0.6f);
		Warning[3].SendMessage("OnSound");
		for(int i=0; i<=2;i++){
			Warning[i].transform.renderer.enabled =true;
		}
		yield return new WaitForSeconds (0.5f);
		Go.to(Fook.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(0,-0.6f,1.5f)));
		Warning[3].SendMessage("OffSound");
		audio.clip = soundfook;
		audio.Play ();
		yield return new WaitForSeconds (0.5f);
		for(int i=0; i<=2;i++){
			Warning[i].transform.renderer.enabled=false;
		}
		Go.to(Ani_Human.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human,-0.45f,1.25f)));
		yield return new WaitForSeconds (0.15f);
		Go.to(Fook.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook,-0.6f,1.5f)));
		if(charged_attacknum==0){
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1, 1, 1, 1);
			yield return new WaitForSeconds (0.11f);
			// Right attacks sweep the R, C and L bottom colliders in that order and left attacks
			// sweep them in reverse. Each collider stays on for about 0.1 s and is switched off
			// whatever the value of Collider_Flg.
			if(Collider_Flg==true){
				Collider_R_Bottom.collider.enabled=true;
			}
			audio.clip = sound_attack;
			audio.Play ();
			yield return new WaitForSeconds (0.11f);
			Collider_R_Bottom.collider.enabled=false;
			if(Collider_Flg==true){
				Collider_C_Bottom.collider.enabled=true;
			}
			Smoke.transform.renderer.enabled=true;
			// Sends Send_Pos as it stands now, that is the value from the previous item step,
			// because this run's item step comes later.
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			human_efect.transform.localPosition = new Vector3 (0, -0.06f, 0.1f);
			human_efect.transform.renderer.enabled=true;
			human_efect.Ani_EfectSpriteAnimator.Play ("Charged_Attack");
			yield return new WaitForSeconds (0.1f);
			Collider_C_Bottom.collider.enabled=false;
			if(Collider_Flg==true){
				Collider_L_Bottom.collider.enabled=true;
			}
			yield return new WaitForSeconds (0.1f);
			Collider_L_Bottom.collider.enabled=false;
			// After a right attack the back sprite is placed at x -5, and after a left attack at x
			// 5, before it is tweened to the centre.
			Ani_Human_Back.transform.position = new Vector3(-5f,0f,0f);
		}else{
			yield return new WaitForSeconds (0.11f);
			if(Collider_Flg==true){
				Collider_L_Bottom.collider.enabled=true;
			}
			audio.clip = sound_attack;
			audio.Play ();
			yield return new WaitForSeconds (0.11f);
			Collider_L_Bottom.collider.enabled=false;
			if(Collider_Flg==true){
				Collider_C_Bottom.collider.enabled=true;
			}
			Smoke.transform.renderer.enabled=true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			human_efect.transform.localPosition = new Vector3 (0, 0f, 0.1f);
			human_efect.transform.renderer.enabled=true;
			human_efect.Ani_EfectSpriteAnimator.Play ("Charged_Attack");
			
			yield return new WaitForSeconds (0.1f);
			Collider_C_Bottom.collider.enabled=false;
			if(Collider_Flg==true){
				Collider_R_Bottom.collider.enabled=true;
			}
			yield return new WaitForSeconds (0.1f);
			Collider_R_Bottom.collider.enabled=false;
			Ani_Human_Back.transform.position = new Vector3(5f,0f,0f);
		}
	        //end part
		yield return new WaitForSeconds (1f);
		// Item_flg is consumed once here. An Armin x strictly inside ±1.25 counts as centre and
		// sends 1 or 2; any other x sends 0.
		if(Item_flg==true){
			armin_pos = Armin.transform.position;
			if(armin_pos.x<1.25 && armin_pos.x>-1.25){
				Send_Pos = Random.Range(1,3);//if armin is center, 1 or 2
			}else{
				Send_Pos =0;
			}
			this.Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
			Item_flg=false;
		}
		Go.to(Ani_Human_Back.transform, 1.5f, new GoTweenConfig().position(new Vector3(0f, -4f, 15f)));
		yield return new WaitForSeconds (1.4f);
		// The flash clip's Flash_Big event then starts Charged_End.
		Flash.transform.renderer.enabled=true;
		Flash.FlashAnimator.Play("Charged_Flash");
		audio.clip = soundflash;
		audio.Play ();
	}
	
	/// <summary>
	/// Restores the attack sprite and the back sprite, widens the flash on x over 0.2 s, then hides
	/// it and puts the character back at z 15 before advancing.
	/// </summary>
	IEnumerator Charged_End () {
		Ani_Human.SetSprite("アニ斬り1");
		human_efect.transform.renderer.enabled=false;
		Ani_Human_Back.transform.position = new Vector3(5f,0f,0f);
		Go.to(Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2.0f, 1f, 1f)));
		yield return new WaitForSeconds (0.2f);
		Flash.transform.renderer.enabled=false;
		Flash.transform.scaleTo (1.0f, 1.0f, false);
		ani.transform.position = new Vector3(0f,-6f, 15f);
		ani.AniSpriteAnimator.Play("Run15");
		// Row 2 marks a revive or clear that begins right after a charged attack.
		Foward_Support_Anime=2;
		attack_next();
	}

	//=========update anime speed=============================
	void Speed_Up () {
		// Increases only while AnimeUp is 3 or less, so the highest level is 4; each increase also
		// arms the ray effect.
		if (AnimeUp <= 3) {
			AnimeUp++;
			Ray_flg=true;
			Camera.main.SendMessage ("AnimeSpeed",AnimeUp);
		}
	}

	void Speed_Down () {
		if (AnimeUp > 0){
			AnimeUp--;
			Camera.main.SendMessage ("AnimeSpeed",AnimeUp);
		}
	}
	
	//=============animation stop ===========
	void Clear () {
		// The flag is read at the next attack_next, which swaps the current script for an
		// attacks_clear row.
		Clear_flg=true;
		Collider_Flg=false;
	}

	/// <summary>
	/// Like Clear, Support waits for the next attack_next, which then loads a revive row; colliders
	/// stay off until Fiver_End.
	/// </summary>
	void Fiver_Start () {
		Support=true;
		Collider_Flg=false;
	}

	/// <summary>
	/// Restarts the whole entry sequence after 3 s; the clear and revive flags are left unchanged.
	/// </summary>
	void Fiver_End () {
		FiverTime=false;
		Collider_Flg=true;

		wait(3f,delegate(){Start_Animation();});
	}
	void ShotBtnPush(){
		shotbtn_cnt ++;
		// Uses equality, so only the third press triggers Clear and later presses do nothing.
		if(shotbtn_cnt==3){
			Clear ();
		}
	}
	void Item_Come () {
		Item_flg=true;
	}
	//==========wait=================
	
	void wait (float sec,System.Action cb)	{StartCoroutine (myWaitForSeconds (sec,cb));}
	/// <summary>
	/// Runs the callback once, sec seconds after the wait starts; a null callback is skipped.
	/// </summary>
	private IEnumerator myWaitForSeconds (float sec,System.Action cb)	{
		yield return new WaitForSeconds (sec);
		if (cb != null){
			cb ();
		}
	}
	//=========effest function =============
	public IEnumerator GoRGBA255 (tk2dSprite sprite,float sec,System.Action cb){
		float aTime = 0;
		
		// aTime rises at half the frame time, so the fade lasts about twice sec.
		while (aTime < sec) {
			aTime += Time.deltaTime/2f;
			// No frame is yielded while the ratio is 0.4 or less, so that part of the loop
			// completes within a single frame. With sec 2 the grey level then rises from 0.4 to 1
			// over about 2.4 s, and alpha stays unchanged.
			if(aTime/sec > 0.4f){
				sprite.color = new Color (aTime/sec, aTime/sec, aTime/sec, sprite.color.a);//RGB255
				yield return 0;
			}
		}
		
		if (cb != null)	{
			cb ();
		}
		yield return 0;
	}
	
	public IEnumerator GoRGBA40 (tk2dSprite sprite,float sec,System.Action cb){
		float aTime = 0;		
		// Runs for about 1 s at half the frame time, darkening RGB from 1 to about 0.5 while
		// keeping alpha.
		while (aTime < 0.5f) {
			aTime += Time.deltaTime/2f;
			sprite.color = new Color (1-aTime, 1-aTime, 1-aTime, sprite.color.a);//RGB255
			yield return 0;
		}
		
		if (cb != null)	{
			cb ();
		}
		yield return 0;
	}	
}
