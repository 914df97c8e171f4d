/*
 * Runs an enemy's attack loop, stepping through sequences of method names. attack_setup fills
 * attack_set_array with one row of names. Normally that row is picked at random from attacks0,
 * never the same row twice in a row. When Support or Clear_flg is set, it instead takes the row of
 * attacks_no or attacks_clear indexed by Foward_Support_Anime. attack_next calls the next name
 * through Invoke. Each step must lead back to attack_next, through a tween's onComplete, a wait
 * callback or a sprite animation event, or the loop stops. The three event handlers set up in
 * Start branch on frame eventInfo strings to aim punches, move boomerangs and open collider hit
 * windows. Flags such as GameOver, Collider_Flg, Item_flg and AnimeUp are shared by every step and
 * change timing, hits and bullet-lift messages.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// All sounds play through this object's own audio source. The Warning array needs at least four
/// entries: indices 0, 1 and 2 are the left, centre and right lamps, switched by their renderers,
/// and index 3 receives OnSound and OffSound.
/// </summary>
public class Ani_Controller_27men : MonoBehaviour {
	
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private Charged_Flash Flash;
	private Ani_Human_Efect human_efect;
	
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
	public GameObject Boomeran_R;
	public GameObject Throw;
	public GameObject Throw_R;
	public GameObject[] Warning;
	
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

	/// <summary>
	/// Gates only the enabling of hit colliders. Disabling still happens when it is false. Clear,
	/// Fiver_Start and Clear_Animation clear it, and Fiver_End sets it again.
	/// </summary>
	private bool Collider_Flg = true;
	/// <summary>
	/// Allows one Bullet_Lift_Came or Bullet_Lift_Came2 message. The first hit that sends one
	/// clears it, and only Item_Come sets it again.
	/// </summary>
	private bool Item_flg = true;

	/// <summary>
	/// Almost every step returns early while this is true, so no further attack_next call is made
	/// and the loop halts.
	/// </summary>
	private bool GameOver = false;
	private bool FiverTime = false;

	/// <summary>
	/// Read by attack_next and attack_setup. When set, the current sequence is dropped in favour of
	/// a support row, and Support_Anime marks that the row is running so Wire_Action is sent when
	/// it ends.
	/// </summary>
	private bool Support = false;
	private bool Support_Anime = false;
	private bool Ray_flg = false;
	/// <summary>
	/// Clear_flg works like Support but selects attacks_clear. Clear_Anime marks that the clear row
	/// is running, so Clear_Animation follows when it ends.
	/// </summary>
	private bool Clear_flg = false;
	private bool Clear_Anime = false;
	private bool Clear_Logo = false;

	/// <summary>
	/// Set by the third ShotBtnPush. From then on, bullet lifts use the Bullet_Lift_Came2 message.
	/// </summary>
	private bool Bulet_gold = false;

	/// <summary>
	/// Holds 0, 1 or 2 (centre, left, right) for punches and boomerangs, and 3 or 4 for jump
	/// landings. The value comes from the x of Armin at the moment of aiming.
	/// </summary>
	private int Attack_Pos;
	private int PunchAtPos;
	private int BoomeranAtPos;
	private float BoomeranPos;
	private int Send_Pos;
	/// <summary>
	/// Speed level, kept in 0..4 by Speed_Up and Speed_Down. Most durations subtract a multiple of
	/// it. For example, jump_yieldTime = 0.2 - AnimeUp * 0.05 is 0.2 s at level 0 and 0 s at level
	/// 4.
	/// </summary>
	private int AnimeUp;
	private int Attack_Num;
	/// <summary>
	/// Set to 0, 1 or 2 by Punch_Center, Punch_Left and Punch_Right. It picks the C, R or L punch
	/// clip only when the arm is centred.
	/// </summary>
	private int Camera_Pos;

	/// <summary>
	/// The index into the five rows of attacks_no and attacks_clear. Each finishing step stores a
	/// value from 0 to 4 here, so a support or clear row always starts from the pose the last step
	/// ended in.
	/// </summary>
	private int Foward_Support_Anime = 0;
	/// <summary>
	/// Counts Loop_cnt events of Boomeran_Motion2. The third event moves on to Boomeran_Motion3.
	/// </summary>
	private int Boomeran_Cnt = 0;

	private int shotbtn_cnt = 0;
	
	private float speed;
	private float speed_up;
	private float jump_speed;
	private float jump_yieldTime;
	private float punch_yieldTime;
	private float boomeran_yieldTime;
	
	private float shadow_speed;
	private Vector2 armin_pos;
	
	private Vector3 Boomeran_pos;
	private float jump_change_speed;
	
	private int attack_number_first;
	private int attack_number_second;
	
	/// <summary>
	/// The current sequence of step method names, consumed in order by attack_next.
	/// now_attack_point is the index of the next name to run.
	/// </summary>
	public ArrayList attack_set_array;
	public int now_attack_point;
	
	/// <summary>
	/// Each row is one attack sequence. Every entry must exactly match a method of this class,
	/// because attack_next calls it by name. Each sequence ends in a Stay step, so the loop returns
	/// to a wait before a new row is picked.
	/// </summary>
	string[][] attacks0 = new string[][]{
		new string[]{"UpPlayer","DoublePunch","DoublePunch2",	// 強→通常→強
			"DoublePunch_Down","Stay_wait05f"},
		new string[]{"UpPlayer","DoublePunch","DoublePunch2",
			"DoublePunch_Down","Stay_wait05f"},
		new string[]{"DoubleBoomeran","Stay_wait05f","DoubleBoomeran","Stay_wait05f", "Charged_Animetion","Stay_wait05f"},			
		new string[]{"Stay_wait05f","Charged_Animetion","DoubleBoomeran","Stay_wait05f","DoubleBoomeran","Stay_wait05f"},		
		new string[]{"UpPlayer","Jump","Jump_Down15","Stay_wait05f"},			// 通常→待機
		new string[]{"UpPlayer","Jump","Jump_Down10","Jump_Second",			//  二段ジャンプ
			"Jump_Down15","Stay_wait05f"},
		
		new string[]{"UpPlayer","Punch","Punch_Down","Stay_wait05f"},
		new string[]{"UpPlayer","Punch2","Punch3","Punch_Down","Stay_wait05f"},
		// 消化試合
		new string[]{"Boomeran_Animetion","Stay_wait05f",
			 "Boomeran_Animetion","Stay_wait05f"},
	};
	
	/// <summary>
	/// Row order matters because Foward_Support_Anime indexes it. 0 runs back from near, 1 comes
	/// down from a jump, 2 waits, 3 waits without forcing Run15, and 4 uses the _bug step.
	/// </summary>
	string[][] attacks_no = new string[][]
	{
		// 二人目
		new string[]{"Down_Support","Stay_wait5f"},				// 素手で元の位置に行く
		new string[]{"Jump_Down_Support","Stay_wait5f"},		// 上から元の位置
		new string[]{"Stay_wait5f"},
		new string[]{"Stay_wait5f_Down"},				// 待機中に省略
		new string[]{"Stay_wait05f_bug"},				// バグ表示用
		
	};
	
	/// <summary>
	/// Same layout and indexing as attacks_no, with shorter waits, used once Clear has been
	/// received.
	/// </summary>
	string[][] attacks_clear = new string[][]
	{
		new string[]{"Down_Support","Stay_wait01f"},
		new string[]{"Jump_Down_Support","Stay_wait01f"},
		new string[]{"Stay_wait01f"},
		new string[]{"Stay_wait01f_Down"}, 
		new string[]{"Stay_wait01f_bug"},			// バグ表示用
		
	};
	
	/// <summary>
	/// Start dereferences ani, jumpefect and Flash at once, so these setters must run before Start.
	/// shadow and human_efect are needed before the first jump or charged attack.
	/// </summary>
	private void setAni(Ani o){
		ani = o;
	}
	
	private void setShadow(Shadow o){
		shadow = o;
	}
	
	private void setAni_jump_efect(Ani_jump_efect o){
		jumpefect = o;
	}
	
	private void setCharged_Flash(Charged_Flash o){
		Flash = o;
	}
	
	private void setAni_Human_Efect(Ani_Human_Efect o) {
		human_efect = o;
	}
	
	/// <summary>
	/// Resets timeScale to 1 so the WaitForSeconds and Time.deltaTime based timing below actually
	/// advances.
	/// </summary>
	private void Start () {
		Time.timeScale = 1;
		
		attack_set_array = new ArrayList();
		
		// Plain assignment replaces any earlier handler on these animators, so this class becomes
		// their only event listener.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;

		Start_Animation();
	}
	
	/// <summary>
	/// Entry sequence: Run15 plays while the sprite fades in. After 1 s the character moves to z 15
	/// over 2 s. One second after arriving, ani_attack starts the loop, about 4 s after the call.
	/// </summary>
	private void Start_Animation(){
		if (!GameOver) {
			ani.AniSpriteAnimator.Play("Run15");
			StartCoroutine(GoRGBA255(ani.AniSprite, 2.0f, () => {
				
			}));
			
			wait (1.0f,() => {
				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.0f),false).onComplete((theTween) => {
					wait (1.0f,() => {
						ani_attack();
					});
				}));
			});
		}
	}
	
	/// <summary>
	/// Runs back to z 43 while GoRGBA40 darkens the sprite. It does not restart the loop.
	/// </summary>
	private void FeverEnd_Animation(){
		if (!GameOver) {
			ani.AniSpriteAnimator.Play("Run15");
			wait (1.0f,() => {
				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43.0f),false));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, () => {
					
				}));
			});
		}
	}

	/// <summary>
	/// Final exit after the clear row. Colliders are gated off, the character runs to z 43 and
	/// darkens, and Clear_moji goes to Manager 2 s after the retreat starts, 3 s after the call.
	/// </summary>
	private void Clear_Animation(){
		if (!GameOver) {
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			
			wait (1.0f,() => {
				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43.0f),false));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, () => {
					
				}));

				wait (2.0f,() => {
					Manager.SendMessage("Clear_moji");
				});
			});
		}
	}

	/// <summary>
	/// On the normal path attack_setup leaves now_attack_point at 0, so the loop is started here.
	/// On the support and clear paths attack_setup has already called attack_next, which raised
	/// now_attack_point to 1, so this check keeps the sequence from starting twice.
	/// </summary>
	private void ani_attack(){
		if (!GameOver) {
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}
	
	/// <summary>
	/// Rebuilds attack_set_array from scratch. Clear_flg is checked before Support, so a clear wins
	/// if both are pending.
	/// </summary>
	private void attack_setup(){
		if (!GameOver) {
			attack_set_array.Clear();
			now_attack_point = 0;
			
			if (!Clear_flg) {
				if (!Support) {
					if (AnimeUp >= 0) {
						// Re-rolls until the row differs from the previous one. With nine rows
						// this ends quickly. attack_number_second starts at 0, so the very first
						// pick is never row 0.
						attack_number_first = UnityEngine.Random.Range(0,attacks0.Length);
						while (attack_number_first == attack_number_second) {
							attack_number_first = UnityEngine.Random.Range(0,attacks0.Length);
						}
						attack_number_second = attack_number_first;
						
						var attacks1 = attacks0[attack_number_first];
						foreach( string attack1 in attacks1 ){
							
							attack_set_array.Add(attack1);
						}
				} 
				} else {
					// The flag is consumed here, so the support row runs only once per
					// Fiver_Start.
					Support = false;
					Support_Anime = true;
					Debug.Log(Foward_Support_Anime);
					// Foward_Support_Anime is always 0 to 4 when set by the steps, matching the
					// five rows.
					var attacks2 = attacks_no[Foward_Support_Anime];
					foreach( string attack in attacks2 ){
						attack_set_array.Add(attack);
					}
					// Starts the support row directly, then returns so ani_attack's
					// now_attack_point check does not start it again.
					attack_next();
					return;
				}
			} else {
				// Consumes the clear request and marks the clear row as running, so attack_next
				// calls Clear_Animation when the row ends.
				Clear_flg = false;
				Clear_Anime = true;
				var attacks3 = attacks_clear[Foward_Support_Anime];
				foreach ( string attack in attacks3 ) {
					attack_set_array.Add(attack);
				}
				attack_next();
				return;
			}
		}
	}
	
	/// <summary>
	/// Advances the loop by one step. If Support or Clear_flg is pending, the rest of the current
	/// row is abandoned and attack_setup builds the new row instead.
	/// </summary>
	private void attack_next(){
		if (!GameOver) {
			if (!Clear_flg) {
				if (!Support) {
					// End of the row. A normal row rolls a new one through ani_attack. A finished
					// support row sends Wire_Action and stops, and only Fiver_End restarts it. A
					// finished clear row plays Clear_Animation and stops.
					if (now_attack_point == attack_set_array.Count){
						if (!Clear_Anime) {
							if (!Support_Anime) {
								ani_attack ();
							} else {
								Helper_Manager.SendMessage ("Wire_Action");
								Support_Anime = false;
							}
						} else {
							Clear_Animation();
							Clear_Anime = false;
						}
					} else {
						// The index is advanced right after Invoke schedules the step. Invoke
						// finds the method by name, so renaming a step method requires editing the
						// tables above.
						string method_name = (string)attack_set_array[now_attack_point];
						Invoke(method_name,0);
						now_attack_point++;
					}
				} else {
					attack_setup();
					return;
				}
			} else {
				attack_setup();
				return;
			}
		}
	}

	/// <summary>
	/// Turns off all six hit colliders. Used to close the hit window of jumps and boomerangs.
	/// </summary>
	private void Collider_False(){
		Collider_C_Bottom.collider.enabled = false;
		Collider_L_Bottom.collider.enabled = false;
		Collider_R_Bottom.collider.enabled = false;
		Collider_C.collider.enabled = false;
		Collider_L.collider.enabled = false;
		Collider_R.collider.enabled = false;
	}

	// 位置↑↓
	private void Up (float upkyori)
	{
		// Rushes forward to depth upkyori. The tween's completion, not the caller, advances the
		// loop. While FiverTime is set nothing happens and the loop pauses.
		if(!GameOver && !FiverTime){
			// 0.023076924 is 0.3/13, so running from z 15 to 2 takes 0.3 s divided by speed_up. At
			// AnimeUp 0, speed_up is 1.5, giving 0.2 s. At AnimeUp 2, speed_up is 2.0, giving 0.15
			// s.
			speed_up = AnimeUp * 0.25f + 1.5f;
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
			
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori),false).onComplete( (theTween) => {
				Foward_Support_Anime = 0;
				attack_next();
			}));
		}
	}

	/// <summary>
	/// Only starts a run clip and a sound. The Up_Start or Up_Start_Stay frame events of these
	/// clips call Up, which continues the loop.
	/// </summary>
	private void UpPlayer(){
		if (!GameOver && !FiverTime) {
			audio.clip = sound_come;
			audio.Play ();

			// At z 15 or farther, Run_Up plays. Closer than that, Run_Stay plays, and its
			// Up_Start_Stay event switches to Run5 before moving.
			if(ani.transform.position.z >= 15.0f){
				ani.AniSpriteAnimator.Play ("Run_Up");
			}else{
				ani.AniSpriteAnimator.Play ("Run_Stay");
			}
		}
	}

	/// <summary>
	/// Moves back to downPosition at 1/13 s per unit, so going from z 2 to 15 takes 1.0 s. Landing
	/// at 15 records pose 3 and landing at 10 records pose 0. Any other target leaves
	/// Foward_Support_Anime unchanged.
	/// </summary>
	private void Down (float downPosition)
	{
		if(!GameOver){
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition),false).onComplete( (theTween) => {
				if(downPosition ==  15.0f){
					Foward_Support_Anime = 3;
				}else if(downPosition == 10.0f){
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Support row entry 0: runs back to z 15 at the same 1/13 s per unit rate as Down, then
	/// continues the row.
	/// </summary>
	private void Down_Support(){
		if(!GameOver){
			speed = (15.0f - ani.transform.position.z) * 0.07692308f;
			ani.AniSpriteAnimator.Play ("Run_Back");
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f), false).onComplete( (theTween) => {
				attack_next();
			}));
		}
	}

	private void Down15 () {
		if(!GameOver){
			Down(15.0f);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	
	private void Down10 () {
		if(!GameOver){
			Down(10.0f);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}

	/// <summary>
	/// Idles for wait_num seconds, then records pose 4 and advances. The run clip is Run15 only
	/// when z is exactly 15, otherwise Run5.
	/// </summary>
	private void Stay (float wait_num) {
		if (!GameOver) {
			if (ani.transform.position.z == 15.0f) {
				ani.AniSpriteAnimator.Play("Run15");
			} else {
				ani.AniSpriteAnimator.Play("Run5");
			}
			wait(wait_num, () => {
				Foward_Support_Anime = 4;
				attack_next();
			});
		}
	}
	
	/// <summary>
	/// Fixed-duration wrappers, so the tables can call a wait by name with no argument. The _Down
	/// variants skip forcing Run15 first.
	/// </summary>
	private void Stay_wait03f(){Stay(0.3f);}
	private void Stay_wait05f(){Stay(0.5f);}
	private void Stay_wait1f(){Stay(1.0f);}
	private void Stay_wait2f(){Stay(2.0f);}
	private void Stay_wait5f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5.0f);
	}
	private void Stay_wait5f_Down(){
		Stay(5.0f);
	}
	private void Stay_wait01f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}
	private void Stay_wait01f_Down(){
		Stay(0.5f);
	}
	
	/// <summary>
	/// Drifts to z 15.1 while waiting, then records pose 2. The 0.1 s and 5 s versions differ only
	/// in duration.
	/// </summary>
	private void Stay_wait01f_bug(){
		Go.to (ani.transform, 0.1f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f), false));
		wait (0.1f,() => {
			Foward_Support_Anime = 2;
			attack_next();
		});
	}
	private void Stay_wait05f_bug(){
		Go.to (ani.transform, 5.0f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f), false));
		wait (5.0f,() => {
			Foward_Support_Anime = 2;
			attack_next();
		});
	}
	
	/// <summary>
	/// Reacts to frame events of the main sprite. Each block matches a group of clip names and then
	/// a frame's eventInfo. Several clips chain into the next clip from here rather than from the
	/// step methods.
	/// </summary>
	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){
		if(!GameOver){
			if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
			{
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame (frameNo);
				
				// Up_Start and Up_Start_Stay both rush to z 2, which is where the punch and jump
				// steps begin.
				if (clip_number.eventInfo == "Up_Start")
				{
					Up (2.0f);
				}
				
				if (clip_number.eventInfo == "Up_Start_Stay")
				{
					ani.AniSpriteAnimator.Play("Run5");
					Up (2.0f);
				}
				
				// Ray_flg is set by Speed_Up and cleared here, so the ray effect fires once per
				// speed increase.
				if (clip_number.eventInfo == "Ray_Cast" && Ray_flg)
				{
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg = false;
				}
				
				if(clip_number.eventInfo == "Shock_H0" || clip_number.eventInfo == "Shock_H1")
				{
					Manager.SendMessage("Back_shock_once");
				}
				
				if(clip_number.eventInfo == "Sound0")
				{
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
			
			if(clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3")
			{
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame(frameNo);
				
				// Aiming frame. It reads where Armin is now, lights one lamp, and stores the lane
				// in Attack_Pos for the punch_change frame that follows.
				if (clip_number.eventInfo == "Punch_diverging"){
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					// コンソール横のワーニングを出すよ
					if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
						// Zones: x strictly between -1.25 and 1.25 gives 0 (centre, lamp 1), x
						// below -1.25 gives 1 (left, lamp 0), and other x gives 2 (right, lamp 2).
						// At exactly x = -1.25 no branch matches, Attack_Pos keeps its old value
						// and no lamp lights.
						Attack_Pos = 0;
						Warning[1].renderer.enabled = true;
					} else if (armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].renderer.enabled = true;
					} else if (armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].renderer.enabled = true;
					}
				}
				
				// Strike frame. It clears the lamps, plays the lane's punch clip, enables that
				// lane's collider when allowed, and spawns mud and smoke through Punch_jimen.
				if (clip_number.eventInfo == "punch_change")
				{
					// ワーニング払いのけ！
					Warning[3].SendMessage("OffSound");
					for(int i = 0; i <= 2; i++){
						Warning[i].renderer.enabled = false;
					}
					
					// For the centre lane only, Camera_Pos picks the clip: 0 plays Punch_C, 1
					// plays Punch_R and 2 plays Punch_L.
					if(Attack_Pos == 0){ //アームの位置が中央なら
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play ("Punch_C");
						}else if(Camera_Pos == 1){
							ani.AniSpriteAnimator.Play ("Punch_R");
						}else if(Camera_Pos == 2){
							ani.AniSpriteAnimator.Play ("Punch_L");
						}
						if(Collider_Flg){
							Collider_C.collider.enabled = true;
						}
						Punch_jimen(0);}
					else if(Attack_Pos == 1){//アームの位置が左なら
						ani.AniSpriteAnimator.Play ("Punch_L");
						if(Collider_Flg){
							Collider_L.collider.enabled = true;
						}
						Punch_jimen(1);
					}else if(Attack_Pos == 2){//アームの位置が右なら
						ani.AniSpriteAnimator.Play ("Punch_R");
						if(Collider_Flg){
							Collider_R.collider.enabled = true;
						}
						Punch_jimen(2);
					}
				}
			}
			
			// Follow-up clips of a single punch. punch_back switches to Punch_Back, and punch_end
			// on that clip calls Punch_end, which continues the loop.
			if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame (frameNo);
				
				
				if(clip_number.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}
				
				if(clip_number.eventInfo == "punch_back"){
					ani.AniSpriteAnimator.Play ("Punch_Back");
				}
				
				if(clip_number.eventInfo == "punch_end"){
					Punch_end ();
				}
			}
			
			// Same aiming and strike logic as single punches, for the double-punch clips. The hand
			// (R or L) comes from the clip name, so a right-hand clip only ever plays
			// Double_RPunch_* follow-ups.
			if(clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2")
			{
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame(frameNo);
				
				if (clip_number.eventInfo == "Punch_diverging"){
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					// コンソール横のワーニングを出すよ
					if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = 0;
						Warning[1].renderer.enabled = true;
					} else if (armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].renderer.enabled = true;
					} else if (armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].renderer.enabled = true;
					}
				}
				
				if (clip_number.eventInfo == "punch_change")
				{
					// ワーニング払いのけ！
					Warning[3].SendMessage("OffSound");
					for(int i = 0; i <= 2; i++){
						Warning[i].renderer.enabled = false;
					}
					
					// Right hand: the centre lane uses Camera_Pos as for single punches, and the
					// left and right lanes play the matching side clip.
					if(clip.name == "Double_RPunch" || clip.name == "Double_RPunch2"){
						if(Attack_Pos == 0){
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_RPunch_C");
							}else if(Camera_Pos == 1){
								ani.AniSpriteAnimator.Play("Double_RPunch_R");
							}else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play("Double_RPunch_L");
							}
							if(Collider_Flg){
								Collider_C.collider.enabled = true;
							}
							Punch_jimen(0);
						}else if(Attack_Pos == 1){
							ani.AniSpriteAnimator.Play("Double_RPunch_L");
							if(Collider_Flg){
								Collider_L.collider.enabled = true;
							}
							Punch_jimen(1);
						}else if(Attack_Pos == 2){
							ani.AniSpriteAnimator.Play("Double_RPunch_R");
							if(Collider_Flg){
								Collider_R.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
					// Left hand, mirroring the block above with the Double_LPunch_* clips.
					if(clip.name == "Double_LPunch" || clip.name == "Double_LPunch2"){
						if(Attack_Pos == 0){
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_LPunch_C");
							}else if(Camera_Pos == 1){
								ani.AniSpriteAnimator.Play("Double_LPunch_R");
							}else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play("Double_LPunch_L");
							}
							if(Collider_Flg){
								Collider_C.collider.enabled = true;
							}
							Punch_jimen(0);
						}else if(Attack_Pos == 1){
							ani.AniSpriteAnimator.Play("Double_LPunch_L");
							if(Collider_Flg){
								Collider_L.collider.enabled = true;
							}
							Punch_jimen(1);
						}else if(Attack_Pos == 2){
							ani.AniSpriteAnimator.Play("Double_LPunch_R");
							if(Collider_Flg){
								Collider_R.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
				}
			}
			
			// Follow-ups of the double punch. The return clip keeps the hand of the strike clip,
			// and punch_end continues the loop as with single punches.
			if(clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back"
			   || clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame (frameNo);
				
				
				if(clip_number.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}
				
				if(clip_number.eventInfo == "punch_back"){
					if(clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R"){
						ani.AniSpriteAnimator.Play ("DoublePunch_L_Back");
					}else{
						ani.AniSpriteAnimator.Play ("DoublePunch_R_Back");
					}
				}
				
				if(clip_number.eventInfo == "punch_end"){
					Punch_end ();
				}
			}
			
			// The single boomerang shows the projectile and moves on to Motion2 at the Go_Motion2
			// frame.
			if(clip.name == "Boomeran_Motion1"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame (frameNo);
				
				if(clip_number.eventInfo == "Go_Motion2"){
					ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
					Boomeran.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			
			if(clip.name == "Boomeran_Motion2"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame(frameNo);
				
				// Each boopos frame moves the boomerang to a fixed point on the left side, so it
				// follows the character's hand in the swing animation.
				if(clip_number.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3 (-1.0f, -1.25f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3 (-1.05f, -1.25f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3 (-1.05f, -0.85f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3 (-1.05f, -1.35f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3 (-1.05f, -1.3f, 14.0f);
				}
				
				// Boomeran_Cnt goes 0→1→2, and the third Loop_cnt moves on to Motion3. That hides
				// the projectile and places it at (0, -2, 14) with a 115° roll and 1.5 scale,
				// ready for the throw.
				if(clip_number.eventInfo == "Loop_cnt"){
					if(Boomeran_Cnt < 2){
						Boomeran_Cnt++;
					}else{
						ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
						Boomeran_Cnt = 0;
						Boomeran.renderer.enabled = false;
						Boomeran.transform.position = new Vector3 (0.0f, -2.0f, 14.0f);
						Boomeran.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 115.0f);
						Boomeran.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
					}
				}
			}
			
			if(clip.name == "Boomeran_Motion3"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame(frameNo);
				
				if(clip_number.eventInfo == "Throw_OnDisp"){
					Throw.renderer.enabled = true;
				}
				
				// Release frame: the throw sprite is replaced by the real projectile, and two
				// coroutines run together. Boomeran_Rotation flies it and later continues the
				// loop, while Boomeran_AniBack steps the character back.
				if(clip_number.eventInfo == "Throw_Hidden")
				{
					Boomeran.SendMessage("OnSound2");
					Throw.renderer.enabled = false;
					Boomeran.renderer.enabled = true;
					StartCoroutine(Boomeran_Rotation());
					StartCoroutine(Boomeran_AniBack());
				}
			}
			
			// Double boomeran swing start. The L clip shows Boomeran and the R clip shows
			// Boomeran_R. Both send OnSound to Boomeran.
			if(clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame(frameNo);
				
				if(clip_number.eventInfo == "Go_MotionL2"){
					ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M2");
					Boomeran.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
				if(clip_number.eventInfo == "Go_MotionR2"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2");
					Boomeran_R.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			
			if(clip.name == "DoubleBoomeran_L-M2"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame(frameNo);
				
				if(clip_number.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3 (-1.0f, -1.25f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3 (-1.05f, -1.25f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3 (-1.05f, -0.85f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3 (-1.05f, -1.35f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3 (-1.05f, -1.3f, 14.0f);
				}
				
				if(clip_number.eventInfo == "Go_MotionL3"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3");
					Boomeran.renderer.enabled = false;
					Boomeran.transform.position = new Vector3 (0.0f, -2.0f, 14.0f);
					Boomeran.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 115.0f);
					Boomeran.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
				}
			}
			
			// Mirror of the L block: the boopos points use positive x, and the reset roll is 255°
			// instead of 115°.
			if(clip.name == "DoubleBoomeran_R-M2"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame(frameNo);
				
				if(clip_number.eventInfo == "boopos0"){
					Boomeran_R.transform.position = new Vector3 (1.05f, -0.19f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos1"){
					Boomeran_R.transform.position = new Vector3 (1.0f, -1.25f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos2"){
					Boomeran_R.transform.position = new Vector3 (1.05f, -1.25f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos3"){
					Boomeran_R.transform.position = new Vector3 (1.05f, -0.85f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos4"){
					Boomeran_R.transform.position = new Vector3 (1.05f, -1.35f, 14.0f);
				}
				if(clip_number.eventInfo == "boopos5"){
					Boomeran_R.transform.position = new Vector3 (1.05f, -1.3f, 14.0f);
				}
				
				if(clip_number.eventInfo == "Go_MotionR3"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3");
					Boomeran_R.renderer.enabled = false;
					Boomeran_R.transform.position = new Vector3 (0.0f, -2.0f, 14.0f);
					Boomeran_R.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 255.0f);
					Boomeran_R.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
				}
			}
			
			if(clip.name == "DoubleBoomeran_R-M3" ||  clip.name == "DoubleBoomeran_L-M3"){
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame(frameNo);
				
				// BoomeranAtPos, set when the double boomeran started, picks which throw sprite
				// and which flight coroutine are used, not the clip name.
				if(clip_number.eventInfo == "Throw_OnDisp"){
					if(BoomeranAtPos == 0){
						Throw.renderer.enabled = true;
					}else{
						Throw_R.renderer.enabled = true;
					}
				}
				
				if(clip_number.eventInfo == "Throw_Hidden")
				{
					Boomeran.SendMessage("OnSound2");
					if(BoomeranAtPos == 0){
						Throw.renderer.enabled = false;
						Boomeran.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_L());
					}else{
						Throw_R.renderer.enabled = false;
						Boomeran_R.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_R());
					}
					StartCoroutine(Boomeran_AniBack());
				}
			}
		}
	}
	
	/// <summary>
	/// The jump effect's Jump_Stand frame interrupts the main sprite and shows the standing pose,
	/// then starts the effect's fade.
	/// </summary>
	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver){
			if(clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame (frameNo);
				
				if(clip_number.eventInfo == "Jump_Stand")
				{
					ani.AniSpriteAnimator.Stop ();
					ani.AniSpriteAnimator.Play ("Jump_Stand");
					
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}
	
	/// <summary>
	/// The jump step itself returns at once. The coroutine chain ends in Jump_jimen, which
	/// continues the loop.
	/// </summary>
	private void Jump () {
		if (!GameOver) {
			StartCoroutine (JumpStart ());
		}
	}
	
	private IEnumerator JumpStart () {
		if(!GameOver){
			// 上の処理にかかる時間をAnimeUpが1上がるごとに-0.05させる
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			
			// After a 0.5 s lead-in, the character lunges 6 units away over jump_yieldTime, which
			// is 0.1 s at AnimeUp 2.
			yield return new WaitForSeconds(0.5f);
			Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6.0f), false));
			yield return new WaitForSeconds(jump_yieldTime);
			ani.AniSpriteAnimator.Play ("Jump_Before");
			
			// アニが飛び立つ処理にかかる時間からそれを減らす数字を調整
			jump_speed = 0.5f - AnimeUp * 0.025f;
			
			// A 2/26 share of the jump time goes to the crouch down to y -4. The rest is the rise
			// to y 20. At AnimeUp 2, jump_speed 0.45 splits into about 0.035 s of crouch and 0.415
			// s of rise.
			jump_change_speed = jump_speed / 26.0f * 2.0f;
			jump_speed = jump_speed - jump_change_speed;
			
			audio.clip = sound_jump;
			audio.Play();
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, -4.0f, ani.transform.position.z), false).onComplete((theTween) => {
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			
			// 高く飛び上がる
			yield return new WaitForSeconds(jump_change_speed);
			// At the top, the landing lane is chosen from Armin's x. A centred arm gets a random 3
			// or 4 (Range's upper bound is exclusive). Arm left of -1.25 gives 4 and the rest
			// gives 3. The character is then moved to x ±1, y 15, z -1, above that lane.
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, 20.0f, ani.transform.position.z), false).onComplete((theTween) => {
				audio.clip = sound_fall;
				audio.Play();
				armin_pos = Armin.transform.position;
				
				if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
					Attack_Pos = UnityEngine.Random.Range (3,5);
				} else if (armin_pos.x < -1.25){
					Attack_Pos = 4;
				} else if (armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				
				// The shadow grows 3.5 times over 0.5 - AnimeUp*0.05 s, which is 0.3 s at AnimeUp
				// 4, as a landing cue.
				shadow_speed = 0.5f - AnimeUp * 0.05f;
				shadow.transform.renderer.enabled = true;
				GoKitTweenExtensions.scaleTo(shadow.transform, shadow_speed, shadow.transform.lossyScale * 3.5f, false);
				
				// コンソール横のワーニングを出すよ
				Warning[3].SendMessage("OnSound");
				// Lane 3 lights the centre and right lamps and lane 4 the left and centre lamps,
				// because a jump covers two lanes.
				if(Attack_Pos == 3){
					Warning[1].renderer.enabled = true;
					Warning[2].renderer.enabled = true;
					shadow.transform.position = new Vector3(1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(1.0f, 15.0f, -1.0f);
				}else if(Attack_Pos == 4){
					Warning[0].renderer.enabled = true;
					Warning[1].renderer.enabled = true;
					shadow.transform.position = new Vector3(-1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(-1.0f, 15.0f, -1.0f);
				}
				
				
				// 飛び上がって下に落下するまでの時間
				jump_yieldTime = 0.6f - AnimeUp * 0.075f;

				// Hang time before falling: 0.6 - AnimeUp*0.075 s, so 0.45 s at AnimeUp 2 and 0.3
				// s at AnimeUp 4.
				wait(jump_yieldTime, () => {
					anim_fall();
				});
			}));
			
			yield return 0;
		}
	}
	
	private void Jump_Second () {
		if (!GameOver) {
			StartCoroutine (JumpStart_Second ());
		}
	}
	
	/// <summary>
	/// Second jump of the double-jump row. It has a shorter 0.2 s lead-in, no forward lunge, and a
	/// longer 0.6-based rise. Aiming, shadow, lamps and fall are the same as JumpStart.
	/// </summary>
	private IEnumerator JumpStart_Second () {
		if(!GameOver){
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0.2f);
			
			// アニが飛び立つ処理にかかる時間からそれを減らす数字を調整
			jump_speed = 0.6f - AnimeUp * 0.025f;
			
			jump_change_speed = jump_speed / 26.0f * 2.0f;
			jump_speed = jump_speed - jump_change_speed;
			
			audio.clip = sound_jump;
			audio.Play();
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, -4.0f, ani.transform.position.z), false).onComplete((theTween) => {
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			
			// 高く飛び上がる
			yield return new WaitForSeconds(jump_change_speed);
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, 20.0f, ani.transform.position.z), false).onComplete((theTween) => {
				audio.clip = sound_fall;
				audio.Play();
				armin_pos = Armin.transform.position;
				
				if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
					Attack_Pos = UnityEngine.Random.Range (3,5);
				} else if (armin_pos.x < -1.25){
					Attack_Pos = 4;
				} else if (armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				
				shadow_speed = 0.5f - AnimeUp * 0.05f;
				shadow.transform.renderer.enabled = true;
				GoKitTweenExtensions.scaleTo(shadow.transform, shadow_speed, shadow.transform.lossyScale * 3.5f, false);
				
				// コンソール横のワーニングを出すよ
				Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3){
					Warning[1].renderer.enabled = true;
					Warning[2].renderer.enabled = true;
					shadow.transform.position = new Vector3(1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(1.0f, 15.0f, -1.0f);
				}else if(Attack_Pos == 4){
					Warning[0].renderer.enabled = true;
					Warning[1].renderer.enabled = true;
					shadow.transform.position = new Vector3(-1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(-1.0f, 15.0f, -1.0f);
				}
				
				
				// 飛び上がって下に落下するまでの時間
				jump_yieldTime = 0.6f - AnimeUp * 0.075f;

				wait(jump_yieldTime, () => {
					anim_fall();
				});
			}));
			
			yield return 0;
		}
	}
	
	// Jum_pの方はここから入る
	private void anim_fall () {
		// Shared landing of both jumps. It drops to y -6 in 0.2 s, then handles the ground impact
		// 0.05 s later and opens the lane colliders 0.245 s later.
		if (!GameOver) {
			// ワーニング払いのけ！
			Warning[3].SendMessage("OffSound");
			for (int i = 0; i <= 2; i++) {
				Warning[i].renderer.enabled = false;
			}
			
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6.0f, ani.transform.position.z), false).onComplete( (theTween) => {
				ani.AniSpriteAnimator.Play("Jump_Foot2");
				wait (0.05f, () => {
					Jump_jimen();
				});
				
				// Jump_jimen, run at 0.05 s, closes the colliders 0.3 s after that, at about 0.35
				// s. So this hit window lasts about 0.105 s: lanes 3 enable centre and right,
				// lanes 4 centre and left.
				wait (0.245f, () => {
					if(Attack_Pos == 3 && Collider_Flg){
						Collider_C.collider.enabled = true;
						Collider_R.collider.enabled = true;
					}
					if(Attack_Pos == 4 && Collider_Flg){
						Collider_C.collider.enabled = true;
						Collider_L.collider.enabled = true;
					}
				});
			}));
		}
	}
	
	/// <summary>
	/// Ground impact of a jump. It resets and shows the mud and smoke, passes the lane (3 or 4) to
	/// them, shakes the camera and manager, and may send one bullet lift.
	/// </summary>
	private void Jump_jimen () {
		if(!GameOver){
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7.0f, 0.0f);
			
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
			SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7.0f, -1.0f);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Send_Pos = Attack_Pos;
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			shadow.transform.renderer.enabled = false;
			GoKitTweenExtensions.scaleTo(shadow.transform, 1,1);
			
			Armin_Controller.SendMessage("Jump_while");
			Camera.main.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			JumpEfect.SendMessage("Renderer_True");
			
			if (Item_flg){
				if (!Bulet_gold) {
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}
			
			// The loop advances right away, so the next step, a Jump_Down or Jump_Second, starts
			// while the collider window is still pending.
			Foward_Support_Anime = 1;
			attack_next();
			
			wait (0.3f, () => {
				Collider_False ();
			});
		}
	}
	
	/// <summary>
	/// Returns to downPosition and recentres x to 0. After a jump z is -1, so going to 15 takes 16
	/// × 0.085 = 1.36 s and going to 10 takes 0.935 s. Arriving at 15 records pose 2 and at 10 pose
	/// 1.
	/// </summary>
	private void Jump_Down (float downPosition) {
		if(!GameOver){
			speed = (downPosition - ani.transform.position.z) * 0.085f;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0.0f, ani.transform.position.y, downPosition),false).onComplete( (theTween) => {
				if(downPosition ==  15.0f){
					Foward_Support_Anime = 2;
				}else if(downPosition == 10.0f){
					Foward_Support_Anime = 1;
				}
				attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Support row entry 1: comes back from a jump to z 15 at 0.075 s per unit (1.2 s from z -1)
	/// and tells the jump effect the new distance.
	/// </summary>
	private void Jump_Down_Support(){
		if(!GameOver){
			speed = (15.0f - ani.transform.position.z) * 0.075f;
			JumpEfect.SendMessage("Up_Distance",15.0f);
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3 (0.0f, ani.transform.position.y, 15.0f), false).onComplete( (theTween) => {
				attack_next();
			}));
		}
	}
	
	private void Jump_Down15 () {
		if(!GameOver){
			Jump_Down (15.0f);
			JumpEfect.SendMessage("Up_Distance",15.0f);
		}
	}
	
	private void Jump_Down10 () {
		if(!GameOver){
			Jump_Down (10.0f);
			JumpEfect.SendMessage("Up_Distance",10.0f);
		}
	}
	
	/// <summary>
	/// These only store the camera lane for centred punches. They do not start an attack.
	/// </summary>
	private void Punch_Center () {
		Camera_Pos = 0;
	}
	

	private void Punch_Left(){
		Camera_Pos = 1;
	}
	
	private void Punch_Right(){
		Camera_Pos = 2;
	}
	
	/// <summary>
	/// Punch steps only start the approach. The punch clips' aiming, strike and punch_end frame
	/// events finish the attack and continue the loop.
	/// </summary>
	private void Punch(){
		if(!GameOver){
			StartCoroutine(PunchStart ());
		}
	}
	
	private void Punch2(){
		if(!GameOver){
			StartCoroutine(PunchStart2 ());
		}
	}
	
	private void Punch3(){
		if(!GameOver){
			StartCoroutine(PunchStart3());
		}
	}
	
	public IEnumerator PunchStart () {
		if(!GameOver){
			// The approach chain runs 0.05 s to z 1, then punch_yieldTime to z 3, then
			// punch_yieldTime - 0.6 to z 8. At AnimeUp 1 that is 0.67 s and then 0.07 s.
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0.5f);
			ani.AniSpriteAnimator.Play ("Punch2");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f), false));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f), false));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 8.0f), false));
			
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
		}
	}
	
	/// <summary>
	/// A faster variant after a 0.2 s lead-in. Its third leg lasts punch_yieldTime - 0.5 and ends
	/// at z 4 instead of 8.
	/// </summary>
	public IEnumerator PunchStart2 () {
		if(!GameOver){
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0.2f);
			ani.AniSpriteAnimator.Play ("Punch2");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f), false));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f), false));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 4.0f), false));
			
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
		}
	}
	
	/// <summary>
	/// Follows Punch2 in its row with no lead-in, playing the Punch3 clip on the same 1, 3, 4
	/// approach.
	/// </summary>
	public IEnumerator PunchStart3 () {
		if(!GameOver){
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0.0f);
			ani.AniSpriteAnimator.Play ("Punch3");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f), false));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f), false));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 4.0f), false));
			
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
		}
	}
	
	private void DoublePunch () {
		if(!GameOver){
			StartCoroutine(DoublePunchStart());
		}
	}
	
	/// <summary>
	/// First blow of a double punch. PunchAtPos picks the hand at random: 0 gives right, 1 gives
	/// left. punch_yieldTime is fixed at 0.3, so this move ignores AnimeUp.
	/// </summary>
	private IEnumerator DoublePunchStart () {
		if(!GameOver){
			punch_yieldTime = 0.3f;
			
			yield return new WaitForSeconds(0.01f);
			PunchAtPos = UnityEngine.Random.Range (0,2);
			if (PunchAtPos == 0) {
				ani.AniSpriteAnimator.Play ("Double_RPunch2");
			} else {
				ani.AniSpriteAnimator.Play ("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to(ani.transform, 0.03f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f), false));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f), false));
			
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.play();
		}
	}
	
	private void DoublePunch2 () {
		if(!GameOver){
			punch_yieldTime = 0.2f;
			
			// Uses the other hand from DoublePunch. If PunchAtPos was 0 (right first), this plays
			// the left clip, and if it was 1, the right clip.
			if (PunchAtPos == 1) {
				ani.AniSpriteAnimator.Play ("Double_RPunch2");
			} else {
				ani.AniSpriteAnimator.Play ("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to(ani.transform, 0.02f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f), false));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f), false));
			
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.play();
		}
	}
	
	// モヤモヤの出るタイミングの場所　
	private void Punch_jimen (int Attack_Pos) { // Double_RPunch_C とかに反応
		// The parameter hides the field of the same name, and only the lane passed in is used. Mud
		// and smoke are reset and shown, and 0.25 s later the bullet lift may be sent and the
		// three upper colliders close, ending the punch hit window.
		if(!GameOver){
			audio.clip = sound_hand;
			audio.Play();
			
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7.0f, 1.0f);
			
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
			SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7.0f, 0.0f);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			wait (0.25f, () => {
				if (Item_flg){
					if (!Bulet_gold) {
						Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
						Item_flg = false;
					}
				}
				
				Collider_C.collider.enabled = false;
				Collider_L.collider.enabled = false;
				Collider_R.collider.enabled = false;
			});
		}
	}
	
	// 攻撃か、元の位置に戻る
	private void Punch_end () {
		// Called from the punch_end frame. Records pose 0 (standing close in) before advancing, so
		// a support row taken now starts with Down_Support.
		if(!GameOver){
			Foward_Support_Anime = 0;
			attack_next();
		}
	}
	
	/// <summary>
	/// Runs back to z 15 in punch_yieldTime + 0.1 s, reusing the duration stored by the last punch
	/// approach, then records pose 3.
	/// </summary>
	private void Punch_Down () {
		if(!GameOver){
			ani.AniSpriteAnimator.Play ("Punch_Run_Back");
			Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.0f),false).onComplete( (theTween) => {
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Like Punch_Down but with 0.2 s extra. punch_yieldTime is 0.2 here because DoublePunch2 ran
	/// last.
	/// </summary>
	private void DoublePunch_Down () {
		if(!GameOver){
			ani.AniSpriteAnimator.Play ("Punch_Run_Back");
			Go.to(ani.transform, punch_yieldTime + 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.0f),false).onComplete( (theTween) => {
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}
	
	// ブーメランでの一連の怪しい動き
	private void Boomeran_Animetion(){
		// Only starts the throw clip after 0.2 s. The frame events in HandledAnimationEvent carry
		// the attack through to Boomeran_Rotation.
		if(!GameOver){
			StartCoroutine (Boomeran_Start());
		}
	}
	
	public IEnumerator Boomeran_Start () {
		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play ("Boomeran_Motion1");
	}
	
	/// <summary>
	/// Steps back to z 21 over 0.45 s while the projectile flies, then returns to z 15 in 0.15 s.
	/// </summary>
	public IEnumerator Boomeran_AniBack () {
		speed = 0.15f * 3;
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21.0f), false));
		yield return new WaitForSeconds(speed);
		
		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.0f), false));
	}
	
	/// <summary>
	/// Single boomeran flight, covering all three lanes with every lamp lit. It moves in three legs
	/// of boomeran_yieldTime each: out to z 7.5, to the ground at z 1, then past at z -5.5. The
	/// last leg resets the projectile and continues the loop with pose 2.
	/// </summary>
	public IEnumerator Boomeran_Rotation ()
	{
		Warning[3].SendMessage("OnSound");
		for(int i=0; i<=2; i++){
			Warning[i].renderer.enabled = true;
		}
		
		// 0.22 - AnimeUp*0.005, so 0.22 s per leg at level 0 and 0.2 s at level 4.
		boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0.0f, -4.0f, 7.5f), false).rotation(new Vector3(0.0f, 0.0f, 147.5f), false).scale(new Vector3(2.0f, 2.0f, 1.0f), false));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0.0f, -6.0f, 1.0f), false).rotation(new Vector3(0.0f, 0.0f, 180.0f), false).onComplete( (theTween) => {
			
			Warning[3].SendMessage("OffSound");
			for(int i=0; i<=2; i++){
				Warning[i].renderer.enabled = false;
			}
			
			// Ground hit: all three bottom colliders open, and lane 5 is passed to mud and smoke.
			// 0.25 s later every collider closes.
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				Send_Pos = 5;
				
				Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
				SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				
				Mud2.SendMessage("Mud_Punishing2", Send_Pos);
				Smoke.SendMessage("Scale_Bigger", Send_Pos);
				wait (0.25f, () => {
					Collider_False ();
					
					if (Item_flg){
						armin_pos = Armin.transform.position;
						// The bullet lift lane is a random 1 or 2 when the arm is centred, and 0
						// otherwise.
						if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
							Send_Pos = UnityEngine.Random.Range (1,3);
						} else{
							Send_Pos = 0;
						}
						
						if (!Bulet_gold) {
							Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
							Item_flg = false;
						} else {
							Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
							Item_flg = false;
						}
					}
				});
			}
		}));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		// Third leg. Each leg waits exactly one leg's duration before starting the next, so the
		// tweens run back to back.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0.0f, -8.0f, -5.5f), false).onComplete( (theTween) => {
			
			Boomeran.SendMessage("OffSound");
			
			Boomeran.renderer.enabled = false;
			Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
			Boomeran.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 70.0f);
			Boomeran.transform.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
			
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}
	
	/// <summary>
	/// Both steps start a double boomeran swing. DoubleBoomeran2 takes the side opposite to the
	/// last one.
	/// </summary>
	private void DoubleBoomeran () {
		if(!GameOver){
			StartCoroutine (DoubleBoomeran_Start());
		}
	}
	
	private void DoubleBoomeran2 () {
		if(!GameOver){
			StartCoroutine (DoubleBoomeran_Start2());
		}
	}
	
	/// <summary>
	/// BoomeranAtPos decides the side: 0 uses the L clip and Boomeran, 1 uses the R clip and
	/// Boomeran_R. The value stays in the field for the throw frames that follow.
	/// </summary>
	public IEnumerator DoubleBoomeran_Start () {
		BoomeranAtPos = UnityEngine.Random.Range (0,2);
		BoomeranAtPos = 1;
		if (BoomeranAtPos == 0) {
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M1");
		} else {
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M1");
		}
		yield return new WaitForSeconds(0.2f);
	}
	
	/// <summary>
	/// Flips BoomeranAtPos and plays the matching side, so consecutive calls alternate.
	/// </summary>
	public IEnumerator DoubleBoomeran_Start2 () {
		if (BoomeranAtPos == 0) {
			BoomeranAtPos = 1;
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M1");
		} else {
			BoomeranAtPos = 0;
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M1");
		}
		yield return new WaitForSeconds(0.2f);
	}
	
	/// <summary>
	/// Left-hand boomeran aimed at one lane. The zone tests match the punch aiming, and BoomeranPos
	/// gives the x the projectile flies along: 0.55 for centre, -1.5 for left, 1.5 for right.
	/// </summary>
	public IEnumerator Boomeran_Rotation_L ()
	{
		Warning[3].SendMessage("OnSound");
		
		// コンソール横のワーニングを出すよ
		armin_pos = Armin.transform.position;
		
		if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
			Attack_Pos = 0;
			BoomeranPos = 0.55f;
			Warning[1].renderer.enabled = true;
		} else if (armin_pos.x < -1.25){
			Attack_Pos = 1;
			BoomeranPos = -1.5f;
			Warning[0].renderer.enabled = true;
		} else if (armin_pos.x > -1.25){
			Attack_Pos = 2;
			BoomeranPos = 1.5f;
			Warning[2].renderer.enabled = true;
		}
		
		boomeran_yieldTime = 0.2f;
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos, -4.0f, 7.5f), false).rotation(new Vector3(0.0f, 0.0f, 105.0f), false).scale(new Vector3(2.0f, 2.0f, 1.0f), false));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		// Ground leg. It opens only the aimed lane's upper collider, spawns mud and smoke for that
		// lane, and closes all colliders 0.2 s later, after sending any pending bullet lift.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos, -4.0f, 1.0f), false).onComplete( (theTween) => {
			
			Warning[3].SendMessage("OffSound");
			for(int i=0; i<=2; i++){
				Warning[i].renderer.enabled = false;
			}
			
			if (Attack_Pos == 0){
				if(Collider_Flg){
					Collider_C.collider.enabled = true;
				}
			}else if (Attack_Pos == 1){
				if(Collider_Flg){
					Collider_L.collider.enabled = true;
				}
			}else if (Attack_Pos == 2){
				if(Collider_Flg){
					Collider_R.collider.enabled = true;
				}
			}
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7.0f, 1.0f);
			
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
			SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7.0f, 0.0f);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			wait (0.2f, () => {
				Collider_False ();
				
				if (Item_flg){
					if (!Bulet_gold) {
						Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
						Item_flg = false;
					}
				}
			});
		}));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		// Exit leg. It hides and resets the projectile, then records pose 2 and continues the
		// loop.
		Go.to(Boomeran.transform,boomeran_yieldTime, new GoTweenConfig().position(new Vector3 (BoomeranPos, -4.0f, -5.5f), false).onComplete( (theTween) => {
			Boomeran.SendMessage("OffSound");
			
			Boomeran.renderer.enabled = false;
			Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
			Boomeran.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 70.0f);
			Boomeran.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}
	
	/// <summary>
	/// Mirror of Boomeran_Rotation_L for Boomeran_R. The centre x is -0.55 and the out-leg roll is
	/// 245°.
	/// </summary>
	public IEnumerator Boomeran_Rotation_R () {
		Warning[3].SendMessage("OnSound");
		
		// コンソール横のワーニングを出すよ
		armin_pos = Armin.transform.position;
		
		if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
			Attack_Pos = 0;
			BoomeranPos = -0.55f;
			Warning[1].renderer.enabled = true;
		} else if (armin_pos.x < -1.25){
			Attack_Pos = 1;
			BoomeranPos = -1.5f;
			Warning[0].renderer.enabled = true;
		} else if (armin_pos.x > -1.25){
			Attack_Pos = 2;
			BoomeranPos = 1.5f;
			Warning[2].renderer.enabled = true;
		}
		
		boomeran_yieldTime = 0.2f;
		Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos, -4.0f, 7.5f), false).rotation(new Vector3(0.0f, 0.0f, 245.0f), false).scale(new Vector3(2.0f, 2.0f, 1.0f), false));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		Go.to(Boomeran_R.transform,boomeran_yieldTime, new GoTweenConfig().position(new Vector3 (BoomeranPos, -4.0f, 1.0f), false).onComplete( (theTween) => {
			
			Warning[3].SendMessage("OffSound");
			for(int i=0; i<=2; i++){
				Warning[i].renderer.enabled = false;
			}
			
			if (Attack_Pos == 0){
				if(Collider_Flg){
					Collider_C.collider.enabled = true;
				}
			}else if (Attack_Pos == 1){
				if(Collider_Flg){
					Collider_L.collider.enabled = true;
				}
			}else if (Attack_Pos == 2){
				if(Collider_Flg){
					Collider_R.collider.enabled = true;
				}
			}
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7.0f, 1.0f);
			
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
			SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7.0f, 0.0f);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			wait (0.2f, () => {
				Collider_False ();
				if (Item_flg){
					if (!Bulet_gold) {
						Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
						Item_flg = false;
					}
				}
			});
		}));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		Go.to(Boomeran_R.transform,boomeran_yieldTime, new GoTweenConfig().position(new Vector3 (BoomeranPos, -4.0f, -5.5f), false).onComplete( (theTween) => {
			Boomeran.SendMessage("OffSound");
			
			Boomeran_R.renderer.enabled = false;
			Boomeran_R.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
			Boomeran_R.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 290.0f);
			Boomeran_R.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}
	
	/// <summary>
	/// The flash animation's Flash_Big frame ends the charged attack through Charged_End.
	/// </summary>
	private void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver){
			if(clip.name == "Charged_Flash") {
				tk2dSpriteAnimationFrame clip_number = clip.GetFrame (frameNo);
				
				if(clip_number.eventInfo == "Flash_Big")
				{
					StartCoroutine (Charged_End());
				}
			}
		}
	}
	
	/// <summary>
	/// The charged attack is a long scripted coroutine. It continues the loop only when the flash's
	/// event fires Charged_End.
	/// </summary>
	private void Charged_Animetion () {
		if(!GameOver){
			StartCoroutine (Charged_Start());
		}
	}
	
	private IEnumerator Charged_Start () {
		audio.clip = sound_come;
		audio.Play();
		
		ani.AniSpriteAnimator.Play ("Jump_Before");
		
		// 0 sweeps right to left and 1 sweeps left to right. The hook and human sprites start on
		// the sweep's origin side, turned 180° about y for direction 1.
		int charged_attackdirection = UnityEngine.Random.Range (0, 2);
		
		Go.to(ani.transform,  0.1f, new GoTweenConfig().position(new Vector3 (ani.transform.position.x, ani.transform.position.y, 11.0f), false).onComplete( (theTween) => {
			if ( charged_attackdirection == 0){
				ani.AniSpriteAnimator.Play ("Charged_Fead");
			} else {
				ani.AniSpriteAnimator.Play ("Charged_Fead_left");
			}
		}));
		
		// Per-direction targets: charged_attack is the x the character leaves to, and the human
		// and fook values are the x the sprites end their sweep at.
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		
		// 腕が右から左にずれて数秒後にキメの攻撃
		if ( charged_attackdirection == 0){
			Fook.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			Ani_Human.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			Fook.transform.localPosition = new Vector3 (1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3 (1.0f, -0.45f, 1.25f);
			charged_attack = 9.0f;
			charged_attacknum = 0;
			charged_attack_human = -1.0f;
			charged_attack_fook = -2.0f;
		} else {
			Fook.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
			Ani_Human.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
			Fook.transform.localPosition = new Vector3 (-1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3 (-1.0f, -0.45f, 1.25f);
			charged_attack = -9.0f;
			charged_attacknum = 1;
			charged_attack_human = 1.0f;
			charged_attack_fook = 2.0f;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		// Sets off sideways to x ±9 at z 2, then 0.4 s later resets rotation and lights all three
		// lamps with sound as the warning.
		Go.to(ani.transform, 0.3f, new GoTweenConfig().position(new Vector3(charged_attack, ani.transform.position.y, 2.0f), false));
		
		yield return new WaitForSeconds(0.4f);
		ani.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		
		Warning[3].SendMessage("OnSound");
		for (int i = 0; i <= 2; i++) {
			Warning[i].renderer.enabled = true;
		}
		
		yield return new WaitForSeconds(0.3f);
		
		// After 0.3 s of warning, the hook slides to the centre. Then 0.4 s later the lamps go off
		// and the human and hook sweep to the far side.
		Go.to(Fook.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(0.0f, -0.6f, 1.5f), false));
		Warning[3].SendMessage("OffSound");
		
		audio.clip = soundfook;
		audio.Play();
		
		yield return new WaitForSeconds(0.4f);
		
		for (int i = 0; i <= 2; i++) {
			Warning[i].renderer.enabled = false;
		}
		
		Go.to(Ani_Human.transform, 0.6f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human, -0.45f, 1.25f), false));
		
		yield return new WaitForSeconds(0.1f);
		
		Go.to(Fook.transform, 0.6f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook, -0.6f, 1.5f), false));
		
		// Direction 0 walks the hit window across the lanes, 0.1 s each, from right bottom to
		// centre bottom to left bottom. Direction 1 goes left, centre, right. Each collider is
		// disabled before the next is enabled.
		if ( charged_attacknum == 0){
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
			SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			yield return new WaitForSeconds(0.1f);
			
			if(Collider_Flg){
				Collider_R_Bottom.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.1f);
			Collider_R_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			human_efect.transform.localPosition = new Vector3 (0.0f, -0.06f, 0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play ("Charged_Attack");
			
			yield return new WaitForSeconds(0.1f);
			
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_L_Bottom.collider.enabled = true;
			}
			
			yield return new WaitForSeconds(0.1f);
			
			Collider_L_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(-5.0f, 0.0f, 0.0f);
		}else{
			yield return new WaitForSeconds(0.1f);
			if(Collider_Flg){
				Collider_L_Bottom.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.1f);
			Collider_L_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
			human_efect.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play ("Charged_Attack");
			
			yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_R_Bottom.collider.enabled = true;
			}
			
			yield return new WaitForSeconds(0.1f);
			
			Collider_R_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(5.0f, 0.0f, 0.0f);
		}
		
		yield return new WaitForSeconds(1.0f);
		
		// One second after the sweep, a bullet lift is sent if Item_flg allows. The lane rule is
		// the same as for the single boomeran: a random 1 or 2 when centred, else 0.
		if (Item_flg){
			// アームの位置
			armin_pos = Armin.transform.position;
			
			if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Send_Pos = UnityEngine.Random.Range (1,3);
			} else{
				Send_Pos = 0;
			}
			
			if (Item_flg){
				if (!Bulet_gold) {
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}
		}
		
		// The back sprite slides in over 1.5 s, and the flash starts 1.4 s later. Its Flash_Big
		// event then calls Charged_End.
		Go.to(Ani_Human_Back.transform, 1.5f, new GoTweenConfig().position(new Vector3(0.0f, -4.0f, 15.0f), false));
		yield return new WaitForSeconds(1.4f);
		
		Flash.transform.renderer.enabled = true;
		Flash.FlashAnimator.Play ("Charged_Flash");

		audio.clip = soundflash;
		audio.Play();
	}
	
	/// <summary>
	/// Restores the sprites, widens then hides the flash, and snaps the character back to (0, -6,
	/// 15) on Run15. Then it records pose 2 and continues the loop.
	/// </summary>
	private IEnumerator Charged_End () {
		Ani_Human.SetSprite("アニ斬り1");
		human_efect.transform.renderer.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(5.0f, 0.0f, 0.0f);
		
		Go.to(Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2.0f, 1.0f, 1.0f), false));
		yield return new WaitForSeconds(0.2f);
		
		
		Flash.transform.renderer.enabled = false;
		GoKitTweenExtensions.scaleTo(Flash.transform, 1,1);
		ani.transform.position = new Vector3(0.0f, -6.0f, 15.0f);
		ani.AniSpriteAnimator.Play ("Run15");
		Foward_Support_Anime = 2;
		attack_next();
	}
	
	// スピードアップキー
	private void Speed_Up () {
		// Increments only while AnimeUp is at most 3, so the level tops out at 4. Each raise arms
		// one ray effect and reports the new level to the main camera.
		if (AnimeUp <= 3) {
			AnimeUp++;
			
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	// スピードダウンキー
	private void Speed_Down () {
		// Stops at 0, so AnimeUp stays in 0..4 and the time formulas above stay within the ranges
		// shown in their examples.
		if (AnimeUp > 0) {
			AnimeUp--;
			
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	/// <summary>
	/// Takes effect at the next attack_next call, which drops the current row for attacks_clear.
	/// Colliders are gated off at once.
	/// </summary>
	private void Clear () {
		Clear_flg = true;
		Collider_Flg = false;
	}
	
	/// <summary>
	/// Like Clear but for the support row. When that row ends the loop stops after Wire_Action
	/// until Fiver_End.
	/// </summary>
	private void Fiver_Start () {
		Support = true;
		Collider_Flg = false;
	}
	
	/// <summary>
	/// Re-enables hits and restarts the whole entry sequence after 3 s. The loop was stopped after
	/// the support row, so this is what resumes it.
	/// </summary>
	private void Fiver_End () {
		FiverTime = false;
		Collider_Flg = true;
		wait (3.0f, () => {
			Start_Animation();
		});
	}
	
	/// <summary>
	/// The gold flag turns on exactly at the third press and is never turned off here.
	/// </summary>
	private void ShotBtnPush () {
		shotbtn_cnt++;
		
		if (shotbtn_cnt == 3) {
			Bulet_gold = true;
		}
	}
	
	// アイテム獲得後一定期間後にアイテムを動かさせるようにするやーつ
	private void Item_Come(){
		// Re-arms the single bullet lift that the next hit will send.
		Item_flg = true;
	}
	
	/// <summary>
	/// Runs cb after sec seconds of scaled time through a coroutine on this object. A null cb is
	/// skipped.
	/// </summary>
	private void wait (float sec, System.Action cb)
	{
		StartCoroutine(myWaitForSeconds(sec, cb));
	}
	
	private IEnumerator  myWaitForSeconds(float sec, System.Action cb)
	{
		yield return new WaitForSeconds(sec);
		if (cb != null) { cb(); }
	}
	
	//完全に表示
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
	{
		// aTime grows at half of deltaTime, so reaching sec takes 2 × sec real seconds. Until
		// aTime/sec passes 0.4 the loop does not yield, so that part is passed within one frame
		// and the color starts near 0.4 grey. With sec 2 the rest, from 0.8 to 2, takes 2.4 s.
		float aTime = 0;
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2;
			if ( (aTime / sec) > 0.4f ){
				sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
				yield return 0;
			}
		}
		
		if (cb != null) { cb(); }
		yield return 0;
	}
	
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
	{
		// Darkens RGB from 1 toward 0.5 while keeping alpha. aTime grows at half of deltaTime up
		// to 0.5, so this takes about 1 s of scaled time.
		float aTime = 0;
		
		while (aTime < 0.5f)
			
		{
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(1.0f - aTime, 1.0f - aTime, 1.0f - aTime, sprite.color.a);
			yield return 0;
		}
		
		if (cb != null) { cb(); }
		yield return 0;
	}
}
