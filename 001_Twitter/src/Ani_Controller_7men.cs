/*
 * Drives one character's attack cycle: after a fade-in and approach, it fills attack_set_array
 * with method names and runs them one by one, and each step hands control back through attack_next
 * once its tween, timer or animation event finishes. The sprite animator's frame events, received
 * in HandledAnimationEvent, start most of the motion: moving forward, the boomerang throw and its
 * landing effects, sounds and messages to Manager. Other objects switch the cycle through messages
 * such as Fiver_Start, Clear, Speed_Up and Item_Come, which only set flags that attack_next and
 * attack_setup read at the next step boundary. Foward_Support_Anime records where the last step
 * left the character, and it picks which support or clear sequence runs next.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Ani_Controller_7men : MonoBehaviour
{

		/// <summary>
		/// Start dereferences ani and jumpefect, so both must be assigned through the setters below
		/// before Start runs.
		/// </summary>
		private Ani ani;
		private Shadow shadow;
		private Ani_jump_efect jumpefect;
		private int Attack_Pos;
		private int Attack_Cnt;
		public int Send_Pos;
		/// <summary>
		/// Speed level raised by Speed_Up and lowered by Speed_Down, so it stays within 0 to 4;
		/// higher values shorten the Up, punch and boomerang timings.
		/// </summary>
		public int AnimeUp;
		private int Attack_Num;
		private int Camera_Pos;
		/// <summary>
		/// Counts Loop_cnt frame events during Boomeran_Motion2; at 3 the next event switches to
		/// Motion3 and resets it.
		/// </summary>
		public int Boomeran_Cnt;
		public float speed;
		public float speed_up;
		public float jump_speed;
		public float jump_yieldTime;
		public float punch_yieldTime;
		public float boomeran_yieldTime;
		public float shadow_speed;
		public float jump_change_speed;
		/// <summary>
		/// When false, a landing boomerang enables no bottom colliders and spawns no mud, smoke or
		/// item.
		/// </summary>
		public bool Collider_Flg = true;
		/// <summary>
		/// Lets only one Bullet_Lift_Came go out per Item_Come; the punch and boomerang landings
		/// clear it after sending.
		/// </summary>
		public bool Item_flg = true;
		public GameObject Armin_Controller;
		public GameObject Armin;
		public Vector2 armin_pos;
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
		public GameObject Manager;
		public GameObject Helper_Manager;
		public GameObject Shoot_Btn;
		public GameObject Efect_Ray;
		public GameObject Boomeran;
		public Vector3 Boomeran_pos;
		public GameObject Throw;
		/// <summary>
		/// Indexes 0 to 2 are toggled as visible markers and index 3 receives the sound messages,
		/// so the array needs at least four elements.
		/// </summary>
		public GameObject[] Warning;
		public AudioClip sound_jump;
		public AudioClip sound_fall;
		public AudioClip sound_hand;
		public AudioClip sound_come;
		/// <summary>
		/// The normal attack list; with a single entry, Random.Range(0, 1) always picks it.
		/// </summary>
		private string[][] attacks0 = new string[][] {
			new string[] {
				"Boomeran_Animetion",
				"Stay_wait1f"
			}
		};
		/// <summary>
		/// Support sequences chosen by Foward_Support_Anime, so the five entries line up with the
		/// values 0 to 4 that the steps assign.
		/// </summary>
		private string[][] attacks_no = new string[][] {
			new string[] {
				"Down_Support",
				"Stay_wait5f"
			},
			new string[] {
				"Jump_Down_Support",
				"Stay_wait5f"
			},
			new string[] {
				"Stay_wait5f"
			},
			new string[] {
				"Stay_wait5f_Down"
			},
			new string[] {
				"Stay_wait01f_bug"
			}
		};
		private bool GameOver = false;
		public bool FiverTime = false;
		public bool Support = false;
		public bool Support_Anime = false;
	/// <summary>
	/// Set by each step as it ends (0 after Up, Down10 or Punch_end, 2 after the boomerang, 3 at z
	/// 15, 4 after Stay) and used to index attacks_no or attacks_clear.
	/// </summary>
	public int Foward_Support_Anime = 0;
	/// <summary>
	/// Parallel to attacks_no with shorter waits; indexed the same way when a clear interrupts the
	/// cycle.
	/// </summary>
	private string[][] attacks_clear = new string[][] {
			new string[] {
				"Down_Support",
				"Stay_wait01f"
			},
			new string[] {
				"Jump_Down_Support",
				"Stay_wait01f"
			},
			new string[] {
				"Stay_wait01f"
			},
			new string[] {
				"Stay_wait01f_Down"
			},
			new string[] {
				"Stay_wait01f_bug"
			}
		};
		/// <summary>
		/// Set by Speed_Up; the next Ray_Cast frame event sends the ray effect once and clears it.
		/// </summary>
		public bool Ray_flg = false;
		public bool Clear_flg = false;
		public bool Clear_Anime = false;
		public bool Clear_Logo = false;
		public int shotbtn_cnt;
		/// <summary>
		/// Method names run in order by attack_next; now_attack_point is the index of the next one
		/// to call.
		/// </summary>
		public ArrayList attack_set_array;
		public int now_attack_point;

		/// <summary>
		/// Private setters reachable through SendMessage; they supply the component references the
		/// rest of the class uses.
		/// </summary>
		private void setAni (Ani o)
		{
				this.ani = o;
		}

		private void setShadow (Shadow o)
		{
				this.shadow = o;
		}

		private void setAni_jump_efect (Ani_jump_efect o)
		{
				this.jumpefect = o;
		}

		/// <summary>
		/// Resets timeScale to 1 in case a previous scene left it paused.
		/// </summary>
		private void Start ()
		{
				Time.timeScale = 1;
				attack_set_array = new ArrayList ();
				// Routes the sprite and jump-effect frame events to this class, which is how the
				// animation clips advance the attack steps.
				ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
				jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
				Boomeran_pos = Boomeran.transform.position;
				Start_Animation ();
		}

		/// <summary>
		/// Plays the fade-in and moves the character to z 15 over 2 s after a 1 s delay, then waits
		/// another second before the first attack.
		/// </summary>
		private void Start_Animation ()
		{
				if (!GameOver) {
						ani.AniSpriteAnimator.Play ("Run15");
						StartCoroutine (GoRGBA255 (ani.AniSprite, 2.0F, () => {
								return;
						}));
						wait (1.0F, () => 
								Go.to (ani.transform, 2.0F, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15), false)
								.onComplete ((theTween) => {
										wait (1.0F, () => ani_attack ());
								})
						));
				}
		}

		private void FeverEnd_Animation ()
		{
				if (!GameOver) {
						ani.AniSpriteAnimator.Play ("Run15");
						wait (1.0F, () => {
								Go.to (ani.transform, 2.0F, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43), false));
								StartCoroutine (GoRGBA40 (ani.AniSprite, 2.0F, () => {
										return;
								}));
						});
				}
		}

		/// <summary>
		/// Runs once the clear sequence finishes: the character retreats to z 43 while darkening,
		/// and Manager gets Clear_moji 3 s after the call.
		/// </summary>
		private void Clear_Animation ()
		{
				if (!GameOver) {
						Collider_Flg = false;
						ani.AniSpriteAnimator.Play ("Run15");
						wait (1.0F, () => {
								Go.to (ani.transform, 2.0F, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43), false));
								StartCoroutine (GoRGBA40 (ani.AniSprite, 2.0F, () => {
										return;
								}));
								wait (2.0F, () => {
										Manager.SendMessage ("Clear_moji");
								}
								);
						});
				}
		}

		/// <summary>
		/// Rebuilds the queue and starts it.
		/// </summary>
		private void ani_attack ()
		{
				if (!GameOver) {
						attack_setup ();
						// The support and clear branches of attack_setup already call attack_next
						// and leave now_attack_point at 1, so this guard stops the first step from
						// running twice.
						if (now_attack_point == 0) attack_next ();
				}
		}

		/// <summary>
		/// Resets the queue and fills it from one of three sources in priority order: clear, then
		/// support, then the normal list.
		/// </summary>
		private void attack_setup ()
		{
				if (!GameOver) {
						attack_set_array.Clear ();
						now_attack_point = 0;
						
						if (!Clear_flg) {
								if (!Support) {
										switch (AnimeUp) {
										default:
												// The switch on AnimeUp has only a default case, so
												// every speed level uses the same list.
												string[] foward_attack_array = attacks0 [UnityEngine.Random.Range (0, attacks0.Length)];          
												foreach (string child in foward_attack_array) {
														attack_set_array.Add (child);
												}
												break;
										}
								} else {//Support
										// Support is consumed here, so a single Fiver_Start queues
										// one support sequence; Support_Anime marks that
										// Wire_Action is due when it ends.
										Support = false;
										Support_Anime = true;
										string[] attack_array_support = attacks_no [Foward_Support_Anime];
										foreach (string child in attack_array_support) {
												attack_set_array.Add (child);
										}
										attack_next ();
								}
						} else {
								Clear_flg = false;
								Clear_Anime = true;
								string[] attack_array_clear = attacks_clear [Foward_Support_Anime];
								foreach (string child in attack_array_clear) {
										attack_set_array.Add (child);
								}
								attack_next ();
						}
				}
		}

		/// <summary>
		/// Called by every step when it finishes. A pending clear or support flag preempts the rest
		/// of the queue. Otherwise it calls the next name, or at the end of the queue runs
		/// Clear_Animation, sends Wire_Action, or starts a new normal cycle.
		/// </summary>
		private void attack_next ()
		{
				if (!GameOver) {
						if (!Clear_flg) {
								if (!Support) {
										// For example, with the normal list of two names, the
										// third call finds now_attack_point equal to 2 and loops
										// back to ani_attack.
										if (now_attack_point == attack_set_array.Count) {
														if (!Clear_Anime) {
																if (!Support_Anime) {
																		ani_attack ();
																} else {
																		Helper_Manager.SendMessage ("Wire_Action");
																		Support_Anime = false;
																}
														} else {
																Clear_Animation ();
																Clear_Anime = false;												
														}
										} else {
												string method = (string)attack_set_array [now_attack_point];
												// Steps are found by name, so renaming a step method
												// breaks the string tables above without any compile
												// error.
												Invoke (method, 0);
												now_attack_point++;
										}
								} else {
										attack_setup ();
								}
						} else {
								attack_setup ();
						}
				}
		}

		/// <summary>
		/// Disables all six hit colliders, the ground and bottom sets alike.
		/// </summary>
		private void Collider_False ()
		{
				Collider_C_Bottom.transform.collider.enabled = false;
				Collider_L_Bottom.transform.collider.enabled = false;
				Collider_R_Bottom.transform.collider.enabled = false;
				Collider_C.transform.collider.enabled = false;
				Collider_L.transform.collider.enabled = false;
				Collider_R.transform.collider.enabled = false;
		}

		/// <summary>
		/// Moves forward to z upkyori. The duration scales with distance and shrinks with speed
		/// level: from z 15 to 2 at AnimeUp 0, 13 × 0.0230769236 = 0.3, divided by 1.5 gives 0.2 s;
		/// at AnimeUp 4 the divisor is 2.5, giving 0.12 s.
		/// </summary>
		private void Up (float upkyori)
		{
				if (!GameOver && !FiverTime) {
						speed_up = AnimeUp * 0.25f + 1.5f;
						speed = (ani.transform.position.z - upkyori) * 0.0230769236f / speed_up;
						Go.to (ani.transform, speed, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori), false)
								.onComplete ((theTween) => {
										Foward_Support_Anime = 0;
										attack_next ();
						})
						);
				}
		}

		/// <summary>
		/// Plays the approach sound and picks Run_Up at z 15 or beyond, Run_Stay otherwise; the
		/// Up_Start frame events in those clips then call Up.
		/// </summary>
		private void UpPlayer ()
		{
				if (!GameOver && !FiverTime) {
						audio.clip = sound_come;
						audio.Play ();
						if (ani.transform.position.z >= 15) {
								ani.AniSpriteAnimator.Play ("Run_Up");
						} else {
								ani.AniSpriteAnimator.Play ("Run_Stay");
						}
				}
		}

		/// <summary>
		/// Moves back to z downPosition at 0.0769230768 s per unit: from z 2 to 15 the span of 13
		/// takes 1.0 s.
		/// </summary>
		private void Down (float downPosition)
		{
				if (!GameOver) {
						speed = (downPosition - ani.transform.position.z) * 0.0769230768f;
						Go.to (ani.transform, speed, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition), false)
								.onComplete ((theTween) => {
										// Exact float compares hold because Down15 and Down10 pass
										// these literal values; any other target leaves
										// Foward_Support_Anime unchanged.
										if (downPosition == 15) {
												Foward_Support_Anime = 3;
										} else if (downPosition == 10) {
												Foward_Support_Anime = 0;
										}
										attack_next ();
						})
						);
				}
		}

		/// <summary>
		/// The same backward move as Down(15) with the Run_Back clip, but it leaves
		/// Foward_Support_Anime as it is.
		/// </summary>
		private void Down_Support ()
		{
				if (!GameOver) {
						speed = (15 - ani.transform.position.z) * 0.0769230768f;
						ani.AniSpriteAnimator.Play ("Run_Back");
						Go.to (ani.transform, speed, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15), false)
								.onComplete ((theTween) => {
										attack_next ();
						})
						);
				}
		}

		private void Down15 ()
		{
				if (!GameOver) {
						Down (15);
						ani.AniSpriteAnimator.Play ("Run_Back");
				}
		}

		private void Down10 ()
		{
				if (!GameOver) {
						Down (10);
						ani.AniSpriteAnimator.Play ("Run5");
				}
		}

		/// <summary>
		/// Idles for wait_num seconds, then sets Foward_Support_Anime to 4 so that a support
		/// started now uses the last attacks_no entry.
		/// </summary>
		private void Stay (float wait_num)
		{
				if (!GameOver) {
						// Exact compare: after Stay_wait01f_bug leaves z at 15.1, this plays Run5.
						if (ani.transform.position.z == 15) {
								ani.AniSpriteAnimator.Play ("Run15");
						} else {
								ani.AniSpriteAnimator.Play ("Run5");
						}
						wait (wait_num, () => {
								Foward_Support_Anime = 4;
								attack_next ();
						});
				}
		}

		private void Stay_wait03f ()
		{
				Stay (0.3f);
		}

		private void Stay_wait05f ()
		{
				Stay (0.5f);
		}

		private void Stay_wait1f ()
		{
				Stay (1.0f);
		}

		private void Stay_wait2f ()
		{
				Stay (2.0f);
		}

		/// <summary>
		/// Stay then replays Run15 or Run5 depending on z, so the clip played here only lasts when
		/// z is 15.
		/// </summary>
		private void Stay_wait5f ()
		{
				ani.AniSpriteAnimator.Play ("Run15");
				Stay (5.0f);
		}

		private void Stay_wait5f_Down ()
		{
				Stay (5.0f);
		}

		/// <summary>
		/// Waits 0.5 s, the same as Stay_wait01f_Down, which skips the Run15 call.
		/// </summary>
		private void Stay_wait01f ()
		{
				ani.AniSpriteAnimator.Play ("Run15");
				Stay (0.5f);
		}

		private void Stay_wait01f_Down ()
		{
				Stay (0.5f);
		}
	
		/// <summary>
		/// Nudges z to 15.1 over 0.1 s and continues after 0.1 s on a separate timer, not on the
		/// tween's completion.
		/// </summary>
		private void Stay_wait01f_bug ()
		{
				Go.to (ani.transform, 0.1f, new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f), false)
				);
				wait (0.1f, () => {
						attack_next ();
				});
		}

		/// <summary>
		/// Only frame events from the listed clips are acted on; every other clip and event name is
		/// ignored.
		/// </summary>
		private void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
		{
				if (!GameOver) {
						if ((clip.name == "Run_Up") || (clip.name == "Run_Back") || (clip.name == "Run5") || (clip.name == "Run15") || (clip.name == "Run_Stay")) {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// Up_Start and Up_Start_Stay both move to z 2; the Stay variant
								// first switches to Run5.
								if (frame.eventInfo == "Up_Start") {
										Up (2.0f);
								}
								if (frame.eventInfo == "Up_Start_Stay") {
										ani.AniSpriteAnimator.Play ("Run5");
										Up (2.0f);
								}
								// Requires Ray_flg, so a Ray_Cast frame fires the ray effect only
								// once after each Speed_Up.
								if ((frame.eventInfo == "Ray_Cast") && (Ray_flg == true)) {
										Efect_Ray.SendMessage ("EfectRay_Enabled_True");
										Ray_flg = false;
								}
								if ((frame.eventInfo == "Shock_H0") || (frame.eventInfo == "Shock_H1")) {
										Manager.SendMessage ("Back_shock_once");
								}
								if (frame.eventInfo == "Sound0") {
										Manager.SendMessage ("Sound_PlayAshi");
								}
						}
				
						// Boomerang wind-up: Motion1 hands off to Motion2, which loops while the
						// Boomeran_pos events place the prop each frame.
						if (clip.name == "Boomeran_Motion1") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								if (frame.eventInfo == "Go_Motion2") {
										ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
										Boomeran.transform.renderer.enabled = true;
										Boomeran.SendMessage ("OnSound");
								}
						}
						if (clip.name == "Boomeran_Motion2") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

								if (frame.eventInfo == "boopos0") {
										Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14);
								}
								if (frame.eventInfo == "boopos1") {
										Boomeran.transform.position = new Vector3 (-1.0f, -1.25f, 14);
								}
						
								if (frame.eventInfo == "boopos2") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.25f, 14);
								}
								if (frame.eventInfo == "boopos3") {
										Boomeran.transform.position = new Vector3 (-1.05f, -0.85f, 14);
								}
								if (frame.eventInfo == "boopos4") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.35f, 14);
								}
								if (frame.eventInfo == "boopos5") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.30f, 14);
								}
								// Four Loop_cnt events raise the count from 0 to 3 and the fifth
								// starts Motion3, hiding the prop and setting its throw pose.
								if (frame.eventInfo == "Loop_cnt") {
										if (Boomeran_Cnt < 3) {
												Boomeran_Cnt++;
										} else {
												ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
												Boomeran_Cnt = 0;
												Boomeran.transform.renderer.enabled = false;
												Boomeran.transform.position = new Vector3 (0, -2f, 14);
												Boomeran.transform.rotation = Quaternion.Euler (0, 0, 115f);
												Boomeran.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
										}
								}
						}
				
						if (clip.name == "Boomeran_Motion3") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// Throw_Hidden swaps the throw sprite for the boomerang and starts
								// the flight and the body recoil as two concurrent coroutines.
								if (frame.eventInfo == "Throw_OnDisp") {
										Throw.transform.renderer.enabled = true;										
								}
								if (frame.eventInfo == "Throw_Hidden") {
										Boomeran.SendMessage ("OnSound2");
										Throw.transform.renderer.enabled = false;
										Boomeran.transform.renderer.enabled = true;
										StartCoroutine (Boomeran_Rotation ());
										StartCoroutine (Boomeran_AniBack ());
								}
						}
				}
		}

		/// <summary>
		/// Handles only the Jump_Stand event of the Jump_Efect clip, switching the body to its
		/// standing clip and fading the effect out.
		/// </summary>
		private void EfectAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
		{
				if (!GameOver
						&& clip.name == "Jump_Efect") {
						tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
						if (frame.eventInfo == "Jump_Stand") {
								ani.AniSpriteAnimator.Stop ();
								ani.AniSpriteAnimator.Play ("Jump_Stand");
								JumpEfect.SendMessage ("Transparent_Start");
						}
				}
		}

		private void Punch_Center ()
		{
				Camera_Pos = 0;
		}

		private void Punch_Left ()
		{
				Camera_Pos = 1;
		}

		private void Punch_Right ()
		{
				Camera_Pos = 2;
		}

		private void Punch ()
		{
				if (!GameOver) {
						StartCoroutine (PunchStart ());
				}
		}

		/// <summary>
		/// punch_yieldTime = 0.95 - AnimeUp × 0.05; at AnimeUp 3 that is 0.8, so after the 1 s wait
		/// the lunge to z 1 takes 0.05 s, the move to z 3 takes 0.8 s and the move to z 10 takes
		/// 0.2 s.
		/// </summary>
		public IEnumerator PunchStart ()
		{
				if (!GameOver) {
						punch_yieldTime = (0.95f - (AnimeUp * 0.05f));
						yield return new WaitForSeconds (1f);
						ani.AniSpriteAnimator.Play ("Punch");
						GoTween retreat1 = Go.to (ani.transform, 0.05F, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f), false)
						);
						GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3), false)
						);
						GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 10), false)
						);
						// The chain plays the three tweens in sequence and calls no step, so a
						// later queued step such as Punch_end or Punch_Down must continue the
						// queue.
						GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3);
						chain.play ();
				}
		}

		/// <summary>
		/// Plays the ground-hit sound and mud and smoke at lane Attack_Pos; 0.25 s later it may
		/// send one item request and turns off the three ground colliders.
		/// </summary>
		private void Punch_jimen (int Attack_Pos)
		{
				if (!GameOver) {
						audio.clip = sound_hand;
						audio.Play ();
						Send_Pos = Attack_Pos;
						Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 1);
						Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1);
						SmokeSprite.color = new Color (1, 1, 1, 1.0f);
						Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7.0f, 0);
						Mud.transform.renderer.enabled = true;
						Smoke.transform.renderer.enabled = true;
						Mud.SendMessage ("Mud_Punishing", Send_Pos);
						Smoke.SendMessage ("Scale_Bigger", Send_Pos);
						wait (0.25F, () => {
								if (Item_flg == true) {
										Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
										Item_flg = false;
								}
								Collider_C.transform.collider.enabled = false;
								Collider_L.transform.collider.enabled = false;
								Collider_R.transform.collider.enabled = false;
				});
				}
		}

		private void Punch_end ()
		{
				if (!GameOver) {
						Foward_Support_Anime = 0;
						attack_next ();
				}
		}

		/// <summary>
		/// Uses the punch_yieldTime last set by PunchStart; at AnimeUp 0 that is 0.95 - 0.2 = 0.75
		/// s back to z 15.
		/// </summary>
		private void Punch_Down ()
		{
				if (!GameOver) {
						ani.AniSpriteAnimator.Play ("Punch_Run_Back");	
						Go.to (ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15), false)
								.onComplete ((theTween) => {
										Foward_Support_Anime = 3;
										attack_next ();
						})
						);
				}
		}

		private void Boomeran_Animetion ()
		{
				if (!GameOver) {
						StartCoroutine (Boomeran_Start ());
				}
		}

		/// <summary>
		/// The wind-up clip starts after a 0.5 s delay; everything after this is driven by its
		/// frame events.
		/// </summary>
		public IEnumerator Boomeran_Start ()
		{
				yield return new WaitForSeconds (0.5f);
				ani.AniSpriteAnimator.Play ("Boomeran_Motion1");
		}

		/// <summary>
		/// Recoils to z 21 over 0.45 s, then returns to z 15 over 0.15 s, while the boomerang
		/// flies.
		/// </summary>
		public IEnumerator Boomeran_AniBack ()
		{
				speed = 0.45000002f;
				Go.to (ani.transform, speed, new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 21), false)
				);
				yield return new WaitForSeconds (speed);
				speed = 0.15f;
				ani.AniSpriteAnimator.Play ("Run15");
				Go.to (ani.transform, speed, new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15), false)
				);
		}

		/// <summary>
		/// Flies the boomerang toward the camera in three equal legs timed by WaitForSeconds rather
		/// than chained completions, so each new tween starts as the previous one ends.
		/// </summary>
		public IEnumerator Boomeran_Rotation ()
		{
				Warning [3].SendMessage ("OnSound");
				for (int i = 0; i <=2; i++) {
						Warning [i].transform.renderer.enabled = true;		
				}
				// At AnimeUp 4 this gives 0.25 - 0.02 = 0.23 s per leg.
				boomeran_yieldTime = (0.25f - (AnimeUp * 0.005f));
				Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ()
						.position (new Vector3 (0, -4.0f, 7.5f), false)
						.rotation (new Vector3 (0, 0, 147.5f), false)
						.scale (new Vector3 (2.0f, 2f, 1), false)
				);
				yield return new WaitForSeconds (boomeran_yieldTime);
				Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ()
						.position (new Vector3 (0f, -6f, 1), false)
						.rotation (new Vector3 (0, 0, 180f), false)
						.onComplete (c => {
								Warning [3].SendMessage ("OffSound");
								for (int i = 0; i <=2; i++) {
										Warning [i].transform.renderer.enabled = false;		
								}
								// Landing effect: bottom colliders on, mud and smoke at Send_Pos
								// 5, then 0.25 s later all colliders off.
								if (Collider_Flg == true) {
										Collider_C_Bottom.collider.enabled = true;
										Collider_L_Bottom.collider.enabled = true;
										Collider_R_Bottom.collider.enabled = true;
										Send_Pos = 5;
										Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1);
										SmokeSprite.color = new Color (1,1,1,1.0f);
										Mud2.transform.renderer.enabled = true;
										Smoke.transform.renderer.enabled = true;							
										Mud2.SendMessage ("Mud_Punishing2", Send_Pos);
										Smoke.SendMessage ("Scale_Bigger", Send_Pos);
										wait (0.25F, () => {
												Collider_False();
												if (Item_flg == true) {
														armin_pos = Armin.transform.position;
														// Armin within 1.25 of x 0 gets lane 1 or 2
														// (Random.Range excludes the upper bound 3);
														// otherwise lane 0.
														if ((armin_pos.x < 1.25f) && (armin_pos.x > -1.25f)) {
																Send_Pos = UnityEngine.Random.Range (1, 3);
														} else {
																Send_Pos = 0;
														}
														Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
														Item_flg = false;
												}
										});
								}
						})
				);
				// The third leg carries the boomerang past the camera; its completion resets the
				// prop to the wind-up pose and resumes the queue.
				yield return new WaitForSeconds (boomeran_yieldTime);
				Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ()
						.position (new Vector3 (0, -8, -5.5f), false)
						.onComplete (c => {
								Boomeran.SendMessage ("OffSound");
								Boomeran.renderer.enabled = false;
								Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14);
								Boomeran.transform.rotation = Quaternion.Euler (0, 0, 70f);
								Boomeran.transform.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
								Foward_Support_Anime = 2;
								attack_next ();
						})
				);
		}

		/// <summary>
		/// Caps at 4: the increment only happens while the level is 3 or less.
		/// </summary>
		private void Speed_Up ()
		{
				if (AnimeUp <= 3) {
						AnimeUp++;
						Ray_flg = true;
						Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
				}
		}

		private void Speed_Down ()
		{
				if (AnimeUp > 0) {
						AnimeUp--;
						Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
				}
		}

		/// <summary>
		/// Only sets flags; attack_next notices Clear_flg at the next step boundary and switches to
		/// attacks_clear.
		/// </summary>
		private void Clear ()
		{
				Clear_flg = true;
				Collider_Flg = false;
		}

		/// <summary>
		/// Collider_Flg is cleared immediately, so a boomerang already in flight lands without
		/// hitbox or item.
		/// </summary>
		private void Fiver_Start ()
		{
				Support = true;
				Collider_Flg = false;
		}

		/// <summary>
		/// Restarts the whole entrance sequence 3 s later, leading back into the normal attack
		/// cycle.
		/// </summary>
		private void Fiver_End ()
		{
				FiverTime = false;
				Collider_Flg = true;
				wait (3.0F, () => {
						Start_Animation ();
				});
		}

		private void ShotBtnPush ()
		{
				shotbtn_cnt++;
				// Equality means only the third press triggers Clear; later presses keep counting
				// without effect.
				if (shotbtn_cnt == 3) {
						Clear ();
				}
		}

		private void Item_Come ()
		{
				Item_flg = true;
		}

		/// <summary>
		/// Runs cb after sec seconds on a coroutine owned by this component.
		/// </summary>
		private void wait (float sec, Action cb)
		{
				StartCoroutine (myWaitForSeconds (sec, cb));
		}

		private IEnumerator myWaitForSeconds (float sec, Action cb)
		{
				yield return new WaitForSeconds (sec);
				if (cb != null)
						cb ();
		}

		/// <summary>
		/// Brightens the sprite while keeping its alpha. aTime grows at half the frame time, and
		/// the loop yields only once aTime / sec passes 0.4, so the first 40 percent runs through
		/// within one frame without changing the colour. With sec 2, the visible ramp from 0.4 to 1
		/// takes about 2.4 s.
		/// </summary>
		public IEnumerator GoRGBA255 (tk2dSprite sprite, float sec, Action cb)
		{
				float aTime = 0;
				while (aTime < sec) {
						aTime += Time.deltaTime / 2;
						if ((aTime / sec) > 0.4f) {
								sprite.color = new Color (aTime/sec, aTime/sec, aTime/sec, sprite.color.a);
								yield return 0;
						}
				}
				if (cb != null)
						cb ();
				yield return 0;
		}

		/// <summary>
		/// Ignores sec: it darkens RGB from 1 toward 0.5 over about 1 s, since aTime reaches 0.5 at
		/// half the frame rate.
		/// </summary>
		public IEnumerator GoRGBA40 (tk2dSprite sprite, float sec, Action cb)
		{
				float aTime = 0;
				while (aTime < 0.5f) {
						aTime += Time.deltaTime / 2;
						sprite.color = new Color (1-aTime, 1-aTime, 1-aTime, sprite.color.a);
						yield return 0;
				}
				if (cb != null)
						cb ();
				yield return 0;
		}
}
