/*
 * Runs one enemy character's scripted attack loop and the hit timing that goes with it.
 * attack_setup fills attack_set_array with the method names of one script, and attack_next runs
 * them one at a time through Invoke. Each step moves the cursor forward later, from a tween
 * callback, a timer or a tk2d animation-frame event handled in HandledAnimationEvent,
 * EfectAnimationEvent or FlashAnimationEvent. Those handlers read the target's x position to pick
 * a lane, show warning markers, open hit colliders for short windows, and send mud, smoke and item
 * messages. The Support and Clear flags switch the next setup to short waiting scripts, chosen by
 * the pose each step records in Foward_Support_Anime. AnimeUp, from 0 to 4, shortens most timings.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Nearly every method returns at once when GameOver is set, so no step and no callback can run the
/// script any further.
/// </summary>
public class Ani_Controller_24men : MonoBehaviour {

	/// <summary>
	/// Start reads ani, jumpefect and Flash, so their setters must run before Start. shadow and
	/// human_efect are first read in the jump and charged steps.
	/// </summary>
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private Charged_Flash Flash;
	private Ani_Human_Efect human_efect;

	/// <summary>
	/// Receives the messages for screen shake, footstep sound, item spawns and the clear text.
	/// Armin is only read for its x position, which picks the attack lane.
	/// </summary>
	public GameObject Manager;
	public GameObject Helper_Manager;

	public GameObject Armin_Controller;
	public GameObject Armin;

	private bool GameOver = false;
	
	/// <summary>
	/// When false, no hit collider is switched on, but the visuals, sounds and script steps still
	/// run. Clear and Fiver_Start clear it, and Fiver_End sets it again.
	/// </summary>
	private bool Collider_Flg = true;
	/// <summary>
	/// While set, UpPlayer and Up do nothing, so no Up tween runs and attack_next is never reached
	/// from that step.
	/// </summary>
	private bool FiverTime = false;	
	private bool Support = false;
	/// <summary>
	/// Set while an attacks_no script is running. When that script ends, attack_next sends
	/// Wire_Action instead of starting a new random script, and the loop then stops.
	/// </summary>
	private bool Support_Anime = false;
	/// <summary>
	/// Set by Speed_Up and used up by the next "Ray_Cast" frame event on a run clip, so each
	/// speed-up turns the ray effect on exactly once.
	/// </summary>
	private bool Ray_flg = false;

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
	/// Needs at least four entries. Indices 0, 1 and 2 are the left, centre and right markers shown
	/// with their renderers. Index 3 only gets the OnSound and OffSound messages.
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
	
	/// <summary>
	/// Lane of the current hit. Punches use 0 for centre, 1 for left and 2 for right. Jumps use 3
	/// for centre plus right and 4 for centre plus left.
	/// </summary>
	private int Attack_Pos;
	private int PunchAtPos;
	/// <summary>
	/// Lane value passed to the mud, smoke and item messages. It is 5 for the boomerang ground hit,
	/// and the item placement after the boomerang and charged attacks uses 0, 1 or 2.
	/// </summary>
	private int Send_Pos;
	/// <summary>
	/// Speed level, raised by Speed_Up up to 4 and lowered by Speed_Down down to 0. Most durations
	/// subtract a multiple of it, and Up divides by 0.25*AnimeUp+1.5.
	/// </summary>
	private int AnimeUp;

	private int attack_number_first;
	/// <summary>
	/// Holds the previous script index so that attack_setup never picks the same script twice in a
	/// row. It starts at 0, so the very first pick is never script 0.
	/// </summary>
	private int attack_number_second;
	
	/// <summary>
	/// Names of the step methods in the running script. Each entry must match a method on this
	/// class, because attack_next calls them by name.
	/// </summary>
	public ArrayList attack_set_array;
	/// <summary>
	/// Cursor into attack_set_array. attack_next raises it as soon as it schedules a step, so it
	/// always points at the next step, not the current one.
	/// </summary>
	public int now_attack_point;

	private int Attack_Num;
	/// <summary>
	/// 0, 1 or 2, set by Punch_Center, Punch_Left and Punch_Right. It only picks which clip variant
	/// a centre-lane punch plays.
	/// </summary>
	private int Camera_Pos;

	/// <summary>
	/// Counts "Loop_cnt" events in Boomeran_Motion2. The third event moves on to Motion3 and resets
	/// the count to 0.
	/// </summary>
	private int Boomeran_Cnt = 0;

	private float speed	= 0f;
	/// <summary>
	/// speed is a tween length that many steps overwrite before use. speed_up is the divisor Up
	/// applies to its approach time.
	/// </summary>
	private float speed_up;
	private float jump_speed;
	private float jump_yieldTime;
	/// <summary>
	/// Shared between steps. Punch_Down and DoublePunch_Down set their retreat length from whatever
	/// value the last punch stored here.
	/// </summary>
	private float punch_yieldTime;
	private float boomeran_yieldTime;
	private float shadow_speed;
	private float jump_change_speed;

	private Vector2 armin_pos;
	
	private bool Clear_flg = false;
	private bool Clear_Anime = false;
	private bool Clear_Logo = false;
	
	private Vector3 Boomeran_pos;
	
	/// <summary>
	/// Becomes true on the third ShotBtnPush and is never cleared here. It makes the item spawns
	/// send Bullet_Lift_Came2 instead of Bullet_Lift_Came.
	/// </summary>
	private bool Bulet_gold = false;
	private int shotbtn_cnt = 0;
	/// <summary>
	/// Allows one item spawn. The first ground hit that checks it (punch, jump, boomerang or
	/// charged attack) clears it, and only Item_Come sets it again.
	/// </summary>
	private bool Item_flg	 = true;

	/// <summary>
	/// Seven attack scripts of step method names, picked at random by attack_setup. Each script
	/// opens with UpPlayer, which starts the approach that then continues the script.
	/// </summary>
	private string[][] attacks0 = new string[][] {
		new string[] { "UpPlayer", "DoublePunch", "DoublePunch2", "DoublePunch_Down", "Jump_Second", "Jump_Down10", "Charged_Animetion" },
		new string[] { "UpPlayer", "Jump", "Jump_Down5", "Jump_Second", "Jump_Down5", "Charged_Animetion", "UpPlayer", "Punch4", "Punch4", "Punch_Down", "Boomeran_Animetion", "Stay_wait05f" },
		new string[] { "UpPlayer", "Stay_wait05f", "Punch4", "Punch4", "Punch_Down", "Boomeran_Animetion", "UpPlayer", "Jump", "Jump_Down10", "UpPlayer", "Punch4", "Punch_Down", "Charged_Animetion" },
		new string[] { "UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down10", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump", "Jump_Down15", "Boomeran_Animetion" },
		new string[] { "UpPlayer", "Jump", "Jump_Down15", "Charged_Animetion", "Boomeran_Animetion", "Boomeran_Animetion", "Stay_wait05f", "Jump_Second", "Jump_Down5", "Jump_Second", "Jump_Down10", "UpPlayer", "Punch4", "Punch_Down", "Boomeran_Animetion" },
		new string[] { "UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "Charged_Animetion", "Boomeran_Animetion", "Boomeran_Animetion", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "Boomeran_Animetion", "Stay_wait05f" },
		new string[] { "UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "UpPlayer", "Punch4", "Punch4", "Punch_Down", "Charged_Animetion", "UpPlayer", "Jump", "Jump_Down15", "Charged_Animetion", "Boomeran_Animetion", "Boomeran_Animetion", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "Boomeran_Animetion", "Stay_wait05f" }
	};

	/// <summary>
	/// Short scripts run when support mode begins, indexed by Foward_Support_Anime (0 to 4) to
	/// match the pose where the last step ended. For example, index 1 comes after a jump landing,
	/// and Jump_Down_Support walks back to z 15 from there.
	/// </summary>
	private string[][] attacks_no = new string[][] {
		new string[] { "Down_Support", "Stay_wait5f" },
		new string[] { "Jump_Down_Support", "Stay_wait5f" },
		new string[] { "Stay_wait5f" },
		new string[] { "Stay_wait5f_Down" },
		new string[] { "Stay_wait05f_bug" }
	};

	/// <summary>
	/// Same layout as attacks_no, but used when Clear is pending. The waits are shorter, and when
	/// the script ends it runs Clear_Animation instead of Wire_Action.
	/// </summary>
	private string[][] attacks_clear = new string[][] {
		new string[] { "Down_Support", "Stay_wait01f" },
		new string[] { "Jump_Down_Support", "Stay_wait01f" },
		new string[] { "Stay_wait01f" },
		new string[] { "Stay_wait01f_Down" },
		new string[] { "Stay_wait01f_bug" }
	};

	/// <summary>
	/// Pose left by the last finished step: 0 after an Up approach or a punch, 1 after a landing, 2
	/// after a boomerang, charged attack or jump back to 15, 3 after a retreat to 15, and 4 after a
	/// Stay. It indexes attacks_no and attacks_clear.
	/// </summary>
	private int Foward_Support_Anime;

	// ==================================================
	void setAni(Ani o) {
		// setAni and the setters below only store the reference. They take no part in the attack
		// loop itself.
		ani = o;
	}

	void setShadow(Shadow o) {
		shadow = o;
	}

	void setAni_jump_efect(Ani_jump_efect o) {
		jumpefect = o;
	}

	void setCharged_Flash(Charged_Flash o) {
		Flash = o;
	}

	void setAni_Human_Efect(Ani_Human_Efect o) {
		human_efect = o;
	}
	// ==================================================

	// Use this for initialization
	void Start () {

		// Resets timeScale to 1 so the WaitForSeconds and tween timings run at normal speed when
		// the scene starts.
		Time.timeScale = 1;
		attack_set_array = new ArrayList();
		
		// These assignments replace any earlier handler instead of adding to it. All frame events
		// from these three animators come to this class.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;

		Boomeran_pos = Boomeran.transform.position;

		// Starts the entrance, which leads into the first attack script.
		Start_Animation();
	}

	/// <summary>
	/// Entrance: fades the sprite in, waits 1 s, moves to z 15 over 2 s, waits 1 s more, then
	/// starts the attack loop. Fiver_End runs it again.
	/// </summary>
	void Start_Animation() {
		if (!GameOver) {
			ani.AniSpriteAnimator.Play("Run15");

			// The empty callback means nothing waits for the fade. It runs alongside the movement.
			StartCoroutine (GoRGBA255(ani.AniSprite, 2f, () => {
				return;
			}));

			// Total delay before ani_attack is about 1 + 2 + 1 = 4 s.
			wait(1f, () => {

				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false).onComplete(theTween => {

					wait(1f, () => {
						ani_attack();
					});

				}));
			});
		}
	}

	/// <summary>
	/// Retreats to z 43 over 2 s while GoRGBA40 darkens the sprite. Unlike Clear_Animation, it does
	/// not change Collider_Flg.
	/// </summary>
	void FeverEnd_Animation() {
		if (!GameOver) {
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, () => {

				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));

				StartCoroutine (GoRGBA40(ani.AniSprite, 2f, () => {
					return;
				}));

			});
		}
	}

	/// <summary>
	/// Final retreat after a clear script: colliders stay off, the character backs away and
	/// darkens, and Clear_moji is sent to the manager.
	/// </summary>
	void Clear_Animation() {
		if (!GameOver) {
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, () => {

				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));
				
				StartCoroutine (GoRGBA40(ani.AniSprite, 2f, () => {
					return;
				}));

				// This wait starts inside the 1 s wait, so Clear_moji is sent about 3 s after
				// Clear_Animation is called.
				wait(2f, () => {
					Manager.SendMessage("Clear_moji");
				});

			});
		}
	}

	/// <summary>
	/// Builds a script and starts it. The cursor check avoids a second start, because the support
	/// and clear branches of attack_setup already call attack_next, which moves the cursor to 1.
	/// </summary>
	void ani_attack() {
		if (!GameOver) {
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}

	/// <summary>
	/// Empties the script, resets the cursor to 0, then fills it from one of three sources.
	/// attacks_clear is used if Clear is pending, attacks_no if Support is pending, and otherwise a
	/// random attacks0 script. A pending Clear wins over Support.
	/// </summary>
	void attack_setup() {
		if (!GameOver) {

			attack_set_array.Clear ();
			now_attack_point = 0;

			if (!Clear_flg) {
				if (!Support) {

					if(AnimeUp >= 0) {

						// Random.Range with int bounds excludes the maximum, so the result is 0 to
						// 6 for the seven scripts.
						attack_number_first = UnityEngine.Random.Range(0, attacks0.Length);
						
						// Rerolls until the pick differs from the previous one. With seven scripts
						// the loop always ends.
						while (attack_number_first == attack_number_second) {
							attack_number_first = UnityEngine.Random.Range(0, attacks0.Length);
						}

						// Saved here so the next call can avoid this script.
						attack_number_second = attack_number_first;

						string[] ary2 = attacks0[attack_number_first];

						foreach (string Attack_Num2 in ary2) {
							attack_set_array.Add(Attack_Num2);
						}
					}

				} else {
					// Clears the request so it runs only once, and marks the script as a support
					// script so attack_next sends Wire_Action when it ends.
					Support = false;
					Support_Anime = true;

					Debug.Log(Foward_Support_Anime);

					// Foward_Support_Anime is always 0 to 4 in this class, within the five entries
					// of attacks_no.
					string[] ary = attacks_no[Foward_Support_Anime];

					foreach (string Attack_Num2 in ary) {
						attack_set_array.Add(Attack_Num2);
					}
					attack_next();

					return;
				}

			} else {
				
				// Same pattern as the support branch. Clear_Anime tells attack_next to run
				// Clear_Animation when this short script ends.
				Clear_flg = false;
				Clear_Anime = true;

				string[] ary = attacks_clear[Foward_Support_Anime];
				
				Debug.Log(ary);

				foreach (string Attack_Num2 in ary) {
					attack_set_array.Add(Attack_Num2);
				}
				attack_next();

				return;
			}
		}
	}
	
	/// <summary>
	/// Moves the script forward one step. Every step method ends, directly or through a callback or
	/// frame event, by calling this again, so the script runs as a chain of these calls.
	/// </summary>
	void attack_next() {
		if (!GameOver) {

			// A Clear or Support request made in the middle of a script cuts the rest of it.
			// attack_setup then replaces the contents with the matching wait script and starts it.
			if (!Clear_flg) {
				if (!Support) {
					
					// The end of the script decides what comes next: a new random script, the
					// Wire_Action hand-off with no further steps, or the clear exit.
					if (now_attack_point == attack_set_array.Count){
							
						if(!Clear_Anime) {
							// After Wire_Action the loop stops until something calls
							// Start_Animation again, such as Fiver_End.
							if (!Support_Anime) {
								ani_attack();
							} else {
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime = false;
							}
						} else {
							Clear_Animation();
							Clear_Anime = false;
						}
						
					} else {
				
						// The cast needs every entry to be a string. ArrayList holds objects.
						String Attack_Num = (String)attack_set_array[now_attack_point];
						// Invoke with zero delay schedules the step instead of calling it here, so
						// the cursor increment below happens first.
						Invoke(Attack_Num, 0f);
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
	/// Turns off all six hit colliders: three front and three bottom. It is used when each hit
	/// window ends, after a landing and after the boomerang impact.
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
	/// Approach toward z upkyori, with the speed set by AnimeUp. The "Up_Start" events on run clips
	/// call it with 2. When it finishes, the pose is 0 and the script moves on.
	/// </summary>
	void Up(float upkyori) {
		if (!GameOver) {
			if (!FiverTime) {
				// Example: AnimeUp 0 gives 1.5, and AnimeUp 4 gives 2.5.
				speed_up = ((float)AnimeUp * 0.25f) + 1.5f;
				// Time is 0.3 s per 13 units of distance, divided by speed_up. From z 15 to z 2 at
				// AnimeUp 0 that is 13 * 0.0230769 / 1.5 ≈ 0.2 s, and at AnimeUp 4 it is 0.12 s.
				speed = (((ani.transform.position.z - upkyori) * 0.0230769230769231f) / speed_up);
				
				Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false).onComplete(theTween => {
					Foward_Support_Anime = 0;
					attack_next();
				}));
			}
		}
	}
	
	/// <summary>
	/// Does not move the script forward by itself. The clip it plays carries the "Up_Start" or
	/// "Up_Start_Stay" frame event, which calls Up, and Up's callback calls attack_next.
	/// </summary>
	void UpPlayer() {
		if (!GameOver) {
			if (!FiverTime) {
				audio.clip = sound_come;
				audio.Play ();

				// At z 15 or more it plays Run_Up. Closer than that it plays Run_Stay, whose event
				// first switches to Run5 before approaching.
				if (ani.transform.position.z >= 15) {
					ani.AniSpriteAnimator.Play ("Run_Up");
				} else {
					ani.AniSpriteAnimator.Play ("Run_Stay");
				}
			}
		}
	}
	
	//Bottom to Top
	void Down(float downPosition) {
		if (!GameOver) {
			// Time is 1/13 s per unit. From z 2 to 15 that is 13 * 0.0769 ≈ 1 s.
			speed = (downPosition - ani.transform.position.z) * 0.0769230769230769f;
			
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition), false).onComplete(theTween => {
				
				// The exact float checks only match when called with 15 or 10. Any other target
				// leaves Foward_Support_Anime as it was.
				if (downPosition == 15) {
					Foward_Support_Anime = 3;
				} else if (downPosition == 10) {
					Foward_Support_Anime = 0;
				}
				
				attack_next();
			}));
		}
	}

	/// <summary>
	/// Support script step: walks back to z 15 at the same 1/13 s per unit as Down and then
	/// continues, without changing Foward_Support_Anime.
	/// </summary>
	void Down_Support() {
		if (!GameOver) {
			speed = (15f - ani.transform.position.z) * 0.0769230769230769f;
			
			ani.AniSpriteAnimator.Play ("Run_Back");

			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false).onComplete(theTween => {

				attack_next();

			}));
		}
	}
	
	/// <summary>
	/// Down is called before the clip is set. Down's tween callback runs later, so the clip is
	/// already set by then.
	/// </summary>
	void Down15() {
		if (!GameOver) {
			Down(15f);
			ani.AniSpriteAnimator.Play ("Run_Back");
		}
	}
	
	void Down10() {
		if (!GameOver) {
			Down(10f);
			ani.AniSpriteAnimator.Play ("Run5");
		}
	}
	
	/// <summary>
	/// Plays a run clip and, after wait_num seconds, sets pose 4 and moves on. Only an exact z of
	/// 15 picks Run15, so the 15.1 left by the _bug waits gives Run5.
	/// </summary>
	void Stay(float wait_num) {
		if (!GameOver) {
			if (ani.transform.position.z == 15) {
				ani.AniSpriteAnimator.Play ("Run15");
				} else {
				ani.AniSpriteAnimator.Play ("Run5");
			}

			// The script resumes from this timer callback. Nothing else is waiting on this step.
			wait(wait_num, () => {
				Foward_Support_Anime = 4;
				attack_next();
			});
		}
	}

	void Stay_wait03f() {
		Stay(0.3f);
	}
	
	void Stay_wait05f() {
		Stay(.5f);
	}

	void Stay_wait1f() {
		Stay(1f);
	}

	void Stay_wait2f() {
		Stay(2f);
	}

	/// <summary>
	/// The Run15 set here is replaced at once by Stay's own choice of clip based on z.
	/// </summary>
	void Stay_wait5f() {
		ani.AniSpriteAnimator.Play ("Run15");
		Stay(5f);
	}

	void Stay_wait5f_Down() {
		Stay(5f);
	}

	/// <summary>
	/// Waits 0.5 s.
	/// </summary>
	void Stay_wait01f() {
		ani.AniSpriteAnimator.Play ("Run15");
		Stay(0.5f);
	}

	void Stay_wait01f_Down() {
		Stay(0.5f);
	}

	/// <summary>
	/// Nudges the character to z 15.1 over 0.1 s and resumes after the same 0.1 s with pose 2,
	/// without changing the clip.
	/// </summary>
	void Stay_wait01f_bug() {
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
		wait(0.1f, () => {
			Foward_Support_Anime = 2;
			attack_next();
		});
	}

	/// <summary>
	/// Same as Stay_wait01f_bug, but both the nudge and the wait take 5 s.
	/// </summary>
	void Stay_wait05f_bug() {
		Go.to(ani.transform, 5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
		wait(5f, () => {
			Foward_Support_Anime = 2;
			attack_next();
		});

	}


	/// <summary>
	/// Receives every frame event from the main sprite animator, picks a branch by clip name, then
	/// acts on the frame's eventInfo string. Most script steps move forward from here rather than
	/// from the step methods.
	/// </summary>
	void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {

		if (!GameOver) {
	
		// Subscribes for move
			if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
				// Frame events on the run clips start approaches, turn on the ray effect once
				// after a speed-up, and send shake and footstep messages.
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				
				if (frame.eventInfo == "Up_Start") {
					
					Up (2);
				}
				
				if (frame.eventInfo == "Up_Start_Stay") {
					ani.AniSpriteAnimator.Play ("Run5");
					Up (2);
				}

				if (frame.eventInfo == "Ray_Cast" && Ray_flg == true) {
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg = false;
				}

				if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1") {
					Manager.SendMessage("Back_shock_once");
				}

				if (frame.eventInfo == "Sound0") {
					Manager.SendMessage("Sound_PlayAshi");
				}
			}

			if (clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3" || clip.name == "Punch4" || clip.name == "Punch5") {

				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				// Lane choice while the punch winds up: the target's x position picks the lane,
				// shows its warning marker and starts the warning sound.
				if(frame.eventInfo == "Punch_diverging"){

					armin_pos = Armin.transform.position;

					Warning[3].SendMessage ("OnSound");

					// A strict |x| < 1.25 gives centre. An x of exactly 1.25 falls to the right
					// lane. An x of exactly -1.25 matches no branch and keeps the previous
					// Attack_Pos.
					if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					} else if (armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					} else if (armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				}

				// Impact frame: hides the markers, plays the strike clip for the lane and, if
				// allowed, opens that lane's front collider. Punch_jimen closes it 0.25 s later.
				if(frame.eventInfo == "punch_change"){
					
					Warning[3].SendMessage ("OffSound");
					
					for(int i3=0; i3<=2; i3++){
						Warning[i3].transform.renderer.enabled = false;
					}

					// Only the centre lane checks Camera_Pos, and its mapping is mirrored:
					// Camera_Pos 1 plays Punch_R and 2 plays Punch_L.
					if (Attack_Pos == 0){
						if(Camera_Pos == 0){
						ani.AniSpriteAnimator.Play ("Punch_C");
						} else if(Camera_Pos == 1){
						ani.AniSpriteAnimator.Play ("Punch_R");
						} else if(Camera_Pos == 2){
						ani.AniSpriteAnimator.Play ("Punch_L");
						}

						if (Collider_Flg) {
						Collider_C.transform.collider.enabled = true;
						}
						
						Punch_jimen(0);
					} else if (Attack_Pos == 1){
						ani.AniSpriteAnimator.Play ("Punch_L");

						if (Collider_Flg) {
						Collider_L.transform.collider.enabled = true;
						}

						Punch_jimen(1);
					} else if (Attack_Pos == 2){
						ani.AniSpriteAnimator.Play ("Punch_R");
						
						if (Collider_Flg) {
						Collider_R.transform.collider.enabled = true;
						}
						
						Punch_jimen(2);
					}
				}
			}

			// Follow-up clips: "punch_back" moves to Punch_Back, and Punch_Back's own "punch_end"
			// event calls Punch_end, which moves the script forward.
			if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back") {

				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				if(frame.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}

				if(frame.eventInfo == "punch_back"){
					ani.AniSpriteAnimator.Play ("Punch_Back");
				}

				if(frame.eventInfo == "punch_end"){
					Punch_end();
				}
			}

			// Double-punch wind-up clips use the same lane logic as single punches. The R or L
			// side of the clip name picks which strike family plays.
			if (clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2") {

				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				
				if(frame.eventInfo == "Punch_diverging"){
					
					armin_pos = Armin.transform.position;
					
					Warning[3].SendMessage ("OnSound");
					
					if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					} else if (armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					} else if (armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				}
				
				if(frame.eventInfo == "punch_change"){
					
					Warning[3].SendMessage ("OffSound");
					
					for(int i3=0; i3<=2; i3++){
						Warning[i3].transform.renderer.enabled = false;
					}
					
					// Right-hand strikes. The centre lane again uses the mirrored Camera_Pos
					// mapping.
					if (clip.name == "Double_RPunch" || clip.name == "Double_RPunch2") {
						if (Attack_Pos == 0){
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play ("Double_RPunch_C");
							} else if(Camera_Pos == 1){
								ani.AniSpriteAnimator.Play ("Double_RPunch_R");
							} else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play ("Double_RPunch_L");
							}
							
							if (Collider_Flg) {
								Collider_C.transform.collider.enabled = true;
							}
							
							Punch_jimen(0);
						} else if (Attack_Pos == 1){
							ani.AniSpriteAnimator.Play ("Double_RPunch_L");
							
							if (Collider_Flg) {
								Collider_L.transform.collider.enabled = true;
							}
							
							Punch_jimen(1);
						} else if (Attack_Pos == 2){
							ani.AniSpriteAnimator.Play ("Double_RPunch_R");
							
							if (Collider_Flg) {
								Collider_R.transform.collider.enabled = true;
							}
							
							Punch_jimen(2);
						}
					}

					// Left-hand strikes, matching the right-hand block above.
					if (clip.name == "Double_LPunch" || clip.name == "Double_LPunch2") {
						if (Attack_Pos == 0){
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play ("Double_LPunch_C");
							} else if(Camera_Pos == 1){
								ani.AniSpriteAnimator.Play ("Double_LPunch_R");
							} else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play ("Double_LPunch_L");
							}
							
							if (Collider_Flg) {
								Collider_C.transform.collider.enabled = true;
							}
							
							Punch_jimen(0);
						} else if (Attack_Pos == 1){
							ani.AniSpriteAnimator.Play ("Double_LPunch_L");
							
							if (Collider_Flg) {
								Collider_L.transform.collider.enabled = true;
							}
							
							Punch_jimen(1);
						} else if (Attack_Pos == 2){
							ani.AniSpriteAnimator.Play ("Double_LPunch_R");
							
							if (Collider_Flg) {
								Collider_R.transform.collider.enabled = true;
							}
							
							Punch_jimen(2);
						}
					}
				}
			}

			// After a double strike, "punch_back" plays the back clip for the same hand and
			// "punch_end" moves the script forward. DoublePunch and DoublePunch2 each rely on
			// this.
			if (clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back") {
				
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				if(frame.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}
				
				// The three L strike clips go to DoublePunch_L_Back. Every other clip in this
				// group, including the back clips themselves, goes to the R back clip.
				if(frame.eventInfo == "punch_back"){
					if (clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R") {
						ani.AniSpriteAnimator.Play ("DoublePunch_L_Back");
					} else {
						ani.AniSpriteAnimator.Play ("DoublePunch_R_Back");
					}
				}
				
				if(frame.eventInfo == "punch_end"){
					Punch_end();
				}
			}

			// Boomerang sequence, step 1: at "Go_Motion2" the wind-up hands over to the swinging
			// clip and the boomerang becomes visible.
			if (clip.name == "Boomeran_Motion1") {
				
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				if (frame.eventInfo == "Go_Motion2") {
					
					ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled = true;

					Boomeran.SendMessage ("OnSound");

				}
			}

			// Each "boopos" frame event places the held boomerang for that frame. The fixed z of
			// 14 keeps it just in front of the character at z 15.
			if (clip.name == "Boomeran_Motion2") {
				
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				if (frame.eventInfo == "boopos0") {
					Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14f);
				}

				if (frame.eventInfo == "boopos1") {
					Boomeran.transform.position = new Vector3 (-1f, -1.25f, 14f);
				}

				if (frame.eventInfo == "boopos2") {
					Boomeran.transform.position = new Vector3 (-1.05f, -1.25f, 14f);
				}

				if (frame.eventInfo == "boopos3") {
					Boomeran.transform.position = new Vector3 (-1.05f, -0.85f, 14f);
				}

				if (frame.eventInfo == "boopos4") {
					Boomeran.transform.position = new Vector3 (-1.05f, -1.35f, 14f);
				}

				if (frame.eventInfo == "boopos5") {
					Boomeran.transform.position = new Vector3 (-1.05f, -1.3f, 14f);
				}

				// Only the third "Loop_cnt" event leads on. The first two raise the count, so
				// Motion2 plays through three times.
				if (frame.eventInfo == "Loop_cnt") {

					// Example: counts 0 and 1 are raised to 1 and 2. At count 2 the clip switches
					// to Motion3 and the count resets to 0.
					if(Boomeran_Cnt < 2){
						Boomeran_Cnt ++;
					} else {
						ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
						Boomeran_Cnt = 0;

						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3 (0, -2.0f, 14f);
						Boomeran.transform.rotation = Quaternion.Euler (0, 0, 115f);
						Boomeran.transform.localScale = new Vector3 (1.5f, 1.5f, 1f);
					}
				}
			}

			// Boomerang sequence, step 3: shows the throw sprite, then at "Throw_Hidden" swaps it
			// for the flying boomerang.
			if (clip.name == "Boomeran_Motion3") {
				
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				if (frame.eventInfo == "Throw_OnDisp") {
					Throw.transform.renderer.enabled = true;
				}

				if (frame.eventInfo == "Throw_Hidden") {

					Boomeran.SendMessage ("OnSound2");

					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					
					// These two coroutines run together: one flies the boomerang at the player,
					// and the other steps the character back and returns it to z 15.
					StartCoroutine( Boomeran_Rotation() );
					StartCoroutine( Boomeran_AniBack() );
				}
			}
		}

	}
	
	/// <summary>
	/// At the "Jump_Stand" frame of the jump effect, the character takes its standing clip and the
	/// effect starts fading.
	/// </summary>
	void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if (!GameOver) {
			if (clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				if (frame.eventInfo == "Jump_Stand") {
					
					ani.AniSpriteAnimator.Stop();
					
					ani.AniSpriteAnimator.Play("Jump_Stand");
					
					JumpEfect.SendMessage("Transparent_Start");
					
				}
			}
		}
	}

	//---------------- Jump
	void Jump() {
		// Starts the full jump. The script moves forward later from Jump_jimen, not from here.
		if (!GameOver) {
			StartCoroutine(JumpStart());
		}
	}
	
	/// <summary>
	/// Jump with a short advance: step 6 units further in z, crouch, leap off screen, pick a
	/// landing side, then drop. The coroutine ends after scheduling the leap, and the rest runs in
	/// tween and timer callbacks.
	/// </summary>
	IEnumerator JumpStart(){

		if (!GameOver) {
			
			// Length of the 6-unit advance: 0.2 s at AnimeUp 0, down to 0 at AnimeUp 4.
			jump_yieldTime = 0.2f - ((float)AnimeUp * 0.05f);
			
			yield return new WaitForSeconds(0.2f);
			
			//-Jump_Start
			Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6f), false ) );
			
			yield return new WaitForSeconds(jump_yieldTime);
			
			audio.clip = sound_jump;
			audio.Play();
	
			ani.AniSpriteAnimator.Play( "Jump_Before" );

			// Total leap time, 0.5 s at AnimeUp 0 and 0.4 s at AnimeUp 4. The next two lines split
			// it into a crouch and a rise.
			jump_speed = 0.5f - ((float)AnimeUp * 0.025f);

			// The crouch takes 2/26 of the total. At AnimeUp 0 that is 0.5 / 13 ≈ 0.038 s, leaving
			// about 0.462 s for the rise.
			jump_change_speed = (jump_speed / 26f) * 2f;

			jump_speed = jump_speed - jump_change_speed;

			// The crouch moves down to y -4 before the rise to y 20 carries the sprite off screen.
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4f, ani.transform.position.z), false).onComplete(theTween => {
				ani.AniSpriteAnimator.Play( "Jump_Start" );
			}));

			yield return new WaitForSeconds(jump_change_speed);
			
			// At the top of the leap the landing is set up: sound, lane choice, growing shadow,
			// warnings, and a jump to the drop position above the chosen side.
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20, ani.transform.position.z), false).onComplete(theTween => {

				audio.clip = sound_fall;
				audio.Play ();

				armin_pos = Armin.transform.position;
				
				if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
					// Centre gives 3 or 4 at random, because the int maximum of 5 is excluded.
					// Left gives 4, and anything else gives 3.
					Attack_Pos = UnityEngine.Random.Range(3, 5);
				} else if (armin_pos.x < -1.25){
					Attack_Pos = 4;
				} else if (armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				
				// Shadow grow time: 0.5 s at AnimeUp 0, 0.3 s at AnimeUp 4.
				shadow_speed = 0.5f - ((float)AnimeUp * 0.05f);
				shadow.transform.renderer.enabled = true;
				//-Shadow
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f, false);
				
				Warning[3].SendMessage ("OnSound");
				
				// Lane 3 covers centre and right (markers 1 and 2, x 1). Lane 4 covers left and
				// centre (markers 0 and 1, x -1). The character is placed at y 15 and z -1, above
				// the chosen side.
				if (Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(1, 15, -1);
				} else if (Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(-1, 15, -1);
				}
				
				// Delay before the drop starts: 0.6 s at AnimeUp 0, 0.3 s at AnimeUp 4.
				jump_yieldTime = 0.6f - ((float)AnimeUp * 0.075f);
				
				wait(jump_yieldTime , () => {
					anim_fall();
				});
				
			}));

			// Ends the coroutine. Nothing waits for the scheduled tweens.
			yield return 0;

		}
	}

	//---------------- Jump_Second
	void Jump_Second() {
		if (!GameOver) {
			StartCoroutine(JumpStart_Second());
		}
	}
	
	/// <summary>
	/// Same as JumpStart without the 6-unit advance and the Jump_Before clip. It waits 0.1 s and
	/// then crouches at once.
	/// </summary>
	IEnumerator JumpStart_Second(){
		
		if (!GameOver) {
			
			jump_yieldTime = 0.2f - ((float)AnimeUp * 0.05f);
			
			yield return new WaitForSeconds(0.1f);

			jump_speed = 0.5f - ((float)AnimeUp * 0.025f);
			
			jump_change_speed = (jump_speed / 26f) * 2f;
			
			jump_speed = jump_speed - jump_change_speed;

			audio.clip = sound_jump;
			audio.Play();

			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4f, ani.transform.position.z), false).onComplete(theTween => {
				ani.AniSpriteAnimator.Play( "Jump_Start" );
			}));


			yield return new WaitForSeconds(jump_change_speed);

			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20, ani.transform.position.z), false).onComplete(theTween => {

				audio.clip = sound_fall;
				audio.Play ();

				armin_pos = Armin.transform.position;
				
				if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
					Attack_Pos = UnityEngine.Random.Range(3, 5);
				} else if (armin_pos.x < -1.25){
					Attack_Pos = 4;
				} else if (armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				
				shadow_speed = 0.5f - ((float)AnimeUp * 0.05f);
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f, false);
				
				Warning[3].SendMessage ("OnSound");

				if (Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(1, 15, -1);
				} else if (Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(-1, 15, -1);
				}

				jump_yieldTime = 0.6f - ((float)AnimeUp * 0.075f);

				wait(jump_yieldTime , () => {
					anim_fall();
				});
				
			}));

			yield return 0;
			
		}
	}

	/// <summary>
	/// Drop: hides the warnings, falls to y -6 in 0.2 s, then lands. The colliders for the lane
	/// open 0.245 s after touchdown.
	/// </summary>
	void anim_fall() {
		if (!GameOver) {
			Warning[3].SendMessage ("OffSound");
			
			for(int i3=0; i3<=2; i3++){
				Warning[i3].transform.renderer.enabled = false;
			}
			
			//-Jump_FootFirst
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			
			// Both timers start at touchdown. Jump_jimen, 0.05 s later, schedules Collider_False
			// another 0.3 s after that, so the colliders are open from 0.245 s to 0.35 s, about
			// 0.105 s.
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6f, ani.transform.position.z), false).onComplete(theTween => {
				
				//-Jump_FootSecond
				ani.AniSpriteAnimator.Play("Jump_Foot2");
				
				wait(0.05f, () => {
					Jump_jimen();
				});

				wait(0.245f, () => {
					if (Attack_Pos == 3 && Collider_Flg) {
						Collider_C.transform.collider.enabled = true;
						Collider_R.transform.collider.enabled = true;
					} else if (Attack_Pos == 4 && Collider_Flg) {
						Collider_C.transform.collider.enabled = true;
						Collider_L.transform.collider.enabled = true;
					}
				});
				
			}));
		}
	}
	
	/// <summary>
	/// Landing impact: mud and smoke placed at y -7 for lane 3 or 4, shadow reset, messages for the
	/// target, camera and shake, at most one item spawn, then the script moves forward while the
	/// hit window is still pending.
	/// </summary>
	void Jump_jimen() {
		if (!GameOver) {
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 0);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1, 1, 1, 1);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, -1f);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			// Send_Pos takes the jump lane, 3 or 4, for the mud, smoke and item messages.
			Send_Pos = Attack_Pos;
			
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			// Hides the shadow and shrinks it back to scale 1 for the next jump.
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo(1, 1, false);
			Armin_Controller.SendMessage("Jump_while");
			
			//-カメラ動かすやつ
			Camera.main.SendMessage("GoUp");

			Manager.SendMessage("Back_shock_H");
			
			JumpEfect.SendMessage("Renderer_True");
			
			if (Item_flg) {
				if (!Bulet_gold) {
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}
			
			// Pose 1 marks a landing. attack_next here starts the next step, usually a Jump_Down,
			// right at impact.
			Foward_Support_Anime = 1;
			attack_next();

			wait(0.3f, () => {
				Collider_False();
			});
		}
	}
	
	/// <summary>
	/// Walks back from the landing spot to z downPosition at 0.075 s per unit and recentres x to 0
	/// from the ±1 landing side.
	/// </summary>
	void Jump_Down(float downPosition) {
		if (!GameOver) {
			// Example: from the landing z of -1 to 10 it takes 11 * 0.075 = 0.825 s, and to 15 it
			// takes 1.2 s.
			speed = (downPosition - ani.transform.position.z) * 0.075f;
			
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0f, ani.transform.position.y, downPosition), false).onComplete(c => {
				
				// Pose 2 for 15 and 1 for 10. A target of 5 leaves the pose from the landing as it
				// was.
				if (downPosition == 15) {
					Foward_Support_Anime = 2;
				} else if (downPosition == 10) {
					Foward_Support_Anime = 1;
				}
				attack_next();
				
			}));
		}
	}

	/// <summary>
	/// Support script step after a landing: walks back to z 15 like Jump_Down(15), tells the jump
	/// effect the distance, and continues without changing the pose.
	/// </summary>
	void Jump_Down_Support() {
		if (!GameOver) {
			speed = (15f - ani.transform.position.z) * 0.075f;

			JumpEfect.SendMessage("Up_Distance", 15f);

			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0f, ani.transform.position.y, 15f), false).onComplete(c => {

				attack_next();

			}));
		}
	}
	
	/// <summary>
	/// Jump_Down10 and Jump_Down5 follow the same pattern with their own distance.
	/// </summary>
	void Jump_Down15() {
		if (!GameOver) {
			Jump_Down(15f);
			JumpEfect.SendMessage("Up_Distance", 15f);
		}
	}
	
	void Jump_Down10() {
		if (!GameOver) {
			Jump_Down(10f);
			JumpEfect.SendMessage("Up_Distance", 10f);
		}
	}
	
	void Jump_Down5() {
		if (!GameOver) {
			Jump_Down(5f);
			JumpEfect.SendMessage("Up_Distance", 5f);
		}
	}
	
	//---------------- Punch
	void Punch_Center() {
		// Punch_Center, Punch_Left and Punch_Right only set Camera_Pos for the next centre-lane
		// strike.
		Camera_Pos = 0;
	}
	
	void Punch_Left() {
		Camera_Pos = 1;
	}
	
	void Punch_Right() {
		Camera_Pos = 2;
	}

	/// <summary>
	/// Punch1 to Punch5 each start their matching coroutine. The script moves forward later, when
	/// the strike clip's "punch_end" event fires.
	/// </summary>
	void Punch() {
		if (!GameOver) {
			StartCoroutine(PunchStart());
		}
	}
	
	void Punch2() {
		if (!GameOver) {
			StartCoroutine(PunchStart2());
		}
	}
	
	void Punch3() {
		if (!GameOver) {
			StartCoroutine(PunchStart3());
		}
	}
	
	void Punch4() {
		if (!GameOver) {
			StartCoroutine(PunchStart4());
		}
	}
	
	void Punch5() {
		if (!GameOver) {
			StartCoroutine(PunchStart5());
		}
	}
			
	/// <summary>
	/// Lunge and recoil: plays the wind-up clip after 0.5 s, then chains three z tweens, to 1 in
	/// 0.05 s, to 3 over punch_yieldTime, and to 8 over punch_yieldTime - 0.6.
	/// </summary>
	public IEnumerator PunchStart(){
		
		if (!GameOver) {
			
			// At AnimeUp 0 this is 0.72, so the last leg to z 8 takes 0.12 s.
			punch_yieldTime = 0.72f - ((float)AnimeUp * .05f);
			
			yield return new WaitForSeconds(0.5f);

			ani.AniSpriteAnimator.Play("Punch2");

			// Each PunchStart variant uses the same three-leg chain. They differ only in the start
			// delay, the clip and the z targets.
			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false ) );
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false ) );
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 8f), false ) );
			
			// The chain plays the legs one after another, in the order they are appended.
			GoTweenChain chain = new GoTweenChain();
			
			chain.append (retreat1)
				.append (retreat2)
					.append (retreat3);
			chain.play();

		}
	}
	
	public IEnumerator PunchStart2(){

		if (!GameOver) {
			
			punch_yieldTime = 0.6f - ((float)AnimeUp * .05f);
			
			yield return new WaitForSeconds(0.2f);

			ani.AniSpriteAnimator.Play("Punch2");

			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false ) );
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false ) );
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 4f), false ) );

			GoTweenChain chain = new GoTweenChain();
			
			chain.append (retreat1)
				.append (retreat2)
					.append (retreat3);
			chain.play();
		}

	}

	public IEnumerator PunchStart3(){

		if (!GameOver) {
			punch_yieldTime = 0.4f - ((float)AnimeUp * .05f);
			yield return new WaitForSeconds(0f);
			ani.AniSpriteAnimator.Play("Punch3");

			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false ) );
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false ) );
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 4f), false ) );
			
			GoTweenChain chain = new GoTweenChain();
			
			chain.append (retreat1)
				.append (retreat2)
					.append (retreat3);
			chain.play();
		}
	}

	public IEnumerator PunchStart4(){

		if (!GameOver) {
			punch_yieldTime = 0.52f - ((float)AnimeUp * .05f);
			yield return new WaitForSeconds(0f);
			ani.AniSpriteAnimator.Play("Punch4");

			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false ) );
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 2f), false ) );
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 4f), false ) );

			GoTweenChain chain = new GoTweenChain();
			
			chain.append (retreat1)
				.append (retreat2)
					.append (retreat3);
			chain.play();
		}
	}

	public IEnumerator PunchStart5(){

		if (!GameOver) {
			punch_yieldTime = 0.52f - ((float)AnimeUp * .05f);
			yield return new WaitForSeconds(0f);
			ani.AniSpriteAnimator.Play("Punch5");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false ) );
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 2f), false ) );
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 4f), false ) );
			
			GoTweenChain chain = new GoTweenChain();
			
			chain.append (retreat1)
				.append (retreat2)
					.append (retreat3);
			chain.play();
		}
	}

	void DoublePunch() {
		if (!GameOver) {
			StartCoroutine(DoublePunchStart());
		}
	}

	/// <summary>
	/// First half of a double punch: picks a hand at random, plays its wind-up, lunges to z 1 in
	/// 0.03 s, then eases to z 3 over 0.4 s.
	/// </summary>
	IEnumerator DoublePunchStart(){

		if (!GameOver) {
			punch_yieldTime = 0.3f;
			yield return new WaitForSeconds(0.01f);

			// The int maximum is excluded, so the result is 0 or 1. 0 starts with the right hand,
			// and DoublePunch2 then uses the left.
			PunchAtPos = UnityEngine.Random.Range(0, 2);

			if(PunchAtPos ==0){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			} else {
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to(ani.transform, 0.03f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false ) );
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position( new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false));
			
			GoTweenChain chain = new GoTweenChain();
		
			chain.append (retreat1)
					.append (retreat2);
			chain.play();
		}
	}
	
	/// <summary>
	/// Second half: plays the other hand from DoublePunchStart's pick and sets punch_yieldTime to
	/// 0.2, so DoublePunch_Down next retreats over 0.4 s.
	/// </summary>
	void DoublePunch2() {
		if (!GameOver) {
		
			punch_yieldTime = 0.2f;
			
			if(PunchAtPos ==1){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			} else {
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to(ani.transform, 0.02f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false ) );
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position( new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false));
			
			GoTweenChain chain = new GoTweenChain();
			
			chain.append (retreat1)
					.append (retreat2);
			chain.play();
		}
	}
	
	/// <summary>
	/// Ground impact for a front punch: sound, then mud and smoke for the lane. After 0.25 s it
	/// makes at most one item spawn and closes the three front colliders, which ends the hit window
	/// opened at "punch_change".
	/// </summary>
	void Punch_jimen(int Attack_Pos) {
		if (!GameOver) {

			audio.clip = sound_hand;
			audio.Play();
			
			// The parameter hides the Attack_Pos field. The lane here is the value passed in.
			Send_Pos = Attack_Pos;

			Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 1f);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1, 1, 1, 1);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, 0f);

			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);

			// The item message reads Send_Pos when the timer fires, not when it starts, so a later
			// hit within 0.25 s would change the lane sent.
			wait(0.25f, () => {
				//-grd item_liftup
				if (Item_flg) {
					if (!Bulet_gold) {
						Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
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
	/// Called by the "punch_end" frame events. It sets pose 0 and moves the script forward.
	/// </summary>
	void Punch_end() {
		if (!GameOver) {
			Foward_Support_Anime = 0;
			attack_next();
		}
	}
	
	/// <summary>
	/// Retreat to z 15 over punch_yieldTime - 0.2. After Punch4 at AnimeUp 0 that is 0.32 s. It
	/// ends with pose 3 and moves the script forward.
	/// </summary>
	void Punch_Down() {
		if (!GameOver) {
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			
			Go.to(ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false).onComplete(theTween => {
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Same retreat, but over punch_yieldTime + 0.2, which is 0.4 s after DoublePunch2.
	/// </summary>
	void DoublePunch_Down() {
		if (!GameOver) {
			ani.AniSpriteAnimator.Play("Punch_Run_Back");

			Go.to(ani.transform, punch_yieldTime + 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false).onComplete(theTween => {
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}

	//---------------- Boomeran
	void Boomeran_Animetion() {
		// Starts the boomerang wind-up. The script moves forward only when Boomeran_Rotation's
		// last tween finishes.
		if (!GameOver) {
			StartCoroutine(Boomeran_Start());
		}
	}
	
	/// <summary>
	/// Waits 0.2 s, then plays the wind-up clip whose frame events run the rest of the throw.
	/// </summary>
	public IEnumerator Boomeran_Start(){
		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play ("Boomeran_Motion1");
	}
	
	/// <summary>
	/// Steps back to z 21 over 0.45 s while the boomerang flies, then returns to z 15 in 0.15 s on
	/// Run15.
	/// </summary>
	public IEnumerator Boomeran_AniBack(){
		speed = 0.45000002f;
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21f), false));
		
		yield return new WaitForSeconds(speed);

		speed = 0.15f;
		ani.AniSpriteAnimator.Play ("Run15");
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false));
	}
	
	/// <summary>
	/// Flies the boomerang at the player in three legs of boomeran_yieldTime each: an arc toward
	/// the player, a hit on the ground, then out past the camera. All three warning markers stay
	/// lit until the hit leg ends.
	/// </summary>
	public IEnumerator Boomeran_Rotation(){
			
		Warning[3].SendMessage ("OnSound");
		for (int i = 0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = true;
		}
		
		// 0.22 s per leg at AnimeUp 0, 0.2 s at AnimeUp 4.
		boomeran_yieldTime = 0.22f - ((float)AnimeUp * 0.005f);

		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0f, -4f, 7.5f), false).rotation(new Vector3(0, 0, 147.5f), false).scale(new Vector3(2f, 2f, 1f), false));

		yield return new WaitForSeconds(boomeran_yieldTime);
		
		// The hit leg's callback opens all three bottom colliders and sends the Mud2 and smoke
		// effects with Send_Pos 5. When Collider_Flg is off, none of this happens and no item
		// spawns.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0f, -6f, 1f), false).rotation(new Vector3(0, 0, 180f), false).onComplete(c => {
			
			Warning[3].SendMessage ("OffSound");
			
			for(int i3=0; i3<=2; i3++){
				Warning[i3].transform.renderer.enabled = false;
			}
			
				if (Collider_Flg) {
				
					Collider_C_Bottom.collider.enabled = true;
					Collider_L_Bottom.collider.enabled = true;
					Collider_R_Bottom.collider.enabled = true;
				
					// 5 marks a boomerang impact for Mud2 and Smoke.
					Send_Pos = 5;
					Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
					SmokeSprite.color = new Color (1, 1, 1, 1);
					
					Mud2.transform.renderer.enabled = true;
					Smoke.transform.renderer.enabled = true;
					Mud2.SendMessage ("Mud_Punishing2", Send_Pos);
					Smoke.SendMessage ("Scale_Bigger", Send_Pos);

					// After 0.25 s the colliders close. An item can then spawn: a target in the
					// centre gives lane 1 or 2 at random, and any other position gives 0.
					wait(0.25f, () => {
						Collider_False();

						if (Item_flg) {
							armin_pos = Armin.transform.position;
							
							if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
								Send_Pos = UnityEngine.Random.Range (1, 3);
							} else {
								Send_Pos = 0;
							}
							
							if (Item_flg) {
								if (!Bulet_gold) {
									Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
									Item_flg = false;
								} else {
									Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
									Item_flg = false;
								}
							}
						}
					});
				}
			
		}));
			
		yield return new WaitForSeconds(boomeran_yieldTime);

		// The last leg hides the boomerang, resets it to its held pose, sets pose 2 and moves the
		// script forward.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0f, -8f, -5.5f), false).onComplete(c => {
			Boomeran.SendMessage("OffSound");
			Boomeran.renderer.enabled = false;


			Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
			Boomeran.transform.rotation = Quaternion.Euler(0, 0, 70);
			Boomeran.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
			
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}
	//---------------- Charged
	void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {

		// At the "Flash_Big" frame of the flash animation, Charged_End starts, and that finishes
		// the charged attack step.
		if (!GameOver) {
			if (clip.name == "Charged_Flash") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				if (frame.eventInfo == "Flash_Big") {
					
					StartCoroutine (Charged_End());
					}
			}
		}
	}

	/// <summary>
	/// Starts the charged sweep. The script moves forward only after the flash animation reaches
	/// "Flash_Big".
	/// </summary>
	void Charged_Animetion() {
		if (!GameOver) {
			StartCoroutine (Charged_Start());
		}
	}
	
	/// <summary>
	/// Charged sweep: the character dashes to one side (x 9 or -9, z 2), throws a hook, and a human
	/// sprite slashes across three bottom colliders in turn. After an item spawn and a slide, the
	/// flash plays.
	/// </summary>
	IEnumerator Charged_Start(){
		audio.clip = sound_come;
		audio.Play();

		ani.AniSpriteAnimator.Play("Jump_Before");
		
		// 0 sweeps from the right, across the R, C and L colliders. 1 mirrors everything and
		// sweeps L, C, R.
		int charged_attackdirection = UnityEngine.Random.Range(0, 2);
		
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(  new Vector3(ani.transform.position.x, ani.transform.position.y, 11), false).onComplete(theTween => {
			if(charged_attackdirection == 0){
				ani.AniSpriteAnimator.Play ("Charged_Fead");
			} else {
				ani.AniSpriteAnimator.Play ("Charged_Fead_left");
			}
		}));
		
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		
		// charged_attack is the dash x position. The human and hook targets are where those
		// sprites slide to, on the far side.
		if (charged_attackdirection == 0) {
			
			Fook.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			Ani_Human.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			
			Fook.transform.localPosition = new Vector3 (1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3 (1f, -0.45f, 1.25f);
			
			charged_attack = 9f;
			charged_attacknum = 0;
			
			charged_attack_human = -1f;
			charged_attack_fook = -2f;

		} else {
			
			Fook.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			Ani_Human.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			
			Fook.transform.localPosition = new Vector3 (-1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3 (-1f, -0.45f, 1.25f);
			
			charged_attack = -9f;
			charged_attacknum = 1;
			
			charged_attack_human = 1f;
			charged_attack_fook = 2f;
		}
		
		// The dash starts 0.1 s in and takes 0.3 s. The code then waits 0.4 s before showing the
		// warnings.
		yield return new WaitForSeconds(0.1f);
		
		Go.to(ani.transform, 0.3f, new GoTweenConfig().position( new Vector3(charged_attack, ani.transform.position.y, 2f), false ) );
		
		yield return new WaitForSeconds(0.4f);
		
		ani.transform.rotation = Quaternion.Euler(0, 0, 0);
		
		// All three markers show for 0.3 s before the hook is thrown, and they are hidden 0.3 s
		// after.
		Warning[3].SendMessage ("OnSound");
		
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = true;
		}
		
		yield return new WaitForSeconds(0.3f);
		
		Go.to(Fook.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(0, -0.6f, 1.5f), false));
		
		Warning[3].SendMessage ("OffSound");
		
		audio.clip = soundfook;
		audio.Play();
		
		yield return new WaitForSeconds(0.3f);
		
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = false;
		}
		
		Go.to(Ani_Human.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human, -0.45f, 1.25f), false));
		
		yield return new WaitForSeconds(0.1f);
		
		Go.to(Fook.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook, -0.6f, 1.5f), false));
		
		// Each bottom collider is open for 0.08 s, one after another. Smoke uses whatever Send_Pos
		// last held.
		if (charged_attacknum == 0) {
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1, 1, 1, 1);
			
			yield return new WaitForSeconds(0.08f);
			
			if (Collider_Flg) {
				Collider_R_Bottom.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_R_Bottom.collider.enabled = false;
			if (Collider_Flg) {
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			
			human_efect.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			human_efect.transform.localPosition = new Vector3(0f, -0.06f, 0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_C_Bottom.collider.enabled = false;
			if (Collider_Flg) {
				Collider_L_Bottom.collider.enabled = true;
			}
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_L_Bottom.collider.enabled = false;
			
			Ani_Human_Back.transform.position = new Vector3(-5, 0, 0);
			
		} else {
			
			// Mirror of the block above, in the order left, centre, right.
			yield return new WaitForSeconds(0.08f);
			
			if (Collider_Flg) {
				Collider_L_Bottom.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_L_Bottom.collider.enabled = false;
			if (Collider_Flg) {
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			
			human_efect.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			human_efect.transform.localPosition = new Vector3(0f, 0f, 0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_C_Bottom.collider.enabled = false;
			if (Collider_Flg) {
				Collider_R_Bottom.collider.enabled = true;
			}
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_R_Bottom.collider.enabled = false;
			
			Ani_Human_Back.transform.position = new Vector3(5, 0, 0);
		}
		
		// The item lane is worked out like the boomerang's: centre gives 1 or 2, anywhere else
		// gives 0. At most one item spawns.
		yield return new WaitForSeconds(0.08f);
		
		//grd item_liftup
		
		if (Item_flg) {
			armin_pos = Armin.transform.position;
			
			if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Send_Pos = UnityEngine.Random.Range(1, 3);
			} else {
				Send_Pos = 0;
			}
			
			if(Item_flg){
				if (!Bulet_gold) {
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}
		}
		
		// The back sprite, placed at x ±5 above, slides to (0, -4, 15) over 1 s. The flash starts
		// 0.9 s later.
		Go.to(Ani_Human_Back.transform, 1, new GoTweenConfig().position(new Vector3(0, -4, 15), false));
		
		// The flash animation's "Flash_Big" event, handled in FlashAnimationEvent, leads to
		// Charged_End.
		yield return new WaitForSeconds(0.9f);
		
		Flash.transform.renderer.enabled = true;
		Flash.FlashAnimator.Play("Charged_Flash");
		
		audio.clip = soundflash;
		audio.Play();
	}

	/// <summary>
	/// Puts the sprites back, widens the flash over 0.2 s and hides it, then snaps the character to
	/// (0, -6, 15) on Run15. It sets pose 2 and moves the script forward.
	/// </summary>
	IEnumerator Charged_End() {
		Ani_Human.SetSprite("アニ斬り1");
		human_efect.transform.renderer.enabled = false;
		
		Ani_Human_Back.transform.position = new Vector3(5, 0, 0);
		
		Go.to(Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2f, 1f, 1f), false));
		
		yield return new WaitForSeconds(0.2f);
		
		Flash.transform.renderer.enabled = false;
		
		Flash.transform.scaleTo(1, 1, false);
		
		ani.transform.position = new Vector3(0, -6, 15);
		
		ani.AniSpriteAnimator.Play ("Run15");
		
		Foward_Support_Anime = 2;
		attack_next();
	}
	
	/// <summary>
	/// The ≤ 3 check caps AnimeUp at 4. Each raise also arms the one-time ray effect and sends the
	/// new level to the main camera.
	/// </summary>
	void Speed_Up() {
		if (AnimeUp <= 3) {
			AnimeUp ++;
			Ray_flg = true;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}
	
	/// <summary>
	/// Never goes below 0.
	/// </summary>
	void Speed_Down() {
		if (AnimeUp > 0) {
			AnimeUp --;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

	/// <summary>
	/// The pending clear takes over at the next attack_next or attack_setup, and all hit colliders
	/// stay off from now on.
	/// </summary>
	void Clear() {
		Clear_flg = true;
		Collider_Flg = false;
	}

	/// <summary>
	/// The support request takes over at the next attack_next. Colliders stay off until Fiver_End.
	/// </summary>
	void Fiver_Start() {

		Support = true;
		Collider_Flg = false;
	}

	/// <summary>
	/// Allows hits again and, 3 s later, replays the entrance, which starts a new attack loop after
	/// the loop stopped at Wire_Action.
	/// </summary>
	void Fiver_End() {
		FiverTime = false;
		Collider_Flg = true;
		wait(3, () => {
			Start_Animation();
		});
	}

	/// <summary>
	/// Only the third push sets Bulet_gold. Later pushes keep counting but change nothing.
	/// </summary>
	void ShotBtnPush(){
		shotbtn_cnt ++;
		
		if (shotbtn_cnt == 3) {
			Bulet_gold = true;
		}
	}

	/// <summary>
	/// Allows the next ground hit to send one more item message.
	/// </summary>
	void Item_Come() {
		Item_flg = true;
	}

	//-function
	void wait(float sec, Action cb) {
		// Runs cb after sec seconds as a coroutine on this component. The timing follows
		// Time.timeScale.
		StartCoroutine (myWaitForSeconds(sec, cb));
	}
	
	/// <summary>
	/// A null callback is ignored.
	/// </summary>
	IEnumerator myWaitForSeconds(float sec, Action cb) {
		yield return new WaitForSeconds (sec);
		if (cb != null) cb ();
	}
	
	/// <summary>
	/// Brightens the sprite's RGB and leaves alpha as it is. It only yields once aTime/sec is above
	/// 0.4, so it jumps to that level at once and then rises to 1. With sec 2 the rise takes about
	/// 1.2 / 0.5 = 2.4 s.
	/// </summary>
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		while (aTime < sec) {
			aTime += Time.deltaTime/2f;
			// With no yield below the threshold, the first iterations repeat within the same frame
			// using the same deltaTime.
			if(aTime / sec > 0.4f) {

				sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);

				yield return 0;
			}
		}
		if (cb != null) cb();
		yield return 0;
	}

	/// <summary>
	/// Darkens the sprite's RGB and leaves alpha as it is. The 0.5 bound, added at half of
	/// deltaTime per frame, gives a fade of about 1 s, from 1 down to about 0.5.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		while (aTime < 0.5f) {
			aTime += Time.deltaTime/2f;
			
				sprite.color = new Color(1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);
				
				yield return 0;
		}
			if (cb != null) cb();
			yield return 0;
	}
}
