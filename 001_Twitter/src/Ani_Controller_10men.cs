/*
 * Drives one enemy through a looping attack script: each attack set is a list of method names that
 * attack_next starts one at a time with Invoke. The current step calls attack_next again when it
 * ends, from a tween's onComplete, a wait callback or a tk2d animation frame event. When a set
 * runs out, a new one is drawn from attacks0, or a support or clear set is swapped in when Support
 * or Clear_flg has been raised by a message. Foward_Support_Anime records the enemy's last resting
 * state, and that value picks which support or clear row is used. Hit colliders, warning markers,
 * mud, smoke and item drops are switched on and off around each landing, punch and boomerang
 * throw.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

///--[ STATE MACHINE ] 3.5 |Enemy Controller|-> 

public class Ani_Controller_10men : MonoBehaviour {

	/// <summary>
	/// ani and jumpefect are dereferenced in Start, and shadow in the jump coroutines, so setAni,
	/// setShadow and setAni_jump_efect must have run before those points.
	/// </summary>
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;

	/// <summary>
	/// Lane of the current attack: 0, 1 and 2 are the punch lanes (centre, left, right) and 3 and 4
	/// are the two jump landing sides. It is forwarded to Mud and Smoke through Send_Pos.
	/// </summary>
	private int Attack_Pos;
	private int Attack_Cnt;
	/// <summary>
	/// Value last sent to Mud, Smoke and Manager: the attack lane, 5 for the boomerang impact, or
	/// 0, 1 or 2 for the boomerang item drop.
	/// </summary>
	public int Send_Pos;
	/// <summary>
	/// Speed level, moved between 0 and 4 by Speed_Up and Speed_Down. Jump, punch and boomerang
	/// timings subtract a multiple of it.
	/// </summary>
	public int AnimeUp;
	private int Attack_Num;
	/// <summary>
	/// Chooses the centre punch clip. It is set only by the Punch_Center, Punch_Left and
	/// Punch_Right messages.
	/// </summary>
	private int Camera_Pos;
	/// <summary>
	/// Counts Loop_cnt events in Boomeran_Motion2. On the event where it is already 2, the throw
	/// starts and the count resets, so the loop clip plays its event three times.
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
	/// Indices 0 to 2 are the left, centre and right lane markers whose renderers are toggled.
	/// Index 3 only receives OnSound and OffSound, so the array needs at least four entries.
	/// </summary>
	public GameObject[] Warning;

	public AudioClip sound_jump;
	public AudioClip sound_fall;
	public AudioClip sound_hand;
	public AudioClip sound_come;

	private bool GameOver;
	/// <summary>
	/// Gates every collider and ground effect that the attacks switch on. Clear, Clear_Animation
	/// and Fiver_Start turn it off, and Fiver_End turns it back on.
	/// </summary>
	public bool Collider_Flg = true;
	public bool FiverTime;
	public bool Support;
	public bool Support_Anime;
	public bool Ray_flg;
	public bool Clear_flg;
	public bool Clear_Anime;
	public bool Clear_Logo;
	/// <summary>
	/// Allows one item drop. The next landing, punch or boomerang impact consumes it, and it stays
	/// down until Item_Come raises it again.
	/// </summary>
	public bool Item_flg = true;
	public bool Bulet_gold;

	/// <summary>
	/// Row index into attacks_no and attacks_clear. Every assignment in this class is 0 to 4,
	/// matching the five rows of each table, and it is set as a step finishes to describe where the
	/// enemy ended up.
	/// </summary>
	public int Foward_Support_Anime;
	public int shotbtn_cnt;
	public int attack_number_first;
	/// <summary>
	/// Holds the previous pick so attack_setup can reroll until it draws a different set. Because
	/// it starts at 0, the first set drawn is never row 0 of attacks0.
	/// </summary>
	public int attack_number_second;

	///  Attacks
	///

	string[][] attacks0 = new string[][] { 
			
		new string[] { "UpPlayer", "Jump",  "Jump_Down15",								"Stay_wait05f"},
		new string[] { "UpPlayer", "Jump",  "Jump_Down10", "Jump_Second",　"Jump_Down15",	"Stay_wait05f"},
		new string[] { "UpPlayer", "Jump",　"Jump_Down5", "Jump_Second",　"Jump_Down10", "Jump_Second","Jump_Down15",	"Stay_wait05f"},

		new string[] { "UpPlayer", "Punch2", "Punch_Down",									"Stay_wait05f"},
		new string[] { "UpPlayer", "Punch2", "Punch3", "Punch_Down",						"Stay_wait05f"},
		new string[] { "UpPlayer", "Punch2", "Punch3", "Punch3", "Punch_Down",				"Stay_wait05f"},
			
		new string[] { "Boomeran_Animetion", "Stay_wait05f", "Boomeran_Animetion", "Stay_wait05f"},
	};

	/// <summary>
	/// Support sets, one per Foward_Support_Anime value. Each first brings the enemy back to z 15
	/// if needed and then holds for about five seconds.
	/// </summary>
	string[][] attacks_no = new string[][] { 

		new string[] { "Down_Support", "Stay_wait5f" },
		new string[] { "Jump_Down_Support", "Stay_wait5f" },
		new string[] { "Stay_wait5f" },
		new string[] { "Stay_wait5f_Down" },
		new string[] { "Stay_wait05f_bug" },

	};

	/// <summary>
	/// Same shape as attacks_no, but the holds are half a second. When this set ends, attack_next
	/// plays Clear_Animation instead of drawing new attacks.
	/// </summary>
	string[][] attacks_clear = new string[][] { 
		
		new string[] { "Down_Support", "Stay_wait01f" },
		new string[] { "Jump_Down_Support", "Stay_wait01f" },
		new string[] { "Stay_wait01f" },
		new string[] { "Stay_wait01f_Down" },
		new string[] { "Stay_wait01f_bug", "Stay_wait01f" },
		
	};

	/// <summary>
	/// Working copy of the set being run. now_attack_point is a cursor into it, and reaching Count
	/// means the set is finished.
	/// </summary>
	public ArrayList attack_set_array;
	public int now_attack_point = 0;

	/// <summary>
	/// These three setters are private and are not called in this class, so they are reached by
	/// name from elsewhere.
	/// </summary>
	void setAni( Ani o ) {
		ani = o;
	}

	void setShadow ( Shadow o ){
		shadow = o;
	}

	void setAni_jump_efect ( Ani_jump_efect o ){
		jumpefect = o;
	}

	/// -----INITIALIZE----/-/-/-/-/



	void Start() {
		
		// The fades and the WaitForSeconds delays follow scaled game time, so the scale is put
		// back to 1 before any of them start.
		Time.timeScale = 1.0f;
		attack_set_array = new ArrayList();

		// Running Loop Animation
		
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		// Frame events from the enemy clips and from the jump effect clip drive most step
		// transitions. Without these two handlers, punch, boomerang and jump steps never reach
		// attack_next.
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		Start_Animation ();
	}


	/// <summary>
	/// Entry animation: the enemy fades in and runs to z 15, then attacks begin. That is a
	/// one-second wait, a two-second tween and another one-second wait, so the first step starts
	/// about four seconds after this runs.
	/// </summary>
	void Start_Animation(){

		if (GameOver == false) {

			ani.AniSpriteAnimator.Play("Run15");
		
			// The callback is empty, so the fade runs alongside the waits below and does not hold
			// them up.
			StartCoroutine (GoRGBA255 (ani.AniSprite, 2.0f, () => {
			
			}));

			wait(1.0f, () => {
				Go.to(ani.transform, 2f, new GoTweenConfig()
				      	.position(new Vector3(ani.transform.position.x,ani.transform.position.y,15f))
				      	.onComplete(theTween => {
				
					wait(1.0f, () =>{
						
						ani_attack();		
					});
				})
				);
			});
		}
	}

	/// <summary>
	/// Runs the enemy back to z 43 and darkens it. It schedules no attack, so the loop stays
	/// stopped until something calls Start_Animation.
	/// </summary>
	void FeverEnd_Animation(){
		if (GameOver == false) {

			ani.AniSpriteAnimator.Play ("Run15");

			wait (1.0f, () => {

				Go.to (ani.transform, 2f, new GoTweenConfig ()
				       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43f))
				);
				StartCoroutine (GoRGBA40 (ani.AniSprite, 2.0f, () => {
			
				}));
			});
		}
	}

	/// <summary>
	/// Final retreat after a clear set. Colliders are disabled, the enemy runs to z 43 and darkens,
	/// and Manager gets Clear_moji three seconds after this starts (1 s + 2 s).
	/// </summary>
	void Clear_Animation(){ 

		if (GameOver == false) {

			Collider_Flg = false;
			ani.AniSpriteAnimator.Play ("Run15");
			wait (1.0f, () => {

				Go.to (ani.transform, 2f, new GoTweenConfig ()
				      .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43f))
				);
				StartCoroutine (GoRGBA40 (ani.AniSprite, 2.0f, () => {
					
				}));

				wait(2.0f, () =>{
					this.Manager.SendMessage("Clear_moji");
				});
			});
		}
	}

	/// <summary>
	/// Builds a fresh set. It only starts the first step itself if attack_setup has not already
	/// done so, which happens for support and clear sets.
	/// </summary>
	void ani_attack() {

		if (GameOver == false) {
			attack_setup ();
			if (now_attack_point == 0) attack_next ();
			
		}
	}

	/// <summary>
	/// Chooses the next set in priority order: the clear set if Clear_flg is up, else the support
	/// set if Support is up, else a random normal set. Each flag is cleared as it is consumed, and
	/// the matching *_Anime flag tells attack_next what to do when that set ends.
	/// </summary>
	void attack_setup() {

		if (GameOver == false) {

		attack_set_array.Clear();

		now_attack_point = 0;

	
		if (Clear_flg == false) {

			if (Support == false) {
				// New normal attacks are picked at every speed level. AnimeUp only shortens the
				// step timings, so the array is never left empty here.
				if (this.AnimeUp >= 0) {
			        // Random.Range with int bounds excludes the upper bound, so this yields 0 to 6
			        // over the seven normal sets.
			        attack_number_first = UnityEngine.Random.Range (0, this.attacks0.Length);
						while (attack_number_first == attack_number_second) {
							attack_number_first = UnityEngine.Random.Range (0, this.attacks0.Length);
						}

				    attack_number_second = attack_number_first;

			        string[] attacks = this.attacks0[attack_number_first];
			      
			        foreach (string atack in attacks) {
			            attack_set_array.Add(atack);
			        }

			  }

			} else {
				Support = false;
				Support_Anime = true;

				// Example: a support request arriving right after Punch_end leaves
				// Foward_Support_Anime at 0, so the set is Down_Support and then a five-second
				// hold.
				String[] attacks = this.attacks_no [Foward_Support_Anime];  

				foreach (string atack in attacks)
				{
					attack_set_array.Add(atack);
				}

				// Starts the support set here. ani_attack sees the set started and does not call
				// attack_next again.
				attack_next ();

			}		
		}else {

			// The clear set takes precedence over a pending support request. Support stays raised,
			// but once Clear_Anime is set, attack_next never reaches attack_setup again.
			Clear_flg = false;
			Clear_Anime = true;

			String[] attacks = this.attacks_clear[Foward_Support_Anime];  
			
			foreach (string atack in attacks)
			{
				attack_set_array.Add(atack);
			}

			attack_next ();

	    }
	 }
    }

    /// <summary>
    /// Advances the current set by one step. While Clear_flg or Support is raised, it abandons the
    /// remaining steps and rebuilds via attack_setup, so those messages take effect at the next
    /// step boundary.
    /// </summary>
    void attack_next() {
		
		if (GameOver == false) {
			if (Clear_flg == false) {
				if (Support == false) {
					// End of set. A normal set loops into a new one, a support set hands control
					// to Helper_Manager and stops, and a clear set plays the exit.
					if (now_attack_point == attack_set_array.Count) {
						if (Clear_Anime == false) {
							if (Support_Anime == false) {
																
								ani_attack ();
							} else {

								// No further attack is scheduled after Wire_Action. In this class
								// the loop restarts only through Fiver_End calling
								// Start_Animation.
								this.Helper_Manager.SendMessage ("Wire_Action");
								Support_Anime = false;
							}
						} else {
							
							Clear_Animation ();
							Clear_Anime = false;
						}

					} else {
					
					    // Each string must be the exact name of a parameterless method of this
					    // class, since Invoke finds it by name. None of the steps calls
					    // attack_next synchronously, so the cursor is advanced before the step
					    // reports back.
					    string func = (string)this.attack_set_array[now_attack_point];
					    Invoke(func, 0);
					    now_attack_point++;
					}
				} else {
					// Example: Fiver_Start sets Support mid-set. The next step boundary lands
					// here, attack_setup clears Support, fills the support row and starts it.
					attack_setup ();
				}
			} else {
				attack_setup ();
			}
		
		}
    }

		/// <summary>
		/// Turns off all six hit colliders, top and bottom. It is used as the timed shut-off after
		/// landings and the boomerang impact.
		/// </summary>
		void Collider_False() {
				Collider_C_Bottom.transform.collider.enabled = false;
				Collider_L_Bottom.transform.collider.enabled = false;
				Collider_R_Bottom.transform.collider.enabled = false;
				Collider_C.transform.collider.enabled = false;
				Collider_L.transform.collider.enabled = false;
				Collider_R.transform.collider.enabled = false;
		}

//    //Attack State
    void Up(float upkyori) {

		if (GameOver == false && FiverTime == false) {
			speed_up = 2;
			// Duration shrinks with distance. From z 15 to z 2 that is 13 × 0.023076924 ≈ 0.3,
			// halved by speed_up to 0.15 s.
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
			
			Go.to (ani.transform, speed, new GoTweenConfig ()
			       	.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori))
			       	.onComplete (theTween => {
				
				Foward_Support_Anime = 0;
				attack_next ();
				
			})
			);
		}
    }
	
    /// <summary>
    /// Only plays a run clip and does not call attack_next. The clip's Up_Start or Up_Start_Stay
    /// frame event calls Up(2), and Up's tween completion continues the set.
    /// </summary>
    void UpPlayer() {

		if (GameOver == false && FiverTime == false) {
			audio.clip = sound_come;
			audio.Play ();

			// At z 15 or beyond the enemy runs in with Run_Up. Nearer than that it plays Run_Stay,
			// whose event also switches to Run5 before moving.
			if (ani.transform.position.z >= 15.0f) {
				ani.AniSpriteAnimator.Play ("Run_Up");
			} else {
				ani.AniSpriteAnimator.Play ("Run_Stay");
			}
		}
    }

    void Down(float downPosition) {

		if (GameOver == false) {
			// Retreat time is distance times 0.07692308. Example: z 2 to 15 gives 13 × 0.07692308
			// ≈ 1.0 s.
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			
			Go.to (ani.transform, speed, new GoTweenConfig ()
			       	.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition))
			       	.onComplete (theTween => {
				
				// The exact float comparison works because callers pass the literals 15 and 10.
				// Any other target leaves Foward_Support_Anime unchanged.
				if (downPosition == 15.0f) {
					Foward_Support_Anime = 3;
				}else if(downPosition == 10.0f){
					Foward_Support_Anime = 0;
				}

				attack_next ();
			})
			);

		}
   }


// ---------------Support Mode -----------------------

   	void Down_Support() {
		if (GameOver == false) {

			// Same timing rule as Down, with the target fixed at z 15. From z 15 already, the
			// duration is 0 and the tween completes immediately.
			speed = (15.0f - ani.transform.position.z) * 0.07692308f;
			ani.AniSpriteAnimator.Play("Run_Back");

			Go.to (ani.transform, speed, new GoTweenConfig ()
			      	.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
			      	.onComplete (theTween => {

				attack_next ();

			})
			);
		}
	}

    void Down15() {

		if (GameOver == false) {
			Down (15.0f);
			ani.AniSpriteAnimator.Play ("Run_Back");	
		}
    }

    void Down10() {

		if (GameOver == false) {
			Down (10.0f);
			ani.AniSpriteAnimator.Play ("Run5");
		}
    }
	
    //Stay State
    void Stay(float wait_num){
	
		if (GameOver == false) {

			// Exact comparison: a z left at 15.1 by the *_bug steps counts as not at 15 and plays
			// Run5.
			if (ani.transform.position.z == 15.0f) {
					ani.AniSpriteAnimator.Play ("Run15");
			} else {
					ani.AniSpriteAnimator.Play ("Run5");
			}

			// After any hold, Foward_Support_Anime becomes 4, so a support set starting next
			// begins with Stay_wait05f_bug.
			wait (wait_num, () => {
				Foward_Support_Anime = 4;
				attack_next ();
			});
		}
    }

    void Stay_wait03f() {
        Stay(0.3f);
    }

    void Stay_wait05f() {       
        Stay(0.5f); 
    }

    void Stay_wait1f() {       
        Stay(1.0f);
    }

	void Stay_wait2f() {       
        Stay(2.0f);
    }

		/// <summary>
		/// Run15 is played, but Stay immediately plays a clip again based on z, so the clip that
		/// remains depends on the position.
		/// </summary>
		void Stay_wait5f() {      
		ani.AniSpriteAnimator.Play ("Run15");
        Stay(5.0f);
    }
	
		void Stay_wait5f_Down() {      
        	Stay(5.0f);
    }

		/// <summary>
		/// Despite its name, this waits 0.5 s through Stay, the same as Stay_wait01f_Down.
		/// </summary>
		void Stay_wait01f() {      
		ani.AniSpriteAnimator.Play ("Run15");
			Stay(0.5f);
    }

		void Stay_wait01f_Down() {      
			Stay(0.5f);
    }

		//Bug
		void Stay_wait01f_bug() {
		
		// Nudges z to 15.1 over 0.1 s and continues after the same 0.1 s, without changing
		// Foward_Support_Anime.
		Go.to (ani.transform, 0.1f, new GoTweenConfig ()
		      	.position (new Vector3 (ani.transform.position.x,ani.transform.position.y,15.1f))
				);
		wait(0.1f,() => {
			attack_next();
		});
    }

		void Stay_wait05f_bug() {
		
			// Five-second drift to z 15.1, then Foward_Support_Anime becomes 2.
			Go.to (ani.transform, 5.0f, new GoTweenConfig ()
			      	.position (new Vector3 (ani.transform.position.x,ani.transform.position.y,15.1f))
			);
			wait(5.0f,() => {
				Foward_Support_Anime = 2;
				attack_next();
			});
		}


	//Player Animator Event Setting
    private void HandledAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip, int frameNo)
    {
		// Each block filters by clip name first, because several clips can carry the same event
		// string with different meanings.
		if (GameOver == false) {
			if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			
			// This is what makes UpPlayer's approach happen: the run clip's frame event starts the
			// tween toward z 2.
			if (frame.eventInfo == "Up_Start") {
					Up (2);
			} 

			if (frame.eventInfo == "Up_Start_Stay") {
					ani.AniSpriteAnimator.Play ("Run5");
					Up (2);
			}

			// Ray_flg is raised by Speed_Up, so the ray effect fires once per speed increase, on
			// the next Ray_Cast frame.
			if (frame.eventInfo == "Ray_Cast" && Ray_flg == true) {
					Efect_Ray.SendMessage ("EfectRay_Enabled_True");
					Ray_flg = false;
			}
			if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1") {
					Manager.SendMessage ("Back_shock_once");
			}
			if (frame.eventInfo == "Sound0") {
					Manager.SendMessage ("Sound_PlayAshi");
			}

			}

			if (clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3") {

			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);

			// The lane is chosen from the player's x when the punch winds up and is shown with a
			// warning marker. Example: x = 2.0 is neither inside ±1.25 nor below -1.25, so it
			// gives lane 2 and Warning[2].
			if (frame.eventInfo == "Punch_diverging") {

					armin_pos = Armin.transform.position;

					Warning [3].SendMessage ("OnSound");

					if (armin_pos.x < 1.25f && armin_pos.x > -1.25f) {
							Attack_Pos = 0;
							Warning [1].transform.renderer.enabled = true;
					} else if (armin_pos.x < -1.25f) {
							Attack_Pos = 1;
							Warning [0].transform.renderer.enabled = true;
					} else if (armin_pos.x > -1.25f) {
							Attack_Pos = 2;				
							Warning [2].transform.renderer.enabled = true;
					}

			} 

			// Strike frame: warnings go off, the lane's clip plays and its top collider opens, and
			// Punch_jimen closes all three colliders 0.25 s later.
			if (frame.eventInfo == "punch_change") {
			
					Warning [3].SendMessage ("OffSound");

					for (int i = 0; i <= 2; i++) {
							Warning [i].transform.renderer.enabled = false;
					}

					if (Attack_Pos == 0) {

						// Lane 0 follows Camera_Pos: 0 plays Punch_C, 1 plays Punch_R and 2 plays
						// Punch_L.
						if (Camera_Pos == 0) {
								ani.AniSpriteAnimator.Play ("Punch_C");
						} else if (Camera_Pos == 1) {
							ani.AniSpriteAnimator.Play ("Punch_R");
						} else if (Camera_Pos == 2) {
							ani.AniSpriteAnimator.Play ("Punch_L");
						}

						if (Collider_Flg == true) {
							Collider_C.transform.collider.enabled = true;
						}
							
							Punch_jimen (0);

					} else if (Attack_Pos == 1) {
							ani.AniSpriteAnimator.Play ("Punch_L");
								if (Collider_Flg == true) {
									Collider_L.transform.collider.enabled = true;
								}

							Punch_jimen (1);

						} else if (Attack_Pos == 2) {
							ani.AniSpriteAnimator.Play ("Punch_R");
				            if (Collider_Flg == true) {
								Collider_R.transform.collider.enabled = true;
							}
							
							Punch_jimen (2);
						}

				}				
		  }

			if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				if (frame.eventInfo == "Back_shock_once") {
					Manager.SendMessage ("Back_shock_once");
				}
			
				// punch_end is the hand-off back to the attack loop through Punch_end.
				if (frame.eventInfo == "punch_back") {

					ani.AniSpriteAnimator.Play ("Punch_Back");
				
				}
				if (frame.eventInfo == "punch_end") {

					Punch_end ();
				}
			}


			if (clip.name == "Boomeran_Motion1") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				// Reveals the boomerang held in hand. The boopos frames below then pin it to fixed
				// points so it follows the throwing arm.
				if (frame.eventInfo == "Go_Motion2") {

					ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage ("OnSound");
				}
			}
			if (clip.name == "Boomeran_Motion2") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);


				
				if (frame.eventInfo == "boopos0") {				
					
						Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
				}
				if (frame.eventInfo == "boopos1") {

						Boomeran.transform.position = new Vector3 (-1.0f, -1.25f, 14.0f);
				}
				if (frame.eventInfo == "boopos2") {

						Boomeran.transform.position = new Vector3 (-1.05f, -1.25f, 14.0f);	
				}
				if (frame.eventInfo == "boopos3") {

					    Boomeran.transform.position = new Vector3 (-1.05f, -0.85f, 14.0f);
				}
				if (frame.eventInfo == "boopos4") {
		
					    Boomeran.transform.position = new Vector3 (-1.05f, -1.35f, 14.0f);
				}
				if (frame.eventInfo == "boopos5") {

						Boomeran.transform.position = new Vector3 (-1.05f, -1.3f, 14.0f);

				}
				if (frame.eventInfo == "Loop_cnt") {
				
						if (Boomeran_Cnt < 2) {
							Boomeran_Cnt++;
						} else {
				
							// Third pass done. The boomerang is hidden and posed at its release
							// point before Boomeran_Motion3 shows the throw.
							ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
							Boomeran_Cnt = 0;
				
							Boomeran.transform.renderer.enabled = false;
							Boomeran.transform.position = new Vector3 (0.0f, -2.0f, 14.0f);
							Boomeran.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 115.0f);
							Boomeran.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
						}
			 	}
			}
			if (clip.name == "Boomeran_Motion3") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

				if (frame.eventInfo == "Throw_OnDisp") {
					Throw.transform.renderer.enabled = true;
				}

				// Release frame: the flight and the enemy's recoil run as two coroutines at once.
				// The flight coroutine is the one that calls attack_next.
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
	/// Only the Jump_Stand frame of Jump_Efect is handled. It cuts the current enemy clip and
	/// switches to Jump_Stand while the effect starts fading.
	/// </summary>
	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){

		if (GameOver == false) {
			if (clip.name == "Jump_Efect") { 
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
			
				if (frame.eventInfo == "Jump_Stand") {
					ani.AniSpriteAnimator.Stop ();
					ani.AniSpriteAnimator.Play ("Jump_Stand");
					JumpEfect.SendMessage ("Transparent_Start");
				}
			}
		}   
	}

	//    //JumpState
	void Jump() {


		if (GameOver == false) {
			// The set continues only when anim_fall's landing reaches Jump_jimen, which calls
			// attack_next.
			StartCoroutine (JumpStart ());
		}  
	}

	/// <summary>
	/// First jump of a set: a forward hop of z+6, a crouch to y -4, a leap to y 20, a reposition
	/// above the player at z -1, then the fall.
	/// </summary>
	IEnumerator JumpStart() {
		if (GameOver == false) {
			
			// At AnimeUp 4 this becomes 0, so the hop tween is instant, while the fixed 0.2 s wait
			// before it stays.
			jump_yieldTime = 0.2f - (AnimeUp * 0.05f);
			yield return new WaitForSeconds (0.2f);
			
			Go.to (ani.transform, jump_yieldTime, new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6.0f))
			);
			
			yield return new WaitForSeconds (jump_yieldTime);
			
			//adjust jump speed according to spped up
			audio.clip = sound_jump;
			audio.Play ();
			ani.AniSpriteAnimator.Play ("Jump_Before");
			// Example at AnimeUp 0: jump_speed 0.5 gives a crouch of 0.5 / 26 × 2 ≈ 0.038 s and a
			// leap of about 0.462 s. The crouch is a fixed 1/13 of the total.
			jump_speed = 0.5f - (AnimeUp * 0.025f);
			jump_change_speed = (jump_speed / 26.0f) * 2.0f;
			jump_speed = jump_speed - jump_change_speed;
			
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ()
			       	.position (new Vector3 (ani.transform.position.x, -4.0f, ani.transform.position.z))
			       	.onComplete (theTween => {
				
				ani.AniSpriteAnimator.Play ("Jump_Start");
				
				
			})
			);
			
			yield return new WaitForSeconds (jump_change_speed);
			
			Go.to (ani.transform, jump_speed, new GoTweenConfig ()
			       	.position (new Vector3 (ani.transform.position.x, 20.0f, ani.transform.position.z))
			       	.onComplete (theTween => {
				
					
				audio.clip = sound_fall;
				audio.Play ();
				armin_pos = Armin.transform.position;
				
				// Random.Range(3, 5) returns 3 or 4, so a centred player can be hit from either
				// side. Otherwise the side is fixed by the player's x.
				if (armin_pos.x < 1.25f && armin_pos.x > -1.25f) {
					     Attack_Pos = UnityEngine.Random.Range (3, 5);
				}else if(armin_pos.x < -1.25f) {
						Attack_Pos = 4;
				}else if(armin_pos.x > -1.25f) {
						Attack_Pos = 3;
				}
				
				shadow_speed = 0.5f;
				
				shadow.transform.renderer.enabled = true;
				
				shadow.transform.scaleTo (shadow_speed, shadow.transform.lossyScale * 3.5f);
			

				Warning [3].SendMessage ("OnSound");

				// Each side covers the centre lane plus one outer lane, which is why two warnings
				// light and the enemy is placed at x = ±1.
				if (Attack_Pos == 3) {
						Warning [1].transform.renderer.enabled = true;
						Warning [2].transform.renderer.enabled = true;
					    shadow.transform.position = new Vector3 (1.0f, shadow.transform.position.y, shadow.transform.position.z);
					    ani.transform.position = new Vector3 (1.0f, 15.0f, -1.0f);
				} else if (Attack_Pos == 4) {
					
						Warning [0].transform.renderer.enabled = true;
						Warning [1].transform.renderer.enabled = true;
					    shadow.transform.position = new Vector3 (-1.0f, shadow.transform.position.y, shadow.transform.position.z);
						ani.transform.position = new Vector3 (-1.0f, 15.0f, -1.0f);

				} 

				// Warning time before the drop: 0.6 s at AnimeUp 0, down to 0.3 s at AnimeUp 4.
				jump_yieldTime = 0.6f - (AnimeUp * 0.075f);
				
				wait (jump_yieldTime, () => {
					anim_fall ();
				});
				
			})
			);
		
			yield return 0;

		}
	}

	void Jump_Second() {
		if (GameOver == false) {
			
			StartCoroutine (JumpStart_Second ());
			
		}
	}

	/// <summary>
	/// Follow-up jump in the same set: no forward hop, and its 0.2 s pre-wait and 0.6 s warning
	/// time stay fixed whatever AnimeUp is.
	/// </summary>
	IEnumerator JumpStart_Second() {

		if (GameOver == false) {

			jump_yieldTime = 0.2f;
			yield return new WaitForSeconds (jump_yieldTime);
			jump_speed = 0.5f - (AnimeUp * 0.025f);
			jump_change_speed = (jump_speed / 26.0f) * 2.0f;
			jump_speed = jump_speed - jump_change_speed;

			audio.clip = sound_jump;
			audio.Play ();

			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ()
			       	.position (new Vector3 (ani.transform.position.x, -4.0f, ani.transform.position.z))
			       	.onComplete (theTween => {
				
				ani.AniSpriteAnimator.Play ("Jump_Start");
	
			})
			);
		 
			 yield return new WaitForSeconds (jump_change_speed);
			

			 Go.to (ani.transform, jump_speed, new GoTweenConfig ()
			       	.position (new Vector3 (ani.transform.position.x, 20.0f, ani.transform.position.z))
			       	.onComplete (theTween => {
				
				//Sounds
				audio.clip = sound_fall;
				audio.Play ();

				armin_pos = Armin.transform.position;
				
				if (armin_pos.x < 1.25f && armin_pos.x > -1.25f) {
					Attack_Pos = UnityEngine.Random.Range (3, 5);
				}else if(armin_pos.x < -1.25f) {
					Attack_Pos = 4;
				}else if(armin_pos.x > -1.25f) {
					Attack_Pos = 3;
				}
				
				shadow_speed = 0.5f;
				
				shadow.transform.renderer.enabled = true;
				
				shadow.transform.scaleTo (shadow_speed, shadow.transform.lossyScale * 3.5f);
				

				Warning [3].SendMessage ("OnSound");

				if (Attack_Pos == 3) {
					Warning [1].transform.renderer.enabled = true;
					Warning [2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3 (1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3 (1.0f, 15.0f, -1.0f);
				} else if (Attack_Pos == 4) {
					
					Warning [0].transform.renderer.enabled = true;
					Warning [1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3 (-1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3 (-1.0f, 15.0f, -1.0f);
				} 
			

				jump_yieldTime = 0.6f;
				wait (jump_yieldTime, () => {
					
					anim_fall ();
					
				});
				
			})
			);

		    yield return (0);
		  }
	}

	/// <summary>
	/// Drop from y 15 to the ground at y -6 in 0.2 s. Ground effects follow 0.05 s after touchdown,
	/// and colliders open at 0.245 s.
	/// </summary>
	void anim_fall() {
		if (GameOver == false) {
			
			Warning [3].SendMessage ("OffSound");

			for (int i = 0; i <= 2; i++) {
				Warning [i].transform.renderer.enabled = false;
			}

			ani.AniSpriteAnimator.Play ("Jump_Foot1");
			
			Go.to (ani.transform, 0.2f, new GoTweenConfig ()
			       	.position (new Vector3 (ani.transform.position.x, -6.0f, ani.transform.position.z))
			       	.onComplete (theTween => {
				
				ani.AniSpriteAnimator.Play ("Jump_Foot2");
				
				wait (0.05f, () => {
					Jump_jimen ();
				});
				
				// Jump_jimen schedules Collider_False 0.3 s after its own 0.05 s start, so the
				// landing colliders are live from about 0.245 s to 0.35 s after touchdown.
				wait (0.245f, () => {
				
					if (Attack_Pos == 3 && Collider_Flg == true) {
						Collider_C.transform.collider.enabled = true;
						Collider_R.transform.collider.enabled = true;
					}
					if (Attack_Pos == 4 && Collider_Flg == true) {
						Collider_C.transform.collider.enabled = true;
						Collider_L.transform.collider.enabled = true;
					}
				});
				
				
			})
			);
	    }
	}


	void Jump_jimen() {
		if (GameOver == false) {
			
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7.0f, 0.0f);

			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1.0f);
			SmokeSprite.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7.0f, -1.0f);
			
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			// Send_Pos is 3 or 4 here, telling Mud and Smoke which side was hit.
			Send_Pos = Attack_Pos;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo (1.0f, 1.0f);
			
			Armin_Controller.SendMessage ("Jump_while");

			Camera.main.SendMessage ("GoUp");
			Manager.SendMessage ("Back_shock_H");
			
			JumpEfect.SendMessage ("Renderer_True");
			
			
			
			if (Item_flg == true) {
					if (Bulet_gold == false) {
							Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
							Item_flg = false;
					} else {
							Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
							Item_flg = false;
					}
					
			}
			
			// The next step, usually a Jump_Down or Jump_Second, starts at the landing, in
			// parallel with the collider window and the effects.
			Foward_Support_Anime = 1;
			attack_next ();
			
			wait (0.3f, () => {
				Collider_False();
			});

		}
	}
		
	/// <summary>
	/// Return run after a jump, recentering x to 0. Example from the landing z of -1 to 15: 16 ×
	/// 0.085 = 1.36 s. A target of 5 leaves Foward_Support_Anime at the 1 set by Jump_jimen.
	/// </summary>
	void Jump_Down(float downPosition) {
		if (GameOver == false) {
			
			speed = (downPosition - ani.transform.position.z) * 0.085f;
			
			
			Go.to (ani.transform, speed, new GoTweenConfig ()
			        .position (new Vector3 (0.0f, ani.transform.position.y, downPosition))
			        .onComplete (c => {
				
				if (downPosition == 15.0f) {
						Foward_Support_Anime = 2;
				}else if(downPosition == 10.0f){
						Foward_Support_Anime = 1;
				}
				
				attack_next ();
			   })
			);
		}
	}

	/// <summary>
	/// Support entry after a jump. Its rate of 0.075 per unit differs from Jump_Down's 0.085.
	/// </summary>
	void Jump_Down_Support() {
		if (GameOver == false) {

			speed = (15.0f - ani.transform.position.z) * 0.075f;

			JumpEfect.SendMessage ("Up_Distance",15.0f);
			
			Go.to (ani.transform, speed, new GoTweenConfig ()
			       	.position (new Vector3 (0.0f, ani.transform.position.y, 15.0f))
			       	.onComplete (c => {

				attack_next ();
			})
			);
		}
	}

	void Jump_Down15() {

		if (GameOver == false) {

			Jump_Down (15.0f);
			JumpEfect.SendMessage ("Up_Distance",15.0f);
		}
	}

	void Jump_Down10() {

		if (GameOver == false) {
			Jump_Down (10.0f);
			JumpEfect.SendMessage ("Up_Distance",10.0f);
		}
	}

	void Jump_Down5() {

		if (GameOver == false) {
			Jump_Down (5.0f);
			JumpEfect.SendMessage ("Up_Distance",5.0f);
		} 
	}
	//    //PunchState
	void Punch_Center() {
		// These three messages only set Camera_Pos. It is read when the next punch_change frame
		// picks the lane 0 clip.
		Camera_Pos = 0;
	}
	
	void Punch_Left() {
		Camera_Pos = 1;		
	}
	
	void Punch_Right() {		
		Camera_Pos = 2;	
	}
	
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

	/// <summary>
	/// Each punch coroutine sets punch_yieldTime, starts the wind-up clip and chains three z
	/// tweens. Punch_Down later reuses whichever punch_yieldTime was written last.
	/// </summary>
	public IEnumerator PunchStart() {

		if (GameOver == false) {
			
			// At AnimeUp 0 this gives 0.72 s for the second leg and 0.12 s for the third.
			punch_yieldTime = 0.72f - (AnimeUp * 0.05f);
			yield return new WaitForSeconds (0.5f);
			ani.AniSpriteAnimator.Play("Punch2");

			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1.0f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 3.0f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 8.0f)));
			// The chain runs the legs back to back: a snap to z 1, a slide to z 3, then a move
			// back to z 8.
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}  
	}

	public IEnumerator PunchStart2() {

		if (GameOver == false) {		
			// At AnimeUp 0 this gives 0.6 s, so the final leg toward z 6 takes 0.1 s.
			punch_yieldTime = 0.6f - (AnimeUp * 0.05f);		
			yield return new WaitForSeconds (0.2f);
			ani.AniSpriteAnimator.Play("Punch2");

		GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1.0f)));
		GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 3.0f)));
		GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 6.0f)));
		GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
		chain.play();

		}  
	}

	public IEnumerator PunchStart3() {
		
		if (GameOver == false) {		
			punch_yieldTime = 0.6f - (AnimeUp * 0.05f);			
			yield return new WaitForSeconds (0.0f);
			ani.AniSpriteAnimator.Play("Punch3");

		GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1.0f)));
		GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 3.0f)));
		GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 4.0f)));
		GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
		chain.play();

		}
	}
        
    /// <summary>
    /// The parameter shadows the Attack_Pos field. The lane comes from the caller, and Send_Pos
    /// carries it to Mud, Smoke and the item drop.
    /// </summary>
    void Punch_jimen(int Attack_Pos) {
		if (GameOver == false) {

			audio.clip = sound_hand;
			audio.Play ();

			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7.0f, 1.0f);

			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1.0f);
			SmokeSprite.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7.0f, 0.0f);


			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;

			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);


			// Closes the punch colliders 0.25 s after they opened on the punch_change frame.
			wait (0.25f, () => {
			
				if (Item_flg == true) {
					if (Bulet_gold == false) {
						Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
						Item_flg = false;
					}
				
				}
				Collider_C.transform.collider.enabled = false; //later time
				Collider_L.transform.collider.enabled = false; //later time
				Collider_R.transform.collider.enabled = false; //later time
			});
		}
	}

	/// <summary>
	/// Reached from the punch_end frame of the lane clip. Foward_Support_Anime 0 selects
	/// Down_Support if support comes next.
	/// </summary>
	void Punch_end() {

		if (GameOver == false) {
				Foward_Support_Anime = 0;
				attack_next ();
		}
	}

	void Punch_Down() {

		if (GameOver == false) {
			ani.AniSpriteAnimator.Play ("Punch_Run_Back");

			// Example at AnimeUp 0 after Punch3: 0.6 − 0.2 = 0.4 s back to z 15.
			Go.to (ani.transform, punch_yieldTime -0.2f, new GoTweenConfig ()
			      	.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
			      	.onComplete (theTween => {
				Foward_Support_Anime = 3;
				attack_next ();
			})
			); 
		}
	}
    //BoomeranState

	void Boomeran_Animetion() {
		if (GameOver == false) {
			StartCoroutine (Boomeran_Start ());
		}
	}
	

	/// <summary>
	/// Not guarded by GameOver. The delay leads into the Boomeran_Motion1 frame events.
	/// </summary>
	public IEnumerator Boomeran_Start() {
		yield return new WaitForSeconds (0.2f);
	    ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}

	/// <summary>
	/// Recoil during the throw: back to z 21 over 0.45 s, then Run15 and a return to z 15 over 0.15
	/// s.
	/// </summary>
	public IEnumerator Boomeran_AniBack() {
	    speed = 0.45000002f;
	        Go.to (ani.transform, speed, new GoTweenConfig () //retreat
	        	.position (new Vector3 (ani.transform.position.x,ani.transform.position.y, 21.0f))
	           );
			yield return new WaitForSeconds (speed);
	        speed = 0.15f;			
			ani.AniSpriteAnimator.Play("Run15");

		     Go.to (ani.transform, speed, new GoTweenConfig () //return
			    	.position (new Vector3(ani.transform.position.x,ani.transform.position.y, 15.0f)));
	}

	/// <summary>
	/// Boomerang flight in three equal legs of boomeran_yieldTime: a rise toward the player, a hit
	/// on the ground across all three lanes, and an exit past the camera. The exit leg starts after
	/// two legs whether or not the impact callback has run.
	/// </summary>
	public IEnumerator Boomeran_Rotation() {

		Warning [3].SendMessage ("OnSound");

		for (int i=0; i<=2; i++){
			Warning[i].transform.renderer.enabled = true;
		}

		// Example at AnimeUp 2: 0.22 − 0.01 = 0.21 s per leg, about 0.63 s of flight.
		boomeran_yieldTime = 0.22f - (AnimeUp * 0.005f);
		//to jump hight
		Go.to(Boomeran.transform, boomeran_yieldTime,new GoTweenConfig()
		      	.position(new Vector3(0.0f, -4.0f, 7.5f))
		      	.rotation(new Vector3(0.0f, 0.0f, 147.5f))
		      	.scale(new Vector3(2.0f,2.0f,1.0f))
		);
		 
		 yield return new WaitForSeconds (boomeran_yieldTime);

		//to jimen
		Go.to(Boomeran.transform,boomeran_yieldTime, new GoTweenConfig()
			      	.position(new Vector3(0.0f, -6.0f, 1.0f))
			      	.rotation(new Vector3(0.0f, 0.0f, 180.0f))
			      	.onComplete(theTween => {
			Warning [3].SendMessage ("OffSound");
			for (int i=0; i<=2; i++){
				Warning[i].transform.renderer.enabled = false;
			}
			// With Collider_Flg off the throw still flies, but no bottom colliders, mud, smoke or
			// item drop happen.
			if(Collider_Flg == true){
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				// 5 is the boomerang impact code sent to Mud2 and Smoke, separate from the lane
				// codes 0 to 4.
				Send_Pos = 5;
				Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
				SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				
				Mud2.SendMessage("Mud_Punishing2",Send_Pos);
				Smoke.SendMessage ("Scale_Bigger" ,Send_Pos);
				wait (0.25f, () => {
						Collider_False();							
						if (Item_flg == true) {
							armin_pos = Armin.transform.position;
							if (armin_pos.x < 1.25f && armin_pos.x > -1.25f) {
								// Int Random.Range(1, 3) gives 1 or 2 when the player is centred.
								// Otherwise the drop position sent is 0.
								Send_Pos = UnityEngine.Random.Range (1, 3);
							}else {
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
				});
			}
		}));

	 	yield return new WaitForSeconds (boomeran_yieldTime);

	Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
	          	.position(new Vector3(0.0f, -8.0f, -5.5f))
	          	.onComplete(theTween =>{

			Boomeran.SendMessage ("OffSound");
			Boomeran.renderer.enabled = false;
			// Restores the in-hand pose that the boopos0 frame uses, ready for the next
			// Boomeran_Animetion step.
			Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
			Boomeran.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 70.0f);
			Boomeran.transform.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
			
			Foward_Support_Anime = 2;
			attack_next ();
			
		})
	);

	}
    //End


	void Speed_Up() {
		// Caps the level at 4: the increment happens only from 3 or below. Each increase also arms
		// the one-shot ray.
		if (AnimeUp <= 3) {
			AnimeUp++;
			Ray_flg = true; //-> Ray cast
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

        void Speed_Down() {

			// Floors the level at 0. Camera.main is told the new level after each change.
			if( AnimeUp > 0 ){
				AnimeUp--;
				Camera.main.SendMessage( "AnimeSpeed", AnimeUp );
			}

        }

        /// <summary>
        /// Takes effect at the next step boundary in attack_next, which switches to attacks_clear.
        /// </summary>
        void Clear() {
			Clear_flg = true;
			Collider_Flg = false;
        }

        /// <summary>
        /// Raises Support for attack_next to act on, and disables hits while the support set runs.
        /// </summary>
        void Fiver_Start() {
			Support = true;
			Collider_Flg = false;
        }


		/// <summary>
		/// Restarts the whole approach after three seconds. The support set ended without
		/// scheduling anything further.
		/// </summary>
		void Fiver_End() {
		    FiverTime = false;
			Collider_Flg = true;


		    	wait(3.0f, () =>{
		        	Start_Animation();
		        });
		}

		/// <summary>
		/// Only the third press sets gold bullets. Nothing in this class clears Bulet_gold, so
		/// later drops stay gold.
		/// </summary>
		void ShotBtnPush(){
			shotbtn_cnt++;
			if (shotbtn_cnt == 3) {
				Bulet_gold = true;
			}
		}

		void Item_Come() {
			Item_flg = true;
		}



	//Wait function
	void wait(float sec, System.Action cb) {

		// Callbacks run on this MonoBehaviour's coroutines, so deactivating or destroying the
		// GameObject drops any that are pending.
		StartCoroutine (myWaitForSeconds (sec, cb));
	}

	IEnumerator myWaitForSeconds(float sec, System.Action cb) { 
		yield return new WaitForSeconds(sec);
		if (cb != null)cb();
	}
	
	/// <summary>
	/// aTime advances at half of real time. While the ratio is 0.4 or below the loop does not
	/// yield, so it jumps to 0.4 within one frame. With sec 2 it then brightens from 0.4 to 1 over
	/// about 2.4 s.
	/// </summary>
	public IEnumerator GoRGBA255( tk2dSprite sprite, float sec, System.Action cb ){ 



			float aTime = 0.0f; //実行時間
			while(aTime < sec)
			{
				aTime += Time.deltaTime/2;
				if(aTime / sec > 0.4f){
					sprite.color = new Color(aTime/sec,aTime/sec,aTime/sec, sprite.color.a);
					yield return 0;
				}

			}
			if (cb != null)cb();
			yield return 0;

	}
	
	/// <summary>
	/// The loop is bounded by aTime reaching 0.5 and does not use sec. At half real-time speed that
	/// is about one second, taking the colour from 1 down to about 0.5 grey.
	/// </summary>
	public IEnumerator GoRGBA40( tk2dSprite sprite, float sec, System.Action cb ){ 
		
		
		
		float aTime = 0.0f; //実行時間
		while(aTime < 0.5f)
		{
			aTime += Time.deltaTime/2;
			
			sprite.color = new Color(1.0f - aTime ,1.0f - aTime,1.0f - aTime, sprite.color.a);
			yield return 0;
			
		}
		if (cb != null)cb();
		yield return 0;
		
	}
}
