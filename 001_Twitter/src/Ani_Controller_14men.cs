/*
 * Drives one character through a repeating attack loop built from tk2d sprite animations, GoKit
 * tweens and coroutines. Start fades it in and runs it forward. attack_setup then fills
 * attack_set_array with method names from one of three tables, and attack_next calls those methods
 * one at a time through Invoke. Each step ends by calling attack_next again, from a tween or wait
 * callback or, for the charged attack, from a frame event on the flash animation. Methods such as
 * Speed_Up, Clear, Fiver_Start and Item_Come set fields that the loop reads at its next step.
 * Foward_Support_Anime records where the last move ended, so a later support or clear sequence
 * picks a matching row.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_14men : MonoBehaviour {
	
	private Ani ani;
	private void setAni(Ani o){ ani = o; }
	
	private Shadow shadow;
	private void setShadow(Shadow o){ shadow = o; }
	
	private Ani_jump_efect jumpefect;
	private void setAni_jump_efect(Ani_jump_efect o){ jumpefect = o; }
	
	private Charged_Flash Flash;
	private void setCharged_Flash(Charged_Flash o){ Flash = o; }
	
	private Ani_Human_Efect human_efect;
	private void setAni_Human_Efect(Ani_Human_Efect o){ human_efect = o; }
	
	public GameObject Manager;
	public GameObject Helper_Manager;
	public GameObject Armin_Controller;
	public GameObject Armin;
	public GameObject JumpEfect;
	public GameObject Collider_C, Collider_L, Collider_R,Collider_C_Bottom, Collider_L_Bottom, Collider_R_Bottom;
	public GameObject Mud, Mud2, Smoke;
	public tk2dSprite SmokeSprite;
	public GameObject Shoot_Btn;
	public GameObject Efect_Ray;
	public GameObject Boomeran, Throw;
	public GameObject[] Warning;
	public tk2dSprite Ani_Human;
	public GameObject Fook, Ani_Human_Back;
	
	public AudioClip sound_jump, sound_fall, sound_hand, sound_come, sound_attack, soundfook, soundflash;
	
	private int Attack_Pos;
	private int Attack_Cnt;
	public int Send_Pos;
	public int AnimeUp;
	
	
	public bool Collider_Flg= true;
	private bool GameOver;
	public bool FiverTime;
	public bool Support;
	public bool Support_Anime;
	public bool Ray_flg;
	public bool Clear_flg;
	public bool Clear_Anime;
	public bool Clear_Logo;
	public bool Item_flg;
	
	public int Foward_Support_Anime;
	public int shotbtn_cnt;

	/// <summary>
	/// Each row is a sequence of method names that attack_next passes to Invoke, so every string
	/// must match a method of this class exactly. attack_setup picks one row at random per cycle.
	/// </summary>
	private string[][] attacks0 = {new string[]{"Stay_wait1f", "Charged_Animetion", "Stay_wait1f"}};
	/// <summary>
	/// Rows are indexed by Foward_Support_Anime. Row 0 runs back to z 15 first, and row 3 waits
	/// without forcing the Run15 clip.
	/// </summary>
	private string[][] attacks_no = {new string[]{"Down_Support", "Stay_wait5f"},
		new string[]{"Jump_Down_Support", "Stay_wait5f"},
		new string[]{"Stay_wait5f"},
		new string[]{"Stay_wait5f_Down"},
	};
	/// <summary>
	/// The fifth row exists because Stay leaves Foward_Support_Anime at 4, and this table is
	/// indexed without a cap.
	/// </summary>
	private string[][] attacks_clear = {new string[]{"Down_Support", "Stay_wait01f"},
		new string[]{"Jump_Down_Support", "Stay_wait01f"},
		new string[]{"Stay_wait01f"},
		new string[]{"Stay_wait01f_Down"},
		new string[]{"Stay_wait01f_bug"}
	};
	
	public float speed;
	public float speed_up;
	

	public float jump_speed;
	public float jump_yieldTime;
	public float punch_yieldTime;
	public float boomeran_yieldTime;
	public float shadow_speed;
	public float jump_change_speed;
	
	private int Attack_Num;
	private int Camera_Pos;
	public int Boomeran_Cnt;
	public Vector2 armin_pos;
	public Vector3 Boomeran_pos;
	
	/// <summary>
	/// Holds the queue of method names for the current cycle. now_attack_point is the index of the
	/// next one to invoke, and it equals Count once the cycle is used up.
	/// </summary>
	public System.Collections.ArrayList attack_set_array;
	public int now_attack_point;
	// Use this for initialization
	void Start () {
		// Resets the time scale so the WaitForSeconds delays used throughout run at normal speed.
		Time.timeScale = 1f;
		
		attack_set_array = new System.Collections.ArrayList();
		// The three callbacks are set before Start_Animation plays anything, so frame events from
		// the first clips are not lost. Assigning with = replaces any handler already on these
		// animators.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		
		Start_Animation();
		
		
	}
	
	//-------------- Animation ----------------

	void Start_Animation(){
		if( !GameOver ){
			ani.AniSpriteAnimator.Play("Run15");
			// Fades the sprite in from dark to full tint while it runs forward. The first tween
			// starts after 1 s, and the attack loop begins 1 s after the move to z 15 ends.
			StartCoroutine(GoRGBA255(ani.AniSprite, 2f, () => {}));
			wait(1f, () => {
				Go.to(ani.transform, 2.0f, new GoTweenConfig()
				      .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f))
				      .onComplete((theTween) => {
					wait(1f, () => {
						ani_attack();
					});
				}));
			});
		}
	}

	/// <summary>
	/// Runs the character back to z 43 and darkens it. No attack is queued afterwards.
	/// </summary>
	void FeverEnd_Animation(){
		if( !GameOver ){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, () => {
				Go.to(ani.transform, 2.0f, new GoTweenConfig()
				      .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f)));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () => {}));
			});
		}
	}

	void Clear_Animation(){
		if( !GameOver ){
			// Colliders are turned off first so the exit run cannot hit anything. Manager gets
			// Clear_moji 3 s after this starts: a 1 s wait, then a further 2 s.
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, () => {
				Go.to(ani.transform, 2.0f, new GoTweenConfig()
				      .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f)));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () => {}));
				wait(2f, () => {
					Manager.SendMessage("Clear_moji");
				});
			});
		}
	}

	private void ani_attack(){
		if( !GameOver ){
			attack_setup();
			// attack_setup has already started the queue itself in the support and clear branches,
			// which moves now_attack_point to 1. So this only fires for the normal attacks0 row.
			if (now_attack_point == 0) attack_next();
		}
	}
	
	void attack_setup(){
		if( !GameOver ){
			attack_set_array.Clear();
			now_attack_point = 0;
			
			if( !Clear_flg ){
				if( !Support ){
					// attacks0 is queued at every AnimeUp level. AnimeUp changes only the speed
					// used in Up.
					if( AnimeUp >= 0 ){
						string[] attacks;
						attacks = attacks0[Random.Range(0,attacks0.Length)];
						foreach (string attack in attacks){
							attack_set_array.Add(attack);
						}
					}
				}else{
					
					// Each flag is used once: it is cleared here and Support_Anime takes over, so
					// that attack_next sends Wire_Action when this short queue ends.
					Support = false;
					Support_Anime = true;
					
					string[] attacks;
					// Foward_Support_Anime picks the row, so it must stay between 0 and 3 here.
					// Stay sets it to 4, which has a row only in attacks_clear, so it is capped at
					// the last row of attacks_no.
					attacks = attacks_no[Mathf.Min(Foward_Support_Anime, attacks_no.Length - 1)];
					foreach (string attack in attacks){
						attack_set_array.Add(attack);
					}
					// The outer ani_attack sees the set started and does not call attack_next
					// again.
					attack_next();
				}
			}else{
				
				Clear_flg = false;
				Clear_Anime = true;
				
				string[] attacks;
				attacks = attacks_clear[Foward_Support_Anime];
				foreach (string attack in attacks){
					attack_set_array.Add(attack);
				}
				attack_next();
			}
		}
	}
	void attack_next(){
		if( !GameOver ){
			// A Clear_flg or Support set in the middle of a cycle takes effect here. The rest of
			// the current queue is dropped and attack_setup builds the special sequence at once.
			if( !Clear_flg ){
				if( !Support ){
					// When the queue is empty, a normal cycle starts over. A support sequence
					// hands off to Helper_Manager, and a clear sequence runs the exit animation.
					if(now_attack_point == attack_set_array.Count){
						if( !Clear_Anime ){
							if( !Support_Anime ){
								ani_attack();
							}else{
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime = false;
							}
						}else{
							Clear_Animation();
							Clear_Anime = false;
						}
					}else{
						
						string method_name = (string)attack_set_array[now_attack_point];
						
						// A delay of 0 lets the method run on a later update instead of nesting
						// inside the current callback. The cursor moves forward right away, so the
						// invoked step only needs to call attack_next when it finishes.
						Invoke(method_name, 0.0f);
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
	
	void Collider_False(){
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;
	}
	
	

	/// <summary>
	/// Moves the character forward to z = upkyori. The tween lasts longer the farther it travels
	/// and shorter as AnimeUp grows. Example: from z 15 to 2 at AnimeUp 0, speed_up is 1.5 and the
	/// duration is 13*0.9/39/1.5 = 0.2 s; at AnimeUp 2 it is 0.15 s.
	/// </summary>
	void Up(float upkyori){
		if( !GameOver && !FiverTime ){
			speed_up = AnimeUp*0.25f+1.50f;
			speed = (ani.transform.position.z-upkyori)*0.90f/39.0f/speed_up;
			Go.to(ani.transform, speed,new GoTweenConfig()
			      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,upkyori))
			      .onComplete( (theTween) => {
				Foward_Support_Anime = 0;
				attack_next();
			}));
		}
	}

	void UpPlayer(){
		if( !GameOver && !FiverTime ){
			audio.clip = sound_come;
			audio.Play();
			// The Run_Up or Run_Stay clip is expected to raise an Up_Start or Up_Start_Stay frame
			// event, which calls Up through HandledAnimationEvent.
			if( ani.transform.position.z >= 15f ){
				ani.AniSpriteAnimator.Play("Run_Up");
			}else{
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
		}
	}

	void Down(float downPosition){
		if( !GameOver ){
			// The duration is in proportion to distance. Example: from z 2 back to 15 gives
			// 13*0.9/11.7 = 1.0 s.
			speed = (downPosition-ani.transform.position.z)*0.90f/11.7f;
			Go.to(ani.transform, speed, new GoTweenConfig()
			      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,downPosition))
			      .onComplete((theTween) => {	
				// Exact float comparison works because Down15 and Down10 pass these literal
				// values. Any other target leaves Foward_Support_Anime unchanged.
				if( downPosition == 15.0f ){
					Foward_Support_Anime = 3;
				}else if( downPosition == 10.0f ){
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}

	void Down_Support(){
		if( !GameOver ){
			speed = (15.0f-ani.transform.position.z)*0.90f/11.7f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, speed,new GoTweenConfig()
			      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,15.0f))
			      .onComplete((theTween) => { attack_next();}));
		}
	}
	
	void Down15(){
		
		if( !GameOver ){
			Down(15.0f);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	
	void Down10(){
		
		if( !GameOver ){
			Down(10.0f);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
	void Stay(float wait_num){
		if( !GameOver ){
			// Only an exact z of 15, as left by the Down tweens or by Charged_End, selects Run15;
			// any other position uses Run5.
			if(ani.transform.position.z == 15.0f){
				ani.AniSpriteAnimator.Play("Run15");
			}else{
				ani.AniSpriteAnimator.Play("Run5");
			}
			wait(wait_num, () => {
				// Setting 4 means a clear sequence that starts now takes the last row of
				// attacks_clear, while the support table caps it at 3.
				Foward_Support_Anime = 4;
				attack_next();
			});
		}
	}
	
	void Stay_wait03f(){
		
		Stay(0.3f);
	}
	void Stay_wait05f(){
		
		Stay(0.5f);
	}
	void Stay_wait1f(){
		
		Stay(1.0f);
	}
	void Stay_wait2f(){
		
		Stay(2.0f);
	}
	
	void Stay_wait5f(){
		
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5.0f);
	}
	void Stay_wait5f_Down(){
		
		Stay(5.0f);
	}
	void Stay_wait01f(){
		
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}
	
	void Stay_wait01f_Down(){
		
		Stay(0.5f);
	}
	void Stay_wait01f_bug(){
		
		// Nudges the character to z 15.1 over 0.1 s and continues after the same 0.1 s. That z no
		// longer equals 15, so a later Stay plays Run5.
		Go.to(ani.transform, 0.10f, new GoTweenConfig()
		      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f)));
		wait(0.10f, () => {attack_next();});
	}
	
	void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if( !GameOver ){
			// Only the five running clips are inspected. Frame event names on any other clip are
			// ignored.
			if( clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay" ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Up_Start" )
				{
					Up(2.0f);
				}
				if (frame.eventInfo == "Up_Start_Stay" )
				{
					ani.AniSpriteAnimator.Play("Run5");
					Up(2.0f);
				}
				if (frame.eventInfo == "Ray_Cast" )
				{
					// Ray_flg is set by Speed_Up and cleared here, so each speed increase fires
					// the ray once, at the next Ray_Cast frame.
					if( Ray_flg ){
						Efect_Ray.SendMessage("EfectRay_Enabled_True");
						Ray_flg = false;
					}
				}
				if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1")
				{
					Manager.SendMessage("Back_shock_once");
				}
				if (frame.eventInfo == "Sound0" )
				{
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
		}
	}
	void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if( !GameOver ){
			if( clip.name == "Jump_Efect" ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Jump_Stand" )
				{
					
					// Stop comes before Play so the Jump_Stand clip restarts from its first frame
					// even if it is already playing.
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}
	
	void Punch_Center(){
		Camera_Pos = 0;
		
	}
	
	void Punch_Left(){
		Camera_Pos = 1;
		
	}
	
	void Punch_Right(){
		
		Camera_Pos = 2;
	}
	
	void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if( !GameOver ){
			if( clip.name == "Charged_Flash" ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Flash_Big" )
				{
					// This frame event is what resumes the attack queue after Charged_Animetion,
					// since Charged_Start never calls attack_next itself.
					StartCoroutine(Charged_End());
				}
			}
		}
	}
	
	void Charged_Animetion(){
		if( !GameOver ){
			StartCoroutine(Charged_Start());
		}
	}
	
	/// <summary>
	/// Plays the charged attack as a timed script. Direction 0 goes to x 9 and sweeps the bottom
	/// colliders right, centre, left; direction 1 mirrors this. Each collider stays on 0.1 s and is
	/// only enabled while Collider_Flg is true. The off switches run regardless, so a sweep is
	/// never left on.
	/// </summary>
	IEnumerator Charged_Start(){
		audio.clip = sound_come;
		audio.Play();
		ani.AniSpriteAnimator.Play("Jump_Before");
		int charged_attackdirection;
		// Random.Range with ints excludes the upper bound, so this is 0 or 1 with equal chance.
		charged_attackdirection = Random.Range(0,2);
		
		Go.to(ani.transform, 0.10f, new GoTweenConfig()
		      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,11f))
		      .onComplete((theTween) => {
			if( charged_attackdirection == 0 ){
				ani.AniSpriteAnimator.Play("Charged_Fead");
			}else{
				ani.AniSpriteAnimator.Play("Charged_Fead_left");
			}
		}));
		
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		// The hook and the human sprite are placed on the side the character charges to, and later
		// slide out past the other side to ±2 and ±1.
		if( charged_attackdirection == 0 ){
			Fook.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			Ani_Human.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			Fook.transform.localPosition = new Vector3(1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(1f,-0.45f,1.25f);
			charged_attack = 9f;
			charged_attacknum = 0;
			charged_attack_human = -1f;
			charged_attack_fook = -2f;
		}else{
			Fook.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			Ani_Human.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			Fook.transform.localPosition = new Vector3(-1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1f,-0.45f,1.25f);
			charged_attack = -9f;
			charged_attacknum = 1;
			charged_attack_human = 1f;
			charged_attack_fook = 2f;
			
		}
		yield return new WaitForSeconds(0.10f);
		
		Go.to(ani.transform, 0.30f, new GoTweenConfig()
		      .position(new Vector3(charged_attack,ani.transform.position.y,2.0f)));
		
		yield return new WaitForSeconds(0.4f);
		// Warning needs at least four entries: index 3 carries the warning sound, and 0 to 2 are
		// shown for 0.7 s.
		Warning[3].SendMessage("OnSound");
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = true;
		}
		
		yield return new WaitForSeconds(0.30f);
		
		Go.to(Fook.transform, 0.30f, new GoTweenConfig()
		      .localPosition(new Vector3(0f,-0.6f,1.5f)));
		Warning[3].SendMessage("OffSound");
		audio.clip = soundfook;
		audio.Play();
		yield return new WaitForSeconds(0.4f);
		
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = false;
		}
		
		Go.to(Ani_Human.transform, 0.6f, new GoTweenConfig()
		      .localPosition(new Vector3(charged_attack_human,-0.45f,1.25f)));
		yield return new WaitForSeconds(0.10f);
		Go.to(Fook.transform, 0.6f, new GoTweenConfig()
		      .localPosition(new Vector3(charged_attack_fook,-0.6f,1.5f)));
		
		if( charged_attacknum == 0 ){
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			yield return new WaitForSeconds(0.10f);
			if( Collider_Flg ){Collider_R_Bottom.collider.enabled = true;}
			audio.clip = sound_attack;
			audio.Play();
			yield return new WaitForSeconds(0.10f);
			Collider_R_Bottom.collider.enabled = false;
			if( Collider_Flg ){
				Collider_C_Bottom.collider.enabled = true;
			}
			Smoke.transform.renderer.enabled = true;
			// Passes the Send_Pos left over from the last item drop, because the new value is only
			// chosen further down.
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			human_efect.transform.localPosition = new Vector3(0f, -0.06f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			yield return new WaitForSeconds(0.10f);
			Collider_C_Bottom.collider.enabled = false;
			if( Collider_Flg ){
				Collider_L_Bottom.collider.enabled = true;
			}
			yield return new WaitForSeconds(0.10f);
			Collider_L_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(-5.0f,0,0);
		}else{
			yield return new WaitForSeconds(0.10f);
			if( Collider_Flg ){Collider_L_Bottom.collider.enabled = true;}
			audio.clip = sound_attack;
			audio.Play();
			yield return new WaitForSeconds(0.10f);
			Collider_L_Bottom.collider.enabled = false;
			if( Collider_Flg ){
				Collider_C_Bottom.collider.enabled = true;
			}
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			human_efect.transform.localPosition = new Vector3(0f, 0f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			yield return new WaitForSeconds(0.10f);
			Collider_C_Bottom.collider.enabled = false;
			if( Collider_Flg ){
				Collider_R_Bottom.collider.enabled = true;
			}
			yield return new WaitForSeconds(0.10f);
			Collider_R_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(5.0f,0,0);
		}
		yield return new WaitForSeconds(1.0f);
		if(Item_flg){
			armin_pos = Armin.transform.position;
			// If Armin is near the centre (|x| below 1.25), the drop goes to lane 1 or 2 at
			// random; otherwise it goes to lane 0. Item_flg is cleared so each Item_Come produces
			// one drop.
			if( armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
				Send_Pos = Random.Range(1,3);
			}else{
				Send_Pos = 0;
			}
			Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
			Item_flg = false;
		}
		Go.to(Ani_Human_Back.transform, 1.5f, new GoTweenConfig()
		      .position(new Vector3(0.0f,-4.0f, 15f)));
		yield return new WaitForSeconds(1.40f);
		Flash.transform.renderer.enabled = true;
		// The Flash_Big frame in this clip calls FlashAnimationEvent, which starts Charged_End.
		Flash.FlashAnimator.Play("Charged_Flash");
		audio.clip = soundflash;
		audio.Play();
		
		
	}
	
	IEnumerator Charged_End(){
		Ani_Human.SetSprite("アニ斬り1");
		human_efect.transform.renderer.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(5.0f,0,0);
		Go.to(Flash.transform, 0.20f, new GoTweenConfig()
		      .scale(new Vector3(2f,1,1)));
		yield return new WaitForSeconds(0.20f);
		Flash.transform.renderer.enabled = false;
		Flash.transform.scaleTo(1.0f, 1f);

		// The character is placed straight back at z 15 without a tween. Foward_Support_Anime 2
		// means a support or clear sequence started next only waits.
		ani.transform.position = new Vector3(0, -6, 15f);
		ani.AniSpriteAnimator.Play("Run15");
		Foward_Support_Anime = 2;
		attack_next();
		
	}
	
	void Speed_Up(){
		// Caps AnimeUp at 4, so Up's speed_up ranges from 1.5 to 2.5.
		if(AnimeUp <= 3){
			AnimeUp = AnimeUp+1;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	void Speed_Down(){
		if(AnimeUp > 0){
			AnimeUp = AnimeUp-1;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	void Clear(){
		// Only sets flags. The clear sequence starts the next time attack_next runs.
		Clear_flg= true;
		Collider_Flg = false;
	}
	void Fiver_Start(){
		Support = true;
		Collider_Flg = false;
	}
	void Fiver_End(){
		FiverTime = false;
		Collider_Flg = true;
		// Restarts from the fade-in and run forward 3 s later, which begins a new attack cycle.
		wait(3f, () => {
			Start_Animation();
		});
	}
	
	void ShotBtnPush(){
		shotbtn_cnt = shotbtn_cnt+1;
		// Only the third push triggers Clear. Later pushes go past 3 and do nothing more.
		if( shotbtn_cnt == 3 ){
			Clear ();
		}
	}
	
	
	void Item_Come(){
		Item_flg = true;
	}
	
	void wait(float sec, System.Action cb){
		// Runs the callback after sec seconds as a coroutine on this component, so it stops if the
		// object is deactivated before then.
		StartCoroutine(myWaitForSeconds(sec, cb));
	}
	IEnumerator myWaitForSeconds(float sec, System.Action cb){
		yield return new WaitForSeconds(sec);
		if (cb != null) {
			cb();
		}
	}
	
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb) {
		float aTime = 0f;
		// Time runs at half speed, so sec 2 takes about 4 s. Until the ratio passes 0.40 the loop
		// does not yield, so the first visible tint is just above 0.4 and rises to 1.
		while (aTime < sec) {
			aTime += Time.deltaTime/2;
			if( aTime/sec > 0.40f ){
				sprite.color = new Color( aTime/sec, aTime/sec, aTime/sec, sprite.color.a);
				yield return 0;	
			}
		}
		if (cb != null) {
			cb();
		}
		yield return 0;
	}
	
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb) {

		float aTime = 0f;
		// Darkens the tint from 1 toward 0.5 over about 1 s, since aTime also advances at half
		// speed here. Alpha is kept.
		while (aTime < 0.5f) {
			aTime += Time.deltaTime/2;
			sprite.color = new Color( (1-aTime), (1-aTime), (1-aTime) , sprite.color.a);
			yield return 0;	
		}
		if (cb != null) {
			cb();
		}
		yield return 0;
	}
	
}
