/*
 * Runs a boss character through scripted attack sequences, moving it along the z axis with Go
 * tweens and switching tk2d sprite clips. Each sequence is a list of method names: attack_next
 * invokes one name at a time, and each step finishes by calling attack_next again from a tween
 * callback, a timed wait or an animation frame event. Frame events from three sprite animators go
 * to handlers that change clips, show lane warnings, enable hit colliders and message manager,
 * helper, camera and effect objects. Methods such as Clear, Fiver_Start, Speed_Up and Item_Come
 * set flags that attack_next reads between steps. Those flags divert the loop into short support
 * or clear sequences, picked by the Foward_Support_Anime value the last step left behind.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Ani_Controller_17men : MonoBehaviour {
	//スクリプト呼び出し
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private Charged_Flash Flash;
	private Ani_Human_Efect human_efect;
	
	/// <summary>
	/// Lane of the current hit. Punches use 0 for centre, 1 for left and 2 for right. Jump landings
	/// use 3 for centre plus right and 4 for centre plus left. The jump coroutines write it and
	/// anim_fall and Jump_jimen read it later.
	/// </summary>
	private int Attack_Pos;
	private int Attack_Cnt;
	/// <summary>
	/// Lane code passed to Mud, Smoke and Manager messages. Each attack overwrites it: punches copy
	/// their lane, the boomerang uses 5, and item drops after the boomerang or charged attack use
	/// 0, 1 or 2.
	/// </summary>
	public int Send_Pos;
	/// <summary>
	/// Speed level, held between 0 and 4 by Speed_Up and Speed_Down. Higher levels shorten punch
	/// and boomerang timings: PunchStart4's main retreat takes 0.52 s at level 0 and 0.32 s at
	/// level 4.
	/// </summary>
	public int AnimeUp;
	private int Attack_Num;
	/// <summary>
	/// Set to 0, 1 or 2 by Punch_Center, Punch_Left and Punch_Right. It is read only for centre
	/// punches, where 0 plays Punch_C, 1 plays Punch_R and 2 plays Punch_L.
	/// </summary>
	private int Camera_Pos;
	/// <summary>
	/// Counts Loop_cnt frame events in Boomeran_Motion2. It goes 0, 1, 2, and on the third event it
	/// resets to 0 and the throw clip starts.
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
	/// Gates every collider enable, so attacks still animate but cannot hit while it is false.
	/// Clear and Fiver_Start clear it and Fiver_End sets it again. The lines that disable colliders
	/// do not check it.
	/// </summary>
	public bool Collider_Flg = true;
	private bool GameOver;
	/// <summary>
	/// While true, Up and UpPlayer do nothing.
	/// </summary>
	public bool FiverTime;
	/// <summary>
	/// Set by Fiver_Start. The next attack_next sees it and calls attack_setup, which clears it and
	/// loads an attacks_no sequence in place of the rest of the current set.
	/// </summary>
	public bool Support;
	/// <summary>
	/// True while an attacks_no sequence is running. When that sequence ends, attack_next sends
	/// Wire_Action instead of starting a new attack set.
	/// </summary>
	public bool Support_Anime;
	public bool Ray_flg;
	/// <summary>
	/// Set by Clear. Like Support, it diverts the next attack_next, but it loads an attacks_clear
	/// sequence instead.
	/// </summary>
	public bool Clear_flg;
	/// <summary>
	/// True while the attacks_clear sequence runs. When that sequence ends, attack_next starts
	/// Clear_Animation instead of looping.
	/// </summary>
	public bool Clear_Anime;
	public bool Clear_Logo;
	/// <summary>
	/// Becomes true when shotbtn_cnt reaches exactly 3. From then on, item drops send
	/// Bullet_Lift_Came2 instead of Bullet_Lift_Came.
	/// </summary>
	public bool Bulet_gold;
	/// <summary>
	/// Allows one item drop. The first impact that sees it true sends a Bullet_Lift_Came message
	/// and clears it, and only Item_Come sets it again.
	/// </summary>
	public bool Item_flg = true;
	
	/// <summary>
	/// Records where the last finished step left the character and indexes attacks_no and
	/// attacks_clear. The values are 0 after Up, Punch_end or Down10; 1 after Jump_jimen or
	/// Jump_Down10; 2 after Jump_Down15, the boomerang, Charged_End or Stay_wait05f_bug; 3 after
	/// Down15 or Punch_Down; 4 after Stay.
	/// </summary>
	public int Foward_Support_Anime;
	public int shotbtn_cnt;

//------------------攻撃の配列-------------------
	private string[][]
	attacks0 = new[]{//ジャンプ攻撃後、端に戻って走りながら攻撃
	 new string[] {"UpPlayer", "Jump", "Jump_Down5", "Jump_Second", "Jump_Down10","Charged_Animetion","UpPlayer", "Punch4", "Punch4", "Punch_Down","Boomeran_Animetion","Stay_wait05f"}
	,new string[] {"UpPlayer", "Stay_wait05f","Punch4", "Punch4", "Punch_Down","Boomeran_Animetion","UpPlayer", "Jump",  "Jump_Down10","UpPlayer", "Punch4", "Punch_Down","Charged_Animetion"}
	,new string[] {"UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down10","UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump", "Jump_Down15","Boomeran_Animetion"}
	,new string[] {"UpPlayer", "Jump", "Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","Stay_wait05f","Jump_Second", "Jump_Down5",  "Jump_Second", "Jump_Down10","UpPlayer", "Punch4", "Punch_Down","Boomeran_Animetion"}
	,new string[] {"UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15","Charged_Animetion", "Boomeran_Animetion","Boomeran_Animetion","UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15","Boomeran_Animetion","Stay_wait05f"}
	,new string[] {"UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15","UpPlayer", "Punch4", "Punch4","Punch_Down","Charged_Animetion","UpPlayer", "Jump", "Jump_Down15","Charged_Animetion", "Boomeran_Animetion","Boomeran_Animetion","UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15","Boomeran_Animetion","Stay_wait05f"}
	};
	
	/// <summary>
	/// Indexed by Foward_Support_Anime, so it must keep five entries for the values 0 to 4. Each
	/// entry first brings the character back toward z 15 from wherever the last step ended, then
	/// waits.
	/// </summary>
	private string[][]
	attacks_no = new[]{
	new string[] {"Down_Support", "Stay_wait5f"},
	new string[] {"Jump_Down_Support", "Stay_wait5f"},
	new string[] {"Stay_wait5f"},
	new string[] {"Stay_wait5f_Down"},
	new string[] {"Stay_wait05f_bug"}
	};
	
	/// <summary>
	/// Same indexing as attacks_no, with shorter waits. It is used once the clear flag is set, so
	/// the clear fade-out starts soon after.
	/// </summary>
	private string[][]
	attacks_clear = new[]{
	new string[] {"Down_Support", "Stay_wait01f"},
	new string[] {"Jump_Down_Support", "Stay_wait01f"},
	new string[] {"Stay_wait01f"},
	new string[] {"Stay_wait01f_Down"},
	new string[] {"Stay_wait01f_bug","Stay_wait01f"}
	};
	
	//indexの何番目の攻撃の配列を使うか
	public int attack_number_first;
	/// <summary>
	/// The previous attacks0 index. attack_setup rerolls until the new pick differs from it. It
	/// starts at 0, so the very first set is never attacks0[0].
	/// </summary>
	public int attack_number_second;
	
	/// <summary>
	/// The names of the sequence now running. attack_next reads entries by now_attack_point and
	/// passes them to Invoke, so each entry must match a parameterless method of this class.
	/// </summary>
	public ArrayList attack_set_array;
	/// <summary>
	/// Index of the next entry to invoke. It equals attack_set_array.Count once the last step has
	/// been started.
	/// </summary>
	public int now_attack_point;
	
	/// <summary>
	/// Private setters; the component fields are assigned only through these.
	/// </summary>
	private void setAni(Ani o){ani = o;}
	private void setShadow(Shadow o){shadow = o;}
	private void setAni_jump_efect(Ani_jump_efect o){jumpefect = o;}
	private void setCharged_Flash(Charged_Flash o){Flash = o;}
	private void setAni_Human_Efect(Ani_Human_Efect o){human_efect = o;}
	
		
	//-------------
	//1stAnime
	//-------------
	void Start () {
		//タイムスケールが0になる恐れ？があるので修正
		Time.timeScale = 1;
		
		// The list has to exist before Start_Animation, because attack_setup clears it on the
		// first attack.
		attack_set_array = new ArrayList();
		
		// Assigning, rather than adding, makes each handler the only frame-event callback of its
		// animator. All attack progress that depends on clip frames goes through these three
		// handlers.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		
		// Saves the boomerang's starting position; the throw later moves, rotates and rescales the
		// object.
		Boomeran_pos = Boomeran.transform.position;
		
		// The intro below starts the attack loop, so no attack runs until it completes.
		Start_Animation();
	}
	
	
	private void Start_Animation(){
		//一応最初に止まっているアニメをPLAYしとく。
		//その後、absの座標をPLAY
		
		if(GameOver == false){
			ani.AniSpriteAnimator.Play("Run15");
			// The fade-in runs alongside the intro tweens below, and its callback is empty.
			StartCoroutine(GoRGBA255(ani.AniSprite,2f,delegate { }));
			wait(1f, delegate {
				// The character walks to z 15 over 2 s. Counting the 1 s delays before and after,
				// the first attack set starts about 4 s after Start.
				Go.to( ani.transform, 2f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 15f), false ).onComplete( delegate(AbstractGoTween theTween)
				{ wait(1f, delegate {
							ani_attack();
					});
					
				} ) );
			});
		}
	}
	
	/// <summary>
	/// Plays the run clip, then after 1 s walks the character away and dims it through
	/// FeverEnd_FadeOut.
	/// </summary>
	private void FeverEnd_Animation(){
		if(GameOver == false){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, FeverEnd_FadeOut);
		}
	}
	
	private void Clear_Animation(){
		if(GameOver == false){
			// Hits are turned off before the exit walk, so the leaving character cannot damage
			// anything.
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, Clear_FadeOut);
		}
	}
	
	/// <summary>
	/// Entry point for a new attack set. When attack_setup takes the support or clear branch, it
	/// has already called attack_next, which moved now_attack_point to 1. The zero check then stops
	/// the set from being started twice.
	/// </summary>
	void ani_attack(){
		if(GameOver == false){
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}
	
	//攻撃setを決める。どの配列使うか
	void attack_setup(){
		// Builds the next sequence into attack_set_array and resets the pointer. The normal branch
		// only fills the list. The support and clear branches fill it and also start it, because
		// they are reached from attack_next in the middle of a set.
		if(GameOver == false){
			attack_set_array.Clear();//最初にクリアしてみよう
			
			now_attack_point = 0;//攻撃順０に戻す。	
			
			//Supportでなくラスト以外ならば、
			if(Clear_flg == false){
				//Helper出してないならば
				if(Support == false){
					
						//最後のanimeUp以外は0 
						if(AnimeUp >= 0){
							//アニメパターンをランダムに決める
							
							//最初の同じnumberは弾く。
							
							attack_number_first = UnityEngine.Random.Range(0, attacks0.Length);
							
							// attacks0 has six entries, so this reroll ends quickly. For example,
							// if the previous set was 2 and the roll gives 2 again, it rolls until
							// another index appears.
							while(attack_number_first == attack_number_second){
								attack_number_first = UnityEngine.Random.Range(0, attacks0.Length);
							}
							//次の為にとっておく
							attack_number_second = attack_number_first;
							
							
							//配列攻撃1つ目（index_ran)の配列
							string[] nextAnime_array = attacks0[attack_number_first];
							
							//1つ目の配列を攻撃set配列に
	 						foreach(string require in nextAnime_array){
								// Copies the names, so attack_set_array holds its own list of
								// steps and the table itself is left as it is.
								attack_set_array.Add(require);
							}
							
						}
				}
				//Helper出しているならば
				else{
					// Clearing Support here lets the following attack_next calls run the new
					// sequence instead of diverting again. Support_Anime tells attack_next what to
					// do once the sequence is finished.
					Support = false;	
					Support_Anime = true;
					
					// The support sequence depends on where the last step stopped. For example,
					// after Jump_jimen the value is 1, which picks Jump_Down_Support followed by
					// Stay_wait5f.
					string[] nextAnime_array = attacks_no[Foward_Support_Anime];

					foreach(string require in nextAnime_array){
						attack_set_array.Add(require);
					}
					
					// Started directly, because this branch is reached from attack_next and
					// nothing else would advance the new list.
					attack_next();
					//指定アニメ終了後にSupport_Animeをfalseに
					//ほんで上に戻って通常の状態に戻す
					return;
				}
			}
			//Supportかつ、ラストならば
			else{
				// Same pattern as the support branch: the flag is consumed, and Clear_Anime marks
				// the short sequence so that its end triggers Clear_Animation.
				Clear_flg = false;
				Clear_Anime = true;
				
				string[] nextAnime_array = attacks_clear[Foward_Support_Anime];

				foreach(string require in nextAnime_array){
					attack_set_array.Add(require);
				}
				attack_next();
				return;
			}
		}
	}
	
	/// <summary>
	/// Advances the loop by one step. Pending Clear or Support requests are checked first and
	/// replace the rest of the current set. At the end of a set, it starts a new random set, hands
	/// off to the helper, or plays the clear exit, depending on which flag marked the set.
	/// </summary>
	void attack_next(){
		if(GameOver == false){
			//まだsetの最後じゃないならば、
			if(Clear_flg == false){
				if(Support == false){
					// The set is exhausted; the flags below decide what follows.
					if(now_attack_point == attack_set_array.Count){
						if (Clear_Anime == false){
							if (Support_Anime == false){
								// Normal case: pick a new attacks0 set, so the loop keeps running
								// with no outside input.
								ani_attack();
							}
							else{
								// The support sequence has finished. The loop stops here, because
								// no new set is started; Fiver_End later restarts it through
								// Start_Animation.
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime = false;
							}
						}
						else{
							// The clear sequence has finished. The exit animation runs and the
							// attack loop does not continue.
							Clear_Animation();
							Clear_Anime = false;
						}
					}
				
					else{
						
						string nextAttackStr = (string)attack_set_array[now_attack_point];
						
						// Invoke schedules the named method rather than running it inside this
						// call, and a misspelled entry never calls a step, so the chain stops.
						Invoke(nextAttackStr, 0);
						// The pointer moves before the step's completion calls attack_next again,
						// so that call reads the following entry.
						now_attack_point++;
					}
				}
				else{
					// A support request arrived in the middle of a set. attack_setup abandons the
					// remaining steps and starts the support sequence.
					attack_setup();
				}
			}
			else{
				attack_setup();
			}
		}
	}
	
	//--------------
	//ここからAnimation----------------
	//up系//

	
	void Collider_False(){
		// Turns off all six hit colliders, ground and upper. Impacts call it after their short hit
		// window.
		Collider_C_Bottom.collider.enabled = false;
		Collider_L_Bottom.collider.enabled = false;
		Collider_R_Bottom.collider.enabled = false;
		
		Collider_C.collider.enabled = false;
		Collider_L.collider.enabled = false;
		Collider_R.collider.enabled = false;
	}
	
	//-------
	//--アップ--
	//---- Action
	void Up(float upkyori){
		// Moves the character forward to z upkyori. For example, from 15 to 2: 13 × 0.023076924 ≈
		// 0.3, divided by speed_up 1.5 gives a 0.2 s tween.
		if(GameOver == false){
			if(FiverTime == false){
				speed_up = 1.5f;
				speed = ((ani.transform.position.z - upkyori)*0.023076924f/speed_up);
				
				Go.to( ani.transform, speed, 
				      new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,upkyori), false ).onComplete( 
				      delegate(AbstractGoTween theTween){
						// The character is now forward at z 2, so a support sequence would start
						// with Down_Support.
						Foward_Support_Anime = 0;
						attack_next();
					})
				);

			}
		}
	}
	
	//---アニメ
	void UpPlayer(){
		// Only picks the run clip; nothing moves here. The Up_Start or Up_Start_Stay frame event
		// in that clip calls Up(2), and Up's tween completion advances the sequence.
		if(GameOver == false){
			if(FiverTime == false){
				audio.clip = sound_come;
				audio.Play();
				// At z 15 or beyond, the clip that fires Up_Start is used. Closer positions use
				// Run_Stay, which fires Up_Start_Stay.
				if(ani.transform.position.z >= 15){
					ani.AniSpriteAnimator.Play("Run_Up");
				}
				else{
					ani.AniSpriteAnimator.Play("Run_Stay");
				}
			}
		}
	}
	
	//down系//
	//---- Action
	void Down(float downPosition){
		if(GameOver == false){
			// Duration grows with the distance back. For example, from z 2 to 15: 13 × 0.07692308
			// ≈ 1 s.
			speed = (downPosition - ani.transform.position.z)*0.07692308f;
			
			Go.to( ani.transform, speed, 
		      new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,downPosition), false ).onComplete( delegate(AbstractGoTween theTween){
					// Exact comparisons work because only the literals 15 and 10 are passed in.
					// Any other target leaves the previous support index in place.
					if(downPosition == 15){
						Foward_Support_Anime = 3;
					}
					else if(downPosition == 10){
						Foward_Support_Anime = 0;
					}
					attack_next();
					}) 
				);
			
		}
	}
		
     //just play
		void Down_Support(){
			// Returns to z 15 and advances without changing Foward_Support_Anime. Used as the
			// first step of a support or clear sequence.
			if(GameOver == false){
				speed = (15 - ani.transform.position.z)*0.07692308f;
				ani.AniSpriteAnimator.Play("Run_Back");
				Go.to( ani.transform, speed, 
				      new GoTweenConfig().position(
					new Vector3( ani.transform.position.x, ani.transform.position.y,15), false ).onComplete( 
					delegate(AbstractGoTween theTween){
						attack_next();
						}) 
				);
			}
		}
	
	//---- Motion
	void Down15(){
		if(GameOver == false){
			// The tween starts before the clip changes. Both happen in the same call, so the
			// character is already backing up while Run_Back plays.
			Down(15);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	
	void Down10(){
		if(GameOver == false){
			Down(10);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
	//stay系//
	//---- Action
	void Stay(float wait_num){
		if(GameOver == false){
			// Exact float comparison: only a character standing exactly at z 15 gets Run15, and
			// positions such as 15.1 get Run5.
			if(ani.transform.position.z == 15){
				ani.AniSpriteAnimator.Play("Run15");
			}
			else{
				ani.AniSpriteAnimator.Play("Run5");
			}
			wait( wait_num, delegate {
				// Every Stay variant leaves index 4, so a support sequence requested next begins
				// with Stay_wait05f_bug.
				Foward_Support_Anime = 4;
				attack_next();
			});
		}
	}
	
	//---- Motion
	void Stay_wait03f(){
		Stay(0.3f);
	}
	void Stay_wait05f(){
		Stay(0.5f);
	}
	void Stay_wait1f(){
		Stay(1);
	}
	void Stay_wait2f(){
		Stay(2);
	}
	void Stay_wait5f(){
		// Stay replaces this clip straight away with Run15 or Run5, depending on z.
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5);
	}
	void Stay_wait5f_Down(){
		Stay(5);
	}
	
	void Stay_wait01f(){
		ani.AniSpriteAnimator.Play("Run15");
		// Waits 0.5 s, the same as Stay_wait05f.
		Stay(0.5f);
	}
	void Stay_wait01f_Down(){
		Stay(0.5f);
	}
	
	void Stay_wait01f_bug(){
		// Nudges the character to z 15.1 over 0.1 s and advances after the same delay, without
		// setting Foward_Support_Anime.
		Go.to( ani.transform, 0.1f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,15.1f), false ) );
		
		wait( 0.1f, delegate {
			attack_next();
		});
	}
	
	void Stay_wait05f_bug(){
		// Drifts to z 15.1 over 5 s and advances only when the drift ends, so the character is at
		// 15.1 when the next step starts.
		Go.to( ani.transform, 5f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,15.1f), false ) );
		
		wait( 5, delegate {
			Foward_Support_Anime = 2;
			attack_next();
		});
	}

	//--------------
	//Animation End
	//--------------

	
	
	
// Frame
	void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
	// Reacts to frame events from the main animator. Each clip family has its own events, and
	// several of them start the next phase of a step: Up_Start begins the forward run,
	// punch_change lands the punch, punch_end finishes it, and Throw_Hidden launches the
	// boomerang.
	if(GameOver == false){
		if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") { // Animation name
            tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
            if (frame.eventInfo == "Up_Start") { // The event info
				// UpPlayer's forward run starts here, timed to the clip frame rather than to the
				// call.
				Up(2);
            }
            if (frame.eventInfo == "Up_Start_Stay") { // The event info
				// From a stationary start, the clip switches to Run5 before the run so that the
				// character is shown running while it advances.
				ani.AniSpriteAnimator.Play("Run5");
				Up(2);
            }
			// Fires only once per Ray_flg, which Speed_Up sets. The ray effect therefore appears
			// once after each speed increase.
			if (frame.eventInfo == "Ray_Cast" && Ray_flg == true) { // The event info
				//tween的オブジェクト(ray)のrender I/O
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
		
		if(clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3" || clip.name == "Punch4" || clip.name == "Punch5"){
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			// Picks the punch lane from the player's x position at this frame. Between -1.25 and
			// 1.25 is centre (0), below -1.25 is left (1), and 1.25 or above is right (2). An x of
			// exactly -1.25 matches no branch, so the previous lane is kept and no warning is
			// shown.
			if (frame.eventInfo == "Punch_diverging") {
				armin_pos = Armin.transform.position;
				
				// Warning[3] is only messaged for sound, while Warning[0] to Warning[2] are the
				// visible left, centre and right markers.
				Warning[3].SendMessage("OnSound");
				
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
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
			
			// The impact frame: warnings go off, the lane-specific punch clip plays, and the
			// matching collider is enabled. Punch_jimen turns that collider off again 0.25 s
			// later.
			if(frame.eventInfo == "punch_change"){
				Warning[3].SendMessage("OffSound");
				for(int i = 0; i <= 2; i++){
					Warning[i].transform.renderer.enabled = false;
				}
				
					// Only centre punches consult Camera_Pos to choose the punch clip; side
					// punches always play their own lane's clip.
					if (Attack_Pos == 0){
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play("Punch_C");
						}
						else if(Camera_Pos == 1){
							ani.AniSpriteAnimator.Play("Punch_R");
						}
						else if(Camera_Pos == 2){
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						if(Collider_Flg == true){
							Collider_C.collider.enabled = true;
						}
						Punch_jimen(0);
					}
					else if (Attack_Pos == 1){
						ani.AniSpriteAnimator.Play("Punch_L");
						if(Collider_Flg == true){
							Collider_L.collider.enabled = true;
						}
						Punch_jimen(1);
					}
					else if (Attack_Pos == 2){
						ani.AniSpriteAnimator.Play("Punch_R");
						if(Collider_Flg == true){
							Collider_R.collider.enabled = true;
						}
						Punch_jimen(2);
					}
			}
		}
		
		if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			if(frame.eventInfo == "Back_shock_once") {
				Manager.SendMessage("Back_shock_once");
			}
			
			// Punch_Back is the same clip family, so its punch_end frame still reaches this
			// handler and ends the punch step.
			if(frame.eventInfo == "punch_back") {
				ani.AniSpriteAnimator.Play("Punch_Back");
			}
			if(frame.eventInfo == "punch_end"){
				Punch_end();
			}
		}
		
		if(clip.name == "Boomeran_Motion1"){
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			// The wind-up hands over to the spinning clip and shows the boomerang, which the
			// boopos events then place frame by frame.
			if(frame.eventInfo == "Go_Motion2"){
				ani.AniSpriteAnimator.Play("Boomeran_Motion2");
				Boomeran.transform.renderer.enabled = true;
				Boomeran.SendMessage("OnSound");
			}
		}
		
		if(clip.name == "Boomeran_Motion2"){
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			if(frame.eventInfo == "boopos0"){
				// Each boopos event moves the boomerang to a fixed spot on the spin path. The
				// positions are fixed world coordinates, not relative to the character.
				Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
			}
			if(frame.eventInfo == "boopos1"){
				Boomeran.transform.position = new Vector3(-1f,-1.25f,14);
			}
			if(frame.eventInfo == "boopos2"){
				Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14);
			}
			if(frame.eventInfo == "boopos3"){
				Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14);
			}
			if(frame.eventInfo == "boopos4"){
				Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14);
			}
			if(frame.eventInfo == "boopos5"){
				Boomeran.transform.position = new Vector3(-1.05f,-1.3f,14);
			}
			if(frame.eventInfo == "Loop_cnt"){
				// Motion2 loops until this event has fired three times (counter 0 → 1 → 2 →
				// switch). The boomerang is then hidden and set to the throw start pose: at (0,
				// -2, 14), turned 115° and scaled 1.5.
				if(Boomeran_Cnt < 2){
					Boomeran_Cnt++;
				}else{
					ani.AniSpriteAnimator.Play("Boomeran_Motion3");
					Boomeran_Cnt = 0;
					Boomeran.transform.renderer.enabled = false;
					Boomeran.transform.position = new Vector3(0,-2,14);
					Boomeran.transform.rotation = Quaternion.Euler(0, 0, 115);
					Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1);
				}
			}
		}
		if(clip.name == "Boomeran_Motion3"){
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			if(frame.eventInfo == "Throw_OnDisp"){
				Throw.transform.renderer.enabled = true;
			}
			// The moment of release: the throw sprite hides and the boomerang reappears. Its
			// flight and the character's step back run as two separate coroutines.
			if(frame.eventInfo == "Throw_Hidden"){
				Boomeran.SendMessage("OnSound2");
				Throw.transform.renderer.enabled = false;
				Boomeran.transform.renderer.enabled = true;
				StartCoroutine(Boomeran_Rotation());
				StartCoroutine(Boomeran_AniBack());
			}
		}
	}
 }
	
	void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		// Handles the jump effect animator. At the Jump_Stand frame, the character is forced into
		// the standing-up clip and the effect is told to fade.
		if(GameOver == false){
			if(clip.name == "Jump_Efect"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Jump_Stand") {
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}
	
	
	//山なりの強攻撃
	//上と下で並べる
	//UP
	void Jump(){
		// The jump is a sequence of timed tweens in a coroutine, so this returns at once. The step
		// ends through anim_fall and Jump_jimen.
		if(GameOver == false){
			StartCoroutine(JumpStart());
		}
	}
	
	private IEnumerator JumpStart () {
		if(GameOver == false){
		// The 0.2 s pause below comes before the 0.195 s forward hop; jump_yieldTime is reused
		// later for the fall delay.
		jump_yieldTime = 0.195f;

		yield return new WaitForSeconds(0.20f);
		
		// Hops 6 units forward. Since UpPlayer leaves the character at z 2, this usually ends near
		// z 8.
		Go.to( ani.transform, jump_yieldTime, 
		      new GoTweenConfig().position(new Vector3( ani.transform.position.x,ani.transform.position.y, ani.transform.position.z+6), false )
		);
		
		yield return new WaitForSeconds(jump_yieldTime);
		
		audio.clip = sound_jump;
		audio.Play();
		ani.AniSpriteAnimator.Play("Jump_Before");
		
		// The 0.475 s jump is split 2/26 to 24/26. The crouch toward y -4 takes about 0.0365 s and
		// the rise to y 20 about 0.4385 s.
		jump_speed = 0.475f;
		jump_change_speed = jump_speed/26*2;
		jump_speed = jump_speed - jump_change_speed;
		
		Go.to( ani.transform, jump_change_speed, 
				new GoTweenConfig().position(new Vector3( ani.transform.position.x,-4f, ani.transform.position.z), false )
				.onComplete( delegate(AbstractGoTween theTween){
							ani.AniSpriteAnimator.Play("Jump_Start");
				})
			);
		
		yield return new WaitForSeconds(jump_change_speed);
		
		Go.to( ani.transform, jump_speed, 
				new GoTweenConfig().position(new Vector3( ani.transform.position.x,20f, ani.transform.position.z), false )
				.onComplete( delegate(AbstractGoTween theTween){
					audio.clip = sound_fall;
					audio.Play();
					
					// The player's x at the top of the jump chooses the landing side. Left of
					// -1.25 gives 4 (left plus centre), 1.25 or more gives 3 (right plus centre),
					// and the centre band picks 3 or 4 at random, because the int Range excludes
					// 5.
					armin_pos = Armin.transform.position;
					
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = UnityEngine.Random.Range(3,5);	
					}
					else if(armin_pos.x < -1.25){
						Attack_Pos = 4;
					}
					else if(armin_pos.x > -1.25){
						Attack_Pos = 3;
					}
					
					shadow_speed = 0.495f;
					
					shadow.transform.renderer.enabled = true;
					// The shadow grows 3.5× over 0.495 s as a landing marker. Jump_jimen hides it
					// and puts the scale back.
					shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale*3.5f);
					
					Warning[3].SendMessage("OnSound");
					
					if(Attack_Pos == 3){
						Warning[1].transform.renderer.enabled = true;
						Warning[2].transform.renderer.enabled = true;
						
						shadow.transform.position = new Vector3(
							1,
							shadow.transform.position.y,
							shadow.transform.position.z);
						
						// While off screen, the character is moved above the chosen side at x 1, y
						// 15, z -1. Every later Jump_Down step therefore starts from z -1.
						ani.transform.position = new Vector3(1,15,-1);
					}else if(Attack_Pos == 4){
						Warning[0].transform.renderer.enabled = true;
						Warning[1].transform.renderer.enabled = true;
						
						shadow.transform.position = new Vector3(
							-1,
							shadow.transform.position.y,
							shadow.transform.position.z);
						
						ani.transform.position = new Vector3(-1,15,-1);
					}
					
					jump_yieldTime = 0.525f;
					// The fall starts 0.525 s after the character reaches the top, which gives the
					// warnings time to show.
					wait(jump_yieldTime, delegate {
						anim_fall();
					});
				})
			);
		
		yield return 0;
		}
	}
	
	void Jump_Second(){
		if(GameOver == false){
			StartCoroutine(JumpStart_Second());
		}
	}
	
	//下で１個並べる
	private IEnumerator JumpStart_Second () {
		// Same as JumpStart, but with a 0.1 s lead-in and no forward hop, so the jump starts from
		// the current z.
		if(GameOver == false){
		jump_yieldTime = 0.1f;

		yield return new WaitForSeconds(jump_yieldTime);
		
		ani.AniSpriteAnimator.Play("Jump_Before");
		
		jump_speed = 0.475f;
		jump_change_speed = jump_speed/26*2;
		jump_speed = jump_speed - jump_change_speed;
		
		
		audio.clip = sound_jump;
		audio.Play();
				
		Go.to( ani.transform, jump_change_speed, 
				new GoTweenConfig().position(new Vector3( ani.transform.position.x,-4f, ani.transform.position.z), false )
				.onComplete( delegate(AbstractGoTween theTween){
							ani.AniSpriteAnimator.Play("Jump_Start");
				})
			);
		
		yield return new WaitForSeconds(jump_change_speed);
		
		Go.to( ani.transform, jump_speed, 
				new GoTweenConfig().position(new Vector3( ani.transform.position.x,20f, ani.transform.position.z), false )
				.onComplete( delegate(AbstractGoTween theTween){
					audio.clip = sound_fall;
					audio.Play();
					
					armin_pos = Armin.transform.position;
					
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = UnityEngine.Random.Range(3,5);	
					}
					else if(armin_pos.x < -1.25){
						Attack_Pos = 4;
					}
					else if(armin_pos.x > -1.25){
						Attack_Pos = 3;
					}
					
					shadow_speed = 0.495f;
					
					shadow.transform.renderer.enabled = true;
					shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale*3.5f);
					
					Warning[3].SendMessage("OnSound");
					
					if(Attack_Pos == 3){
						Warning[1].transform.renderer.enabled = true;
						Warning[2].transform.renderer.enabled = true;
						
						shadow.transform.position = new Vector3(
							1,
							shadow.transform.position.y,
							shadow.transform.position.z);
						
						ani.transform.position = new Vector3(1,15,-1);
					}else if(Attack_Pos == 4){
						Warning[0].transform.renderer.enabled = true;
						Warning[1].transform.renderer.enabled = true;
						
						shadow.transform.position = new Vector3(
							-1,
							shadow.transform.position.y,
							shadow.transform.position.z);
						
						ani.transform.position = new Vector3(-1,15,-1);
					}
					
					jump_yieldTime = 0.525f;
					wait(jump_yieldTime, delegate {
						anim_fall();
					});
				})
			);
		
		yield return 0;
		}
	}
	
	//down
	
	void anim_fall(){
		// Drops to y -6 in 0.2 s. The impact effects come 0.05 s after touchdown, and the side
		// colliders turn on at 0.245 s. Jump_jimen's Collider_False runs 0.3 s after its own call,
		// so the colliders are live for roughly 0.1 s.
		if(GameOver == false){
			Warning[3].SendMessage("OffSound");
			
			for(int i = 0; i <= 2; i++){
				Warning[i].transform.renderer.enabled = false;
			}
	
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			Go.to( ani.transform, 0.2f, 
				new GoTweenConfig().position(new Vector3( ani.transform.position.x, -6, ani.transform.position.z), false )
				.onComplete( delegate(AbstractGoTween theTween){
					ani.AniSpriteAnimator.Play("Jump_Foot2");
					
					wait(0.05f, delegate {
						Jump_jimen();
					});
				
					wait(0.245f, delegate {
						// Lane 3 hits centre and right, and lane 4 hits centre and left, matching
						// the warnings lit before the fall.
						if(Attack_Pos == 3 && Collider_Flg == true){
							Collider_C.collider.enabled = true;
							Collider_R.collider.enabled = true;
						}
						if(Attack_Pos == 4 && Collider_Flg == true){
							Collider_C.collider.enabled = true;
							Collider_L.collider.enabled = true;
						}
					});

				})
			);
		}
	}
	
	void Jump_jimen(){
		// Landing impact: resets and shows the mud and smoke at y -7, forwards the lane, hides the
		// shadow, shakes the camera, and drops an item if one is allowed.
		if(GameOver == false){
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7,0);
			
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1,1,1,1);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,-1);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Send_Pos = Attack_Pos;
			
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo(1f, 1f);
			
			Armin_Controller.SendMessage("Jump_while");
			Camera.main.SendMessage("GoUp");

			Manager.SendMessage("Back_shock_H");
			
			JumpEfect.SendMessage("Renderer_True");
			
			if(Item_flg == true){
				if(Bulet_gold == false){
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				}else{
					Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}
			
			Foward_Support_Anime = 1;
			// The next step, usually a Jump_Down, starts immediately, while the landing colliders
			// and effects are still running on their timers.
			attack_next();
			
			wait(0.3f, delegate { Collider_False(); });
		}
	}
	
	//---base
	void Jump_Down(float downPosition){
		if(GameOver == false){
			// Duration grows with the distance back. From the landing at z -1: Jump_Down5 takes 6
			// × 0.075 = 0.45 s, Jump_Down10 0.825 s, and Jump_Down15 1.2 s.
			speed = (downPosition - ani.transform.position.z)*0.075f;
		
			Go.to( ani.transform, speed, 
		      new GoTweenConfig().position(new Vector3( 0, ani.transform.position.y,downPosition), false ).onComplete( delegate(AbstractGoTween c){
					if(downPosition == 15){
						Foward_Support_Anime = 2;
					}
					else if(downPosition == 10){
						Foward_Support_Anime = 1;
					}
					attack_next();
					}) 
				);
		}
	}
	
		void Jump_Down_Support(){
			if(GameOver == false){
				// Support version of Jump_Down15: returns to x 0, z 15 and advances without
				// changing Foward_Support_Anime.
				speed = (15 - ani.transform.position.z) * 0.075f;
				JumpEfect.SendMessage("Up_Distance", 15f);
				
				Go.to( ani.transform, speed, 
			      new GoTweenConfig().position(new Vector3( 0, ani.transform.position.y,15), false ).onComplete( 
			      	delegate(AbstractGoTween c){
						attack_next();
						}
					) 
				);
				
			}
		}
	
	//---motion
	void Jump_Down15(){
		
		if(GameOver == false){
			Jump_Down(15);
			JumpEfect.SendMessage("Up_Distance", 15f);
		}
	}
	
	void Jump_Down10(){
		if(GameOver == false){
			Jump_Down(10);
			JumpEfect.SendMessage("Up_Distance", 10f);
		}
	}
	
	void Jump_Down5(){
		if(GameOver == false){
			Jump_Down(5);
			JumpEfect.SendMessage("Up_Distance", 5f);
		}
	}
	
	
	
	/// <summary>
	/// Set from outside through messages. They only affect which clip a centre punch plays.
	/// </summary>
	void Punch_Center(){Camera_Pos = 0;}
	void Punch_Left(){Camera_Pos = 1;}
	void Punch_Right(){Camera_Pos = 2;}
	
	
	void Punch(){
		if(GameOver == false){
			StartCoroutine(PunchStart());
		}
	}
	
	void Punch2(){
		if(GameOver == false){
			StartCoroutine(PunchStart2());
		}
	}
	
	void Punch3(){
		if(GameOver == false){
			StartCoroutine(PunchStart3());
		}
	}
	
	void Punch4(){
		if(GameOver == false){
			StartCoroutine(PunchStart4());
		}
	}	
	
	void Punch5(){
		if(GameOver == false){
			StartCoroutine(PunchStart5());
		}
	}
	
	public IEnumerator PunchStart(){
		// Starts an approach and pull-back chain: z 1 in 0.05 s, z 3 over punch_yieldTime, then z
		// 8 over punch_yieldTime - 0.6. At speed level 0 that last leg is 0.12 s. The step ends
		// through the punch clip's frame events, not through this chain.
		if(GameOver == false){
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.5f);
			
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,1), false ));
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,3), false ));
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.6f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,8), false ));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
             chain.play();
		}
	}
	
	public IEnumerator PunchStart2(){
		if(GameOver == false){
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0.2f);
			
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,1), false ));
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,3), false ));
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.5f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,6), false ));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
             chain.play();
		}
	}
	
	public IEnumerator PunchStart3(){
		if(GameOver == false){
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0f);
			
			ani.AniSpriteAnimator.Play("Punch3");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,1), false ));
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,3), false ));
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.5f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,4), false ));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
             chain.play();
		}
	}
	
	public IEnumerator PunchStart4(){
		// The punch used in every attacks0 set. At speed level 0 it reaches z 1 in 0.05 s, then z
		// 2 in 0.52 s, then z 4 in 0.22 s.
		if(GameOver == false){
			// Also read later by Punch_Down, so the punch timing set here carries over to the
			// retreat that follows.
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0f);
			
			ani.AniSpriteAnimator.Play("Punch4");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,1), false ));
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,2), false ));
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.3f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,4), false ));
			
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
             chain.play();
		}
	}
	
	public IEnumerator PunchStart5(){
		if(GameOver == false){
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0f);
			
			ani.AniSpriteAnimator.Play("Punch5");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,1), false ));
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,2), false ));
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.3f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,4), false ));
			
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
             chain.play();
		}
	}
	
	void Punch_jimen(int Attack_Pos){
		// The parameter hides the field of the same name; only the lane passed in is copied to
		// Send_Pos.
		if(GameOver == false){
			audio.clip = sound_hand;
			audio.Play();
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1,1,1,1);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, 0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			// The upper colliders stay on for 0.25 s after impact, and the item drop is sent at
			// the same time.
			wait(0.25f, delegate {
				
				if(Item_flg == true){
					if(Bulet_gold == false){
						Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					}else{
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
	
	void Punch_end(){
		if(GameOver == false){
			// The character ends close to the front, so index 0 makes any support sequence start
			// with Down_Support.
			Foward_Support_Anime = 0;
			attack_next();
		}
	}
	
	void Punch_Down(){
		if(GameOver == false){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			
			// Runs back to z 15 over the last punch's punch_yieldTime minus 0.2. After PunchStart4
			// at speed level 0 that is 0.32 s.
			Go.to( ani.transform, punch_yieldTime-0.2f, 
		      new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,15), false ).onComplete( delegate(AbstractGoTween theTween){
					Foward_Support_Anime = 3;
					attack_next();
					}
					
					) 
				);
			
		}
	}
	
	//---
	//ブーメランの出だし。
	void Boomeran_Animetion(){
		// Only the wind-up clip starts here. The rest of the throw is driven by frame events:
		// Go_Motion2, the Loop_cnt count and Throw_Hidden. The step ends in Boomeran_Rotation's
		// last tween.
		if(GameOver == false){
			StartCoroutine(Boomeran_Start());
		}
	}
	
	public IEnumerator Boomeran_Start(){
		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}
	
	public IEnumerator Boomeran_AniBack(){
		// The character steps back to z 21 in 0.45 s while the boomerang flies, then returns to z
		// 15 in 0.15 s with the Run15 clip.
		speed = 0.45000002f;
		
		Go.to( ani.transform, speed, 
		      new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y,21f), false ) );
		
		yield return new WaitForSeconds(speed);
		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		
		Go.to( ani.transform, speed, 
		      new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y, 15), false ) );
	}
	
	public IEnumerator Boomeran_Rotation(){
		// All three lane warnings light, because the boomerang strikes every lane.
		Warning[3].SendMessage("OnSound");
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = true;
		}
		
		// Each of the three flight legs takes 0.22 s at speed level 0 and 0.2 s at level 4.
		boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;
		
		Go.to( Boomeran.transform, boomeran_yieldTime, 
			new GoTweenConfig().position(new Vector3( 0f, -4f ,7.5f), false ).rotation(new Vector3( 0f, 0 ,147.5f), false ).scale(new Vector3( 2f,2f,1), false)
		);
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		// Second leg: the boomerang hits the ground at z 1. On completion the warnings clear and
		// the ground colliders for all lanes switch on.
		Go.to( Boomeran.transform, boomeran_yieldTime, 
			new GoTweenConfig().position(new Vector3( 0f, -6f ,1), false ).rotation(new Vector3( 0f, 0 ,180f), false )
			.onComplete( delegate(AbstractGoTween c){
				
				Warning[3].SendMessage("OffSound");
				for(int i = 0; i <= 2; i++){
					Warning[i].transform.renderer.enabled = false;
				}
				
					//mud!!
				if(Collider_Flg == true){
					Collider_C_Bottom.collider.enabled = true;
					Collider_L_Bottom.collider.enabled = true;
					Collider_R_Bottom.collider.enabled = true;
					
					Send_Pos = 5;
					Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
					SmokeSprite.color = new Color(1,1,1,1);
					Mud2.transform.renderer.enabled = true;
					Smoke.transform.renderer.enabled = true;
					
					Mud2.SendMessage("Mud_Punishing2", Send_Pos);//プレゼントに当たらない様にミスって下で当てる。
					Smoke.SendMessage("Scale_Bigger", Send_Pos);
					
					wait(0.25f, delegate{
						Collider_False();
						
						if(Item_flg == true){
							armin_pos = Armin.transform.position;
							
							if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
							// A player in the centre band gets the item in lane 1 or 2 at random,
							// since the int Range excludes 3. Anywhere else, lane 0 is used.
							Send_Pos = UnityEngine.Random.Range(1,3);	
							}
							else{
								Send_Pos = 0;
							}
							
							if(Item_flg == true){
								if(Bulet_gold == false){
									Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
									Item_flg = false;
								}else{
									Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
									Item_flg = false;
								}
							}

						}
					});
				}
			}
			)
		);
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		// Third leg: the boomerang flies off toward z -5.5. It is then hidden and put back at its
		// first boopos spot, turned 70° and scaled 1.2, ready for the next throw.
		Go.to( Boomeran.transform, boomeran_yieldTime, 
			new GoTweenConfig().position(new Vector3( 0f, -8f ,-5.5f), false )
			.onComplete( delegate(AbstractGoTween c){
				
				Boomeran.SendMessage("OffSound");
				
				Boomeran.renderer.enabled = false;
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
					Boomeran.transform.rotation = Quaternion.Euler(0, 0, 70);
					Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1);
				
				Foward_Support_Anime = 2;
				attack_next();
			} ) 
		);
	}
	
// Frame
	void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		// The charged attack's step ends only when the flash clip reaches its Flash_Big frame.
		if(GameOver == false){
		if(clip.name == "Charged_Flash"){
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			if(frame.eventInfo == "Flash_Big") {
				StartCoroutine(Charged_End());
			}
		}
		}
	}
	
	void Charged_Animetion(){
		// The attack is a long coroutine of timed phases: wind-up, slide to a side, hook throw, a
		// three-lane sweep, an item drop and a closing flash.
		if(GameOver == false){
			StartCoroutine(Charged_Start());
		}
	}
		
		
	private IEnumerator Charged_Start(){
		audio.clip = sound_come;
		audio.Play();
		
		ani.AniSpriteAnimator.Play("Jump_Before");
		
		// 0 attacks from the right side (x 9) and sweeps right to left; 1 mirrors it from x -9 and
		// sweeps left to right.
		int charged_attackdirection = UnityEngine.Random.Range(0,2);
		
		
		// Pulls forward to z 11 in 0.1 s, then picks the facing clip on completion.
		Go.to( ani.transform, 0.1f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y, 11), false )
		     .onComplete( delegate(AbstractGoTween theTween){
					if(charged_attackdirection == 0){
						ani.AniSpriteAnimator.Play("Charged_Fead");
					}
					else{
						ani.AniSpriteAnimator.Play("Charged_Fead_left");
					}
		     })
		 );
		
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
			
		// Hook and cut sprite are mirrored by a 180° y rotation and placed on the chosen side. The
		// offsets stored here give the distance the cut sprite and hook move later.
		if(charged_attackdirection == 0){
			Fook.transform.rotation = Quaternion.Euler(0, 0, 0);
			
			Ani_Human.transform.rotation = Quaternion.Euler(0, 0, 0);
			
			Fook.transform.localPosition = new Vector3(1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(1,-0.45f,1.25f);
			
			charged_attack = 9;
			charged_attacknum = 0;
			charged_attack_human = -1;
			charged_attack_fook = -2;
			
		}else{
			Fook.transform.rotation = Quaternion.Euler(0, 180, 0);
			
			Ani_Human.transform.rotation = Quaternion.Euler(0, 180, 0);
			
			Fook.transform.localPosition = new Vector3(-1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1,-0.45f,1.25f);
			
			charged_attack = -9;
			charged_attacknum = 1;
			charged_attack_human = 1;
			charged_attack_fook = 2;
			
		}
		
		// Slides to the chosen side at z 2 in 0.2 s, inside the 0.4 s wait that follows.
		Go.to( ani.transform, 0.2f, new GoTweenConfig().position(new Vector3( charged_attack, ani.transform.position.y, 2), false ));
		
		yield return new WaitForSeconds(0.4f);
		
		ani.transform.rotation = Quaternion.Euler(0, 0, 0);
		Warning[3].SendMessage("OnSound");	
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = true;
		}

		yield return new WaitForSeconds(0.3f);
		
		// Sends the hook out to the centre. The warnings stay visible for 0.3 s more before the
		// cut.
		Go.to( Fook.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(0f,-0.6f,1.5f), false ));
		
		Warning[3].SendMessage("OffSound");
		audio.clip = soundfook;
		audio.Play();
		         
		yield return new WaitForSeconds(0.3f);
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = false;
		}
				
		
		Go.to( Ani_Human.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human,-0.45f,1.25f), false ));
		yield return new WaitForSeconds(0.1f);
		
		Go.to( Fook.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook,-0.6f,1.5f), false ));
		
		// Sweep from right to left: each ground collider is live for about 0.08 s in turn, with
		// the sound and the cut effect on the centre hit.
		if(charged_attacknum == 0){
					Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
					SmokeSprite.color = new Color(1,1,1,1);
			
			yield return new WaitForSeconds(0.08f);
			
			if(Collider_Flg == true){
				Collider_R_Bottom.collider.enabled = true;
			}
			//ここに音
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.08f);
			Collider_R_Bottom.collider.enabled = false;
			if(Collider_Flg == true){
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			// Send_Pos is not set inside this coroutine, so the smoke gets whatever lane the
			// previous attack left.
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler(0, 0, 0);
			
			human_efect.transform.localPosition = new Vector3(0f,-0.06f,0.1f);
			
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds(0.08f);
			
			
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg == true){
				Collider_L_Bottom.collider.enabled = true;
			}
			
			yield return new WaitForSeconds(0.08f);
			Collider_L_Bottom.collider.enabled = false;		
		
			// Places the back sprite on the side opposite the attack, so that the tween below
			// moves it across toward the centre.
			Ani_Human_Back.transform.position = new Vector3(-5f,0,0);
		}else{			
				yield return new WaitForSeconds(0.08f);
				if(Collider_Flg == true){
					Collider_L_Bottom.collider.enabled = true;
				}
				
				audio.clip = sound_attack;
				audio.Play();
			
				yield return new WaitForSeconds(0.08f);
				
				Collider_L_Bottom.collider.enabled = false;
				if(Collider_Flg == true){
					Collider_C_Bottom.collider.enabled = true;
				}
				
				
				Smoke.transform.renderer.enabled = true;
				Smoke.SendMessage("Scale_Bigger", Send_Pos);
				Ani_Human.SetSprite("アニ斬り2");
				
				human_efect.transform.rotation = Quaternion.Euler(0, 180, 0);
				human_efect.transform.localPosition = new Vector3(0f,0f,0.1f);
				
				human_efect.transform.renderer.enabled = true;
				
				human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
				
				yield return new WaitForSeconds(0.08f);
			
				
				Collider_C_Bottom.collider.enabled = false;
				if(Collider_Flg == true){
					Collider_R_Bottom.collider.enabled = true;
				}
				
				yield return new WaitForSeconds(0.08f);

				Collider_R_Bottom.collider.enabled = false;
			
				Ani_Human_Back.transform.position = new Vector3(5f,0,0);
			}
			
			
		yield return new WaitForSeconds(0.08f);
		
		// Item lane choice follows the same rule as the boomerang: centre band → 1 or 2, otherwise
		// 0.
		if(Item_flg == true){
			armin_pos = Armin.transform.position;
			
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Send_Pos = UnityEngine.Random.Range(1,3);	
			}
			else{
				Send_Pos = 0;
			}
			
			if(Item_flg == true){
				if(Bulet_gold == false){
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				}else{
					Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}

		}
			
			// Moves the back sprite to (0, -4, 15) over 1 s. The flash starts 0.9 s in, just
			// before that move ends.
			Go.to( Ani_Human_Back.transform, 1f, 
				new GoTweenConfig().position(new Vector3(0,-4 , 15), false));
			
			yield return new WaitForSeconds(0.9f);
			
			Flash.transform.renderer.enabled = true;
			Flash.FlashAnimator.Play("Charged_Flash");
			
			audio.clip = soundflash;
			audio.Play();
	}
	
	private IEnumerator Charged_End(){
		
			Ani_Human.SetSprite("アニ斬り1");
			human_efect.transform.renderer.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(5f,0,0);
				
				Go.to( Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2f, 1, 1), false ));
			
			yield return new WaitForSeconds(0.2f);
			
			Flash.transform.renderer.enabled = false;
			Flash.transform.scaleTo(1f, 1f);
			
			ani.transform.position = new Vector3(0, -6, 15);
			ani.AniSpriteAnimator.Play("Run15");
		
			Foward_Support_Anime = 2;
			attack_next();
	}
	
	
	void Speed_Up(){
		// The check allows one more step from 3, so AnimeUp tops out at 4. Each increase also arms
		// one ray effect.
		if(AnimeUp <= 3){
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed", AnimeUp);
		}
	}
	void Speed_Down(){
		// Never goes below 0; the camera is told the new level.
		if(AnimeUp > 0){
		AnimeUp--;
		Camera.main.SendMessage("AnimeSpeed", AnimeUp);
		}
	}
	
	//-------
	void Clear(){
		// Hits stop at once. The sequence change waits for the next attack_next, so the step in
		// progress finishes first.
		Clear_flg = true;
		Collider_Flg = false;
	}
	
	//fiver
	void Fiver_Start(){
		// Same deferred pattern as Clear: the current step finishes, then attack_next switches to
		// a support sequence.
		Support = true;
		Collider_Flg = false;
	}
	
	void Fiver_End(){
		// Hits come back at once, but the attack loop restarts only after 3 s plus
		// Start_Animation's own intro of about 4 s.
		FiverTime = false;
		Collider_Flg = true;
		
		wait(3, delegate {
			Start_Animation();
		});
	}
	
	void ShotBtnPush(){
			// Only the third press sets Bulet_gold. Later presses still count, but nothing resets
			// the flag.
			shotbtn_cnt++;
			if(shotbtn_cnt == 3){
				Bulet_gold = true;
			}
	}
	
	void Item_Come(){
		Item_flg = true;
	}
	
	//myUtility
	
	void  wait(float sec, System.Action cb) {
		StartCoroutine (myWaitForSeconds (sec, cb));
	}

	//http://answers.unity3d.com/questions/24640/how-do-i-use-a-coroutine.html
	IEnumerator  myWaitForSeconds (float sec, System.Action cb) {
		// A null callback is allowed and just ends the wait.
		yield return new WaitForSeconds (sec);
		if (cb != null) {
			cb ();
		}
	}
	
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb) {
        // Brightens the sprite's RGB while keeping alpha. The ratio is only applied and yielded
        // once it passes 0.4. Below that, the loop spins within one frame, so the sprite jumps
        // straight to about 40% and then rises. For sec 2, the rest takes about 2.4 s, because
        // aTime grows by half of deltaTime.
        var aTime = 0.0f;
        while (aTime < sec) { // うらから加算(線形)していく
            aTime +=  Time.deltaTime/2;
            float per = aTime / sec;
            if (per > 0.4f) {
                sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
                yield return 0;
            }
        }
		if (cb != null) {
			cb ();
		}
        yield return 0;
    }
	
	//myUtility
	
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb) {
        var aTime = 0.0f;
        // Dims RGB from 1 toward 0.5 while keeping alpha. With aTime growing by half of deltaTime,
        // reaching 0.5 takes about 1 s of frames.
        while (aTime < 0.5f ) {//線形で減っていく。
            aTime +=  Time.deltaTime/2;
                sprite.color = new Color(1- aTime,1- aTime , 1- aTime , sprite.color.a);
                yield return 0;
        }
		if (cb != null) {
			cb ();
        }
        yield return 0;
    }
	
	void FeverEnd_FadeOut() {
		// Walks the character back to z 43 over 2 s while it dims.
		Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f), false));
		StartCoroutine(GoRGBA40(ani.AniSprite, 2f, delegate { }));
	}
	void Clear_FadeOut() {
		Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f), false));
		StartCoroutine(GoRGBA40(ani.AniSprite, 2f, delegate { }));
		// The clear text message is sent 2 s later, when the walk-off tween ends.
		wait(2f, delegate {
			Manager.SendMessage("Clear_moji");
		});
	}
}
