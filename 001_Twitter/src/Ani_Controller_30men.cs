/*
 * Drives one enemy's attack loop in a Unity scene. attack_setup fills attack_set_array with a
 * pattern of method names, and attack_next runs them one by one with Invoke, so every pattern
 * entry must match a method name in this class. Each step starts tk2d sprite clips, Go tweens and
 * timed callbacks, and it ends when a tween completion, a wait callback or a clip frame event
 * (routed through HandledAnimationEvent, EfectAnimationEvent or FlashAnimationEvent) calls
 * attack_next again. Shared fields link the steps: AnimeUp shortens timings, Attack_Pos and
 * Send_Pos carry the lane chosen from Armin's x position, and Foward_Support_Anime records the
 * last finished step. Start dereferences ani, jumpefect and Flash, so setAni, setAni_jump_efect
 * and setCharged_Flash must run before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Pattern steps are called by name through Invoke. Renaming a step method, or changing its
/// signature away from no parameters, breaks every pattern row that names it. The rows live in
/// attacks0, attacks_no and attacks_clear.
/// </summary>
public class Ani_Controller_30men : MonoBehaviour {
	
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private Charged_Flash Flash;
	private Ani_Human_Efect human_efect;

	/// <summary>
	/// Gates every place that enables a hit collider. Clear, Fiver_Start and Clear_Animation clear
	/// it, and Fiver_End sets it again. Disabling a collider is never gated.
	/// </summary>
	private bool Collider_Flg = true;
	/// <summary>
	/// Allows one item drop per Item_Come. Every impact that sends Bullet_Lift_Came or
	/// Bullet_Lift_Came2 checks it first and clears it.
	/// </summary>
	private bool Item_flg = true;
	/// <summary>
	/// Lane of the current attack. 0 is centre, 1 is Armin x below -1.25, and 2 is any other x
	/// above -1.25. Jumps use 3 (Warning[1] and [2], x = 1) and 4 (Warning[0] and [1], x = -1).
	/// </summary>
	private int Attack_Pos;
	/// <summary>
	/// Hand picked by DoublePunchStart (0 or 1). DoublePunch2 reads it to play the other hand.
	/// </summary>
	private int PunchAtPos;
	/// <summary>
	/// Chooses which boomerang a double throw uses: 0 for Boomeran and the Throw sprite, 1 for
	/// Boomeran_R and Throw_R.
	/// </summary>
	private int BoomeranAtPos;
	/// <summary>
	/// Target x of a double-boomerang flight, set from the lane in Boomeran_Rotation_L or
	/// Boomeran_Rotation_R.
	/// </summary>
	private float BoomeranPos;
	/// <summary>
	/// Lane number passed to the Mud, Smoke and Manager messages. Boomeran_Rotation sets it to 5
	/// for its full-width hit.
	/// </summary>
	private int Send_Pos;
	/// <summary>
	/// Speed level, kept in 0..4 by Speed_Up and Speed_Down. Durations subtract a multiple of it.
	/// For example, the jump run-up is 0.2 - 0.05 * AnimeUp, which gives 0.2 s at level 0 and 0 s
	/// at level 4.
	/// </summary>
	private int AnimeUp;
	private bool GameOver = false;
	private bool FiverTime = false;
	/// <summary>
	/// Set by Fiver_Start. The next step boundary in attack_next switches to an attacks_no row
	/// instead of continuing the current pattern.
	/// </summary>
	private bool Support = false;
	/// <summary>
	/// True while a support pattern runs. When that pattern's last step finishes, attack_next sends
	/// Wire_Action instead of starting a new pattern.
	/// </summary>
	private bool Support_Anime = false;	
	/// <summary>
	/// Set by Speed_Up. The next Ray_Cast frame event on a run clip sends EfectRay_Enabled_True
	/// once and clears it.
	/// </summary>
	private bool Ray_flg = false;
	/// <summary>
	/// Set by Clear. Like Support, it is acted on at the next step boundary, and it wins over
	/// Support in attack_next and attack_setup.
	/// </summary>
	private bool Clear_flg = false;
	/// <summary>
	/// True while an attacks_clear row runs. When the row ends, attack_next calls Clear_Animation
	/// and starts no further pattern.
	/// </summary>
	private bool Clear_Anime = false;
	private bool Clear_Logo = false;
	/// <summary>
	/// Becomes true on the third ShotBtnPush and stays true. Item drops then send Bullet_Lift_Came2
	/// instead of Bullet_Lift_Came.
	/// </summary>
	private bool Bulet_gold = false;
	/// <summary>
	/// Row index (0..4) into attacks_no and attacks_clear, written as steps finish. 0 is after Up,
	/// punch_end or Down(10). 1 is after a jump impact or Jump_Down(10). 2 is after boomerang,
	/// charged attack or Jump_Down(15). 3 is after returning to z 15 on foot. 4 is after Stay.
	/// </summary>
	private int Foward_Support_Anime = 0;
	private int shotbtn_cnt = 0;
	private int Attack_Num;
	private int Camera_Pos;
	/// <summary>
	/// Counts Loop_cnt events in Boomeran_Motion2. The first two increment it, and the third
	/// switches to Boomeran_Motion3 and resets it to 0.
	/// </summary>
	private int Boomeran_Cnt = 0;
	/// <summary>
	/// Holds the attacks0 row just picked. attack_number_second keeps the previous pick so the same
	/// row is never chosen twice in a row. Because attack_number_second starts at 0, the first
	/// pattern is never row 0.
	/// </summary>
	private int attack_number_first = 0;
	private int attack_number_second = 0;
	private float speed;
	private float speed_up;
	private float jump_speed;
	private float jump_yieldTime;
	private float punch_yieldTime;
	private float boomeran_yieldTime;
	private float shadow_speed;
	private float jump_change_speed;
	private Vector2 armin_pos;
	/// <summary>
	/// Position of Boomeran captured once in Start.
	/// </summary>
	private Vector3 Boomeran_pos;

	//他オブジェクト
	public GameObject Manager;
	public GameObject Helper_Manager;
	public GameObject Armin_Controller;
	public GameObject Armin;
	public GameObject JumpEfect;
	/// <summary>
	/// Lane hit colliders (centre, left, right). Each attack enables the one for its lane, and
	/// Collider_False turns all six off. The Bottom set is used by the sweeping boomerang and the
	/// charged attack.
	/// </summary>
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
	/// <summary>
	/// Warning[0], [1] and [2] are shown for Attack_Pos 1, 0 and 2 respectively. Warning[3] only
	/// receives the OnSound and OffSound messages. Every loop over warnings uses indices 0..2.
	/// </summary>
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

	//以下、各パターン。

	string[][] attacks0 = new string[][] {
		new string[]{//①
			"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Jump_Second","Jump_Down10","Charged_Animetion","Boomeran_Animetion"
		},
		new string[]{//②
			"DoubleBoomeran","Stay_wait05f","DoubleBoomeran2","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Jump","Jump_Down15","Stay_wait05f"
		},
		new string[]{//③
			"UpPlayer","Jump_Second","Jump_Down5","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","DoubleBoomeran","Stay_wait05f","DoubleBoomeran","Charged_Animetion","Stay_wait05f"
		},
		new string[]{//④
			"UpPlayer","Jump","Jump_Down5","Jump_Second","Jump_Down5","Charged_Animetion","UpPlayer","Punch4","Punch4","Punch_Down","Boomeran_Animetion","Stay_wait05f"
		},
		new string[]{//⑤
			"UpPlayer","Stay_wait05f","Punch4","Punch4","Punch_Down","Boomeran_Animetion","UpPlayer","Jump","Jump_Down10","UpPlayer","Punch4","Punch_Down","Charged_Animetion"
		},
		new string[]{//⑥
			"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump","Jump_Down15","Boomeran_Animetion"
		},
		new string[]{//⑦
			"UpPlayer","Jump","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","Stay_wait05f","Jump_Second","Jump_Down5","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch_Down","Boomeran_Animetion"
		},
		new string[]{//⑧
			"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15","Boomeran_Animetion","Stay_wait05f"
		},
		new string[]{//⑨
			"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15","UpPlayer","Punch4","Punch4","Punch_Down","Charged_Animetion","UpPlayer","Jump","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15","Boomeran_Animetion","Stay_wait05f"
		},
	};

	/// <summary>
	/// Support patterns, one row per Foward_Support_Anime value. Row order must stay aligned with
	/// the values 0..4 written by the step methods. Each row brings the character back to about z
	/// 15 and ends with a 5 s stay.
	/// </summary>
	string[][] attacks_no = new string[][] {
		new string[]{//①
			"Down_Support","Stay_wait5f"
		},
		new string[]{//②
			"Jump_Down_Support","Stay_wait5f"
		},
		new string[]{//③	
			"Stay_wait5f"
		},
		new string[]{//④
			"Stay_wait5f_Down"
		},
		new string[]{//⑤
			"Stay_wait05f_bug"
		},
    };

	/// <summary>
	/// Clear patterns, indexed like attacks_no by Foward_Support_Anime. These rows use the shorter
	/// Stay_wait01f steps before Clear_Animation runs.
	/// </summary>
	string[][] attacks_clear = new string[][] {
		new string[]{//①
			"Down_Support","Stay_wait01f"
		},
		new string[]{//②
			"Jump_Down_Support","Stay_wait01f"
		},
		new string[]{//③	
			"Stay_wait01f"
		},
		new string[]{//④
			"Stay_wait01f_Down"
		},
		new string[]{//⑤
			"Stay_wait01f_bug"
		},
    };
	//パターンから取り出す部分。
	public ArrayList attack_set_array = new ArrayList();
	/// <summary>
	/// Index of the next entry in attack_set_array. attack_next reads it, invokes that entry, then
	/// increments it, so it equals Count once the pattern is used up.
	/// </summary>
	public int now_attack_point = 0;


	/// <summary>
	/// Stores the Ani reference. Start and almost every step use it, so this must be called before
	/// Start.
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

	// Use this for initialization
	void Start () {
		
		// Restores normal game speed. Every WaitForSeconds in the step coroutines is scaled by
		// Time.timeScale.
		Time.timeScale = 1;
		
		attack_set_array = new ArrayList ();
		
		// Plain assignment replaces any handler already on these animators. Frame events from the
		// three animators then drive the step transitions below.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		
		Start_Animation ();
	}

	/// <summary>
	/// Entry sequence. It fades the sprite up, waits 1 s, runs to z 15 over 2 s, waits 1 s more,
	/// then starts the first pattern, about 4 s after the call. Fiver_End also uses it to restart
	/// the loop.
	/// </summary>
	void Start_Animation() {
		if (GameOver == false) {

			ani.AniSpriteAnimator.Play("Run15");

			// Fades the sprite's colour up while the run tween proceeds; the empty callback means
			// nothing waits on the fade.
			StartCoroutine(GoRGBA255(ani.AniSprite,2f, () => {
			}
			));

			wait(1f,()=>{

				Go.to(ani.transform,2f,new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
				      .onComplete( (theTween) => {
					
					wait(1f, () => {
						ani_attack();
					}
					);
				}
				));
			}
			);
		}
	}

	/// <summary>
	/// Returns the character to z 15 while dimming it, and starts no pattern.
	/// </summary>
	void FeverEnd_Animation() {
		if (GameOver == false) {

			ani.AniSpriteAnimator.Play("Run15");

			wait (1f, () => {
				Go.to(ani.transform,2f,new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false));
				StartCoroutine(GoRGBA40(ani.AniSprite,2f, () => {
				}
				));
			}
			);
		}

	}

	/// <summary>
	/// Ends the fight visually. It turns colliders off, runs to z 43 while dimming, and sends
	/// Clear_moji to Manager 3 s after the call (1 s wait plus 2 s).
	/// </summary>
	void Clear_Animation() {
		if (GameOver == false) {
			Collider_Flg = false;

			ani.AniSpriteAnimator.Play("Run15");

			wait (1f, () => {
				Go.to(ani.transform,2f,new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));
				StartCoroutine(GoRGBA40(ani.AniSprite,2f, () => {
				}
				));
				
				wait(2f, ()=> {
					Manager.SendMessage("Clear_moji");               
				}
				);
				
			} 
			);
		}

	}
	
	/// <summary>
	/// Builds a new pattern and starts it.
	/// </summary>
	void ani_attack() {
		if (GameOver == false) {
			attack_setup ();
			// The support and clear branches of attack_setup have already started their first
			// step, leaving now_attack_point at 1. This check keeps that first step from running
			// twice.
			if (now_attack_point == 0) attack_next ();
		}
	}
		
	/// <summary>
	/// Chooses the next pattern. Clear_flg takes priority, then Support, then a random attacks0
	/// row. The special rows are indexed by the last Foward_Support_Anime.
	/// </summary>
	void attack_setup() {
		if (GameOver == false) {
			attack_set_array.Clear ();
			now_attack_point = 0;
			
			// Each special branch clears its request flag and sets the matching *_Anime flag.
			// attack_next can then tell, at the end of the row, whether to clear, send
			// Wire_Action, or loop.
			if (Clear_flg == false) {
				if (Support == false) {
					if (AnimeUp >= 0) {
						// Random.Range with ints excludes the upper bound, so this picks 0..8
						// across the nine rows.
						attack_number_first = Random.Range (0, attacks0.Length);
						// Rerolls until the row differs from the previous one. With nine rows this
						// ends quickly.
						while (attack_number_first == attack_number_second) {
							attack_number_first = Random.Range (0, attacks0.Length);
						}
						attack_number_second = attack_number_first;
						string[] ka = attacks0 [attack_number_first];

						foreach (string attackStr_ka in ka) {
							attack_set_array.Add (attackStr_ka);
						}

					}

				} else {
					// Clearing Support here lets attack_next continue through the support row
					// instead of calling attack_setup again at every step.
					Support = false;
					Support_Anime = true;
					Debug.Log (Foward_Support_Anime);
					string[] kela = attacks_no [Foward_Support_Anime];
					foreach (string attackStr_kela in kela) {
						attack_set_array.Add (attackStr_kela);
					}
					// Starts the row immediately; the early return skips nothing else, and
					// ani_attack sees now_attack_point 1 and does not start it again.
					attack_next ();
					return;
				}
			} else {
				
				Clear_flg = false;
				Clear_Anime = true;
				string[] kea = attacks_clear [Foward_Support_Anime];
				Debug.Log (kea);
				foreach (string attackStr_kea in kea) {
					attack_set_array.Add (attackStr_kea);
				}
				attack_next ();
				return;
			}    
		}
	}
	
	/// <summary>
	/// Advances the running pattern by one step. Every step signals its completion by calling this
	/// again, from a tween completion, a wait or a frame event. A pending Clear_flg or Support
	/// request drops the rest of the current row and goes back to attack_setup.
	/// </summary>
	void attack_next() {
		if (GameOver == false) {
			if (Clear_flg == false) {
				if (Support == false) {
					// End of row. The next action depends on which kind of row just ran.
					if (now_attack_point == attack_set_array.Count) {
						if (Clear_Anime == false) {
							// Normal rows loop forever. A finished support row sends Wire_Action
							// and stops the loop until Fiver_End restarts it through
							// Start_Animation.
							if (Support_Anime == false) {
								ani_attack ();
							} else {
								Helper_Manager.SendMessage ("Wire_Action");
								Support_Anime = false;
							}
							return;
						} else {
							// Ends the loop after a clear row. No new pattern is scheduled.
							Clear_Animation ();
							Clear_Anime = false;
							return;
						}
					}
					string attackStr = (string)attack_set_array [now_attack_point];
					// Runs the named step method on this component. The index is incremented after
					// the call, and the step's own completion later calls attack_next for the
					// following entry.
					Invoke (attackStr, 0F);
					now_attack_point++;
				} else {
					attack_setup ();
					return;
				}
			} else {
				attack_setup ();
				return;
			}
		}
	}
	
	/// <summary>
	/// Turns off all six hit colliders, whatever lane was used. Impacts schedule this a fraction of
	/// a second after enabling theirs.
	/// </summary>
	void Collider_False() {
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;
	}

	/// <summary>
	/// Moves the character forward to z = upkyori, then finishes the step with Foward_Support_Anime
	/// 0. UpPlayer's run clips call it through their Up_Start frame events.
	/// </summary>
	void Up(float upkyori) {
		if (GameOver == false) {
			if (FiverTime == false) {
				// Divisor that grows with the speed level: 1.5 at AnimeUp 0 and 2.5 at AnimeUp 4.
				speed_up = AnimeUp * 0.25f + 1.5f;
				// Duration scales with the distance. From z 15 to 2 it is 13 * 0.023076924 = 0.3.
				// Divided by speed_up, that gives 0.2 s at AnimeUp 0 and 0.12 s at AnimeUp 4.
				speed = ((ani.transform.position.z - upkyori) * 0.023076924f) / speed_up;
				Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori), false).onComplete ((c) => {
					Foward_Support_Anime = 0;
					attack_next ();
				}
					));
			}
		}


	}
	/// <summary>
	/// Plays the approach sound and a run clip, but does not advance the pattern itself. The clip's
	/// Up_Start or Up_Start_Stay frame event calls Up, and Up's completion calls attack_next.
	/// </summary>
	void UpPlayer() {
		if (GameOver == false) {
			if (FiverTime == false) {

				audio.clip = sound_come;
				audio.Play();

				// At or behind z 15 the character runs up. Closer in, the Run_Stay clip is used,
				// and its Up_Start_Stay event swaps to Run5 before moving.
				if (ani.transform.position.z >= 15) {
					ani.AniSpriteAnimator.Play ("Run_Up");
				} else {
					ani.AniSpriteAnimator.Play("Run_Stay");
				}
			}
		}

	}

	/// <summary>
	/// Moves back to z = downPosition, at about 0.077 s per unit. From z 2 to 15 that is 13 *
	/// 0.07692308, about 1.0 s. Afterwards it records the pose and advances.
	/// </summary>
	void Down(float downPosition) {
		if (GameOver == false) {
			speed = ((downPosition - ani.transform.position.z) * 0.07692308f);
			
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition), false).onComplete ((c) => {
				// Exact comparison is reliable here because the callers pass the literals 15 and
				// 10.
				if(downPosition == 15){
					Foward_Support_Anime = 3;
				}else if(downPosition == 10){
					Foward_Support_Anime = 0;
				}
				
				attack_next ();
			}
			));
		}
	}

	/// <summary>
	/// Same move as Down(15), but Foward_Support_Anime is left unchanged. It is used inside support
	/// and clear rows, where no row is chosen afterwards.
	/// </summary>
	void Down_Support() {
		if (GameOver == false) {
			speed = ((15 - ani.transform.position.z) * 0.07692308f);	
			ani.AniSpriteAnimator.Play ("Run_Back");
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15), false).onComplete ((c) => {
				
				attack_next ();
			}
			));
		}
		

	}

	/// <summary>
	/// Down starts the tween first. The clip played afterwards replaces the run clip for the move.
	/// </summary>
	void Down15() {
		if (GameOver == false) {
			Down(15);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
		
	void Down10() {
		if (GameOver == false) {
			Down(10);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
	/// <summary>
	/// Holds position for wait_num seconds, then records Foward_Support_Anime 4 and advances. The
	/// exact check z == 15 picks Run15; any other z, including 15.1, plays Run5.
	/// </summary>
	void Stay( float wait_num) {
		if (GameOver == false) {
			if (ani.transform.position.z == 15) {
				ani.AniSpriteAnimator.Play ("Run15");
			} else{
				ani.AniSpriteAnimator.Play ("Run5");
			}

			wait (wait_num, () => {
				Foward_Support_Anime = 4;
				attack_next ();
			}
			);
		}
	}
	void Stay_wait03f() {
		Stay(0.3f);
	}

	void Stay_wait05f() {
		Stay(0.5f);
	}

	void Stay_wait1f() {
		Stay(1f);
	}

	void Stay_wait2f() {
		Stay(2f);
	}

	/// <summary>
	/// The Run15 played here is followed at once by Stay's own choice of clip.
	/// </summary>
	void Stay_wait5f() {
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5f);
	}

	void Stay_wait5f_Down() {
		Stay(5f);
	}

	/// <summary>
	/// Despite the name, this waits 0.5 s. These short stays make up the attacks_clear rows.
	/// </summary>
	void Stay_wait01f() {
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}	

	void Stay_wait01f_Down() {
			Stay(0.5f);
	}


	/// <summary>
	/// Nudges the character to z 15.1 over 0.1 s and then advances with Foward_Support_Anime 2. A
	/// later Stay will then play Run5, because z is no longer exactly 15.
	/// </summary>
	void Stay_wait01f_bug() {
		Go.to (ani.transform,0.1f,new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));

		wait (0.1f, () => {
			Foward_Support_Anime = 2;
			attack_next ();
		}
		);
	}

	/// <summary>
	/// Same as Stay_wait01f_bug, but the move and the wait both take 5 s.
	/// </summary>
	void Stay_wait05f_bug() {
			Go.to (ani.transform, 5, new GoTweenConfig ().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));

		wait (5f, () => {
			Foward_Support_Anime = 2;
			attack_next ();
		}
		);
	}


	/// <summary>
	/// Frame-event hub for the main character's animator. The clip name selects a group, and
	/// eventInfo selects the action, usually playing the next clip, enabling a lane collider or
	/// finishing the step. The event names must match those authored in the tk2d clips.
	/// </summary>
	void HandledAnimationEvent( tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo ){
		if (GameOver == false) {

		    // Run clips carry the events that start the forward move, the one-shot ray effect,
		    // screen shakes and footstep sounds.
		    if( clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay" ){
		        tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
		        		        				// Up(2) moves the character to z 2 and, when done,
		        		        				// advances the pattern; this is how UpPlayer steps
		        		        				// finish.
		        		        				if( frame.eventInfo == "Up_Start"){
		            					Up(2f);
						}
						if( frame.eventInfo == "Up_Start_Stay"){
							ani.AniSpriteAnimator.Play("Run5");
							Up(2f);
						} 
						// Fires only once per Speed_Up, because Ray_flg is cleared here.
						if(frame.eventInfo == "Ray_Cast" && Ray_flg == true){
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
			
			// Single punches work in two phases. Punch_diverging picks the lane and shows its
			// warning. punch_change hides the warnings and plays the lane's hit clip, arms the
			// lane collider and triggers the impact.
			if(clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3" || clip.name == "Punch4" || clip.name == "Punch5"){
				 
				tk2dSpriteAnimationFrame frame2 = clip.GetFrame(frameNo);
				
				// Lane is read from Armin's x at this frame. At exactly x = -1.25 no branch
				// matches, so Attack_Pos keeps its previous value and no warning is shown.
				if(frame2.eventInfo == "Punch_diverging"){
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					}else if(armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}else if(armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				} 
				
				// Warning[3] gets OffSound before the lane sprites are hidden, ending the cue
				// started at Punch_diverging.
				if(frame2.eventInfo == "punch_change"){

					Warning[3].SendMessage("OffSound");
					for (int i =0; i <= 2; i++) {
						Warning[i].transform.renderer.enabled = false;

					}
					
					// In the centre lane the hit clip follows Camera_Pos: 0 plays Punch_C, 1
					// (Punch_Left) plays Punch_R, and 2 (Punch_Right) plays Punch_L.
					if(Attack_Pos == 0){
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play("Punch_C");
						}else if(Camera_Pos ==1){
							ani.AniSpriteAnimator.Play("Punch_R");
						}else if(Camera_Pos ==2){
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;
						}
						Punch_jimen(0);
					}else if(Attack_Pos == 1){
						ani.AniSpriteAnimator.Play("Punch_L");
						if(Collider_Flg){
							Collider_L.transform.collider.enabled = true;
						}
						Punch_jimen(1);
					}else if(Attack_Pos == 2){
						ani.AniSpriteAnimator.Play("Punch_R");
						if(Collider_Flg){
							Collider_R.transform.collider.enabled = true;
						}
						Punch_jimen(2);
					}

				}
			}
			
			// Hit clips run their recovery. punch_back plays Punch_Back, and that clip's punch_end
			// event calls Punch_end, which finishes the step.
			if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
				
				tk2dSpriteAnimationFrame frame3 = clip.GetFrame(frameNo);
				
				if(frame3.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}else if(frame3.eventInfo == "punch_back"){
					ani.AniSpriteAnimator.Play ("Punch_Back");
				}else if(frame3.eventInfo == "punch_end"){
					Punch_end();
				}
			}
			
			// Double punches use the same two-phase lane logic as single punches. The hand (R or
			// L) is taken from the clip name, so the hit clip keeps the same hand.
			if(clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2"){
				 
				tk2dSpriteAnimationFrame frame4 = clip.GetFrame(frameNo);
				
				if(frame4.eventInfo == "Punch_diverging"){
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					}else if(armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}else if(armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				} 
				
				if(frame4.eventInfo == "punch_change"){

					Warning[3].SendMessage("OffSound");
					for (int i =0; i <= 2; i++) {
						Warning[i].transform.renderer.enabled = false;
						
					}
					
					// Camera_Pos picks the centre variant the same way as for single punches: 0
					// plays C, 1 plays R and 2 plays L.
					if(clip.name == "Double_RPunch" || clip.name == "Double_RPunch2"){
						if(Attack_Pos == 0){
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_RPunch_C");
							}else if(Camera_Pos ==1){
								ani.AniSpriteAnimator.Play("Double_RPunch_R");
							}else if(Camera_Pos ==2){
								ani.AniSpriteAnimator.Play("Double_RPunch_L");
							}
							if(Collider_Flg){
								Collider_C.transform.collider.enabled = true;
							}
							Punch_jimen(0);
						}else if(Attack_Pos == 1){
							ani.AniSpriteAnimator.Play("Double_RPunch_L");
							if(Collider_Flg){
								Collider_L.transform.collider.enabled = true;
							}
							Punch_jimen(1);
						}else if(Attack_Pos == 2){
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
							}else if(Camera_Pos ==1){
								ani.AniSpriteAnimator.Play("Double_LPunch_R");
							}else if(Camera_Pos ==2){
								ani.AniSpriteAnimator.Play("Double_LPunch_L");
							}
							if(Collider_Flg){
								Collider_C.transform.collider.enabled = true;
							}
							Punch_jimen(0);
						}else if(Attack_Pos == 1){
							ani.AniSpriteAnimator.Play("Double_LPunch_L");
							if(Collider_Flg){
								Collider_L.transform.collider.enabled = true;
							}
							Punch_jimen(1);
						}else if(Attack_Pos == 2){
							ani.AniSpriteAnimator.Play("Double_LPunch_R");
							if(Collider_Flg){
								Collider_R.transform.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
				}
			}
			
			// Hit clips for double punches. The recovery clip keeps the hand of the hit: L hits go
			// to DoublePunch_L_Back, and everything else goes to DoublePunch_R_Back.
			if(clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back"){
				
				tk2dSpriteAnimationFrame frame5 = clip.GetFrame(frameNo);
				
				if(frame5.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}else if(frame5.eventInfo == "punch_back"){
					if(clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R"){
						ani.AniSpriteAnimator.Play ("DoublePunch_L_Back");	
					}else{
						ani.AniSpriteAnimator.Play ("DoublePunch_R_Back");
					}
					
				}else if(frame5.eventInfo == "punch_end"){
					Punch_end();
				}
			}
			
			// First throw phase. It switches to the spin clip and shows the held boomerang.
			if(clip.name == "Boomeran_Motion1"){
				
				tk2dSpriteAnimationFrame frame6 = clip.GetFrame(frameNo);
				
				if(frame6.eventInfo == "Go_Motion2"){
					ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
				
			// The boopos0..5 events place the held boomerang frame by frame during the wind-up.
			if(clip.name == "Boomeran_Motion2"){
				
				tk2dSpriteAnimationFrame frame7 = clip.GetFrame(frameNo);
				
				if(frame7.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f, 14);
				}
				if(frame7.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1.00f,-1.25f, 14);
				}
				if(frame7.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f, 14);
				}
				if(frame7.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f, 14);
				}
				if(frame7.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f, 14);
				}
				if(frame7.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.3f, 14);
				}
				// After the third Loop_cnt event the wind-up ends. The boomerang is hidden and
				// reset to its launch pose (0, -2, 14), rotated 115 degrees and scaled 1.5, ready
				// for Boomeran_Rotation.
				if(frame7.eventInfo == "Loop_cnt"){
					if(Boomeran_Cnt < 2){
						Boomeran_Cnt = Boomeran_Cnt + 1;
					}else{
						ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3(0.00f,-2f, 14);
						Boomeran.transform.rotation = Quaternion.Euler(0, 0, 115);
						Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
					}
				}
			}
			
			// Throw_OnDisp shows the throw sprite. Throw_Hidden swaps it for the real boomerang
			// and starts two coroutines in parallel: the flight and the character's retreat.
			if(clip.name == "Boomeran_Motion3"){
				
				tk2dSpriteAnimationFrame frame8 = clip.GetFrame(frameNo);
				
				if(frame8.eventInfo == "Throw_OnDisp"){
					Throw.transform.renderer.enabled = true;
				}
				// The flight coroutine, not the retreat, calls attack_next when it ends.
				if(frame8.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					StartCoroutine(Boomeran_Rotation());
					StartCoroutine(Boomeran_AniBack());
				}
			}		
			
			// A double throw's wind-up clip is chosen by DoubleBoomeran_Start or
			// DoubleBoomeran_Start2. The event name decides which side's second clip and boomerang
			// are shown.
			if(clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1"){
				
				tk2dSpriteAnimationFrame frame9 = clip.GetFrame(frameNo);
				
				if(frame9.eventInfo == "Go_MotionL2"){
					ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
				if(frame9.eventInfo == "Go_MotionR2"){
					ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M2");
					Boomeran_R.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			
			// Left-hand positions match the single-throw boopos values. Go_MotionL3 resets the
			// left boomerang to its launch pose, rotated 115 degrees.
			if(clip.name == "DoubleBoomeran_L-M2"){
				
				tk2dSpriteAnimationFrame frame10 = clip.GetFrame(frameNo);
				
				if(frame10.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f, 14);
				}
				if(frame10.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1.00f,-1.25f, 14);
				}
				if(frame10.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f, 14);
				}
				if(frame10.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f, 14);
				}
				if(frame10.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f, 14);
				}
				if(frame10.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.3f, 14);
				}
				if(frame10.eventInfo == "Go_MotionL3"){
					ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M3");
					Boomeran.transform.renderer.enabled = false;
					Boomeran.transform.position = new Vector3(0.00f,-2f, 14);
					Boomeran.transform.rotation = Quaternion.Euler(0,0,115);
					Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
				}
			}
			
			// Mirror of the left side: the x values are negated, and the launch rotation is 255
			// degrees instead of 115.
			if(clip.name == "DoubleBoomeran_R-M2"){
				
				tk2dSpriteAnimationFrame frame11 = clip.GetFrame(frameNo);
				
				if(frame11.eventInfo == "boopos0"){
					Boomeran_R.transform.position = new Vector3(1.05f,-0.19f, 14);
				}
				if(frame11.eventInfo == "boopos1"){
					Boomeran_R.transform.position = new Vector3(1.00f,-1.25f, 14);
				}
				if(frame11.eventInfo == "boopos2"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.25f, 14);
				}
				if(frame11.eventInfo == "boopos3"){
					Boomeran_R.transform.position = new Vector3(1.05f,-0.85f, 14);
				}
				if(frame11.eventInfo == "boopos4"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.35f, 14);
				}
				if(frame11.eventInfo == "boopos5"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.3f, 14);
				}
				if(frame11.eventInfo == "Go_MotionR3"){
					ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M3");
					Boomeran_R.transform.renderer.enabled = false;
					Boomeran_R.transform.position = new Vector3(0.00f,-2f, 14);
					Boomeran_R.transform.rotation = Quaternion.Euler(0,0,255);
					Boomeran_R.transform.localScale = new Vector3(1.5f,1.5f,1f);
				}
			}
			// BoomeranAtPos decides which throw sprite and which flight coroutine run, so it must
			// still hold the value set when the wind-up started.
			if(clip.name == "DoubleBoomeran_R-M3" || clip.name == "DoubleBoomeran_L-M3"){
				
				tk2dSpriteAnimationFrame frame12 = clip.GetFrame(frameNo);
				
				if(frame12.eventInfo == "Throw_OnDisp"){
					if(BoomeranAtPos == 0){
						Throw.transform.renderer.enabled = true;
					}else{
						Throw_R.transform.renderer.enabled = true;
					}   
				}
				if(frame12.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					if(BoomeranAtPos == 0){
						Throw.transform.renderer.enabled = false;
						Boomeran.transform.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_L());
					}else{
						Throw_R.transform.renderer.enabled = false;
						Boomeran_R.transform.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_R());
					}             
					StartCoroutine(Boomeran_AniBack());
				}
			}       
		}
	}    
	 
			
	
	/// <summary>
	/// Handles the jump effect's animator. At the Jump_Stand frame the character switches to its
	/// standing jump clip and the effect starts fading.
	/// </summary>
	void EfectAnimationEvent( tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo ){
		if (GameOver == false) {

			if (clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
		
				if (frame.eventInfo == "Jump_Stand") {
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
			
					JumpEfect.SendMessage ("Transparent_Start");
				}
			}
		}
	}

	void Jump() {
		if (GameOver == false) {

			StartCoroutine (JumpStart ());
		}
		
	}
		
	/// <summary>
	/// Jump attack. In order: a short pause, a step forward, a crouch to y -4, a rise to y 20,
	/// choosing the landing side from Armin's x, growing the shadow, showing two lane warnings,
	/// teleporting above the landing lane, and after a delay calling anim_fall. The step finishes
	/// in Jump_jimen.
	/// </summary>
	IEnumerator JumpStart () {
		if (GameOver == false) {
			// Step-forward time: 0.2 s at AnimeUp 0, and 0 s at AnimeUp 4.
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.2f);

			// Moves 6 units deeper than the current z, computed when the tween starts. After Up(2)
			// that gives z 8.
			Go.to (ani.transform, jump_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, (ani.transform.position.z + 6)), false));
			yield return new WaitForSeconds (jump_yieldTime);

			audio.clip = sound_jump;
			audio.Play ();

			ani.AniSpriteAnimator.Play ("Jump_Before");

			// Total vertical time is 0.5 - 0.025 * AnimeUp. 2/26 of it goes to the crouch and the
			// rest to the rise. At AnimeUp 0 that is about 0.038 s down and 0.462 s up.
			jump_speed = 0.5f - AnimeUp * 0.025f;
			jump_change_speed = jump_speed / 26 * 2;
			jump_speed = jump_speed - jump_change_speed;
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, -4, ani.transform.position.z), false).onComplete ((theTween) => {
				ani.AniSpriteAnimator.Play ("Jump_Start");
			}
			      ));
			
			yield return new WaitForSeconds (jump_change_speed);

			// Landing side is decided when the rise completes, not when the jump starts.
			Go.to (ani.transform, jump_speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, 20, ani.transform.position.z), false).onComplete ((theTween) => {

				audio.clip = sound_fall;
				audio.Play ();

           	armin_pos = Armin.transform.position;

			// From the centre, Random.Range(3, 5) gives 3 or 4. Left of -1.25 gives 4, and
			// anything else gives 3. Each side covers the centre lane plus one outer lane.
			if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Attack_Pos = Random.Range (3, 5);
			}else if(armin_pos.x < -1.25){
				Attack_Pos = 4;
			}else if(armin_pos.x > -1.25){
				Attack_Pos = 3;
			}

			// The shadow grows to 3.5 times its world scale over 0.5 s at AnimeUp 0, down to 0.3 s
			// at AnimeUp 4.
			shadow_speed = 0.5f - AnimeUp * 0.05f;   

			shadow.transform.renderer.enabled = true;
			shadow.transform.scaleTo(shadow_speed,shadow.transform.lossyScale * 3.5f , false);
			Warning [3].SendMessage ("OnSound");
			if (Attack_Pos == 3) {
				Warning [1].transform.renderer.enabled = true;
				Warning [2].transform.renderer.enabled = true;
				shadow.transform.position = new Vector3 (1, shadow.transform.position.y, shadow.transform.position.z);
				// Places the character above the chosen side (x = 1 for 3, x = -1 for 4) so that
				// anim_fall drops it there.
				ani.transform.position = new Vector3 (1, 15, -1);
			} else if (Attack_Pos == 4) {
				Warning [0].transform.renderer.enabled = true;
				Warning [1].transform.renderer.enabled = true;
				shadow.transform.position = new Vector3 (-1, shadow.transform.position.y, shadow.transform.position.z);
				ani.transform.position = new Vector3 (-1, 15, -1); 
			}
			
			// Hang time before the fall: 0.6 s at AnimeUp 0, down to 0.3 s at AnimeUp 4.
			jump_yieldTime = 0.6f - AnimeUp * 0.075f;

			wait (jump_yieldTime, () => {
				anim_fall ();

			}
			      );
       	}
       	   
      	  ));
			yield return 0;
		}
	}
	
	void Jump_Second() {
		if (GameOver == false) {
			StartCoroutine (JumpStart_Second ());   
		}  
	}
		
	/// <summary>
	/// Same jump as JumpStart, without the forward step and the Jump_Before clip. It waits only 0.1
	/// s, so it can follow another jump within one pattern.
	/// </summary>
	IEnumerator JumpStart_Second () {
		if (GameOver == false) {
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.1f);

			jump_speed = 0.5f - AnimeUp * 0.025f;
			jump_change_speed = jump_speed / 26 * 2;
			jump_speed = jump_speed - jump_change_speed;


			audio.clip = sound_jump;
			audio.Play ();
 
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, -4, ani.transform.position.z), false).onComplete ((theTween) => {
				ani.AniSpriteAnimator.Play ("Jump_Start");
			}
			      ));
			
			yield return new WaitForSeconds (jump_change_speed);

			Go.to (ani.transform, jump_speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, 20, ani.transform.position.z), false).onComplete ((theTween) => {

				audio.clip = sound_fall;
				audio.Play ();

            
			armin_pos = Armin.transform.position;
			if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Attack_Pos = Random.Range (3, 5);
			}else if(armin_pos.x < -1.25){
				Attack_Pos = 4;
			}else if(armin_pos.x > -1.25){
				Attack_Pos = 3;
			}

			shadow_speed = 0.5f - AnimeUp * 0.05f;   

			shadow.transform.renderer.enabled = true;
			shadow.transform.scaleTo(shadow_speed,shadow.transform.lossyScale  * 3.5f,false );

			Warning [3].SendMessage ("OnSound");
			if (Attack_Pos == 3) {
				Warning [1].transform.renderer.enabled = true;
				Warning [2].transform.renderer.enabled = true;
				shadow.transform.position = new Vector3 (1, shadow.transform.position.y, shadow.transform.position.z);
				ani.transform.position = new Vector3 (1, 15, -1);
			} else if (Attack_Pos == 4) {
				Warning [0].transform.renderer.enabled = true;
				Warning [1].transform.renderer.enabled = true;
				shadow.transform.position = new Vector3 (-1, shadow.transform.position.y, shadow.transform.position.z);
				ani.transform.position = new Vector3 (-1, 15, -1); 
			}
			
			jump_yieldTime = 0.6f - AnimeUp * 0.075f;

			wait (jump_yieldTime, () => {
				anim_fall ();

			}
			);
           }
           	  
       	 ));
			yield return 0;
		}
	}
	
	/// <summary>
	/// Drops the character from y 15 to -6 in 0.2 s. Impact effects follow 0.05 s after landing,
	/// and the two lane colliders are armed 0.245 s after landing.
	/// </summary>
	void anim_fall() {
		if (GameOver == false) {
			Warning [3].SendMessage ("OffSound");
			for (int i =0; i <= 2; i++) {
				Warning [i].transform.renderer.enabled = false;

				}
			ani.AniSpriteAnimator.Play ("Jump_Foot1");

			Go.to (ani.transform, 0.2f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, -6, ani.transform.position.z), false).onComplete ((c) => {

				ani.AniSpriteAnimator.Play ("Jump_Foot2");

				wait (0.05f, () => {
					Jump_jimen ();
				}
				      );
				// Jump_jimen schedules Collider_False 0.3 s after its own start, which is 0.35 s
				// after landing. Colliders enabled here are therefore live for about 0.105 s.
				wait (0.245f, () => {
					if(Attack_Pos == 3){
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;
							Collider_R.transform.collider.enabled = true;
						}
					}
					if(Attack_Pos == 4){
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;
							Collider_L.transform.collider.enabled = true;
						}
						
					}
				}
				      );

			}));
		}
	}

	/// <summary>
	/// Jump impact. It resets and plays the mud and smoke for Attack_Pos, hides and resets the
	/// shadow, notifies other objects, may drop an item, then advances the pattern and schedules
	/// the colliders off.
	/// </summary>
	void Jump_jimen() {
		if (GameOver == false) {

			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 0);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, -1);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			// Attack_Pos here is 3 or 4, so the mud, smoke and item messages receive those jump
			// lane values.
			Send_Pos = Attack_Pos;
			Mud.SendMessage ("Mud_Punishing" ,Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);

			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo (1, 1, false);

			Armin_Controller.SendMessage ("Jump_while");

			Camera.main.SendMessage ("GoUp");
	
			Manager.SendMessage ("Back_shock_H");

			JumpEfect.SendMessage ("Renderer_True");

			// At most one item per Item_Come. The gold variant is sent after the third shot press.
			if (Item_flg) {
				if(Bulet_gold == false){
					Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				}else{
					Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}

			Foward_Support_Anime = 1;

			// The pattern's next step, usually a Jump_Down*, starts while the impact effects and
			// colliders are still active.
			attack_next ();
				// This Collider_False also covers colliders armed later by anim_fall's 0.245 s
				// callback.
				wait (0.3f, () => {
					Collider_False();
				}
					);
		}
	}

	/// <summary>
	/// Returns from the jump landing to z = downPosition and recentres x to 0, at 0.075 s per unit.
	/// After a jump the character sits at z -1, so reaching 15 takes 16 * 0.075 = 1.2 s, and
	/// reaching 5 takes 0.45 s.
	/// </summary>
	void Jump_Down(float downPosition) {
		if (GameOver == false) {
			speed = ((downPosition - ani.transform.position.z) * 0.075f);
		
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (0, ani.transform.position.y, downPosition), false).onComplete ((c) => {
				// Jump_Down(5) leaves Foward_Support_Anime at the 1 written by Jump_jimen.
				if(downPosition == 15){
					Foward_Support_Anime = 2;
				}else if(downPosition == 10){
					Foward_Support_Anime = 1;
				}
				attack_next ();
			}
			      ));
		
		
		}
	
	}

	/// <summary>
	/// Same retreat as Jump_Down(15), without touching Foward_Support_Anime, for use inside support
	/// and clear rows.
	/// </summary>
	void Jump_Down_Support() {
		if (GameOver == false) {
			speed = ((15 - ani.transform.position.z) * 0.075f);
			JumpEfect.SendMessage ("Up_Distance", 15f);

			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (0, ani.transform.position.y, 15), false).onComplete ((c) => {

				attack_next ();
			}
			));
		}
		
	}

	/// <summary>
	/// The jump effect is told the target depth after the move has started.
	/// </summary>
	void Jump_Down15() {
		if (GameOver == false) {
			Jump_Down (15);
			JumpEfect.SendMessage ("Up_Distance", 15f);
		}
	}
	
	void Jump_Down10() {
		if (GameOver == false) {
			
			Jump_Down(10);
			JumpEfect.SendMessage("Up_Distance", 10f);
		}
	}
	
	void Jump_Down5() {
		if (GameOver == false) {
			
			Jump_Down(5);
			JumpEfect.SendMessage("Up_Distance", 5f);
		}
	}

	/// <summary>
	/// These three only set Camera_Pos, which is read when a punch lands in the centre lane.
	/// </summary>
	void Punch_Center() {
		Camera_Pos = 0;
	}
	
	void Punch_Left() {
		Camera_Pos = 1;
	}
	
	void Punch_Right() {
		Camera_Pos = 2;
	}

	/// <summary>
	/// Each PunchN wrapper starts a coroutine and returns. The step ends later through the hit
	/// clip's punch_end event.
	/// </summary>
	void Punch() {
		if (GameOver == false) {

			StartCoroutine (PunchStart ());
			

		}


	}
	
	void Punch2() {
		
		if (GameOver == false) {
			StartCoroutine (PunchStart2 ());
			
		}
		
		
	}
	
	void Punch3() {
		
		if (GameOver == false) {
			StartCoroutine (PunchStart3 ());
			
		}
		
		
	}
	
	void Punch4() {
		
		if (GameOver == false) {
			StartCoroutine (PunchStart4 ());
			
		}
		
		
	}
	
	void Punch5() {
		
		if (GameOver == false) {
			StartCoroutine (PunchStart5 ());
			
		}
		
		
	}
	
	/// <summary>
	/// Waits 0.5 s, plays the punch clip and chains three moves: a lunge to z 1 in 0.05 s, then to
	/// z 3, then to z 8. punch_yieldTime is also read later by Punch_Down.
	/// </summary>
	public IEnumerator PunchStart () {
		if (GameOver == false) {

			// At AnimeUp 0 this is 0.72 s, so the last leg lasts 0.72 - 0.6 = 0.12 s.
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;

			yield return new WaitForSeconds (0.5f);

			ani.AniSpriteAnimator.Play ("Punch2");
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3), false));
			GoTween retreat3 = Go.to (ani.transform, (punch_yieldTime - 0.6f), new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 8), false));
			
			// The chain appends the moves in lunge, settle, retreat order.
			GoTweenChain chain = new GoTweenChain ()

				.append (retreat1)
					.append (retreat2)
					.append (retreat3)
					;
			chain.play ();

		}
	}
	
	public IEnumerator PunchStart2 () {
		if (GameOver == false) {
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;

			yield return new WaitForSeconds (0.2f);
			
			ani.AniSpriteAnimator.Play ("Punch2");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3), false));
			GoTween retreat3 = Go.to (ani.transform, (punch_yieldTime - 0.5f), new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4), false));
			
			GoTweenChain chain = new GoTweenChain ()
				
				.append (retreat1)
					.append (retreat2)
					.append (retreat3)
					;
			chain.play ();
		}
	}
	
	public IEnumerator PunchStart3 () {
		if (GameOver == false) {
			punch_yieldTime = 0.4f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0f);
			
			ani.AniSpriteAnimator.Play ("Punch3");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3), false));
			GoTween retreat3 = Go.to (ani.transform, (punch_yieldTime - 0.3f), new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4), false));
			
			GoTweenChain chain = new GoTweenChain ()
				
				.append (retreat1)
					.append (retreat2)
					.append (retreat3)
					;
			chain.play ();
		}
	}
	
	/// <summary>
	/// Same shape as the other punch starts, with no initial wait. At AnimeUp 0 the legs last 0.05
	/// s, 0.52 s and 0.22 s, reaching z 1, 2 and 4.
	/// </summary>
	public IEnumerator PunchStart4 () {
		if (GameOver == false) {
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0f);
			
			ani.AniSpriteAnimator.Play ("Punch4");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 2), false));
			GoTween retreat3 = Go.to (ani.transform, (punch_yieldTime - 0.3f), new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4), false));
			
			GoTweenChain chain = new GoTweenChain ()
				
				.append (retreat1)
					.append (retreat2)
					.append (retreat3)
					;
			chain.play ();
		}
	}
	
	public IEnumerator PunchStart5 () {
		if (GameOver == false) {
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0f);
			
			ani.AniSpriteAnimator.Play ("Punch5");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 2), false));
			GoTween retreat3 = Go.to (ani.transform, (punch_yieldTime - 0.3f), new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4), false));
			
			GoTweenChain chain = new GoTweenChain ()
				
				.append (retreat1)
					.append (retreat2)
					.append (retreat3)
					;
			chain.play ();
		}
	}

	void DoublePunch() {
		if (GameOver == false) {
			StartCoroutine(DoublePunchStart());
		}
	}

	/// <summary>
	/// First half of a double punch. After 0.01 s it picks a hand at random and lunges to z 1 in
	/// 0.03 s, then to z 3 in 0.4 s. punch_yieldTime is fixed at 0.3 regardless of AnimeUp.
	/// </summary>
	IEnumerator DoublePunchStart() {
		if (GameOver == false) {

			punch_yieldTime = 0.3f;
			yield return new WaitForSeconds(0.01f);

			// 0 plays the right hand first and 1 the left. DoublePunch2 reads the value to
			// alternate.
			PunchAtPos = Random.Range (0, 2);
			if (PunchAtPos == 0) {
				ani.AniSpriteAnimator.Play ("Double_RPunch2");
			} else {
				ani.AniSpriteAnimator.Play ("Double_LPunch2");
			}

			GoTween retreat1 = Go.to(ani.transform, 0.03f,new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1) , false));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f,new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3) , false));

			GoTweenChain chain = new GoTweenChain()
				.append(retreat1)
					.append(retreat2)
					;
			chain.play();
		}
	}

	/// <summary>
	/// Second half of a double punch. It plays the opposite hand to PunchAtPos immediately and sets
	/// punch_yieldTime to 0.2, so the DoublePunch_Down that follows takes 0.4 s.
	/// </summary>
	void DoublePunch2() {
		
		if (GameOver == false) {
			punch_yieldTime = 0.2f;

			// PunchAtPos 0 means DoublePunchStart threw the right hand, so the left is played
			// here.
			if (PunchAtPos == 1) {
				ani.AniSpriteAnimator.Play ("Double_RPunch2");
			} else {
				ani.AniSpriteAnimator.Play ("Double_LPunch2");
			}

			GoTween retreat1 = Go.to(ani.transform, 0.02f,new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1) , false));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f,new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3) , false));

			
			GoTweenChain chain = new GoTweenChain()
				.append(retreat1)
					.append(retreat2)
					;
			chain.play();

		}
	}

	/// <summary>
	/// Impact effects for a punch lane: sound, mud and smoke for the lane, then 0.25 s later an
	/// item drop and the three lane colliders off. The parameter hides the Attack_Pos field inside
	/// this method.
	/// </summary>
	void Punch_jimen(int Attack_Pos) {
		if (GameOver == false) {

			audio.clip = sound_hand;
			audio.Play();
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 1);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, 0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);

			// The callback reads the Send_Pos field when it runs. Another impact within these 0.25
			// s changes the lane sent with the item.
			wait (0.25f, () => {
				if (Item_flg) {
					if (Bulet_gold == false) {
						Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
						Item_flg = false;
					}
				}
				// Only the lane colliders are turned off here. The Bottom colliders are left as
				// they are.
				Collider_C.transform.collider.enabled = false;
				Collider_L.transform.collider.enabled = false;
				Collider_R.transform.collider.enabled = false;
			});
		}
	}

	/// <summary>
	/// Finishes a punch step, recording Foward_Support_Anime 0. The hit clips' punch_end events
	/// call it.
	/// </summary>
	void Punch_end() {
		if (GameOver == false) {
			Foward_Support_Anime = 0;
			attack_next ();
		}
	}

	/// <summary>
	/// Runs back to z 15 in punch_yieldTime - 0.2, using the value left by the last punch start.
	/// After PunchStart4 at AnimeUp 0 that is 0.32 s. It then records Foward_Support_Anime 3.
	/// </summary>
	void Punch_Down() {
		if (GameOver == false) {
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			// This duration depends on a prior punch step having set punch_yieldTime.
			Go.to (ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15), false).onComplete ((theTween) => {
				Foward_Support_Anime = 3;

				attack_next ();
			}
			      ));
		}
	}
	void DoublePunch_Down() {
		if (GameOver == false) {

			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			// After DoublePunch2 this is 0.2 + 0.2 = 0.4 s.
			Go.to (ani.transform, punch_yieldTime + 0.2f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15), false).onComplete ((theTween) => {
				Foward_Support_Anime = 3;

				attack_next ();
			}
			      ));
		}
	}

	/// <summary>
	/// Single boomerang attack. The clip chain Motion1 to Motion3 runs through frame events, and
	/// Boomeran_Rotation ends the step.
	/// </summary>
	void Boomeran_Animetion() {

		if (GameOver == false) {
			StartCoroutine (Boomeran_Start());
		}
	}
	
	public IEnumerator Boomeran_Start() {
		yield return new WaitForSeconds (0.2f);
		
		ani.AniSpriteAnimator.Play ("Boomeran_Motion1");
	}

	/// <summary>
	/// Character recoil after the throw: back to z 21 in 0.45 s, then Run15 and forward to z 15 in
	/// 0.15 s. It does not advance the pattern.
	/// </summary>
	public IEnumerator Boomeran_AniBack() {
		


		speed = 0.45000002f;
		Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 21), false));

	

		yield return new WaitForSeconds (speed);

		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15), false));

	}
	
	/// <summary>
	/// Single boomerang flight over all three lanes. The path goes to (0, -4, 7.5) with spin and
	/// scale 2, then to (0, -6, 1) where it hits, then off to z -5.5. Each leg takes
	/// boomeran_yieldTime, and the step ends after the third leg.
	/// </summary>
	public IEnumerator Boomeran_Rotation() {
		Warning [3].SendMessage ("OnSound");
		for (int i =0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = true;
			
		}

		// 0.22 s at AnimeUp 0, down to 0.20 s at AnimeUp 4.
		boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;

		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (0, -4, 7.5f), false).rotation(new Vector3 (0, 0, 147.5f), false).scale(new Vector3 (2, 2, 1), false));

		yield return new WaitForSeconds (boomeran_yieldTime);

		// On arrival the warnings close and, if colliders are allowed, the hit happens.
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (0, -6, 1), false).rotation(new Vector3 (0, 0, 180), false).onComplete((c) => {
			Warning [3].SendMessage ("OffSound");
			for (int i =0; i <= 2; i++) {
				Warning [i].transform.renderer.enabled = false;
				
			}
			// Mud2, smoke and the item drop are inside this check as well, so with Collider_Flg
			// false the boomerang lands without effects or items.
			if (Collider_Flg){
				Collider_C_Bottom.transform.collider.enabled = true;
				Collider_L_Bottom.transform.collider.enabled = true;
				Collider_R_Bottom.transform.collider.enabled = true;
			
				// Lane value 5 marks the full-width hit for the smoke message.
				Send_Pos = 5;
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
				SmokeSprite.color = new Color(1f,1f,1f,1f);
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
			
				Mud2.SendMessage("Mud_Punishing2", Send_Pos);
				Smoke.SendMessage ("Scale_Bigger", Send_Pos);
				wait (0.25f, () => {

					Collider_False ();

					// The item lane is re-picked here. From the centre, Random.Range(1, 3) gives 1
					// or 2; from either side, 0 is sent.
					if (Item_flg) {
						armin_pos = Armin.transform.position;
					if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Send_Pos = Random.Range (1, 3);
					}else{
						Send_Pos = 0;
					}
						if (Bulet_gold == false) {
							Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
							Item_flg = false;
						} else {
							Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
							Item_flg = false;
						}
					}
				}
				);
		}

		}
		));

		// The exit leg starts one leg time after the hit leg started, not after its completion
		// callback.
		yield return new WaitForSeconds (boomeran_yieldTime);

			  // Resets the boomerang to its held pose (x -1.05, rotation 70, scale 1.2) so the
			  // next Boomeran_Motion2 starts from there, then finishes the step with
			  // Foward_Support_Anime 2.
			  Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0, -8 , -5.5f), false).onComplete ( (c) =>{
			  	Boomeran.SendMessage("OffSound");
			  	Boomeran.renderer.enabled = false;
			  	Boomeran.transform.position = new Vector3(-1.05f,-0.19f, 14);
			  	Boomeran.transform.rotation = Quaternion.Euler(0, 0, 70);
			  	Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1f);


					Foward_Support_Anime = 2;
					attack_next ();

				}
			  ));
	}
	
	/// <summary>
	/// Double boomerang steps: a pattern row runs DoubleBoomeran, then DoubleBoomeran or
	/// DoubleBoomeran2 after a stay. Each throw's flight coroutine ends its step.
	/// </summary>
	void DoubleBoomeran() {
		if (GameOver == false) {
			StartCoroutine (DoubleBoomeran_Start ());
		}
	}

	void DoubleBoomeran2() {
		if (GameOver == false) {
			StartCoroutine (DoubleBoomeran_Start2 ());
		}
	}
	
	public IEnumerator DoubleBoomeran_Start() {
		BoomeranAtPos = Random.Range(0, 2);
		// BoomeranAtPos ends as 1, so this plays the right-hand wind-up, and a following
		// DoubleBoomeran2 switches to the left.
		BoomeranAtPos = 1;

		if (BoomeranAtPos == 0) {
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M1");
		} else {
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M1");
		}

		yield return new WaitForSeconds (0.2f);

	}

	/// <summary>
	/// Toggles BoomeranAtPos and plays the other side's wind-up, so it depends on the value left by
	/// the previous throw.
	/// </summary>
	public IEnumerator DoubleBoomeran_Start2() {
		
		if (BoomeranAtPos == 0) {
			BoomeranAtPos = 1;
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M1");
		} else {
			BoomeranAtPos = 0;
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M1");
		}
		
		yield return new WaitForSeconds (0.2f);
		
	}

	/// <summary>
	/// Left boomerang flight to the lane Armin is in. It moves to (BoomeranPos, -4, 7.5) with spin
	/// and scale 2, then to z 1 where it hits, then off to z -5.5. Each leg is 0.2 s, and it ends
	/// with Foward_Support_Anime 2.
	/// </summary>
	public IEnumerator Boomeran_Rotation_L() {
		Warning [3].SendMessage ("OnSound");
		armin_pos = Armin.transform.position;

		// Target x per lane: 0.55 in the centre, -1.5 left of -1.25, and 1.5 otherwise. At exactly
		// -1.25 no branch runs, so the previous BoomeranPos and Attack_Pos are used.
		if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
			Attack_Pos = 0;
			BoomeranPos = 0.55f;
			Warning [1].transform.renderer.enabled = true;
		}else if(armin_pos.x < -1.25){
			Attack_Pos = 1;
			BoomeranPos = -1.5f;
			Warning [0].transform.renderer.enabled = true;
		}else if(armin_pos.x > -1.25){
			Attack_Pos = 2;
			BoomeranPos = 1.5f;
			Warning [2].transform.renderer.enabled = true;
		}

		boomeran_yieldTime = 0.2f;

		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (BoomeranPos, -4, 7.5f), false).rotation(new Vector3 (0, 0, 105), false).scale(new Vector3 (2, 2, 1), false));
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		// Impact: lane collider if allowed, then mud and smoke always, then after 0.2 s all
		// colliders off and an item drop.
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (BoomeranPos, -4, 1), false).onComplete((c) => {
			Warning [3].SendMessage ("OffSound");
			for (int i =0; i <= 2; i++) {
				Warning [i].transform.renderer.enabled = false;
				
			}
			if (Attack_Pos == 0 ) {
				if(Collider_Flg){
					Collider_C.transform.collider.enabled = true;
				}
			}else if(Attack_Pos == 1 ){
				if(Collider_Flg){
					Collider_L.transform.collider.enabled = true;
				}
			}else if(Attack_Pos == 2) {
				if(Collider_Flg){
					Collider_R.transform.collider.enabled = true;
				}
			}
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 1);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, 0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			wait(0.2f, () => {
				Collider_False ();

				if (Item_flg) {
					if (Bulet_gold == false) {
						Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
						Item_flg = false;
					}
				}
			});
			
		}
		
		));
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		// Hides the boomerang and resets it to the held pose with scale 1, then advances the
		// pattern.
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (BoomeranPos, -4, -5.5f), false).onComplete ((c) => {
			Boomeran.SendMessage ("OffSound");
			Boomeran.renderer.enabled = false;
			Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14);
			Boomeran.transform.rotation = Quaternion.Euler (0, 0, 70);
			Boomeran.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			
			Foward_Support_Anime = 2;
			attack_next ();
			
		}
				  ));
	}

	/// <summary>
	/// Mirror of Boomeran_Rotation_L for Boomeran_R, with the same timing and impact logic.
	/// </summary>
	public IEnumerator Boomeran_Rotation_R() {
		Warning [3].SendMessage ("OnSound");
		armin_pos = Armin.transform.position;

		if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
			Attack_Pos = 0;
			// The centre target is -0.55 here instead of 0.55, so each side's boomerang lands
			// offset toward its own side.
			BoomeranPos = -0.55f;
			Warning [1].transform.renderer.enabled = true;
		}else if(armin_pos.x < -1.25){
			Attack_Pos = 1;
			BoomeranPos = -1.5f;
			Warning [0].transform.renderer.enabled = true;
		}else if(armin_pos.x > -1.25){
			Attack_Pos = 2;
			BoomeranPos = 1.5f;
			Warning [2].transform.renderer.enabled = true;
		}

		boomeran_yieldTime = 0.2f;
		
		Go.to (Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (BoomeranPos, -4, 7.5f), false).rotation(new Vector3 (0, 0, 245), false).scale(new Vector3 (2, 2, 1), false));
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to (Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (BoomeranPos, -4, 1), false).onComplete((c) => {
			Warning [3].SendMessage ("OffSound");
			for (int i =0; i <= 2; i++) {
				Warning [i].transform.renderer.enabled = false;
				
			}
			if (Attack_Pos == 0 ) {
				if(Collider_Flg){
					Collider_C.transform.collider.enabled = true;
				}
			}else if(Attack_Pos == 1 ){
				if(Collider_Flg){
					Collider_L.transform.collider.enabled = true;
				}
			}else if(Attack_Pos == 2) {
				if(Collider_Flg){
					Collider_R.transform.collider.enabled = true;
				}
			}
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 1);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, 0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			wait(0.2f, () => {
				
				Collider_False ();


				if (Item_flg) {
					if (Bulet_gold == false) {
						Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
						Item_flg = false;
					}
				}
			});
			
		}
		
		));
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to (Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (BoomeranPos, -4, -5.5f), false).onComplete ((c) => {
			Boomeran.SendMessage ("OffSound");
			Boomeran_R.renderer.enabled = false;
			Boomeran_R.transform.position = new Vector3 (-1.05f, -0.19f, 14);
			Boomeran_R.transform.rotation = Quaternion.Euler (0, 0, 290);
			Boomeran_R.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			
			Foward_Support_Anime = 2;
			attack_next ();
			
		}
				  ));
	}
	
	/// <summary>
	/// The charged attack ends when the flash clip reaches its Flash_Big frame, which runs
	/// Charged_End and advances the pattern.
	/// </summary>
	void FlashAnimationEvent( tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo ){

		if (GameOver == false) {

			if (clip.name == "Charged_Flash") {
				
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				
				if (frame.eventInfo == "Flash_Big") {
					StartCoroutine (Charged_End ());
				}
			}
		}
		
	}
	
	void Charged_Animetion() {
		
		if (GameOver == false) {
			
			StartCoroutine (Charged_Start ());
		}
	}
	
	/// <summary>
	/// Charged sweep, taking about 2.5 s of waits before the flash (0.1+0.4+0.3+0.3+0.1, four 0.08
	/// collider steps, 0.08, 0.9). The character dashes off to x ±9 and lights all warnings. The
	/// hook and figure then cross the arena while the Bottom colliders sweep one lane at a time.
	/// </summary>
	IEnumerator Charged_Start() {

		audio.clip = sound_come;
		audio.Play();        

		ani.AniSpriteAnimator.Play ("Jump_Before");

		// 0 sweeps from the right (character to x 9, colliders R then C then L). 1 mirrors
		// everything with a 180 degree Y rotation and sweeps L then C then R.
		int charged_attackdirection = Random.Range(0,2);


				Go.to (ani.transform, 0.1f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 11), false).onComplete ((theTween) => {
					if(charged_attackdirection == 0){
						ani.AniSpriteAnimator.Play ("Charged_Fead");
					}else{
						ani.AniSpriteAnimator.Play ("Charged_Fead_left");
					}

				}
				      ));

		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		
		// The end offsets (charged_attack_human, charged_attack_fook) have the sign opposite to
		// the start offsets, so the figure and hook finish across the centre from where they
		// began.
		if(charged_attackdirection == 0){
			Fook.transform.rotation = Quaternion.Euler(0,0,0);
			Ani_Human.transform.rotation = Quaternion.Euler(0,0,0);
			Fook.transform.localPosition = new Vector3(1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(1f,-0.45f,1.25f);
			charged_attack = 9f;
			charged_attacknum = 0;
			charged_attack_human = -1;
			charged_attack_fook = -2;
			
		}else{
			Fook.transform.rotation = Quaternion.Euler(0,180,0);
			Ani_Human.transform.rotation = Quaternion.Euler(0,180,0);
			Fook.transform.localPosition = new Vector3(-1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1f,-0.45f,1.25f);
			charged_attack = -9f;
			charged_attacknum = 1;
			charged_attack_human = 1;
			charged_attack_fook = 2;
		}
		
		yield return new WaitForSeconds (0.1f);
		
		// The dash to x ±9 and z 2 takes 0.3 s. The 0.4 s wait lets it finish before the warnings
		// appear.
		Go.to (ani.transform, 0.3f, new GoTweenConfig ().position (new Vector3(charged_attack, ani.transform.position.y, 2), false));
		
		yield return new WaitForSeconds (0.4f);
		ani.transform.rotation = Quaternion.Euler(0,0,0);
		Warning [3].SendMessage ("OnSound");
		for (int i =0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = true;
		}
		
		yield return new WaitForSeconds (0.3f);
		
		
		// Over 0.2 s the hook moves to the centre, and the warning sound stops as it moves.
		Go.to (Fook.transform, 0.2f, new GoTweenConfig ().localPosition (new Vector3(0,-0.6f,1.5f), false));
		Warning [3].SendMessage ("OffSound");
		audio.clip = soundfook;
		audio.Play ();
		
		yield return new WaitForSeconds (0.3f);
		
		for (int i =0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = false;
		}
		
		
		// The figure starts its crossing 0.1 s before the hook follows.
		Go.to (Ani_Human.transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3(charged_attack_human,-0.45f,1.25f), false));
		yield return new WaitForSeconds (0.1f);
		Go.to (Fook.transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3(charged_attack_fook,-0.6f,1.5f), false));
		
		
		
		
		// Each Bottom collider is live for 0.08 s in turn. Only enabling is gated by Collider_Flg.
		if (charged_attacknum == 0) {
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			
			yield return new WaitForSeconds (0.08f);
			if (Collider_Flg){
				Collider_R_Bottom.transform.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play ();
			
			
			yield return new WaitForSeconds (0.08f);
			
			// The smoke scale and colour are reset only in this branch. The other direction plays
			// Scale_Bigger with whatever state the smoke was left in.
			Collider_R_Bottom.transform.collider.enabled = false;
			if (Collider_Flg){
				Collider_C_Bottom.transform.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			Ani_Human.SetSprite ("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler(0,0,0);
			human_efect.transform.localPosition = new Vector3(0,-0.06f,0.1f);
			
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds (0.08f);
			
			Collider_C_Bottom.transform.collider.enabled = false;
			if (Collider_Flg){
				Collider_L_Bottom.transform.collider.enabled = true;
			}
			
			yield return new WaitForSeconds (0.08f);
			
			Collider_L_Bottom.transform.collider.enabled = false;
			
			Ani_Human_Back.transform.position = new Vector3(-5,0,0);
			
		}else{
			
			// Mirror of the branch above, sweeping from the left lane.
			yield return new WaitForSeconds (0.08f);
			
			if (Collider_Flg){
				Collider_L_Bottom.transform.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play ();
			
			yield return new WaitForSeconds (0.08f);
			
			Collider_L_Bottom.transform.collider.enabled = false;
			if (Collider_Flg){
				Collider_C_Bottom.transform.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			Ani_Human.SetSprite ("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler(0,180,0);
			human_efect.transform.localPosition = new Vector3(0,0,0.1f);
			
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds (0.08f);
			
			Collider_C_Bottom.transform.collider.enabled = false;
			if (Collider_Flg){
				Collider_R_Bottom.transform.collider.enabled = true;
			}
			
			yield return new WaitForSeconds (0.08f);
			Collider_R_Bottom.transform.collider.enabled = false;
			
			Ani_Human_Back.transform.position = new Vector3(5,0,0);
			
			
		}
		
		
		yield return new WaitForSeconds (0.08f);
		
		// Same item-lane rule as the single boomerang: the centre sends 1 or 2 at random, and
		// either side sends 0.
		if (Item_flg) {
			armin_pos = Armin.transform.position;
			if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Send_Pos = Random.Range (1, 3);
			}else{
				Send_Pos = 0;
			}
			if (Item_flg) {
				if (Bulet_gold == false) {
					Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}
		}
		
		Go.to (Ani_Human_Back.transform, 1f, new GoTweenConfig().position(new Vector3 (0, -4, 15), false));
		
		// The flash plays 0.9 s after the back sprite starts its 1 s move.
		yield return new WaitForSeconds (0.9f);

		Flash.transform.renderer.enabled = true;
		Flash.FlashAnimator.Play("Charged_Flash");
		audio.clip = soundflash;
		audio.Play();
	}
	
	/// <summary>
	/// Restores the figure sprite, stretches the flash to x scale 2 over 0.2 s, hides it and starts
	/// it scaling back to 1. It puts the character back at (0, -6, 15) running, then advances the
	/// pattern with Foward_Support_Anime 2.
	/// </summary>
	IEnumerator Charged_End() {

		Ani_Human.SetSprite ("アニ斬り1");
		human_efect.transform.renderer.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(5,0,0);
		Go.to (Flash.transform, 0.2f, new GoTweenConfig ().scale( new Vector3(2,1,1), false));
		yield return new WaitForSeconds (0.2f);
		
		Flash.transform.renderer.enabled = false;
		Flash.transform.scaleTo(1f,1f,false);
		
		
		// Snaps the character back after the off-screen dash so the next step starts from z 15.
		ani.transform.position = new Vector3 (0, -6, 15);
		ani.AniSpriteAnimator.Play("Run15");
		
		Foward_Support_Anime = 2;
		attack_next ();


		
	}
	
	/// <summary>
	/// Raises the speed level while it is 3 or less, so AnimeUp tops out at 4. It also arms the
	/// one-shot ray effect and tells the main camera the new level.
	/// </summary>
	void Speed_Up() {
		if (AnimeUp <= 3) {
			AnimeUp = AnimeUp + 1;

			Ray_flg = true;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}
	
	/// <summary>
	/// Lowers the speed level but never below 0, and tells the camera.
	/// </summary>
	void Speed_Down() {
		if (AnimeUp > 0) {
			AnimeUp = AnimeUp - 1;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
		
	}

	/// <summary>
	/// Requests the clear sequence. attack_next acts on it at the next step boundary and runs the
	/// attacks_clear row for the current Foward_Support_Anime.
	/// </summary>
	void Clear() {
		Clear_flg = true;
		Collider_Flg = false;
	}

	/// <summary>
	/// Requests a support row at the next step boundary and stops new hits. When the row ends,
	/// Wire_Action is sent to Helper_Manager.
	/// </summary>
	void Fiver_Start() {
		Support = true;
		Collider_Flg = false;
	}

	/// <summary>
	/// Re-enables hits and restarts the loop from Start_Animation after 3 s.
	/// </summary>
	void Fiver_End() {
		FiverTime = false;
		Collider_Flg = true;
		wait (3f, () => {
			Start_Animation ();

		}
			);

	}

	void ShotBtnPush() {
		shotbtn_cnt = shotbtn_cnt + 1;
		// Only the third press switches to gold items. The flag is never reset here, so later
		// presses change nothing.
		if (shotbtn_cnt == 3) {
			Bulet_gold = true;
		}
	}    
	
	/// <summary>
	/// Re-arms a single item drop for the next impact.
	/// </summary>
	void Item_Come() {
		Item_flg = true;
	}

	/// <summary>
	/// Runs cb after sec seconds of scaled time on a coroutine of this component. Most step
	/// completions go through it.
	/// </summary>
	private void wait(float sec, System.Action cb) {
		StartCoroutine(myWaitForSeconds(sec, cb));
	}
	
	private IEnumerator myWaitForSeconds(float sec, System.Action cb) {
		yield return new WaitForSeconds(sec);
		if (cb != null) cb();
	}

	/// <summary>
	/// Brightens the sprite's RGB toward white while keeping alpha, then calls cb. The brightness
	/// is aTime / sec, where aTime grows by half of each frame's deltaTime. Colour is written only
	/// once the ratio passes 0.4.
	/// </summary>
	public IEnumerator GoRGBA255(tk2dSprite sprite,float sec,System.Action cb) {
		
		float aTime = 0;
		
		while( aTime < sec){
			aTime += Time.deltaTime/2;
	
// Below a ratio of 0.4 the loop does not yield, so those increments all happen within the current
// frame.
if (aTime/sec > 0.4f) {
				sprite.color = new Color (aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
				yield return 0;
			}
		}

		if (cb != null) cb();
		
		yield return 0;
		
	}

	/// <summary>
	/// Dims the sprite's RGB from 1 toward 0.5 while keeping alpha, then calls cb. aTime grows by
	/// half of each frame's deltaTime until it reaches 0.5, about one second of game time.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite,float sec,System.Action cb) {
		
		float aTime = 0;

		// The loop always ends at aTime 0.5, whatever sec is passed.
		while( aTime < 0.5f){
			aTime += Time.deltaTime/2;
			sprite.color = new Color(1f - aTime, 1f - aTime, 1f - aTime, sprite.color.a);
				yield return 0;
		}

		if (cb != null) cb();

		yield return 0;

	}
}
