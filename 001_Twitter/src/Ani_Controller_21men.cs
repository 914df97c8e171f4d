/*
 * Drives one enemy character's attack loop: it picks a random attack pattern, runs it as a list of
 * method names one step at a time, and moves the sprite along z with Go tweens while tk2d
 * animation events time the hits. Each step reports completion by calling attack_next from a
 * tween's onComplete, a wait callback or an animation event, so the next name starts only when the
 * current step finishes. Hits appear as lane warnings, mud and smoke, plus short windows where
 * colliders are enabled. Other objects steer the loop through messages such as Speed_Up,
 * Fiver_Start, Clear and Item_Come. Foward_Support_Anime records the pose each step leaves behind,
 * and that pose picks the exit sequence when a support or clear phase cuts in.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sounds use the component's audio property, so the object needs an AudioSource; each sound swaps
/// audio.clip and calls Play, which cuts off whatever clip was playing.
/// </summary>
public class Ani_Controller_21men : MonoBehaviour {
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private Charged_Flash Flash;
	private Ani_Human_Efect human_efect;
	
	/// <summary>
	/// Start reads ani, jumpefect and Flash right away, and later steps use shadow and human_efect,
	/// so these setters must run before Start; being private, they can only be reached by name from
	/// outside.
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
	private void setAni_Human_Efect(Ani_Human_Efect o){
		human_efect = o;	
	}
	
	
	/// <summary>
	/// Lane of the current hit: 0 centre, 1 and 2 the punch sides, 3 and 4 the two jump landings;
	/// anim_fall and Jump_jimen read it after it is chosen.
	/// </summary>
	private int Attack_Pos;
	private int PunchAtPos;
	private int Send_Pos;
	/// <summary>
	/// Speed level kept between 0 and 4 by Speed_Up and Speed_Down; most timing formulas subtract a
	/// multiple of it, so higher levels mean shorter tweens and waits.
	/// </summary>
	private int AnimeUp=0;
	private int Attack_Num;
	private int Camera_Pos;
	/// <summary>
	/// Counts Loop_cnt events in Boomeran_Motion2; the third event moves on to the throw clip and
	/// resets it.
	/// </summary>
	private int Boomeran_Cnt=0;
	private float speed;
	private float speed_up;
	private float jump_speed;
	private float jump_yieldTime;
	private float punch_yieldTime;
	private float boomeran_yieldTime;
	private float shadow_speed;
	private float jump_change_speed;
	private Vector2 armin_pos;
	private Vector3 Boomeran_pos;
	/// <summary>
	/// When false, attacks still play their visuals, but no collider is enabled and the boomerang
	/// skips its ground effects and bullet message; Clear and Fiver_Start clear it, Fiver_End sets
	/// it again.
	/// </summary>
	private bool Collider_Flg= true;
	/// <summary>
	/// Lets only one bullet message go out per Item_Come: whichever hit sends one clears the flag.
	/// </summary>
	private bool Item_flg = true;
	/// <summary>
	/// Each row is one attack pattern, written as names of parameterless methods of this class that
	/// attack_next starts in order with Invoke, so a misspelt name would stall the loop. Every row
	/// ends with a Stay wait, giving a pause before ani_attack draws again. Rows 0 and 1 hold the
	/// same sequence, so that pattern fills two of the eight draws.
	/// </summary>
	private string[][] attacks0 = {new string[] {"UpPlayer", "DoublePunch", "DoublePunch2", "DoublePunch_Down", "Stay_wait1f"},
		                                new string[] {"UpPlayer", "DoublePunch", "DoublePunch2", "DoublePunch_Down", "Stay_wait1f"},
	                                        new string[] {"Stay_wait05f", "Charged_Animetion", "Stay_wait1f"},
		                                new string[] {"UpPlayer", "Jump", "Jump_Down15", "Stay_wait05f"},
	                                        new string[] {"UpPlayer", "Jump", "Jump_Down10", "Jump_Second", "Jump_Down15", "Stay_wait05f"},
		                                new string[] {"UpPlayer", "Punch", "Punch_Down", "Stay_wait05f"},
	                                        new string[] {"UpPlayer", "Punch2", "Punch3", "Punch_Down", "Stay_wait05f"},
		                                new string[] {"Boomeran_Animetion", "Stay_wait05f", "Boomeran_Animetion", "Stay_wait05f"},
                                   		 };
	
	/// <summary>
	/// Indexed by Foward_Support_Anime (0 to 4): each row first brings the character back to z 15
	/// from the pose the last step left, then holds for about 5 s before Helper_Manager gets
	/// Wire_Action.
	/// </summary>
	private string[][] attacks_no =		{ new string[] {"Down_Support", "Stay_wait5f"},
		                                new string[] {"Jump_Down_Support", "Stay_wait5f"},
		                                new string[] {"Stay_wait5f"},
		                                new string[] {"Stay_wait5f_Down"},
		                                new string[] {"Stay_wait05f_bug"},
	                                   };
	
	/// <summary>
	/// Same indexing as attacks_no, but the hold is 0.5 s (0.1 s for the last row), and
	/// Clear_Animation follows.
	/// </summary>
	private string[][] attacks_clear = { new string[] {"Down_Support", "Stay_wait01f"},
		                                new string[] {"Jump_Down_Support", "Stay_wait01f"},
		                                new string[] {"Stay_wait01f"},
		                                new string[] {"Stay_wait01f_Down"},
		                                new string[] {"Stay_wait01f_bug"},
		                                 };
	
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
	/// Indices 0 to 2 are the three lane markers, shown and hidden through their renderers; index 3
	/// only receives OnSound and OffSound.
	/// </summary>
	public GameObject[] Warning;
	public tk2dSprite Ani_Human;
	public AudioClip sound_jump;
	public AudioClip sound_fall;
	public AudioClip sound_hand;
	public AudioClip sound_come;
	public AudioClip sound_attack;
	public AudioClip soundfook;
	public AudioClip soundflash;
	public GameObject Fook;
	public GameObject Ani_Human_Back;
	
	/// <summary>
	/// Most steps return without acting while this is true; a step that does nothing never calls
	/// attack_next, so the chain stops there.
	/// </summary>
	private bool GameOver=false;
	private bool FiverTime=false;
	private bool Support=false;
	private bool Support_Anime=false;
	private bool Ray_flg=false;
	private bool Clear_flg=false;
	private bool Clear_Anime=false;
	private bool Clear_Logo=false;
	private bool Bulet_gold=false;
	/// <summary>
	/// Pose left by the last finished step: 0 after running forward, a punch or Down to 10; 1 after
	/// a jump landing or Jump_Down to 10; 2 after returning from a jump, boomerang or charged
	/// attack; 3 after a punch retreat or Down to 15; 4 after a Stay.
	/// </summary>
	private int Foward_Support_Anime=0;
	/// <summary>
	/// Counts ShotBtnPush messages; the third one switches bullet messages to the gold variant.
	/// </summary>
	private int shotbtn_cnt=0;
	
	/// <summary>
	/// Step names of the running sequence; now_attack_point is the index of the next step to start,
	/// so Count means the sequence is finished.
	/// </summary>
	public ArrayList attack_set_array;
	public int now_attack_point = 0;
	/// <summary>
	/// attack_number_second keeps the previous row, so two draws in a row never return the same row
	/// index.
	/// </summary>
	private int attack_number_first;
	private int attack_number_second;
	
	private void Start(){
		// Every delay here uses WaitForSeconds and Go tweens, which follow scaled time; a time
		// scale left at 0 by an earlier scene would freeze the whole loop.
		Time.timeScale = 1;
		attack_set_array = new ArrayList ();
		
		// Assigning (not adding) the handler makes this class the only listener for these
		// animators' frame events.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		
		Boomeran_pos = Boomeran.transform.position;
		
		Start_Animation();
	}
	
	/// <summary>
	/// Intro: fades the sprite in, waits 1 s, runs to z 15 over 2 s, waits 1 s more, then starts
	/// the first attack, about 4 s in all.
	/// </summary>
	private void Start_Animation() {
		if(GameOver == false){
			ani.AniSpriteAnimator.Play("Run15");
		
			StartCoroutine(GoRGBA255(this.ani.AniSprite, 2.0f, () => {  }));
			wait(1.0f,() => {
				Go.to (ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
			    .onComplete(theTween => {
						wait(1.0f,() => {
							// アタック開始
							ani_attack();
						});
						}));
			});
		}
	}
	
	/// <summary>
	/// Runs back to z 43 and darkens the sprite, but does not start another attack.
	/// </summary>
	private void FeverEnd_Animation() {
		if(GameOver == false){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1.0f,() => {
				Go.to (ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));
				StartCoroutine(GoRGBA40(this.ani.AniSprite, 2.0f, () => {  }));
			});
		}
	}
	
	/// <summary>
	/// Reached from attack_next once an attacks_clear sequence finishes; after the 1 s wait and 2 s
	/// more, Manager gets Clear_moji, about 3 s after the call.
	/// </summary>
	private void Clear_Animation() {
		if(GameOver == false){
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1.0f,() => {
				Go.to (ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));
				StartCoroutine(GoRGBA40(this.ani.AniSprite, 2.0f, () => {  }));
				wait(2.0f,() => {
					Manager.SendMessage("Clear_moji");
				});
			});
		}
	}
	
	/************************
	 * アタック導入
	 ************************/
	private void ani_attack() {
        // attack_setup resets the index to 0 for a normal pattern, but its support and clear
        // branches already start the first step, which moves the index to 1, so this check keeps
        // that step from starting twice.
        if (GameOver == false)
        {
            attack_setup();
            if (now_attack_point == 0) attack_next();
        }
	}
	
	
	
	
	/**********
	 * 
	 * アタック
	 * 
	 **********/
	private void attack_setup() {
        if (GameOver == false)
        {
            attack_set_array.Clear();
            now_attack_point = 0;

            
            if(Clear_flg == false){
                if (Support == false)
                {

                    // Attacks are queued at every AnimeUp level; the level only changes timing.
                    if (AnimeUp >= 0)
                    {
                        // Integer Random.Range leaves out the upper bound, so this draws 0 to 7,
                        // and the loop redraws until the row differs from the last one.
                        attack_number_first = Random.Range(0, attacks0.Length);
						while(attack_number_first == attack_number_second) attack_number_first = Random.Range(0, attacks0.Length);					
						attack_number_second = attack_number_first;
						string[] attack = attacks0 [attack_number_first];  
						foreach(string a in attack)attack_set_array.Add(a);
					}
			    }else{
					// Support branch: the list was just cleared, so the rest of any running
					// pattern is dropped and the exit row for the current pose runs instead,
					// started here directly.
					Support = false;
					Support_Anime = true;
				Debug.Log(Foward_Support_Anime);
					string[] attack = attacks_no [Foward_Support_Anime];                                                                                                                                                                                                
					foreach(string a in attack)attack_set_array.Add(a);
					attack_next();
					return;
			    }
            }else{
				Clear_flg = false;
				Clear_Anime = true;
				// Clear branch works like the support branch but takes its row from attacks_clear,
				// so the loop ends in Clear_Animation.
				string[] attack = attacks_clear [Foward_Support_Anime];
				foreach(string a in attack)attack_set_array.Add(a);
				attack_next();
				return;
			}
        }
    }

	//次のアタック
    private void attack_next()
    {
        if (GameOver == false)
        {
			if (Clear_flg == false)
			{
				if (Support == false)
				{
					// Sequence finished: a normal pattern draws a new one, a support sequence
					// hands off with Wire_Action and stops the loop, and a clear sequence runs the
					// exit animation.
					if (now_attack_point == attack_set_array.Count)
					{
						if(Clear_Anime == false){
							if(Support_Anime == false){
								ani_attack();
							}else{
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime = false;
							}
						}else{
							Clear_Animation();
							Clear_Anime = false;
						}
					}
					else
					{
						// Invoke starts the step by name with no delay; the index moves on right
						// away, so when that step later calls attack_next it gets the following
						// entry.
						string name = attack_set_array[now_attack_point] as string;
						Invoke(name, 0.0f);
						now_attack_point++;
					}
				}else{
					// A pending Support or Clear flag is handled at the next step boundary rather
					// than when the message arrives.
					attack_setup();
				}
			}else{
				attack_setup();
			}
		}
    }
	
	
	//コライダー削除
	private void Collider_False(){
		// Turns off all six hit colliders, top and bottom rows alike.
		Collider_C_Bottom.collider.enabled = false;
		Collider_L_Bottom.collider.enabled = false;
		Collider_R_Bottom.collider.enabled = false;
		Collider_C.collider.enabled = false;
		Collider_L.collider.enabled = false;
		Collider_R.collider.enabled = false;
	}
	
	
	
	
	
	/**********
	 * 
	 * 海の高さに上がる
	 * 
	 **********/
	private void Up(float upkyori) {
		if(GameOver == false && FiverTime == false){
			// Divisor grows with the speed level; e.g. from z 15 to 2 at AnimeUp 0: 13 × 0.3/13 /
			// 1.5 = 0.2 s, and at AnimeUp 4 the divisor is 2.5, giving 0.12 s.
			speed_up = (AnimeUp * 0.25f) + 1.5f;
			speed = (( ani.transform.position.z - upkyori ) * (0.3f / 13f)) / speed_up;
			Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false)
			.onComplete(theTween => {
					Foward_Support_Anime = 0;
					attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Only picks the run clip; it never calls attack_next itself. The pattern goes on when the run
	/// clip fires Up_Start or Up_Start_Stay, which calls Up(2), and Up's tween then calls
	/// attack_next.
	/// </summary>
	private void UpPlayer()
	{
		if(GameOver == false && FiverTime == false){
			audio.clip = sound_come;
			audio.Play();
			if (ani.transform.position.z >= 15)
			{
				ani.AniSpriteAnimator.Play("Run_Up");
			}
			else
			{
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
		}
	}
	
	/**********
	 * 
	 * 元の位置へ下がる
	 * 
	 **********/
	private void Down(float downPosition) {
		if(GameOver == false){
			// One second per 13 units; e.g. from z 2 back to 15 takes 1 s, and from 2 to 10 about
			// 0.62 s.
			speed = (downPosition - ani.transform.position.z ) * (1 / 13f) ;
			Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition), false)
			.onComplete(theTween => {
					// Exact float comparisons: only targets of 15 and 10 update the pose; any
					// other target leaves Foward_Support_Anime unchanged.
					if(downPosition == 15){
						Foward_Support_Anime = 3;
					}else if(downPosition == 10){
						Foward_Support_Anime = 0;
					}
					attack_next();
			}));
		}
	}
	
	private void Down_Support() {
		if(GameOver == false){
			// Same 13-units-per-second rate as Down, always to z 15, with no pose update, because
			// the support sequence ends through Wire_Action, not through a pose lookup.
			speed = ( 15 - ani.transform.position.z ) * (1 / 13f) ;
			ani.AniSpriteAnimator.Play("Run_Back");	
			Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
			.onComplete(theTween => {
					attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Down starts the tween first, then the clip is switched; the tween's onComplete continues the
	/// chain.
	/// </summary>
	private void Down15(){
		if(GameOver == false){
			Down(15);
			ani.AniSpriteAnimator.Play("Run_Back");	
		}
	}
	
	private void Down10(){
		if(GameOver == false){
			Down(10);
			ani.AniSpriteAnimator.Play("Run5");	
		}
	}
	
	/**********
	 * 
	 * 止まる
	 * 
	 **********/
	private void Stay(float wait_num) {
		if(GameOver == false){
			// Exact match on z 15 picks Run15; any other depth, such as 15.1 after the nudge
			// steps, plays Run5.
			if (ani.transform.position.z == 15)
			{
				ani.AniSpriteAnimator.Play("Run15");	
			}
			else
			{
				ani.AniSpriteAnimator.Play("Run5");	
			}
			wait(wait_num,() => {
				// After any Stay the pose is 4, so an interrupting sequence then uses the last row
				// of attacks_no or attacks_clear.
				Foward_Support_Anime = 4;
					attack_next();
			});
		}
	}
	
	private void Stay_wait03f()
	{
		Stay(.3f);
	}
	
	private void Stay_wait05f()
	{
		Stay(.5f);
	}
	
	private void Stay_wait1f()
	{
		Stay(1f);
	}
	
	private void Stay_wait2f()
	{
		Stay(2f);
	}
	
	/// <summary>
	/// Plays Run15 first, but Stay picks the clip again from the current z, so Run15 stays only
	/// when z is exactly 15.
	/// </summary>
	private void Stay_wait5f()
	{
		ani.AniSpriteAnimator.Play("Run15");	
		Stay(5f);
	}
	
	private void Stay_wait5f_Down()
	{
		Stay(5f);
	}
	
	/// <summary>
	/// Waits 0.5 s, the same as Stay_wait05f, after forcing Run15.
	/// </summary>
	private void Stay_wait01f()
	{
		ani.AniSpriteAnimator.Play("Run15");	
		Stay(.5f);
	}
	
	private void Stay_wait01f_Down()
	{
		Stay(.5f);
	}
	
	/// <summary>
	/// Moves the character to z 15.1 over 0.1 s and continues after 0.1 s with pose 2; it does not
	/// call Stay, so the clip is left unchanged.
	/// </summary>
	private void Stay_wait01f_bug()
	{
		Go.to (ani.transform, .1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false)
		);
		wait(0.1f,() => {
			Foward_Support_Anime = 2;
			attack_next();
		});
	}
	
	/// <summary>
	/// Same as Stay_wait01f_bug, but both the move to z 15.1 and the wait take 5 s.
	/// </summary>
	private void Stay_wait05f_bug()
	{
		Go.to (ani.transform, 5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false)
		);
		wait(5f,() => {
			Foward_Support_Anime = 2;
			attack_next();
		});
	}
	
	
	
	/// <summary>
	/// Dispatches frame events from the character's animator, first by clip name and then by the
	/// frame's eventInfo string; these events drive the punch, double punch and boomerang steps,
	/// which only start a clip and rely on events to finish.
	/// </summary>
	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
		if(GameOver == false){
			
			/**********
			 * 
			 * Run
			 * 
			 **********/
    	    if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
        	{
        	    // Run clips: the event that starts the forward run, plus the one-shot ray, screen
        	    // shake and footstep messages.
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        	    if (frame.eventInfo == "Up_Start")
        	    {
        	        //後ろに引いてから走る
					Up(2);
        	    }
				if (frame.eventInfo == "Up_Start_Stay")
        	    {
					ani.AniSpriteAnimator.Play("Run5");	
        	        Up(2);
        	    }
				if (frame.eventInfo == "Ray_Cast")
        	    {
					// Ray_flg is set by Speed_Up, so the ray effect fires once at the next
					// Ray_Cast event after each speed increase.
					if(Ray_flg == true){
						Efect_Ray.SendMessage("EfectRay_Enabled_True");
						Ray_flg = false;
					}
        	    }
				
				if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1")
        	    {
					Manager.SendMessage("Back_shock_once");
				}

				if (frame.eventInfo == "Sound0")
				{
					Manager.SendMessage("Sound_PlayAshi");
        	    }
				
        	    // Run clips return early; every other group is tested in turn, but the clip names
        	    // do not overlap, so at most one group handles a given event.
        	    return;
        	}
		
			/**********
			 *
			 * Punch 
			 * 
			 **********/
        	if (clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3")
			{
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        	    // Wind-up event: reads the target's x and picks a lane, where |x| below 1.25 is
        	    // centre (0), x below -1.25 is 1 and the rest is 2, and shows that lane's marker.
        	    if (frame.eventInfo == "Punch_diverging")
        	    {
        	        armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
				
					//中央（左と右の中間）なら中央を警告
					if (armin_pos.x < 1.25f && armin_pos.x > -1.25f)
        	        {
						Attack_Pos = 0;
        	            Warning[1].transform.renderer.enabled = true;
						
        	        }
					//左に行ったら右半分を警告
					else if (armin_pos.x < -1.25f)
					{
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}
					//右に行ったら左半分を警告
					else if (armin_pos.x > -1.25f)
					{
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
					
				}
				// Strike event: hides all markers, plays the strike clip for the chosen lane,
				// enables that lane's collider and starts the ground effects.
				if (frame.eventInfo == "punch_change")
				{
					Warning[3].SendMessage("OffSound");
					//警告すべて消す
        	        for (int i=0; i<=2; i++)
        	        {
        	            Warning[i].transform.renderer.enabled = false;
        	        }
					
					
					
					//振りかぶる
        	        if (Attack_Pos == 0)
        	        {
						
						// For the centre lane the strike clip follows Camera_Pos, set by
						// Punch_Center, Punch_Left and Punch_Right; note that Camera_Pos 1 plays
						// Punch_R and 2 plays Punch_L.
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play("Punch_C");
						}else if(Camera_Pos == 1){
        	            	ani.AniSpriteAnimator.Play("Punch_R");	
						}else if(Camera_Pos == 2){
							ani.AniSpriteAnimator.Play("Punch_L");										
						}
        	        	// The visual strike always plays; only the collider depends on
        	        	// Collider_Flg, and Punch_jimen switches it off again after 0.25 s.
        	        	if (Collider_Flg == true)
        	        	{
							Collider_C.collider.enabled = true;
						}
						Punch_jimen(0);
        	    	}
					else if (Attack_Pos == 1)
        	    	{
        	            ani.AniSpriteAnimator.Play("Punch_L");	
        	        	if (Collider_Flg == true)
        	        	{
							Collider_L.collider.enabled = true;				
						}
						Punch_jimen(1);
        	    	}
					else if (Attack_Pos == 2)
        	    	{
        	            ani.AniSpriteAnimator.Play("Punch_R");	
        	        	if (Collider_Flg == true)
        	        	{
							Collider_R.collider.enabled = true;		
						}
						Punch_jimen(2);
        	    	}
					
				}
				
				
			}
			
			// Follow-through clips: punch_back chains into Punch_Back, and punch_end hands control
			// back through Punch_end, which is the only way a punch step continues the pattern.
			if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back")
        	{
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);

				if (frame.eventInfo == "Back_shock_once")
        	    {
					Manager.SendMessage("Back_shock_once");
				}
				if (frame.eventInfo == "punch_back")
        	    {
					ani.AniSpriteAnimator.Play("Punch_Back");					
					
        	    }
				if (frame.eventInfo == "punch_end")
        	    {
					Punch_end();					
					
        	    }
				
			}
			
			// Double punch clips use the same wind-up and lane rules as the single punch; the
			// strike clip depends on both the hand (R or L) and the lane.
			if (clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2")
			{
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        	    if (frame.eventInfo == "Punch_diverging")
        	    {
        	        armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
				
					//中央（左と右の中間）なら中央を警告
					if (armin_pos.x < 1.25f && armin_pos.x > -1.25f)
        	        {
						Attack_Pos = 0;
        	            Warning[1].transform.renderer.enabled = true;
						
        	        }
					//左に行ったら右半分を警告
					else if (armin_pos.x < -1.25f)
					{
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}
					//右に行ったら左半分を警告
					else if (armin_pos.x > -1.25f)
					{
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
					
				}
				if (frame.eventInfo == "punch_change")
				{
					Warning[3].SendMessage("OffSound");
					//警告すべて消す
        	        for (int i=0; i<=2; i++)
        	        {
        	            Warning[i].transform.renderer.enabled = false;
        	        }
					
					// Right-hand clips map lanes to Double_RPunch_*; the left-hand block below
					// mirrors it, with the same Camera_Pos swap for the centre lane.
					if(clip.name == "Double_RPunch" || clip.name == "Double_RPunch2"){
						
						
						
						//振りかぶる
	        	        if (Attack_Pos == 0)
	        	        {
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_RPunch_C");
							}else if(Camera_Pos == 1){
	        	            	ani.AniSpriteAnimator.Play("Double_RPunch_R");	
							}else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play("Double_RPunch_L");										
							}
	        	        	if (Collider_Flg == true)
	        	        	{
								Collider_C.collider.enabled = true;
							}
							Punch_jimen(0);
	        	    	}
						else if (Attack_Pos == 1)
	        	    	{
	        	            ani.AniSpriteAnimator.Play("Double_RPunch_L");	
	        	        	if (Collider_Flg == true)
	        	        	{
								Collider_L.collider.enabled = true;				
							}
							Punch_jimen(1);
	        	    	}
						else if (Attack_Pos == 2)
	        	    	{
	        	            ani.AniSpriteAnimator.Play("Double_RPunch_R");	
	        	        	if (Collider_Flg == true)
	        	        	{
								Collider_R.collider.enabled = true;		
							}
							Punch_jimen(2);
	        	    	}
					}
					
					
					if(clip.name == "Double_LPunch" || clip.name == "Double_LPunch2"){
						
						
						
						//振りかぶる
	        	        if (Attack_Pos == 0)
	        	        {
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_LPunch_C");
							}else if(Camera_Pos == 1){
	        	            	ani.AniSpriteAnimator.Play("Double_LPunch_R");	
							}else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play("Double_LPunch_L");										
							}
	        	        	if (Collider_Flg == true)
	        	        	{
								Collider_C.collider.enabled = true;
							}
							Punch_jimen(0);
	        	    	}
						else if (Attack_Pos == 1)
	        	    	{
	        	            ani.AniSpriteAnimator.Play("Double_LPunch_L");	
	        	        	if (Collider_Flg == true)
	        	        	{
								Collider_L.collider.enabled = true;				
							}
							Punch_jimen(1);
	        	    	}
						else if (Attack_Pos == 2)
	        	    	{
	        	            ani.AniSpriteAnimator.Play("Double_LPunch_R");	
	        	        	if (Collider_Flg == true)
	        	        	{
								Collider_R.collider.enabled = true;		
							}
							Punch_jimen(2);
	        	    	}
					
					
					}
					
				}
				
			}
			
			// The follow-through picks its back clip by hand: any left-hand strike goes to
			// DoublePunch_L_Back, and every other clip in this list to DoublePunch_R_Back.
			if (clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back")
        	{
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);

				if (frame.eventInfo == "Back_shock_once")
        	    {
					Manager.SendMessage("Back_shock_once");
				}
				if (frame.eventInfo == "punch_back")
        	    {
					// Each of the two double punch steps reaches punch_end once, so each calls
					// attack_next once and the pattern moves on to the second punch and then to
					// DoublePunch_Down.
					if(clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R"){
						ani.AniSpriteAnimator.Play("DoublePunch_L_Back");					
					}else{
						ani.AniSpriteAnimator.Play("DoublePunch_R_Back");					
					}
					
					
        	    }
				if (frame.eventInfo == "punch_end")
        	    {
					Punch_end();					
					
        	    }
				
			}
			
			
			/**********
			 *
			 * Boomeran 
			 * 
			 **********/
			if (clip.name == "Boomeran_Motion1"){
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				// Go_Motion2 shows the boomerang and switches to the spinning clip.
				if (frame.eventInfo == "Go_Motion2"){
					ani.AniSpriteAnimator.Play("Boomeran_Motion2");	
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
        	    }
				
			}
			
			if (clip.name == "Boomeran_Motion2"){
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				// Each boopos event puts the held boomerang at a fixed position matching that
				// frame.
				if (frame.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
				}
				if (frame.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1.00f,-1.25f,14f);
				}
				if (frame.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14f);
				}
				if (frame.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14f);
				}
				if (frame.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14f);
				}
				if (frame.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.30f,14f);
				}
				// With Boomeran_Cnt at 0, the events raise it to 1 and then 2, and the third one,
				// with the count at 2, starts the throw clip, resets the count and moves the
				// hidden boomerang to its launch pose.
				if (frame.eventInfo == "Loop_cnt"){
					if(Boomeran_Cnt < 2){
						Boomeran_Cnt++;
					}else{
						ani.AniSpriteAnimator.Play("Boomeran_Motion3");
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3(0f,-2f,14f);
						Boomeran.transform.rotation = Quaternion.Euler(0,0,115);
						Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
						
					}
				}
			}
			
			if (clip.name == "Boomeran_Motion3"){
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Throw_OnDisp"){
					Throw.transform.renderer.enabled = true;
        	    }
				// Throw_Hidden starts the flight and the character's backstep together; only the
				// flight coroutine calls attack_next.
				if (frame.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					StartCoroutine(Boomeran_Rotation());
					StartCoroutine(Boomeran_AniBack());
        	    }
			}
		}
	}
	
	/// <summary>
	/// The jump effect's Jump_Stand frame cuts the character's current clip, plays Jump_Stand, and
	/// tells the effect object to start fading.
	/// </summary>
	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
		if(GameOver == false){
			if (clip.name == "Jump_Efect"){
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Jump_Stand"){
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
        	    }
			}
		}
	}
	
	
	
	
	/**********
	 * 
	 * Jump
	 * 
	 **********/
	private void Jump() {
		if(GameOver == false){
			StartCoroutine(JumpStart());
		}
	}
	
	/// <summary>
	/// Jump step: after 0.5 s the character hops 6 units deeper, crouches, rises to y 20, then
	/// reappears above the target's lane and, after a delay, falls through anim_fall; attack_next
	/// is called later, at the landing in Jump_jimen.
	/// </summary>
	private IEnumerator JumpStart()
	{
		if(GameOver == false){
			// Hop duration: 0.2 s at AnimeUp 0, 0.1 s at 2.
			jump_yieldTime = 0.2f - (AnimeUp * 0.05f);
			yield return new WaitForSeconds(0.5f);
			Go.to (ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6), false)
			);
			
			yield return new WaitForSeconds(jump_yieldTime);
			
			ani.AniSpriteAnimator.Play("Jump_Before");
			
			// Splits the rise into crouch and ascent: at AnimeUp 0, 0.5 gives a crouch of 0.5/26 ×
			// 2 ≈ 0.038 s and an ascent of about 0.462 s.
			jump_speed = 0.5f - (AnimeUp * 0.025f);
			jump_change_speed = (jump_speed / 26) * 2;
			jump_speed = jump_speed - jump_change_speed;
			audio.clip = sound_jump;
			audio.Play();
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4f, ani.transform.position.z), false)
				.onComplete(theTween => {
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			yield return new WaitForSeconds(jump_change_speed);
			
			// At the top the lane is chosen from the target's x, the shadow grows and the
			// character is placed above that lane.
			Go.to (ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20f, ani.transform.position.z), false)
				.onComplete(theTween => {
					audio.clip = sound_fall;
					audio.Play();
					// アーミンの場所取得
					armin_pos = Armin.transform.position;

					// ここで攻撃場所決定
					if (armin_pos.x < 1.25f && armin_pos.x > -1.25f)
					{
						// Random.Range(3, 5) gives 3 or 4, so a centred target gets either landing
						// at random.
						Attack_Pos = UnityEngine.Random.Range(3, 5);
					}
					else if (armin_pos.x < -1.25f)
					{
						Attack_Pos = 4;
					}
					else if (armin_pos.x > -1.25f)
					{
						Attack_Pos = 3;
					}
					shadow_speed = 0.5f - (AnimeUp * 0.05f);
					// 中心なら降ってくる場所をランダムに
					
					// 影
					shadow.transform.renderer.enabled = true;
					// Scales the shadow to 3.5 times its world scale over 0.5 s at AnimeUp 0 (0.3
					// s at 4); Jump_jimen hides it and scales it back to 1 over 1 s.
					Go.to (shadow.transform, shadow_speed, new GoTweenConfig().scale(shadow.transform.lossyScale * 3.5f, false)
					);

					Warning[3].SendMessage("OnSound");
					if (Attack_Pos == 3)
					{
						Warning[1].transform.renderer.enabled = true;
						Warning[2].transform.renderer.enabled = true;
						shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
						// Lane 3 lands at x 1 and lights markers 1 and 2; lane 4 lands at x -1 and
						// lights 0 and 1, and z -1 puts the character in front of the scene.
						ani.transform.position = new Vector3(1f, 15f, -1f);
					}
					else if (Attack_Pos == 4)
					{
						Warning[0].transform.renderer.enabled = true;
						Warning[1].transform.renderer.enabled = true;
						shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
						ani.transform.position = new Vector3(-1f, 15f, -1f);
					}
			    	// Warning time before the fall: 0.6 s at AnimeUp 0, down to 0.3 s at 4.
			    	jump_yieldTime = 0.6f - (AnimeUp * 0.075f);
					wait(jump_yieldTime ,() => {
								anim_fall();
					});
			}));
			yield return 0;
		}
	}
	
	private void Jump_Second() {
		if(GameOver == false){
			StartCoroutine(JumpStart_Second());
		}
	}
	
	/// <summary>
	/// Second jump of the double-jump pattern: no hop forward and no Jump_Before clip, a 0.2 s
	/// lead-in and a longer 0.6 s base rise; everything from the top of the jump on matches
	/// JumpStart.
	/// </summary>
	private IEnumerator JumpStart_Second()
	{
		if(GameOver == false){
			jump_yieldTime = 0.2f - (AnimeUp * 0.05f);
			yield return new WaitForSeconds(0.2f);
			jump_speed = 0.6f - (AnimeUp * 0.025f);
			jump_change_speed = (jump_speed / 26) * 2;
			jump_speed = jump_speed - jump_change_speed;
			audio.clip = sound_jump;
			audio.Play();
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4f, ani.transform.position.z), false)
				.onComplete(theTween => {
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			yield return new WaitForSeconds(jump_change_speed);
			Go.to (ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20f, ani.transform.position.z), false)
				.onComplete(theTween => {
					audio.clip = sound_fall;
					audio.Play();
					// アーミンの場所取得
					armin_pos = Armin.transform.position;

					// ここで攻撃場所決定
					if (armin_pos.x < 1.25f && armin_pos.x > -1.25f)
					{
						Attack_Pos = UnityEngine.Random.Range(3, 5);
					}
					else if (armin_pos.x < -1.25f)
					{
						Attack_Pos = 4;
					}
					else if (armin_pos.x > -1.25f)
					{
						Attack_Pos = 3;
					}
					shadow_speed = 0.5f - (AnimeUp * 0.05f);
					// 中心なら降ってくる場所をランダムに
					
					// 影
					shadow.transform.renderer.enabled = true;
					Go.to (shadow.transform, shadow_speed, new GoTweenConfig().scale(shadow.transform.lossyScale * 3.5f, false)
					);

					Warning[3].SendMessage("OnSound");
					if (Attack_Pos == 3)
					{
						Warning[1].transform.renderer.enabled = true;
						Warning[2].transform.renderer.enabled = true;
						shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
						ani.transform.position = new Vector3(1f, 15f, -1f);
					}
					else if (Attack_Pos == 4)
					{
						Warning[0].transform.renderer.enabled = true;
						Warning[1].transform.renderer.enabled = true;
						shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
						ani.transform.position = new Vector3(-1f, 15f, -1f);
					}
			    	jump_yieldTime = 0.6f - (AnimeUp * 0.075f);
					wait(jump_yieldTime ,() => {
								anim_fall();
					});
			}));
			yield return 0;
		}
	}
	
	/// <summary>
	/// Clears the warnings and drops the character to y -6 over 0.2 s; landing effects and
	/// colliders are then timed from the end of that drop.
	/// </summary>
	private void anim_fall() {
        if (GameOver == false)
        {
            Warning[3].SendMessage("OffSound");
            //警告すべて消す
            for (int i = 0; i <= 2; i++)
            {
                Warning[i].transform.renderer.enabled = false;
            }

            // アニメーション開始
            ani.AniSpriteAnimator.Play("Jump_Foot1");
            Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6, ani.transform.position.z), false)
                .onComplete(theTween => {
                    ani.AniSpriteAnimator.Play("Jump_Foot2");

                    // Ground effects come 0.05 s after the drop, but colliders open only at 0.245
                    // s, while Jump_jimen closes them at 0.05 + 0.3 = 0.35 s, leaving a window of
                    // about 0.1 s.
                    wait(0.05f, () => {
                        Jump_jimen();
						
                    });
					
					wait(0.245f, () => {
                        if (Attack_Pos == 3 && Collider_Flg == true)
                        {
                            Collider_C.collider.enabled = true;
                            Collider_R.collider.enabled = true;
                        }
                        if (Attack_Pos == 4 && Collider_Flg == true)
                        {
                            Collider_C.collider.enabled = true;
                            Collider_L.collider.enabled = true;
                        }
                    });
                }));
        }
	}
	
	/// <summary>
	/// Landing: places mud and smoke at ground level, sends the lane to both, shakes the camera,
	/// may send a bullet message, and continues the pattern at once, so the next step's movement
	/// overlaps the effects.
	/// </summary>
	private void Jump_jimen() {
        if (GameOver == false)
        {
            Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 0);
            Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
            SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
            Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, -1);
            Mud.transform.renderer.enabled = true;
            Smoke.transform.renderer.enabled = true;


            // Send_Pos holds the lane for these messages, since Attack_Pos can be reassigned
            // before the delayed callbacks run.
            Send_Pos = Attack_Pos;
            Mud.SendMessage("Mud_Punishing", Send_Pos);
            Smoke.SendMessage("Scale_Bigger", Send_Pos);


            shadow.transform.renderer.enabled = false;
            Go.to(shadow.transform, 1f, new GoTweenConfig().scale(new Vector3(1, 1, 1), false)
            );
            Armin_Controller.SendMessage("Jump_while");
            Camera.main.SendMessage("GoUp");
            Manager.SendMessage("Back_shock_H");
            JumpEfect.SendMessage("Renderer_True");
			
			// The gold variant is chosen after the third ShotBtnPush; either way Item_flg is
			// cleared, so later hits send nothing until Item_Come.
			if(Item_flg == true){
				if(Bulet_gold == false){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				}else{
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
			}
			
			
			// Pose 1 marks the landing spot (x ±1, z -1), so an interrupting sequence uses
			// Jump_Down_Support, which also recentres x.
			Foward_Support_Anime = 1;
            attack_next();
			wait (0.3f, () => { Collider_False(); });
		}
	}
	
	
	
	
	
	
	/**********
	 * 
	 * 元の位置へ下がる
	 * 
	 **********/
	private void Jump_Down(float downPosition) {
		// About 0.085 s per unit, with x reset to 0; from the landing depth z -1, a return to 15
		// takes 16 × 0.085 = 1.36 s and one to 10 takes 0.935 s.
		if(GameOver == false){
			speed = (downPosition - ani.transform.position.z) * 0.085f ;
			Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(0f, ani.transform.position.y, downPosition), false)
			.onComplete(c => {
					if(downPosition == 15){
						Foward_Support_Anime = 2;
					}else if(downPosition == 10){
						Foward_Support_Anime = 1;
					}
					attack_next();
			}));
		}
	}
	
	
	/// <summary>
	/// Like Jump_Down but always to z 15 at 0.075 s per unit (1.2 s from z -1), without a pose
	/// update.
	/// </summary>
	private void Jump_Down_Support() {
		if(GameOver == false){
			speed = ( 15 - ani.transform.position.z ) * 0.075f ;
			// Passes the target depth to the jump effect object so it can adjust to it.
			JumpEfect.SendMessage("Up_Distance",15f);
			Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(0f, ani.transform.position.y, 15), false)
			.onComplete(c => {
					attack_next();
			}));
		}
	}
	
	private void Jump_Down15() {
		if(GameOver == false){
			Jump_Down(15);
			JumpEfect.SendMessage("Up_Distance",15f);
		}
	}
	
	private void Jump_Down10() {
		if(GameOver == false){
			Jump_Down(10);
			JumpEfect.SendMessage("Up_Distance",10f);
		}
	}
	
	
	
	
	
	
	
	
	/**********
	 * 
	 * Punch
	 * 
	 **********/
	
	private void Punch_Center(){
		// Camera_Pos only affects which strike clip a centre-lane punch plays.
		Camera_Pos = 0;
	}
	
	private void Punch_Left(){
		Camera_Pos = 1;
	}

	private void Punch_Right(){
		Camera_Pos = 2;
	}
	
	private void Punch() {
		if(GameOver == false){
			StartCoroutine(PunchStart());
		}
	}
	
	private void Punch2() {
		if(GameOver == false){
			StartCoroutine(PunchStart2());
		}
	}
	
	private void Punch3() {
		if(GameOver == false){
			StartCoroutine(PunchStart3());
		}
	}
	
	/// <summary>
	/// Starts the punch clip and the lunge; it does not call attack_next, because the pattern
	/// continues only from the clip's punch_end event.
	/// </summary>
	public IEnumerator PunchStart()
	{
		if(GameOver == false){
			// At AnimeUp 0 the second tween takes 0.72 s and the third 0.12 s; higher levels
			// shorten both by 0.05 s per level.
			punch_yieldTime = 0.72f - (AnimeUp * 0.05f);
			yield return new WaitForSeconds(0.5f);
			ani.AniSpriteAnimator.Play("Punch2");
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime-0.6f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 8), false));
			// The chain runs the tweens in order: a 0.05 s lunge to z 1, then back to z 3, then on
			// to z 8.
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();                                           	                                             	
		}
	}
	
	public IEnumerator PunchStart2()
	{
		if(GameOver == false){
			// Shorter variant used in the two-punch pattern: 0.2 s lead-in, base 0.6 s, and the
			// last tween ends at z 4.
			punch_yieldTime = 0.6f - (AnimeUp * 0.05f);
			yield return new WaitForSeconds(0.2f);
			ani.AniSpriteAnimator.Play("Punch2");
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime-0.5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();                                           	                                             	
		}
	}
	
	public IEnumerator PunchStart3()
	{
		if(GameOver == false){
			punch_yieldTime = 0.6f - (AnimeUp * 0.05f);
			// A zero wait still yields once, so the third punch starts on a later frame.
			yield return new WaitForSeconds(0f);
			ani.AniSpriteAnimator.Play("Punch3");
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime-0.5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();                                           	                                             	
		}
	}
	
	private void DoublePunch(){
		if(GameOver == false){
			StartCoroutine(DoublePunchStart());
		}
	}
	
	/// <summary>
	/// PunchAtPos picks which hand strikes first, 0 for right and 1 for left; DoublePunch2 reads it
	/// to use the other hand.
	/// </summary>
	private IEnumerator DoublePunchStart(){
		if(GameOver == false){
			punch_yieldTime = 0.3f;
			yield return new WaitForSeconds(0.01f);
			PunchAtPos = UnityEngine.Random.Range(0, 2);
			if(PunchAtPos == 0){
				ani.AniSpriteAnimator.Play("Double_RPunch2");	
			}else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");	
			}
			
			GoTween retreat1 = Go.to (ani.transform, 0.03f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime+0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2);
			chain.play();  
		}
	}
	
	private void DoublePunch2(){
		if(GameOver == false){
			punch_yieldTime = 0.2f;
			
			//2回目も右左入れ替え
			if (PunchAtPos==1){
				// PunchAtPos 1 means the left hand went first, so the right hand follows, and the
				// other way round.
				ani.AniSpriteAnimator.Play("Double_RPunch2");	
			}else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");	
			}
			
			GoTween retreat1 = Go.to (ani.transform, 0.02f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime+0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2);
			chain.play();  
		}
	}

	/// <summary>
	/// The parameter hides the field of the same name, so the lane passed in, not the stored one,
	/// goes to the mud and smoke.
	/// </summary>
	private void Punch_jimen(int Attack_Pos) {
		if(GameOver == false){
			audio.clip = sound_hand;
			audio.Play();
			
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 1);
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, 0);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			// After 0.25 s the side colliders close, which bounds the punch hit window; a pending
			// bullet message goes out at the same moment.
			wait(0.25f, () => {
				if(Item_flg == true){
					if(Bulet_gold == false){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg = false;
					}else{
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg = false;
					}
				}
				
				Collider_C.collider.enabled = false;
				Collider_L.collider.enabled = false;
				Collider_R.collider.enabled = false;
			});                                                           	                                             	
		}
	}
	
	/// <summary>
	/// Pose 0 marks the character as forward at punching depth before the next step.
	/// </summary>
	private void Punch_end(){
		if(GameOver == false){
			Foward_Support_Anime = 0;
			attack_next();
		}
	}
	
	private void Punch_Down() {
		if(GameOver == false){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			
			// Reuses punch_yieldTime from the last punch start: after PunchStart at AnimeUp 0 the
			// return to z 15 takes 0.82 s, and after DoublePunch2 it takes 0.4 s.
			Go.to (ani.transform, punch_yieldTime+0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false).onComplete(theTween => {
				Foward_Support_Anime = 3;
				attack_next();
			}));                                                            
		}
	}
	
	/// <summary>
	/// Double punch return: punch_yieldTime from DoublePunch2 (0.2) plus 0.2 gives 0.4 s.
	/// </summary>
	private void DoublePunch_Down() {
		if(GameOver == false){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			
			Go.to (ani.transform, punch_yieldTime+0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false).onComplete(theTween => {
				Foward_Support_Anime = 3;
				attack_next();
			}));                                                            	
		}
	}
	
	
	
	
	
	
	/**********
	 * 
	 * Boomeran
	 * 
	 **********/
	
	private void Boomeran_Animetion(){
		if(GameOver == false){
			StartCoroutine(Boomeran_Start());
		}
	}
	
	/// <summary>
	/// The 0.2 s delay comes before the wind-up clip; from there the events in
	/// HandledAnimationEvent run the step.
	/// </summary>
	public IEnumerator Boomeran_Start()
	{
		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
		
	}
	/// <summary>
	/// Backstep while the boomerang flies: to z 21 in 0.45 s, then back to z 15 in 0.15 s with
	/// Run15.
	/// </summary>
	public IEnumerator Boomeran_AniBack()
	{
		speed = 0.45f;
		Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21), false));
		
		yield return new WaitForSeconds(speed);
		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false));
	}
	
	
	/// <summary>
	/// Flight in three equal legs: toward the player, onto the ground, and out past the front, with
	/// all three lane markers lit for the first two legs.
	/// </summary>
	public IEnumerator Boomeran_Rotation(){
		Warning[3].SendMessage("OnSound");
		for(int i=0; i<=2;i++){
			Warning[i].transform.renderer.enabled = true;
		}
		
		// Each leg takes 0.22 s at AnimeUp 0 and 0.20 s at 4.
		boomeran_yieldTime = 0.22f - (AnimeUp * 0.005f);
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0f,-4f,7.5f), false)
		.rotation(new Vector3(0,0,187.5f-40), false).scale(new Vector3(2f,2f,1f), false));
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0,-6,1f), false)
		.rotation(new Vector3(0,0,180f), false).onComplete(c => {
			Warning[3].SendMessage("OffSound");
			for(int i=0; i<=2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			// On the ground hit all three bottom colliders open together and Collider_False closes
			// them after 0.25 s; with Collider_Flg off, the effects and bullet are skipped as
			// well.
			if(Collider_Flg == true){
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				
				
				// Lane value 5 stands for the full-width ground hit sent to mud and smoke.
				Send_Pos = 5;
				Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
				SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				Mud2.SendMessage("Mud_Punishing2", Send_Pos);
				Smoke.SendMessage("Scale_Bigger", Send_Pos);
				
				wait(0.25f,() => {
					Collider_False();
					if(Item_flg == true){
							// アーミンの場所取得
							armin_pos = Armin.transform.position;
						
							// ここで攻撃場所決定
							if (armin_pos.x < 1.25f && armin_pos.x > -1.25f)
							{
								// Random.Range(1, 3) gives 1 or 2 when the target is centred;
								// otherwise the bullet message gets 0.
								Send_Pos = UnityEngine.Random.Range(1, 3);
							}else{
								Send_Pos = 0;
							}
							if(Bulet_gold == false){
								Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
								Item_flg = false;
							}else{
								Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
								Item_flg = false;
							}
					}
				});
			}
			
		}));
		// The third leg starts after the second leg's duration, so it follows the ground hit.
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		// On the way out the boomerang is hidden and put back in its hand pose, ready for the
		// pattern's second throw, and only then does the pattern continue.
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0,-8,-5.5f), false)
		 .onComplete(c => {
			 Boomeran.SendMessage("OffSound");
			 			 
			Boomeran.transform.renderer.enabled = false;
			Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
			Boomeran.transform.rotation = Quaternion.Euler(0,0,70);
			Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1f);
			Foward_Support_Anime = 2;
			attack_next();

		}));
	}
	
	
	
	
	
	/// <summary>
	/// The charged step ends when the flash clip fires Flash_Big, which runs Charged_End.
	/// </summary>
	private void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
		if(GameOver == false){
        	if (clip.name == "Charged_Flash")
        	{
        	    tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        	    if (frame.eventInfo == "Flash_Big")
        	    {
					StartCoroutine(Charged_End());
        	    }
			}
		}
	}
	
	
	
	
	
	
	/**********
	 * 
	 * Charged Punch
	 * 
	 **********/
	
	private void Charged_Animetion(){
		if(GameOver == false){
			StartCoroutine(Charged_Start());
		}
	}
	
	/// <summary>
	/// Charged slash, about 4.1 s from start to flash: steps in, dashes sideways to x ±9, warns
	/// across all lanes, raises the hook, then sweeps the bottom colliders one lane at a time for
	/// 0.1 s each.
	/// </summary>
	private IEnumerator Charged_Start()
	{
   		audio.clip = sound_come;
		audio.Play();
		ani.AniSpriteAnimator.Play("Jump_Before");
		
		// 0 sets up the right side and 1 the mirrored left side; the hook and figure are flipped
		// with a 180° y rotation, not by negative scale.
		int charged_attackdirection = Random.Range(0, 2);
		Go.to (ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 11), false)
		.onComplete(theTween => {
  			if(charged_attackdirection == 0){
				ani.AniSpriteAnimator.Play("Charged_Fead");
			}else{
				ani.AniSpriteAnimator.Play("Charged_Fead_left");
			}
		}));
		
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		
		// Gives the dash target x, the slash order and where the figure and hook end up for the
		// chosen side.
		if(charged_attackdirection == 0){
			Fook.transform.rotation = Quaternion.Euler(0,0,0);
			Ani_Human.transform.rotation = Quaternion.Euler(0,0,0);
			Fook.transform.localPosition = new Vector3(1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(1.0f,-0.45f,1.25f);
			charged_attack = 9;
			charged_attacknum = 0;
			charged_attack_human = -1;
			charged_attack_fook = -2;
		}else{
			Fook.transform.rotation = Quaternion.Euler(0,180,0);
			Ani_Human.transform.rotation = Quaternion.Euler(0,180,0);
			Fook.transform.localPosition = new Vector3(-1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1.0f,-0.45f,1.25f);
			charged_attack = -9;
			charged_attacknum = 1;
			charged_attack_human = 1;
			charged_attack_fook = 2;
		}
		
		yield return new WaitForSeconds(0.1f);
		Go.to (ani.transform, 0.3f, new GoTweenConfig().position(new Vector3(charged_attack, ani.transform.position.y, 2), false)
		);
		
		
		yield return new WaitForSeconds(0.4f);
		ani.transform.rotation = Quaternion.Euler(0,0,0);
		
		// Warnings show for 0.7 s in all: 0.3 s before the hook rises and 0.4 s after.
		Warning[3].SendMessage("OnSound");
		for(int i=0; i<=2;i++){
			Warning[i].transform.renderer.enabled = true;
		}
		yield return new WaitForSeconds(0.3f);
		
		// fookを上にあげる
		Go.to (Fook.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(0, -0.6f, 1.5f), false));
		Warning[3].SendMessage("OffSound");
     	audio.clip = soundfook;
		audio.Play();
		
		yield return new WaitForSeconds(0.4f);
		for(int i=0; i<=2;i++){
			Warning[i].transform.renderer.enabled = false;
		}

		
		// ani_humanをfook中央へ移動
		Go.to(Ani_Human.transform, 0.6f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human, -0.45f, 1.25f), false));
		
		
		yield return new WaitForSeconds(0.1f);
		Go.to (Fook.transform, 0.6f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook, -0.6f, 1.5f), false));
		
		
		// fook降ろす
		
		// 降ろす方向によって斬る場所を振り分け
		if(charged_attacknum == 0){
			
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			
			yield return new WaitForSeconds(0.1f);
			
			// Right side sweeps right, centre, then left; the other branch sweeps left, centre,
			// right. Each collider closes after 0.1 s even when Collider_Flg kept it from opening.
			if(Collider_Flg == true){
				Collider_R_Bottom.collider.enabled = true;
			}
			
			
			
	   		audio.clip = sound_attack;
			audio.Play();
     		yield return new WaitForSeconds(0.1f);
			Collider_R_Bottom.collider.enabled = false;
			if(Collider_Flg == true){
				Collider_C_Bottom.collider.enabled = true;
			}
			Smoke.transform.renderer.enabled = true;
				Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			
			Ani_Human.SetSprite("アニ斬り2");  
			
			human_efect.transform.rotation = Quaternion.Euler(0,0,0);
			human_efect.transform.localPosition = new Vector3(0f,-.06f,.1f);
			human_efect.transform.renderer.enabled = true;
				human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");

		
			yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg == true){
				Collider_L_Bottom.collider.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
			Collider_L_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(-5,0,0);

		}else{
			yield return new WaitForSeconds(0.1f);
			if(Collider_Flg == true){
				Collider_L_Bottom.collider.enabled = true;
			}
	   		audio.clip = sound_attack;
			audio.Play();
     		yield return new WaitForSeconds(0.1f);
			Collider_L_Bottom.collider.enabled = false;
			if(Collider_Flg == true){
				Collider_C_Bottom.collider.enabled = true;
			}
			Smoke.transform.renderer.enabled = true;
				Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");  
			
			human_efect.transform.rotation = Quaternion.Euler(0,180,0);
			human_efect.transform.localPosition = new Vector3(0f,0,.1f);
			human_efect.transform.renderer.enabled = true;
				human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");

		

			yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg == true){
				Collider_R_Bottom.collider.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
			Collider_R_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(5,0,0);

		}
		
		// The bullet goes out 1 s after the sweep, using the same lane rule as the boomerang.
		yield return new WaitForSeconds(1.0f);


		//bullet
		if(Item_flg == true){
							// アーミンの場所取得
							armin_pos = Armin.transform.position;
						
							// ここで攻撃場所決定
							if (armin_pos.x < 1.25f && armin_pos.x > -1.25f)
							{
								Send_Pos = UnityEngine.Random.Range(1, 3);
							}else{
								Send_Pos = 0;
							}
						if(Item_flg == true){
							if(Bulet_gold == false){
								Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
								Item_flg = false;
							}else{
								Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
								Item_flg = false;
							}
						}
					}




		// アニが下がって終了
		Go.to (Ani_Human_Back.transform, 1.5f, new GoTweenConfig().position(new Vector3(0,-4,15), false));

		//stand
  		yield return new WaitForSeconds(1.4f);

		// ここでstandにして使うSE再生
	 	Flash.transform.renderer.enabled = true;
		// Playing the flash is the last action here; the pattern continues only when its Flash_Big
		// frame calls Charged_End.
		Flash.FlashAnimator.Play("Charged_Flash");
     	audio.clip = soundflash;
		audio.Play();
		
	}
	
	
	/// <summary>
	/// Resets the slash figure and effect, widens the flash for 0.2 s, then hides it and shrinks it
	/// back over 1 s.
	/// </summary>
	private IEnumerator Charged_End()
	{
		Ani_Human.SetSprite("アニ斬り1"); 
		
		human_efect.transform.renderer.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(5,0,0);
		Go.to (Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2.0f,1.0f,1), false));
		yield return new WaitForSeconds(0.2f);
		Flash.transform.renderer.enabled = false;
		Go.to (Flash.transform, 1f, new GoTweenConfig().scale(new Vector3(1.0f,1.0f,1), false));
		
		// Puts the character straight back at the centre lane at z 15, so pose 2 is accurate for
		// an interrupting sequence.
		ani.transform.position = new Vector3(0, -6, 15);
		
		ani.AniSpriteAnimator.Play("Run15");
		Foward_Support_Anime = 2;
		attack_next();
	}
		
		
	
	
	//Animation Manager
	private void Speed_Up() {
		// Checking AnimeUp <= 3 before the increment caps the level at 4; the camera gets the new
		// level each time.
		if(AnimeUp <= 3)
		{
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
		
	}
	/// <summary>
	/// Stops at 0, so the timing formulas never see a negative level.
	/// </summary>
	private void Speed_Down() {
		if(AnimeUp > 0)
		{
			AnimeUp--;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	/// <summary>
	/// Collider_Flg goes off at once, but the clear sequence only starts at the next attack_next
	/// call.
	/// </summary>
	private void Clear(){
		Clear_flg = true;
		Collider_Flg = false;
	}
	
	/// <summary>
	/// Same deferred handling as Clear: Support is read at the next step boundary, and that
	/// sequence ends in Wire_Action rather than a new pattern.
	/// </summary>
	private void Fiver_Start(){
		Support= true;
		Collider_Flg = false;		
	}
	
	/// <summary>
	/// Restores colliders and restarts the intro after 3 s, which starts a fresh attack loop.
	/// </summary>
	private void Fiver_End(){
		FiverTime = false;
		Collider_Flg = true;
		wait(3.0f, () => {
				Start_Animation();
		});
	}
	
	/// <summary>
	/// Only the exact third push sets the flag; later pushes change nothing, and the flag is never
	/// cleared here.
	/// </summary>
	private void ShotBtnPush(){
		shotbtn_cnt ++;
		if(shotbtn_cnt == 3){
			Bulet_gold = true;
		}
	}
	
	/// <summary>
	/// Arms the next hit to send one bullet message.
	/// </summary>
	private void Item_Come(){
		Item_flg = true;	
	}
	
	
	
	
	
	
	//***********************************************
    //  StartCoroutine_Motto
    //***********************************************
    void wait(float sec, System.Action cb)
    {
        // Runs cb after sec seconds of scaled time on a coroutine owned by this component, so
        // pending callbacks stop if the component is disabled or destroyed.
        StartCoroutine(myWaitForSeconds(sec, cb));
    }
    IEnumerator myWaitForSeconds(float sec, System.Action cb)
    {
        yield return new WaitForSeconds(sec);

        if (cb != null)
        {
            cb();
        }
    }
	
	/// <summary>
	/// Brightens the sprite's RGB and keeps its alpha; aTime grows by half of each frame's
	/// deltaTime, so sec 2 means about 4 s in total.
	/// </summary>
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;

			// While aTime/sec is 0.4 or less the loop neither sets the colour nor yields, so it
			// runs through within the same frame; the sprite then goes from about 0.4 to full
			// brightness over the rest, about 2.4 s for sec 2.
			if(aTime/sec > 0.4f){
            	sprite.color = new Color(aTime/sec, aTime/sec, aTime/sec, sprite.color.a);
            	yield return 0;
			}
		}

        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }
	
	/// <summary>
	/// Darkens the sprite's RGB and keeps its alpha; the fixed 0.5 bound, not sec, sets the length:
	/// about 1 s, ending near half brightness.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while (aTime < 0.5f)
        {
            aTime += Time.deltaTime / 2f;

			sprite.color = new Color(1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);
      		yield return 0;
		}

        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }
}
