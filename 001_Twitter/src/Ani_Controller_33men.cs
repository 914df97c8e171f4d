/*
 * Runs the character held in ani through an endless loop of scripted attack sequences, moving its
 * transform mostly along z with GoKit tweens and reacting to tk2d animation frame events.
 * attack_setup fills attack_set_array with step names from attacks0, attacks_no or attacks_clear,
 * and attack_next invokes them by name one at a time. Steps hand control back by calling
 * attack_next, either directly, from a tween or wait callback, or from an animation event handler,
 * and an emptied queue starts a fresh sequence. Support and Clear_flg, set by Fiver_Start and
 * Clear, divert the next attack_next into a one-off exit sequence picked by Foward_Support_Anime,
 * the state index each finished step records. Hits briefly enable lane colliders after Warning
 * sprites flash, and spawn mud, smoke and at most one item drop per Item_Come.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sounds go through the audio shortcut, so the object needs an AudioSource, and the Ani, Shadow,
/// Ani_jump_efect, Charged_Flash and Ani_Human_Efect references must be filled through the setters
/// before Start runs.
/// </summary>
public class Ani_Controller_33men : MonoBehaviour {

	/// <summary>
	/// Character being driven; its transform is the target of nearly every tween, and its
	/// AniSpriteAnimator raises the frame events that handledAnimationEvent turns into hits, clip
	/// changes and further steps.
	/// </summary>
	Ani ani;
	/// <summary>
	/// Shown and grown during a jump's hang time, then hidden and scaled back to 1 by Jump_jimen on
	/// landing.
	/// </summary>
	Shadow shadow;
	/// <summary>
	/// Its animator's Jump_Stand frame event is routed to EfectAnimationEvent in Start.
	/// </summary>
	Ani_jump_efect jumpefect;
	/// <summary>
	/// The Flash_Big frame of its Charged_Flash clip ends the charged attack through Charged_End.
	/// </summary>
	Charged_Flash Flash;
	/// <summary>
	/// Slash effect shown and played during the charged attack and hidden again by Charged_End.
	/// </summary>
	Ani_Human_Efect human_efect;

	//GameObject
	public GameObject Manager;
	/// <summary>
	/// Receives Wire_Action when a support sequence has run to its end, at which point this
	/// controller stops queuing attacks.
	/// </summary>
	public GameObject Helper_Manager;

	/// <summary>
	/// Receives Jump_while on each jump landing, and CatchTime and CatchFlgTrue during a catch.
	/// </summary>
	public GameObject Armin_Controller;
	/// <summary>
	/// Only its x position is read: between -1.25 and 1.25 counts as the centre lane, below -1.25
	/// as the left lane.
	/// </summary>
	public GameObject Armin;

	/// <summary>
	/// Receives Renderer_True on landing and Up_Distance with the z the character retreats to after
	/// a jump.
	/// </summary>
	public GameObject JumpEfect;

	/// <summary>
	/// Lane hit colliders; each is enabled only for a short window during a punch, jump landing or
	/// double boomerang hit, and enabling is skipped while Collider_Flg is false.
	/// </summary>
	public GameObject Collider_C;
	public GameObject Collider_L;
	public GameObject Collider_R;

	/// <summary>
	/// Bottom row of colliders used by the single boomerang ground hit, which enables all three,
	/// and by the charged attack, which sweeps them one after another.
	/// </summary>
	public GameObject Collider_C_Bottom;
	public GameObject Collider_L_Bottom;
	public GameObject Collider_R_Bottom;

	/// <summary>
	/// Mud receives Mud_Punishing with the lane for punches, landings and double boomerangs; Mud2
	/// receives Mud_Punishing2 with Send_Pos 5 for the single boomerang.
	/// </summary>
	public GameObject Mud;
	public GameObject Mud2;

	/// <summary>
	/// Before each Scale_Bigger the smoke is reset to scale 0.15 and opaque white through
	/// SmokeSprite, so the effect always starts from the same look.
	/// </summary>
	public GameObject Smoke;
	public tk2dSprite  SmokeSprite;
	public GameObject Shoot_Btn;
	/// <summary>
	/// Sent EfectRay_Enabled_True once after each Speed_Up, on the next Ray_Cast frame of a running
	/// clip.
	/// </summary>
	public GameObject Efect_Ray;

	//ブーメラン
	public GameObject Boomeran;
	/// <summary>
	/// Right-hand boomerang of the double throw; Boomeran serves the single throw and the left-hand
	/// double throw.
	/// </summary>
	public GameObject Boomeran_R;
	/// <summary>
	/// Hand-held throw sprites, visible only between a clip's Throw_OnDisp and Throw_Hidden frames.
	/// </summary>
	public GameObject Throw;
	public GameObject Throw_R;
	//ブーメラン

	//Warnnig
	public GameObject[] Warning;
	//Warnig

	//チャージドアタック
	public tk2dSprite  Ani_Human;
	/// <summary>
	/// Hook and body sprites of the charged attack; Charged_Start places them on one side, rotates
	/// them to face inward and slides them across.
	/// </summary>
	public GameObject Fook;
	/// <summary>
	/// Parked at x -5 or 5 after the charged sweep and drawn back to (0, -4, 15) before the flash;
	/// Charged_End parks it at x 5 again.
	/// </summary>
	public GameObject Ani_Human_Back;
	//チャージドアタック

	//連打
	public GameObject Rrepeated_Btn;
	//連打

	//サウンド
	public AudioClip sound_jump;
	/// <summary>
	/// All clips are played by swapping audio.clip on the one AudioSource, so starting a sound cuts
	/// off the previous one; soundhold is played with looping on, which Repeated_Plus and
	/// Cautch_Next turn off again.
	/// </summary>
	public AudioClip sound_fall;
	public AudioClip sound_hand;
	public AudioClip sound_come;
	public AudioClip sound_attack;
	public AudioClip soundfook;
	public AudioClip soundflash;
	public AudioClip soundcatch;
	public AudioClip soundhold;
	public AudioClip soundrelese;

	/// <summary>
	/// Lane code: 0 centre, 1 left, 2 right for punches and double boomerangs, with Warning[1], [0]
	/// and [2] as their markers; jumps use 3 for centre plus right and 4 for centre plus left.
	/// </summary>
	private int Attack_Pos;
	/// <summary>
	/// 0 makes DoublePunch start with the right hand and DoublePunch2 follow with the left; 1
	/// reverses the order.
	/// </summary>
	private int PunchAtPos;
	/// <summary>
	/// 0 selects the left-hand double boomerang chain, Throw and Boomeran_Rotation_L; any other
	/// value selects the right-hand ones.
	/// </summary>
	private int BoomeranAtPos;
	/// <summary>
	/// x target of a double boomerang throw, taken from the lane the Armin object is in.
	/// </summary>
	private float BoomeranPos;
	/// <summary>
	/// Lane value sent to Mud, Smoke and Manager with each hit; 5 marks the single boomerang ground
	/// hit.
	/// </summary>
	private int  Send_Pos;
	/// <summary>
	/// Speed level kept between 0 and 4 by Speed_Up and Speed_Down; most step durations subtract a
	/// multiple of it, so higher levels play faster.
	/// </summary>
	private int AnimeUp;
	private int Attack_Num;
	/// <summary>
	/// Set by Punch_Center, Punch_Left and Punch_Right; it only picks which clip plays for a
	/// centre-lane punch.
	/// </summary>
	private int Camera_Pos;
	/// <summary>
	/// Counts Loop_cnt frames of Boomeran_Motion2 so the spin clip repeats before the throw.
	/// </summary>
	private int Boomeran_Cnt;
	//WaitTime
	private float speed;
	/// <summary>
	/// Divisor for Up's duration: 1.5 at AnimeUp 0 rising to 2.5 at AnimeUp 4.
	/// </summary>
	private float speed_up;
	private float jump_speed;
	/// <summary>
	/// Reused for the forward dash at the start of a jump and later for the hang time before the
	/// fall.
	/// </summary>
	private float jump_yieldTime;
	/// <summary>
	/// Set by whichever punch started last and read again by Punch_Down and DoublePunch_Down, so
	/// the return speed follows that punch.
	/// </summary>
	private float punch_yieldTime;
	private float boomeran_yieldTime;
	private float shadow_speed;
	private float jump_change_speed;


	//vector_buffer
	private Vector2 armin_pos;
	private Vector3 Boomeran_pos;



	/// <summary>
	/// Every step checks this first; while it is true the steps return without calling attack_next,
	/// so the loop stops.
	/// </summary>
	private bool GameOver      = false;
	/// <summary>
	/// Up and UpPlayer do nothing while this is true; Fiver_End clears it.
	/// </summary>
	private bool FiverTime     = false;
	/// <summary>
	/// Request from Fiver_Start to leave the attack loop; attack_setup consumes it and builds an
	/// attacks_no sequence.
	/// </summary>
	private bool Support       = false;
	/// <summary>
	/// True while the support sequence runs, so that its end sends Wire_Action instead of starting
	/// a new attack.
	/// </summary>
	private bool Support_Anime = false;

	/// <summary>
	/// Armed by Speed_Up and consumed by the next Ray_Cast frame event, so each speed increase
	/// triggers the ray effect once.
	/// </summary>
	private bool Ray_flg = false;

	//クリア
	private bool Clear_flg = false;
	/// <summary>
	/// True while the attacks_clear sequence runs; when that queue empties attack_next calls
	/// Clear_Animation instead of ani_attack.
	/// </summary>
	private bool Clear_Anime = false;
	private bool Clear_Logo = false;
	//クリア

	private bool Bulet_gold = false;
	/// <summary>
	/// False during fever time and after Clear; every place that enables a hit collider checks it,
	/// while disabling never does, so colliders can still be turned off.
	/// </summary>
	private bool Collider_Flg = true;
	/// <summary>
	/// Allows one item drop: the first hit that sees it true sends Bullet_Lift_Came or
	/// Bullet_Lift_Came2 and clears it, and Item_Come sets it again.
	/// </summary>
	private bool Item_flg = true;

	/// <summary>
	/// Index 0 to 4 into attacks_no and attacks_clear describing where the last finished step left
	/// the character: 0 after an approach, punch or catch, 1 after a landing or jump retreat to 10,
	/// 2 after boomerangs, the charged attack or a jump retreat to 15, 3 after walking back to 15,
	/// 4 after a Stay.
	/// </summary>
	private int Foward_Support_Anime = 0;

	/// <summary>
	/// The third ShotBtnPush switches Bulet_gold on; later presses leave it on.
	/// </summary>
	private int shotbtn_cnt = 0;

	/// <summary>
	/// Current and previous index into attacks0, kept so the same sequence is never picked twice in
	/// a row.
	/// </summary>
	private int attack_number_first = 0;
	private int attack_number_second = 0;

	/// <summary>
	/// Repeat-press counter during a catch; Repeated_Plus releases at exactly 12.
	/// </summary>
	private int catch_cnt = 0;
	/// <summary>
	/// Ten attack sequences; each string must match a parameterless method of this class because
	/// attack_next runs it through Invoke.
	/// </summary>
	string[][] attacks0 = new string[][]{
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait05f","DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
		new string[]{"UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait05f"},
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait05f"},
		new string[]{"DoubleBoomeran","Stay_wait05f","DoubleBoomeran","Stay_wait05f","Charged_Animetion","UpPlayer","Catch","Down15"},
		new string[]{"Stay_wait05f","Charged_Animetion","DoubleBoomeran","Stay_wait05f","DoubleBoomeran","UpPlayer","Catch","Down10","Jump_Second","Jump_Down15"},
		new string[]{"UpPlayer","Jump","Jump_Down15","Stay_wait05f"},
		new string[]{"UpPlayer","Jump","Jump_Down10","Jump_Second","Jump_Down15","Stay_wait05f"},
		new string[]{"UpPlayer","Punch","Punch_Down","Stay_wait05f"},
		new string[]{"UpPlayer","Punch2","Punch3","Punch_Down","Stay_wait05f"},
		new string[]{"Boomeran_Animetion","Stay_wait05f","Boomeran_Animetion","Stay_wait05f"}};
	/// <summary>
	/// Exit sequences for fever time, indexed by Foward_Support_Anime; each first brings the
	/// character back towards z 15 and then waits about five seconds.
	/// </summary>
	string[][] attacks_no = new string[][]{
		new string[]{"Down_Support","Stay_wait5f"},
		new string[]{"Jump_Down_Support","Stay_wait5f"},
		new string[]{"Stay_wait5f"},
		new string[]{"Stay_wait5f_Down"},
		new string[]{"Stay_wait05f_bug"}
	};
	/// <summary>
	/// Exit sequences for the clear state, indexed like attacks_no but with short waits so
	/// Clear_Animation follows quickly.
	/// </summary>
	string[][] attacks_clear = new string[][]{
		new string[]{"Down_Support","Stay_wait01f"},
		new string[]{"Jump_Down_Support","Stay_wait01f"},
		new string[]{"Stay_wait01f"},
		new string[]{"Stay_wait01f_Down"},
		new string[]{"Stay_wait01f_bug"}
	};
	/// <summary>
	/// Queue of step names for the current sequence, refilled only by attack_setup.
	/// </summary>
	public ArrayList attack_set_array;
	/// <summary>
	/// Index of the next step to run; it equals attack_set_array.Count once the last step has been
	/// started.
	/// </summary>
	public int      now_attack_point;

	 /// <summary>
	 /// These setters fill the private component references; Start dereferences ani, jumpefect and
	 /// Flash, so those three must be assigned before Start runs.
	 /// </summary>
	 void setAni(Ani o){
		ani = o;
	}

	 void setShadow(Shadow o){
		shadow = o;
	}

	 void setAni_jump_efect(Ani_jump_efect o){
		jumpefect = o;
	}

	 void setCharged_Flash(Charged_Flash o){
		Flash = o;
	}

	 void setAni_Human_Efect(Ani_Human_Efect o){
		human_efect = o;
	}

	//スタート
	void Start () {
		// WaitForSeconds and the wait helper are scaled by Time.timeScale, so this makes every
		// delay below run at its stated length.
		Time.timeScale = 1.0f;
		attack_set_array =  new ArrayList ();
		// Assignment replaces any handler already on these animators, so these three methods are
		// the only receivers of their frame events.
		ani.AniSpriteAnimator.AnimationEventTriggered = handledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;

		Boomeran_pos = Boomeran.transform.position;
		Start_Animation();
	}

	/// <summary>
	/// Entrance: fades the sprite in, and one second later tweens to z 15 over two seconds, waits
	/// one more second and starts the first sequence, about four seconds in all.
	/// </summary>
	void Start_Animation(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			// The fade runs as its own coroutine alongside the movement tween started by the wait
			// below.
			Coroutine GoZ          = StartCoroutine(GoRGBA255(ani.AniSprite,2f,()=>{
			}));
			wait(1f,()=>{
				GoTween Go_Z         = Go.to( ani.transform , 2f , new GoTweenConfig()
				                               .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f ) )
				                               .onComplete( theTween => {
					wait(1f,()=>{
						ani_attack();
					});
				}));
				});
		}
	}


	//フィーバータイム終了
	void FeverEnd_Animation(){
		// Plays the running clip and one second later starts Fade_Back, which moves the character
		// away to z 43 while darkening it.
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, Fade_Back);
		}
	}

	//クリア
	void Clear_Animation(){
		// Runs when the clear sequence has emptied; colliders stay off from here, and Clear_Back
		// then retreats, fades and sends Clear_moji.
		if(!GameOver){
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, Clear_Back);
		}
	}

	//アタック
	void ani_attack(){
		// Builds the next sequence and starts its first step, unless attack_setup has already
		// started it, which the support and clear branches do.
		if(!GameOver){
			attack_setup();
			if (now_attack_point == 0) {
				attack_next();
			}
		}
	}

	/// <summary>
	/// Empties the queue and refills it from one of three tables: attacks_clear when Clear_flg is
	/// set, attacks_no when Support is set, otherwise a random attacks0 row.
	/// </summary>
	void attack_setup(){
		if (!GameOver) {

			attack_set_array.Clear ();
			now_attack_point = 0;
			if (!Clear_flg) {
				if (!Support) {
					// A normal attack is picked at every speed level; AnimeUp only changes the
					// timing of the steps.
					if (AnimeUp >= 0) {
							// Redraws until the pick differs from the previous one; both start at
							// 0, so the first sequence is never attacks0[0], and with ten rows
							// each later draw has a one in ten chance of repeating and retrying.
							attack_number_first = Random.Range (0, attacks0.Length);
							while (attack_number_first == attack_number_second) {
								attack_number_first = Random.Range (0, attacks0.Length);
							}
							attack_number_second = attack_number_first;
							string[] attack_set = attacks0 [attack_number_first];
							foreach (string attack_data in attack_set) {
								attack_set_array.Add (attack_data);
							}
					}
				} else {
					// Consuming the request here lets the attack_next call below run the queue
					// instead of coming straight back to attack_setup.
					Support = false;
					Support_Anime = true;
					Debug.Log (Foward_Support_Anime);
					// The last recorded state picks the exit; after a Stay (4) it is
					// Stay_wait05f_bug, after a jump landing (1) Jump_Down_Support then
					// Stay_wait5f.
					string[] attack_set_no = attacks_no [Foward_Support_Anime];
					foreach (string attack_data in attack_set_no) {
						attack_set_array.Add (attack_data);
					}
					// The support and clear branches start their own first step. ani_attack calls
					// attack_next only when no step has started yet.
					attack_next ();
					return;
				}
			} else {
				// Cleared for the same reason as Support above, so attack_next can run the clear
				// queue.
				Clear_flg = false;
				Clear_Anime = true;
				// Uses the same state index as the support branch, with short waits in place of
				// the five-second ones.
				string[] attack_set_clear = attacks_clear [Foward_Support_Anime];
				foreach (string attack_data in attack_set_clear) {
					attack_set_array.Add (attack_data);
				}
				attack_next ();
				return;
			}
		}
	}

	/// <summary>
	/// Called at the end of every step. A pending Clear_flg or Support request takes priority over
	/// the queue, so the exit sequence starts as soon as the current step finishes; otherwise the
	/// next queued step runs, or the finished queue leads to a new sequence, the support hand-off
	/// or the clear animation.
	/// </summary>
	void attack_next(){
		if (!GameOver) {
			if(!Clear_flg){
				if(!Support){
					// The queue is exhausted; what follows depends on which kind of sequence just
					// ended.
					if (now_attack_point == attack_set_array.Count) {
						if(!Clear_Anime){
							if(!Support_Anime){
								ani_attack ();
							}
							else{
								// Support sequence over: nothing is queued after this, and the
								// loop stays idle until Fiver_End calls Start_Animation three
								// seconds later.
								Helper_Manager.SendMessage ("Wire_Action");
								Support_Anime = false;
							}
						}
						else{
							Clear_Animation();
							Clear_Anime = false;
						}
						return;
					}
					// Invoke finds the method by name with a zero delay, so a misspelt entry in
					// the tables would not run and the chain would stop there.
					string attack = (string)attack_set_array [now_attack_point];
					Invoke (attack, 0f);
					// The pointer moves after the step is scheduled, so the step's own later
					// attack_next call reads the following entry.
					now_attack_point++;
				}
				else{
					attack_setup();
					return;
				}
			}
			else{
				attack_setup();
				return;
			}
		}
	}

	/// <summary>
	/// Switches off all six hit colliders regardless of Collider_Flg.
	/// </summary>
	void Collider_False(){
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;

		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;
	}


	//上昇
	void Up(float upkyori){
		if(!GameOver){
			if(!FiverTime){
				speed_up = AnimeUp * 0.25f + 1.5f;
				// Duration grows with the distance to cover and shrinks with speed level; from z
				// 15 to 2 at AnimeUp 0 it is 13 × 0.0230769… ≈ 0.3, divided by 1.5 = 0.2 s, and at
				// AnimeUp 4 it is 0.3 / 2.5 = 0.12 s.
				speed = (ani.transform.position.z - upkyori) * 0.023076923529411763609468034108489f / speed_up;
				GoTween Up       = Go.to( ani.transform , speed , new GoTweenConfig()
				                           .position( new Vector3( ani.transform.position.x , ani.transform.position.y , upkyori ) )
				                           .onComplete( c => {
					// Reaching the near position records state 0 so a support exit would start
					// with Down_Support.
					Foward_Support_Anime = 0;
					attack_next();
				}));
			}
		}
	}

	//上昇Play
	void UpPlayer(){
		// Only sets the sound and the clip; the approach itself starts when the clip raises an
		// Up_Start or Up_Start_Stay frame, which calls Up and so continues the chain.
		if(!GameOver){
			if(!FiverTime){
				audio.clip = sound_come;
				audio.Play();
				// From z 15 or further the Run_Up clip is used; closer in, Run_Stay is used, whose
				// Up_Start_Stay frame switches to Run5 before approaching.
				if(ani.transform.position.z >= 15){
					ani.AniSpriteAnimator.Play("Run_Up");
				}
				else{
					ani.AniSpriteAnimator.Play("Run_Stay");
				}
			}
		}
	}

	void Down(float downPosition){
		if(!GameOver){
			// Duration is 0.0769… per unit of z to cover: from z 2 back to 15 it is 13 × 0.0769 ≈
			// 1.0 s, and to 10 it is 8 × 0.0769 ≈ 0.62 s.
			speed = (downPosition  - ani.transform.position.z) * 0.076923083333333335481301293437518f;
			GoTween Down     = Go.to( ani.transform , speed , new GoTweenConfig()
			                           .position( new Vector3( ani.transform.position.x , ani.transform.position.y , downPosition ) )
			                           .onComplete( theTween => {
				// The callers pass the literals 15 and 10, so these exact float comparisons match;
				// other targets leave the recorded state unchanged.
				if ( downPosition == 15f ) {
					Foward_Support_Anime = 3;
				} else if ( downPosition == 10f ) {
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}

	//下降補助タイム
	void Down_Support(){
		if(!GameOver){
			// Same rate as Down with a fixed target of 15, e.g. from z 2 this takes about 1.0 s.
			speed = (15f  - ani.transform.position.z) * 0.076923083333333335481301293437518f;
			ani.AniSpriteAnimator.Play("Run_Back");
			GoTween Down     = Go.to( ani.transform , speed , new GoTweenConfig()
			                           .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f ) )
			                           .onComplete( theTween => {
				attack_next();
			}));
		}
	}

	void Down15(){
		if(!GameOver){
			// Starts the tween first and then switches to the backing-off clip for the walk back.
			Down(15f);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}

	void Down10(){
		if(!GameOver){
			Down(10f);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}

	//ステイ
	void Stay(float wait_num){
		if(!GameOver){
			// Exact comparison: only a character sitting at precisely z 15 gets Run15, any other
			// depth gets Run5.
			if(ani.transform.position.z == 15f){
				ani.AniSpriteAnimator.Play("Run15");
			}
			else{
				ani.AniSpriteAnimator.Play("Run5");
			}
			// Recording 4 after the wait makes a support exit from here use Stay_wait5f_Down or
			// Stay_wait05f_bug.
			wait(wait_num,()=>{
				Foward_Support_Anime = 4;
				attack_next();
			});
		}
	}

	void Stay_wait03f(){
		// These wrappers exist because Invoke can only call parameterless methods by name; each
		// fixes Stay's wait length.
		Stay(0.3f);
	}

	void Stay_wait05f(){
		Stay(0.5f);
	}

	void Stay_wait1f(){
		Stay(1f);
	}

	void Stay_wait2f(){
		Stay(2f);
	}

	void Stay_wait5f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5f);
	}

	void Stay_wait5f_Down(){
		Stay(5f);
	}

	void Stay_wait01f(){
		// Despite the name this waits 0.5 s, after forcing Run15.
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}

	void Stay_wait01f_Down(){
		Stay(0.5f);
	}

	void Stay_wait01f_bug(){
		// Nudges the character to z 15.1 over 0.1 s and continues after the same delay, recording
		// state 2.
		GoTween Go_Z          = Go.to( ani.transform , 0.1f , new GoTweenConfig()
		                                .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15.1f ) ) );
		wait(0.1f,()=>{
			Foward_Support_Anime = 2;
			attack_next();
		});
	}

	void Stay_wait05f_bug(){
		// As Stay_wait01f_bug but over five seconds, used as the fever-time exit from state 4.
		GoTween Go_Z          = Go.to( ani.transform , 5f , new GoTweenConfig()
		                                .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15.1f ) ) );
		wait(5f,()=>{
			Foward_Support_Anime = 2;
			attack_next();
		});
	}

	//キャラのスプライトアニメーションが再生されたとき呼ばれます。
	void  handledAnimationEvent( tk2dSpriteAnimator animator , tk2dSpriteAnimationClip clip , int frameNo ) {
		// Central dispatcher for the character's frame events: each branch matches a group of clip
		// names and reads the current frame's eventInfo string, and several of these events are
		// what carry a sequence forward.
		if(!GameOver){
			if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				// Start of the approach from a normal running clip; the target z 2 is the close
				// position for punches and catches.
				if(frame.eventInfo == "Up_Start"){
					Up (2f);
				}
				if(frame.eventInfo == "Up_Start_Stay"){
					ani.AniSpriteAnimator.Play("Run5");
					Up (2f);
				}
				// Fires the ray effect only once per Speed_Up, because the flag is cleared here.
				if(frame.eventInfo == "Ray_Cast" && Ray_flg){
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg = false;
				}

				if(frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1"){
					Manager.SendMessage("Back_shock_once");
				}

				if(frame.eventInfo == "Sound0"){
					Manager.SendMessage("Sound_PlayAshi");
				}
			}

			// Single punch wind-up clips; the lane is chosen at Punch_diverging and struck at
			// punch_change, so the Armin object can still move between them.
			if(clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Punch_diverging"){
					// The lane is read from the Armin object at this frame; centre is strictly
					// between -1.25 and 1.25, and OnSound on Warning[3] starts the warning sound.
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					}
					else if(armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}
					else if(armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				}
				// Strike: warnings go off, the hit clip for the lane plays, that lane's collider
				// is enabled and Punch_jimen spawns mud and smoke and turns the colliders off 0.25
				// s later.
				if(frame.eventInfo == "punch_change"){
					Warning[3].SendMessage("OffSound");
					for(int i = 0; i <= 2 ; i++){
						Warning[i].transform.renderer.enabled = false;
					}
					if(Attack_Pos == 0){
						// Camera_Pos 1 plays the _R clip and 2 the _L clip for a centre hit; any
						// other value leaves the wind-up clip playing.
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play("Punch_C");
						}else if(Camera_Pos == 1){
							ani.AniSpriteAnimator.Play("Punch_R");
						}else if(Camera_Pos == 2){
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;
						}
						Punch_jimen(0);
					}
					else if(Attack_Pos == 1){
						ani.AniSpriteAnimator.Play("Punch_L");
						if(Collider_Flg){
							Collider_L.transform.collider.enabled = true;
						}
						Punch_jimen(1);
					}
					else if(Attack_Pos == 2){
						ani.AniSpriteAnimator.Play("Punch_R");
						if(Collider_Flg){
							Collider_R.transform.collider.enabled = true;
						}
						Punch_jimen(2);
					}
				}
			}
			// Hit and recovery clips; the punch_end frame is what calls Punch_end and so advances
			// the sequence to the next step.
			if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}
				if(frame.eventInfo == "punch_back"){
					ani.AniSpriteAnimator.Play("Punch_Back");
				}
				if(frame.eventInfo == "punch_end"){
					Punch_end();
				}
			}
			// Same lane choice and strike as the single punch, with the clip name deciding which
			// hand's hit clips are used.
			if(clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Punch_diverging"){
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					}
					else if(armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}
					else if(armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				}
				if(frame.eventInfo == "punch_change"){
					Warning[3].SendMessage("OffSound");
					for(int i = 0; i <= 2 ; i++){
						Warning[i].transform.renderer.enabled = false;
					}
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
								Collider_C.transform.collider.enabled = true;
							}
							Punch_jimen(0);
						}
						else if(Attack_Pos == 1){
							ani.AniSpriteAnimator.Play("Double_RPunch_L");
							if(Collider_Flg){
								Collider_L.transform.collider.enabled = true;
							}
							Punch_jimen(1);
						}
						else if(Attack_Pos == 2){
							ani.AniSpriteAnimator.Play("Double_RPunch_R");
							if(Collider_Flg){
								Collider_R.transform.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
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
								Collider_C.transform.collider.enabled = true;
							}
							Punch_jimen(0);
						}
						else if(Attack_Pos == 1){
							ani.AniSpriteAnimator.Play("Double_LPunch_L");
							if(Collider_Flg){
								Collider_L.transform.collider.enabled = true;
							}
							Punch_jimen(1);
						}
						else if(Attack_Pos == 2){
							ani.AniSpriteAnimator.Play("Double_LPunch_R");
							if(Collider_Flg){
								Collider_R.transform.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
				}
			}
			if(clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}
				if(frame.eventInfo == "punch_back"){
					// Each hand has its own recovery clip, chosen from the hit clip that raised
					// the event.
					if(clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R"){
						ani.AniSpriteAnimator.Play("DoublePunch_L_Back");
					}
					else{
						ani.AniSpriteAnimator.Play("DoublePunch_R_Back");
					}
				}
				if(frame.eventInfo == "punch_end"){
					Punch_end();
				}
			}
			// The wind-up clip hands over to the spin clip and shows the boomerang in the hand.
			if(clip.name == "Boomeran_Motion1"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Go_Motion2"){
					ani.AniSpriteAnimator.Play("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			if(clip.name == "Boomeran_Motion2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				// Each boopos frame snaps the boomerang to a fixed offset so it follows the hand
				// through the spin.
				if(frame.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
				}
				if(frame.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1.00f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14f);
				}
				if(frame.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14f);
				}
				if(frame.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.3f,14f);
				}
				// The spin repeats until the third Loop_cnt frame: the counter goes 0→1 and 1→2,
				// and on the third event it is 2, so the throw clip starts and the counter resets
				// to 0.
				if(frame.eventInfo == "Loop_cnt"){
					if(Boomeran_Cnt < 2){
						Boomeran_Cnt++;
					}
					else{
						ani.AniSpriteAnimator.Play("Boomeran_Motion3");
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						// Hidden boomerang is posed at the throw start (0, -2, 14), rotated 115°
						// and scaled 1.5 so the flight tweens start from the same pose each time.
						Boomeran.transform.position = new Vector3(0,-2f,14);
						Boomeran.transform.rotation = Quaternion.Euler (0, 0, 115f);
						Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
					}
				}
			}
			if(clip.name == "Boomeran_Motion3"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Throw_OnDisp"){
					Throw.transform.renderer.enabled = true;
				}
				// Release frame: the hand sprite gives way to the flying boomerang, whose flight
				// and the character's step back then run as two parallel coroutines.
				if(frame.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					StartCoroutine(Boomeran_Rotation());
					StartCoroutine(Boomeran_AniBack());
				}
			}
			// Double boomerang wind-up; which event name a clip raises decides the left or right
			// chain.
			if(clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Go_MotionL2"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
				if(frame.eventInfo == "Go_MotionR2"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2");
					Boomeran_R.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			if(clip.name == "DoubleBoomeran_L-M2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
				}
				if(frame.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1.00f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14f);
				}
				if(frame.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14f);
				}
				if(frame.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.3f,14f);
				}
				// End of the left spin: the boomerang is hidden and posed for the throw like the
				// single boomerang.
				if(frame.eventInfo == "Go_MotionL3"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3");
					Boomeran.transform.renderer.enabled = false;
					Boomeran.transform.position = new Vector3(0,-2f,14);
					Boomeran.transform.rotation = Quaternion.Euler (0, 0, 115f);
					Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
				}
			}
			if(clip.name == "DoubleBoomeran_R-M2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "boopos0"){
					Boomeran_R.transform.position = new Vector3(1.05f,-0.19f,14f);
				}
				if(frame.eventInfo == "boopos1"){
					Boomeran_R.transform.position = new Vector3(1.00f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos2"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos3"){
					Boomeran_R.transform.position = new Vector3(1.05f,-0.85f,14f);
				}
				if(frame.eventInfo == "boopos4"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.35f,14f);
				}
				if(frame.eventInfo == "boopos5"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.3f,14f);
				}
				// Right-hand mirror of the pose, rotated 255°.
				if(frame.eventInfo == "Go_MotionR3"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3");
					Boomeran_R.transform.renderer.enabled = false;
					Boomeran_R.transform.position = new Vector3(0,-2f,14);
					Boomeran_R.transform.rotation = Quaternion.Euler (0, 0, 255f);
					Boomeran_R.transform.localScale = new Vector3(1.5f,1.5f,1f);
				}
			}
			if(clip.name == "DoubleBoomeran_R-M3" || clip.name == "DoubleBoomeran_L-M3"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Throw_OnDisp"){
					// BoomeranAtPos, set when the double throw started, decides which side's throw
					// sprite, boomerang and flight coroutine are used.
					if(BoomeranAtPos == 0){
						Throw.transform.renderer.enabled = true;
					}
					else{
						Throw_R.transform.renderer.enabled = true;
					}
				}
				if(frame.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					if(BoomeranAtPos == 0){
						Throw.transform.renderer.enabled = false;
						Boomeran.transform.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_L());
					}
					else{
						Throw_R.transform.renderer.enabled = false;
						Boomeran_R.transform.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_R());
					}
					StartCoroutine(Boomeran_AniBack());
				}
			}
		}
	}

	//ジャンプエフェク
	void EfectAnimationEvent( tk2dSpriteAnimator animator , tk2dSpriteAnimationClip clip , int frameNo ) {
		// The jump effect's Jump_Stand frame interrupts the character's current clip and fades the
		// effect out through Transparent_Start.
		if(!GameOver){
			if(clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Jump_Stand"){
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}

	//ジャンプ始める
	void Jump(){
		if(!GameOver){
			// JumpStart drives the whole jump with its own delays; the sequence continues only
			// after the landing in Jump_jimen.
			StartCoroutine(JumpStart());
		}
	}

	//ジャンプ
	private IEnumerator JumpStart(){
		if(!GameOver){
			// Dash length shrinks with speed: 0.2 s at AnimeUp 0 down to 0 s at AnimeUp 4.
			jump_yieldTime = 0.200f - AnimeUp * 0.05f;
			yield return new WaitForSeconds( 0.5f );
			GoTween Go_fowerd             = Go.to( ani.transform , jump_yieldTime , new GoTweenConfig()
			                                        .position( new Vector3( ani.transform.position.x , ani.transform.position.y , ani.transform.position.z + 6f ) ) );
	
			yield return new WaitForSeconds( jump_yieldTime );
			ani.AniSpriteAnimator.Play("Jump_Before");
			jump_speed = 0.5f - AnimeUp * 0.025f;
			// The first 2/26 of the jump time is the crouch and the rest the rise; at AnimeUp 0,
			// 0.5 s splits into about 0.038 s down to y -4 and 0.462 s up to y 20.
			jump_change_speed = jump_speed / 26f * 2f;
			jump_speed = jump_speed - jump_change_speed;
			audio.clip = sound_jump;
			audio.Play();
			GoTween Go_Y                  = Go.to( ani.transform , jump_change_speed , new GoTweenConfig()
			                                        .position( new Vector3( ani.transform.position.x , -4f , ani.transform.position.z ) )
			                                        .onComplete( theTween => {
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			yield return new WaitForSeconds( jump_change_speed );
			GoTween Go_Y2                 = Go.to( ani.transform , jump_speed , new GoTweenConfig()
			                                         .position( new Vector3( ani.transform.position.x , 20f , ani.transform.position.z ) )
			                                         .onComplete( theTween => {
				audio.clip = sound_fall;
				audio.Play();
				// Landing lane is chosen at the top of the jump from the Armin object's position:
				// centre picks 3 or 4 at random, the left lane 4.
				armin_pos = Armin.transform.position;
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
					Attack_Pos = Random.Range(3,5);
				}
				else if(armin_pos.x < -1.25){
					Attack_Pos = 4;
				}
				else if(armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				// The shadow grows to 3.5 times its size over 0.5 s at AnimeUp 0, down to 0.3 s at
				// AnimeUp 4.
				shadow_speed = 0.5f - AnimeUp * 0.05f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f );
				Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
					// Teleports the character above its landing spot at x ±1, y 15 and z -1, so
					// the fall happens in front of the camera.
					ani.transform.position = new Vector3(1f,15f,-1f);
				}
				else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f);
				}
				// Hang time before the fall: 0.6 s at AnimeUp 0, 0.3 s at AnimeUp 4.
				jump_yieldTime = 0.600f - AnimeUp * 0.075f;
				wait(jump_yieldTime,()=>{
					anim_fall();
				});
			}));
			yield return 0;
		}
	}

	//ジャンプ始める
	void Jump_Second(){
		if(!GameOver){
			StartCoroutine(JumpStart_Second());
		}
	}

	//ジャンプ
	private IEnumerator JumpStart_Second(){
		if(!GameOver){
			// Second jump of a sequence: a shorter 0.2 s delay, no forward dash, and a longer 0.6
			// s base jump time; the rest matches JumpStart.
			jump_yieldTime = 0.200f - AnimeUp * 0.05f;
			yield return new WaitForSeconds( 0.2f );
			jump_speed = 0.6f - AnimeUp * 0.025f;
			jump_change_speed = jump_speed / 26f * 2f;
			jump_speed = jump_speed - jump_change_speed;
			audio.clip = sound_jump;
			audio.Play();
			GoTween Go_Y                  = Go.to( ani.transform , jump_change_speed , new GoTweenConfig()
			                                        .position( new Vector3( ani.transform.position.x , -4f , ani.transform.position.z ) )
			                                        .onComplete( theTween => {
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			yield return new WaitForSeconds( jump_change_speed );
			GoTween Go_Y2                 = Go.to( ani.transform , jump_speed , new GoTweenConfig()
			                                         .position( new Vector3( ani.transform.position.x , 20f , ani.transform.position.z ) )
			                                         .onComplete( theTween => {
				audio.clip = sound_fall;
				audio.Play();
				armin_pos = Armin.transform.position;
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
					Attack_Pos = Random.Range(3,5);
				}
				else if(armin_pos.x < -1.25){
					Attack_Pos = 4;
				}
				else if(armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				shadow_speed = 0.5f - AnimeUp * 0.05f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f );
				Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(1f,15f,-1f);
				}
				else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f);
				}
				jump_yieldTime = 0.600f - AnimeUp * 0.075f;
				wait(jump_yieldTime,()=>{
					anim_fall();
				});
			}));
			yield return 0;
		}
	}

	/// <summary>
	/// Hides the warnings, drops the character to y -6 in 0.2 s, then runs the landing effects
	/// after 0.05 s and enables the landing colliders after 0.245 s.
	/// </summary>
	void anim_fall(){
		if(!GameOver){
			Warning[3].SendMessage("OffSound");
			for(int i = 0; i <= 2 ; i++){
				Warning[i].transform.renderer.enabled = false;
			}
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			GoTween Go_Y3        = Go.to( ani.transform , 0.2f , new GoTweenConfig()
			                                .position( new Vector3( ani.transform.position.x , -6f, ani.transform.position.z ) )
			                                .onComplete( theTween => {
				ani.AniSpriteAnimator.Play("Jump_Foot2");
				wait(0.05f,()=>{
					Jump_jimen();
				});
				// Since Jump_jimen turns all colliders off 0.3 s after it runs at 0.05 s, the
				// landing colliders are live from 0.245 s to about 0.35 s, a window of roughly 0.1
				// s.
				wait(0.245f,()=>{
					if(Attack_Pos == 3 && Collider_Flg){
						Collider_C.transform.collider.enabled = true;
						Collider_R.transform.collider.enabled = true;
					}
					if(Attack_Pos == 4 && Collider_Flg){
						Collider_C.transform.collider.enabled = true;
						Collider_L.transform.collider.enabled = true;
					}
				});
			}));
		}
	}

	/// <summary>
	/// Landing: resets and sends mud and smoke for lane 3 or 4, hides the shadow, shakes the view
	/// through Camera.main and Manager, drops an item if armed, then moves the sequence on.
	/// </summary>
	void Jump_jimen(){
		if(!GameOver){
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7 ,0);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7,-1);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Send_Pos = Attack_Pos;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo(1f, 1f);
			Armin_Controller.SendMessage("Jump_while");
			Camera.main.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			JumpEfect.SendMessage("Renderer_True");
			if(Item_flg){
				if(!Bulet_gold){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				}
				else{
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
			}
			// The next step starts right away while the landing colliders are still pending, so
			// the retreat and the hit window overlap.
			Foward_Support_Anime = 1;
			attack_next();
			wait(0.3f,()=>{
				Collider_False();
			});
		}
	}

	void Jump_Down(float downPosition){
		if(!GameOver){
			// Rate 0.085 per unit of z; from the landing depth z -1 back to 15 that is 16 × 0.085
			// = 1.36 s, and to 10 it is 11 × 0.085 ≈ 0.94 s, while x returns to 0.
			speed = (downPosition  - ani.transform.position.z) * 0.084999998927116394042968750000000f;
			GoTween Down     = Go.to( ani.transform , speed , new GoTweenConfig()
			                           .position( new Vector3( 0.0f , ani.transform.position.y , downPosition ) )
			                           .onComplete( c => {
				// Retreating to 15 records state 2 and to 10 state 1, so a later support exit
				// picks the matching entry.
				if ( downPosition == 15f ) {
					Foward_Support_Anime = 2;
				} else if ( downPosition == 10f ) {
					Foward_Support_Anime = 1;
				}
				attack_next();
			}));
		}
	}

	//下降補助タイム
	void Jump_Down_Support(){
		if(!GameOver){
			// Rate 0.075 per unit: from z -1 to 15 this takes 16 × 0.075 = 1.2 s.
			speed = (15f  - ani.transform.position.z) * 0.0750000029802322387695312500000f;
			JumpEfect.SendMessage("Up_Distance",15f);
			GoTween Down     = Go.to( ani.transform , speed , new GoTweenConfig()
			                           .position( new Vector3( 0.0f , ani.transform.position.y , 15f ) )
			                           .onComplete( c => {
				attack_next();
			}));
		}
	}

	void Jump_Down15(){
		if(!GameOver){
			Jump_Down(15f);
			JumpEfect.SendMessage("Up_Distance",15f);
		}
	}

	void Jump_Down10(){
		if(!GameOver){
			Jump_Down(10f);
			JumpEfect.SendMessage("Up_Distance",10f);
		}
	}

	//パンチcenter
	void Punch_Center(){
		// Camera_Pos values 0, 1 and 2 as read by the centre-lane punch strike.
		Camera_Pos = 0;
	}

	//パンチleft
	void Punch_Left(){
		Camera_Pos = 1;
	}

	//パンチright
	void Punch_Right(){
		Camera_Pos = 2;
	}

	//連打捕獲
	void Relese_Zero(){
		// Resets the repeat-press counter for a catch.
		catch_cnt = 0;
	}

	//連打捕獲
	private IEnumerator Repeated_Plus(){
		// Counts one press per call and acts only on exactly the twelfth; as an iterator its body
		// runs only once started as a coroutine.
		catch_cnt++;
		if(catch_cnt == 12){
			audio.loop = false;
			audio.Stop();
			// Release: the looping hold sound stops, the release clip and sound play and the
			// repeat button is hidden.
			ani.AniSpriteAnimator.Play("Relese");
			audio.clip = soundrelese;
			audio.Play();
			Rrepeated_Btn.SendMessage("OnHidden_Catch");
			// Pulls back to z 3 over 0.17 s, and the yield below waits for that tween before
			// dropping the item.
			GoTween Go_Z = Go.to( ani.transform , 0.170f , new GoTweenConfig()
			                       .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f ) ) );
			yield return new WaitForSeconds(0.170f);
			if(Item_flg){
				armin_pos = Armin.transform.position;
				// Centre lane sends 1 or 2 at random, any other position sends 0.
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
					Send_Pos = Random.Range(1,3);
				}
				else{
					Send_Pos = 0;
				}
				if(!Bulet_gold){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				}
				else{
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
			}
			// Reset before moving on so the next catch counts from zero.
			catch_cnt = 0;
			Foward_Support_Anime = 0;
			attack_next();
		}
	}

	//捕獲/連打
	private IEnumerator Cautch_Next(){
		// Alternative catch exit without the release clip: stops the hold sound, hides the button,
		// pulls back to z 3 and continues the sequence.
		audio.loop = false;
		audio.Stop();
		Rrepeated_Btn.SendMessage("OnHidden_Catch");
		GoTween Go_Z = Go.to( ani.transform , 0.170f , new GoTweenConfig()
		                       .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f ) ) );
		yield return new WaitForSeconds(0.170f);
		Foward_Support_Anime = 0;
		attack_next();
	}

	void Catch(){
		if(!GameOver){
			StartCoroutine(Catch_Start());
		}
	}

	private IEnumerator Catch_Start(){
		if(!GameOver){
			// Catch steps do not call attack_next themselves; the sequence waits here until
			// Repeated_Plus or Cautch_Next resumes it.
			yield return new WaitForSeconds(0.2f);
			Warning[3].SendMessage("OnSound");
			for(int i = 0; i <= 2 ; i++){
				Warning[i].transform.renderer.enabled = true;
			}

			// Uses armin_pos as stored by an earlier step rather than a fresh read; lanes map 0
			// centre, 1 left, 2 right.
			int maypos = 0;
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
				maypos = 0;
			}
			else if(armin_pos.x < -1.25){
				maypos = 1;
			}
			else if(armin_pos.x > -1.25){
				maypos = 2;
			}
			Armin_Controller.SendMessage("CatchTime",maypos);
			yield return new WaitForSeconds(0.4f);
			// After 0.6 s of warning the grab plays and the character lunges to z 0.1 over 0.2 s.
			ani.AniSpriteAnimator.Play("Catch");
			Warning[3].SendMessage("OffSound");
			audio.clip = soundcatch;
			audio.Play();
			for(int i = 0; i <= 2 ; i++){
				Warning[i].transform.renderer.enabled = false;
			}
			GoTween Go_Z = Go.to( ani.transform , 0.2f , new GoTweenConfig()
			                       .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 0.1f ) ) );
			yield return new WaitForSeconds(0.6f);

			// Hold phase: the looping sound keeps playing until a catch exit stops it, and
			// CatchFlgTrue tells the Armin controller the catch is active.
			audio.loop = true;
			audio.clip = soundhold;
			audio.Play();
			Smoke.transform.localPosition = new Vector3(0,-7,-1.8f);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			Armin_Controller.SendMessage("CatchFlgTrue");
		}
	}

	void Punch(){
		if(!GameOver){
			StartCoroutine(PunchStart());
		}
	}

	void Punch2(){
		if(!GameOver){
			StartCoroutine(PunchStart2());
		}
	}

	void Punch3(){
		if(!GameOver){
			StartCoroutine(PunchStart3());
		}
	}

	public IEnumerator PunchStart(){
		if(!GameOver){
			// Wind-up of 0.72 s at AnimeUp 0, shortened by 0.05 s per level and used as the second
			// leg below.
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.5f);

			ani.AniSpriteAnimator.Play("Punch2");
			GoTween retreat1 = Go.to(ani.transform,0.05f, new GoTweenConfig()
			                        .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 1f ) ) );
			// Three chained legs: a 0.05 s jab to z 1, a punch_yieldTime drift to 3 and a
			// punch_yieldTime − 0.6 s move to 8; at AnimeUp 0 that is 0.05, 0.72 and 0.12 s.
			GoTween retreat2 = Go.to(ani.transform,punch_yieldTime,new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f ) ));
			GoTween retreat3 = Go.to(ani.transform,punch_yieldTime - 0.6f,new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 8f ) ));
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 ).append( retreat3 );
			chain.play();
		}
	}

	public IEnumerator PunchStart2(){
		if(!GameOver){
			// Faster follow-up punch: 0.6 s base, 0.2 s start delay, and it ends at z 4 after a
			// final leg of punch_yieldTime − 0.5 s.
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.2f);
			ani.AniSpriteAnimator.Play("Punch2");
			GoTween retreat1 = Go.to(ani.transform,0.05f, new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 1f ) ) );
			GoTween retreat2 = Go.to(ani.transform,punch_yieldTime,new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f ) ));
			GoTween retreat3 = Go.to(ani.transform,punch_yieldTime - 0.5f,new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 4f ) ));
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 ).append( retreat3 );
			chain.play();
		}
	}

	public IEnumerator PunchStart3(){
		if(!GameOver){
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			// Follow-up with no start delay that plays the Punch3 clip; the strike and punch_end
			// still come from animation events.
			yield return new WaitForSeconds(0f);
			ani.AniSpriteAnimator.Play("Punch3");
			GoTween retreat1 = Go.to(ani.transform,0.05f, new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 1f ) ) );
			GoTween retreat2 = Go.to(ani.transform,punch_yieldTime,new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f ) ));
			GoTween retreat3 = Go.to(ani.transform,punch_yieldTime - 0.5f,new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 4f ) ));
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 ).append( retreat3 );
			chain.play();
		}
	}

	void DoublePunch(){
		if(!GameOver){
			StartCoroutine(DoublePunchStart());
		}
	}

	private IEnumerator DoublePunchStart(){
		if(!GameOver){
			// punch_yieldTime is left at 0.3, so the drift leg is 0.4 s; DoublePunch2 later sets
			// 0.2, making DoublePunch_Down take 0.4 s.
			punch_yieldTime = 0.3f;
			yield return new WaitForSeconds(0.01f);
			// Picks the first hand: 0 right, 1 left; DoublePunch2 plays the other hand.
			PunchAtPos = Random.Range(0,2);
			if(PunchAtPos == 0){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}
			else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			GoTween retreat1 = Go.to(ani.transform,0.03f, new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 1f ) ) );
			GoTween retreat2 = Go.to(ani.transform,punch_yieldTime + 0.1f,new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f ) ));
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 );
			chain.play();
		}
	}

	private void DoublePunch2(){
		if(!GameOver){
			punch_yieldTime = 0.2f;
			// Opposite of DoublePunchStart's choice, so the two steps always alternate hands.
			if(PunchAtPos == 1){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}
			else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			GoTween retreat1 = Go.to(ani.transform,0.02f, new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 1f ) ) );
			GoTween retreat2 = Go.to(ani.transform,punch_yieldTime + 0.1f,new GoTweenConfig()
			                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f ) ));
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 );
			chain.play();
		}
	}

	/// <summary>
	/// The parameter hides the Attack_Pos field; the lane value comes from the caller and is copied
	/// into Send_Pos for the effects and the item drop.
	/// </summary>
	void Punch_jimen(int Attack_Pos){
		if(!GameOver){
			audio.clip = sound_hand;
			audio.Play();
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7 ,1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f,0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			// After 0.25 s the item drop, if armed, uses this punch's Send_Pos, and the three lane
			// colliders are switched off.
			wait(0.25f,()=>{
				if(Item_flg){
					if(!Bulet_gold){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg = false;
					}
					else{
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg = false;
					}
				}
				Collider_C.transform.collider.enabled = false;
				Collider_L.transform.collider.enabled = false;
				Collider_R.transform.collider.enabled = false;
			});
		}
	}

	/// <summary>
	/// Reached from the punch_end frame; records state 0 and advances to the next queued step.
	/// </summary>
	void Punch_end(){
		if(!GameOver){
			Foward_Support_Anime = 0;
			attack_next();
		}
	}

	void Punch_Down(){
		if(!GameOver){
			// Walks back to z 15 in punch_yieldTime + 0.1 s, i.e. with the time left by the last
			// punch, then records state 3 and continues.
			GoTween retreat2 = Go.to(ani.transform,punch_yieldTime + 0.1f,new GoTweenConfig()
			                           .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f ) ) );
			retreat2.setOnCompleteHandler( c => {
						Foward_Support_Anime = 3;
						attack_next();
			});
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
		}
	}

	void DoublePunch_Down(){
		if(!GameOver){
			// Same walk back for double punches, 0.1 s slower; after DoublePunch2 it takes 0.2 +
			// 0.2 = 0.4 s.
			GoTween retreat2 = Go.to(ani.transform,punch_yieldTime + 0.2f,new GoTweenConfig()
			                           .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f ) ) );
			retreat2.setOnCompleteHandler( theTween => {
						Foward_Support_Anime = 3;
						attack_next();
			});
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
		}
	}

	void Boomeran_Animetion(){
		if(!GameOver){
			StartCoroutine(Boomeran_Start());
		}
	}

	public IEnumerator Boomeran_Start(){
		// A 0.2 s pause before the wind-up clip; the rest of the boomerang attack is driven by its
		// frame events.
		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}

	public IEnumerator Boomeran_AniBack(){
		// Steps back to z 21 over 0.45 s while the boomerang flies, then returns to z 15 in 0.15 s
		// with the running clip.
		speed = 0.450f;
		GoTween back = Go.to(ani.transform,speed,new GoTweenConfig()
		                     .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 21f ) ) );
		yield return new WaitForSeconds(speed);
		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		GoTween ent  = Go.to(ani.transform,speed,new GoTweenConfig()
		                     .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f ) ) );
	}

	//ブーメラン
	public IEnumerator Boomeran_Rotation(){
		Warning[3].SendMessage("OnSound");
		for(int i = 0; i <= 2 ; i++){
			Warning[i].transform.renderer.enabled = true;
		}
		// Each of the three flight legs lasts 0.22 s at AnimeUp 0 and 0.2 s at AnimeUp 4, about
		// 0.66 s for the whole flight at level 0.
		boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;
		GoTween throwTween         = Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( 0f , -4 , 7.5f ) )
		                                   .rotation(new Vector3( 0f , 0f , 147.5f))
		                                   .scale( new Vector3( 2f , 2f , 1f ) ));

		// Out to (0, -4, 7.5) while turning and growing, then down to the ground at (0, -6, 1)
		// where the hit happens.
		yield return new WaitForSeconds(boomeran_yieldTime);
		GoTween med                = Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( 0f , -6 , 1f ) )
		                                   .rotation(new Vector3( 0f , 0f , 180f ))
		                                   .onComplete( theTween => {
			Warning[3].SendMessage("OffSound");
			for(int i = 0; i <= 2 ; i++){
				Warning[i].transform.renderer.enabled = false;
			}
			// Ground hit covers all three lanes at once through the bottom colliders, with Mud2
			// and Send_Pos 5 for the effects.
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				Send_Pos = 5;
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
				SmokeSprite.color = new Color(1f,1f,1f,1f);
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				Mud2.SendMessage("Mud_Punishing2",Send_Pos);
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				// Bottom colliders stay on 0.25 s; the item goes to lane 1 or 2 at random if the
				// Armin object is centred, else to 0.
				wait(0.25f,()=>{
					Collider_False();
					if(Item_flg){
						armin_pos = Armin.transform.position;
						if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
							Send_Pos = Random.Range(1,3);
						}
						else{
							Send_Pos = 0;
						}
						if(!Bulet_gold){
							Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
							Item_flg = false;
						}
						else{
							Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
							Item_flg = false;
						}
					}
				});
			}
		}));

		// The return leg to z -5.5 starts one leg time after the hit leg, and its completion
		// resets the boomerang pose and resumes the sequence with state 2.
		yield return new WaitForSeconds(boomeran_yieldTime);
		GoTween back               = Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( 0 , -8 , -5.5f ) )
		                                   .onComplete( theTween => {
			Boomeran.SendMessage("OffSound");
			Boomeran.renderer.enabled = false;
			Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
			Boomeran.transform.rotation = Quaternion.Euler (0, 0, 70f);
			Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1f);
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}

	void DoubleBoomeran(){
		if(!GameOver){
			StartCoroutine(DoubleBoomeran_Start());
		}
	}

	void DoubleBoomeran2(){
		if(!GameOver){
			StartCoroutine(DoubleBoomeran_Start2());
		}
	}

	public IEnumerator DoubleBoomeran_Start(){
		// BoomeranAtPos decides the side; the clip's events then lead to the throw and to
		// Boomeran_Rotation_L or _R.
		BoomeranAtPos = Random.Range(0,2);
		BoomeranAtPos = 1;
		if(BoomeranAtPos == 0){
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}
		else{
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}
		yield return new WaitForSeconds(0.2f);
	}

	public IEnumerator DoubleBoomeran_Start2(){
		// Toggles the side each call, so repeated calls alternate left and right.
		if(BoomeranAtPos == 0){
			BoomeranAtPos = 1;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}
		else{
			BoomeranAtPos = 0;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}
		yield return new WaitForSeconds(0.2f);
	}

	//ブーメラン
	public IEnumerator Boomeran_Rotation_L(){
		Warning[3].SendMessage("OnSound");
		armin_pos = Armin.transform.position;
		// Target x per lane: 0.55 for centre, -1.5 for left and 1.5 for right, with the matching
		// warning sprite shown.
		if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
			Attack_Pos = 0;
			BoomeranPos = 0.55f;
			Warning[1].transform.renderer.enabled = true;
		}
		else if(armin_pos.x < -1.25){
			Attack_Pos = 1;
			BoomeranPos = -1.5f;
			Warning[0].transform.renderer.enabled = true;
		}
		else if(armin_pos.x > -1.25){
			Attack_Pos = 2;
			BoomeranPos = 1.5f;
			Warning[2].transform.renderer.enabled = true;
		}
		// Fixed 0.2 s per leg: out to z 7.5, down to z 1 where the hit happens, and back to z
		// -5.5, about 0.6 s in all.
		boomeran_yieldTime = 0.20f;

		GoTween throwTween         = Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( BoomeranPos , -4 , 7.5f ) )
		                                   .rotation(new Vector3( 0f , 0f , 105f))
		                                   .scale( new Vector3( 2f , 2f , 1f ) ));
		yield return new WaitForSeconds(boomeran_yieldTime);
		GoTween med                = Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( BoomeranPos , -4 , 1f ) )
		                                   .onComplete( theTween => {
			Warning[3].SendMessage("OffSound");
			for(int i = 0; i <= 2 ; i++){
				Warning[i].transform.renderer.enabled = false;
			}
			// Only the collider of the chosen lane is enabled, and only while Collider_Flg is
			// true.
			if(Attack_Pos == 0 && Collider_Flg){
				Collider_C.transform.collider.enabled = true;
			}else if(Attack_Pos == 1 && Collider_Flg){
				Collider_L.transform.collider.enabled = true;
			}else if(Attack_Pos == 2 && Collider_Flg){
				Collider_R.transform.collider.enabled = true;
			}

			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7 ,1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7,0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			// Colliders stay on for 0.2 s, after which any armed item drops in the same lane as
			// the hit.
			wait(0.2f,()=>{
				Collider_False();
				if(Item_flg){
					if(!Bulet_gold){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg = false;
					}
					else{
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg = false;
					}
				}
			});
		}));
		yield return new WaitForSeconds(boomeran_yieldTime);
		GoTween back               = Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( BoomeranPos , -4 , -5.5f ) )
		                                   .onComplete( theTween => {
			Boomeran.SendMessage("OffSound");
			Boomeran.transform.renderer.enabled = false;
			Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
			Boomeran.transform.rotation = Quaternion.Euler (0, 0, 70f);
			Boomeran.transform.localScale = new Vector3(1f,1f,1f);
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}

	//ブーメラン
	public IEnumerator Boomeran_Rotation_R(){
		Warning[3].SendMessage("OnSound");
		armin_pos = Armin.transform.position;
		if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
			Attack_Pos = 0;
			// Mirror of Boomeran_Rotation_L: the centre target is -0.55, and the right-hand
			// boomerang object is used throughout.
			BoomeranPos = -0.55f;
			Warning[1].transform.renderer.enabled = true;
		}
		else if(armin_pos.x < -1.25){
			Attack_Pos = 1;
			BoomeranPos = -1.5f;
			Warning[0].transform.renderer.enabled = true;
		}
		else if(armin_pos.x > -1.25){
			Attack_Pos = 2;
			BoomeranPos = 1.5f;
			Warning[2].transform.renderer.enabled = true;
		}
		boomeran_yieldTime = 0.200f;
		GoTween throwTween         = Go.to(Boomeran_R.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( BoomeranPos , -4 , 7.5f ) )
		                                   .rotation(new Vector3( 0f , 0f , 245f))
		                                   .scale( new Vector3( 2f , 2f , 1f ) ));
		yield return new WaitForSeconds(boomeran_yieldTime);
		GoTween med                = Go.to(Boomeran_R.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( BoomeranPos , -4 , 1f ) )
		                                   .onComplete( theTween => {
			Warning[3].SendMessage("OffSound");
			for(int i = 0; i <= 2 ; i++){
				Warning[i].transform.renderer.enabled = false;
			}
			if(Attack_Pos == 0 && Collider_Flg){
				Collider_C.transform.collider.enabled = true;
			}else if(Attack_Pos == 1 && Collider_Flg){
				Collider_L.transform.collider.enabled = true;
			}else if(Attack_Pos == 2 && Collider_Flg){
				Collider_R.transform.collider.enabled = true;
			}

			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7 ,1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7,0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			wait(0.2f,()=>{
				Collider_False();
				if(Item_flg){
					if(!Bulet_gold){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg = false;
					}
					else{
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg = false;
					}
				}
			});
		}));
		yield return new WaitForSeconds(boomeran_yieldTime);
		GoTween back               = Go.to(Boomeran_R.transform,boomeran_yieldTime,new GoTweenConfig()
		                                   .position( new Vector3( BoomeranPos , -4 , -5.5f ) )
		                                   .onComplete( theTween => {
			Boomeran.SendMessage("OffSound");
			Boomeran_R.transform.renderer.enabled = false;
			Boomeran_R.transform.position = new Vector3(-1.05f,-0.19f,14f);
			Boomeran_R.transform.rotation = Quaternion.Euler (0, 0, 290f);
			Boomeran_R.transform.localScale = new Vector3(1f,1f,1f);
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}

	/// <summary>
	/// The Flash_Big frame of the charged flash is the single point where the charged attack ends
	/// and the sequence resumes.
	/// </summary>
	void FlashAnimationEvent( tk2dSpriteAnimator animator , tk2dSpriteAnimationClip clip , int frameNo ) {
		if(!GameOver){
			if(clip.name == "Charged_Flash") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if(frame.eventInfo == "Flash_Big"){
					StartCoroutine(Charged_End());
				}
			}
		}
	}

	//チャージドアタック
	void Charged_Animetion(){
		if(!GameOver){
			StartCoroutine(Charged_Start());
		}
	}

	//チャージドアタック
	private IEnumerator Charged_Start(){
		audio.clip = sound_come;
		audio.Play();
		ani.AniSpriteAnimator.Play("Jump_Before");
		// Picks the dash side at random: 0 dashes to x 9 and sweeps right to left, 1 dashes to x
		// -9 and sweeps left to right.
		int charged_attackdirection = Random.Range(0,2);
		GoTween tween              = Go.to(ani.transform,0.1f,new GoTweenConfig()
		                                   .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 11f ) )
		                                   .onComplete( theTween => {
			if( charged_attackdirection == 0 ){
				ani.AniSpriteAnimator.Play("Charged_Fead");
			}
			else{
				ani.AniSpriteAnimator.Play("Charged_Fead_left");
			}
		} ));
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		if( charged_attackdirection == 0 ){
			Fook.transform.rotation = Quaternion.Euler (0, 0, 0);
			Ani_Human.transform.rotation = Quaternion.Euler (0, 0, 0);
			Fook.transform.localPosition = new Vector3(1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3(1.00f, -0.45f, 1.25f);
			charged_attack = 9f;
			charged_attacknum = 0;
			charged_attack_human = -1f;
			charged_attack_fook = -2f;
		}
		else{
			Fook.transform.rotation = Quaternion.Euler (0, 180f, 0);
			Ani_Human.transform.rotation = Quaternion.Euler (0, 180f, 0);
			Fook.transform.localPosition = new Vector3(-1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1.00f, -0.45f, 1.25f);
			charged_attack = -9f;
			charged_attacknum = 1;
			charged_attack_human = 1f;
			charged_attack_fook = 2f;
		}
		yield return new WaitForSeconds(0.1f);
		// From the start: 0.1 s lunge to z 11, then a 0.3 s dash sideways to z 2, warnings at 0.5
		// s, hook thrown at 0.8 s, warnings off and body sliding at 1.2 s.
		tween         = Go.to(ani.transform,0.3f,new GoTweenConfig()
		              .position( new Vector3(charged_attack , ani.transform.position.y , 2) ));
		yield return new WaitForSeconds(0.3f + 0.1f);
		ani.transform.rotation = Quaternion.Euler (0, 0, 0);
		Warning[3].SendMessage("OnSound");
		for(int i = 0; i <= 2 ; i++){
			Warning[i].transform.renderer.enabled = true;
		}
		yield return new WaitForSeconds(0.3f);
		tween         = Go.to(Fook.transform,0.3f,new GoTweenConfig()
		              .localPosition( new Vector3(0f, -0.6f, 1.5f) ));
		Warning[3].SendMessage("OffSound");
		audio.clip = soundfook;
		audio.Play();
		yield return new WaitForSeconds(0.3f + 0.1f);
		for(int i = 0; i <= 2 ; i++){
			Warning[i].transform.renderer.enabled = false;
		}
		tween         = Go.to(Ani_Human.transform,0.6f,new GoTweenConfig()
		              .localPosition( new Vector3(charged_attack_human, -0.45f, 1.25f) ));
		yield return new WaitForSeconds(0.1f);
		tween         = Go.to(Fook.transform,0.6f,new GoTweenConfig()
		              .localPosition( new Vector3(charged_attack_fook, -0.6f, 1.5f) ));
		// The sweep enables one bottom collider per 0.1 s, R then C then L for direction 0, from
		// 1.4 s to 1.7 s; disabling is unconditional so none stays on.
		if( charged_attacknum == 0 ){
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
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
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			// Switches the body's sprite by name for the slash and plays the slash effect,
			// mirrored by rotation for direction 1.
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler (0,0,0);
			human_efect.transform.localPosition = new Vector3(0,-0.06f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_L_Bottom.collider.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
			Collider_L_Bottom.collider.enabled = false;
			// Parks the back sprite at the side opposite the dash, from which it is drawn back
			// before the flash.
			Ani_Human_Back.transform.position = new Vector3(-5f,0f,0f);
		}
		else{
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
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler (0,180f,0);
			human_efect.transform.localPosition = new Vector3(0,0,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_R_Bottom.collider.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
			Collider_R_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(5f,0f,0f);
		}


		// About 2.7 s in, the armed item drops: to lane 1 or 2 at random if the Armin object is
		// centred, else to 0.
		yield return new WaitForSeconds(1f);
		if(Item_flg){
			armin_pos = Armin.transform.position;
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25 ){
				Send_Pos = Random.Range(1,3);
			}
			else{
				Send_Pos = 0;
			}
			if(Item_flg){
				if(!Bulet_gold){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				}
				else{
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
			}
		}
		// The back sprite travels to (0, -4, 15) over 1.5 s, and the flash starts 1.4 s in, at
		// about 4.1 s overall.
		tween = Go.to(Ani_Human_Back.transform,1.5f,new GoTweenConfig()
		                          .position( new Vector3(0, -4f , 15.0f)));
		yield return new WaitForSeconds(1.4f);
		Flash.transform.renderer.enabled = true;
		Flash.FlashAnimator.Play("Charged_Flash");
		audio.clip = soundflash;
		audio.Play();
	}

	//チャージドアタック終了
	private IEnumerator Charged_End(){
		// Restores the body's sprite by name, hides the slash effect, widens the flash to x scale
		// 2 in 0.2 s and then hides and resets it.
		Ani_Human.SetSprite("アニ斬り1");
		human_efect.transform.renderer.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(5f,0f,0f);
		GoTween flashTween = Go.to(Flash.transform,0.2f,new GoTweenConfig()
		           .scale( new Vector3(2, 1 , 1)));
		yield return new WaitForSeconds(0.2f);
		Flash.transform.renderer.enabled = false;
		Flash.transform.scaleTo(1, 1);

		// Snaps the character back to the running spot (0, -6, 15) and resumes the sequence with
		// state 2.
		ani.transform.position = new Vector3(0,-6.0f,15f);
		ani.AniSpriteAnimator.Play("Run15");
		Foward_Support_Anime = 2;
		attack_next();
	}

	//スピードアップ
	void Speed_Up(){
		// Increments only from 3 or below, so the level never exceeds 4, and each increase arms
		// the ray effect.
		if(AnimeUp <= 3){
			AnimeUp ++;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}

	//スピードダウン
	void Speed_Down(){
		// Decrements only from above 0, so the level never goes negative; the camera is told the
		// new level either way.
		if(AnimeUp > 0){
			AnimeUp --;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}

	/// <summary>
	/// Takes effect at the next attack_next, which builds the clear sequence; colliders stay
	/// disabled from now on.
	/// </summary>
	void Clear(){
		Clear_flg = true;
		Collider_Flg = false;
	}

	//フィーバータイム始める
	void Fiver_Start(){
		// Requests the support exit at the next step boundary and stops any new collider from
		// being enabled.
		Support = true;
		Collider_Flg = false;
	}

	//フィーバータイム終了
	void Fiver_End(){
		// Re-enables hits and restarts the entrance three seconds later; the loop had stopped
		// after the support sequence sent Wire_Action.
		FiverTime = false;
		Collider_Flg = true;
		wait(3,()=>{
			Start_Animation();
		});
	}

	void ShotBtnPush(){
		shotbtn_cnt++;
		// Exact comparison, so only the third press switches the gold variant on.
		if(shotbtn_cnt == 3){
			Bulet_gold = true;
		}
	}

	void Item_Come(){
		// Re-arms one item drop for the next hit.
		Item_flg = true;
	}

	/// <summary>
	/// Timer helper: runs cb after sec seconds of scaled time as a coroutine on this component; a
	/// null cb is skipped.
	/// </summary>
	void wait( float sec , System.Action cb ){
		StartCoroutine( myWaitForSeconds( sec , cb ) );
	}
	IEnumerator myWaitForSeconds(float sec, System.Action cb){
		yield return new WaitForSeconds(sec);
		if(cb != null) cb();
	}

	public IEnumerator GoRGBA255 ( tk2dSprite sprite , float sec , System.Action cb  ) {
		float aTime = 0.0f;

		// aTime grows by half the frame time, so with sec 2 the ratio reaches 1 after about 4 s;
		// the colour only changes once the ratio passes 0.4, and alpha is kept.
		while ( aTime < sec ) {
			aTime += Time.deltaTime / 2f;
			if(aTime / sec > 0.4f){
				sprite.color = new Color(aTime / sec , aTime / sec ,aTime / sec ,sprite.color.a);
				yield return 0;
			}
		}

		if(cb != null) cb();

		yield return 0;
	}

	public IEnumerator GoRGBA40 ( tk2dSprite sprite , float sec , System.Action cb  ) {
		float aTime = 0.0f;

		// The loop ends when aTime reaches 0.5, after about one second of frames, leaving the RGB
		// channels near 0.5 whatever sec is; alpha is kept.
		while ( aTime < 0.5f ) {
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color(1f - aTime , 1f - aTime ,1f - aTime ,sprite.color.a);
			yield return 0;
		}
		if(cb != null) cb();

		yield return 0;
	}

	private void Forward_Attack(){
		// Same tail as Start_Animation: tween to z 15 over two seconds, wait one second, then
		// start a sequence.
		GoTween medz = Go.to( ani.transform , 2f , new GoTweenConfig()
		                       .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f ) )
		                       .onComplete( theTween => {
			wait(1f,()=>{
			ani_attack();
			});
		}));
	}

	private void Fade_Back(){
		// Moves the character to z 43 over two seconds while darkening it; nothing is queued
		// afterwards.
		GoTween medazz = Go.to( ani.transform , 2f , new GoTweenConfig()
		                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 43f ) )
		                         );
		StartCoroutine(GoRGBA40(ani.AniSprite,2f,()=>{}));
	}

	private void Clear_Back(){
		GoTween medazz = Go.to( ani.transform , 2f , new GoTweenConfig()
		                         .position( new Vector3( ani.transform.position.x , ani.transform.position.y , 43f ) )
		                         );
		StartCoroutine(GoRGBA40(ani.AniSprite,2f,()=>{}));
		// Clear_moji is sent two seconds in, when the retreat tween started above has finished.
		wait(2f,()=>{
			Manager.SendMessage("Clear_moji");
		});
	}
}
