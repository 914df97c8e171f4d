/*
 * Runs one scripted enemy through random attack sequences built from method names, moving its
 * sprite in depth with Go tweens and reacting to tk2d animation frame events. attack_setup copies
 * one row of a string table into attack_set_array, and attack_next runs each name in turn with
 * Invoke. Each step hands control back to attack_next from a tween callback, a timed wait, a
 * coroutine or a frame event, so a step that never calls back stops the sequence. Fields such as
 * Attack_Pos, Send_Pos, Foward_Support_Anime, punch_yieldTime and AnimeUp carry state from one
 * step to the next. Methods such as Clear, Fiver_Start, Speed_Up and Item_Come are not called
 * inside this class; they only set flags that the sequence reads at its next step boundary.
 */
using UnityEngine;
using System;
using System.Collections;

public class Ani_Controller_34men : MonoBehaviour {

	public GameObject Manager; 
	public  GameObject Helper_Manager; 
	
	public GameObject Armin_Controller;
	public GameObject Armin;
	
	public GameObject JumpEfect;
	
	/// <summary>
	/// Hit colliders for the three lanes. A strike turns on the one for its lane, and
	/// Collider_False or a timed callback turns it off again. The _L collider serves Armin x below
	/// -1.25, the _C collider the middle band. The _Bottom set below is used by the boomerang and
	/// charged strikes.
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
	
	private Ani ani;
	public GameObject Shoot_Btn;
	public GameObject Efect_Ray;
	
	public GameObject  Boomeran;
	public GameObject Boomeran_R;
	
	public GameObject Throw;
	public GameObject Throw_R;
	
	/// <summary>
	/// Indices 0 to 2 are the lane markers shown before a strike: 0 for x below -1.25, 1 for the
	/// middle, 2 for the rest. Index 3 only receives OnSound and OffSound messages, so the array
	/// needs at least four elements.
	/// </summary>
	public GameObject[] Warning;
	
	public tk2dSprite Ani_Human;
	public GameObject Fook;
	public GameObject Ani_Human_Back;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private Charged_Flash Flash;
	private Ani_Human_Efect human_efect;
	public GameObject Rrepeated_Btn;
	
	private Vector2 armin_pos;
	
	/// <summary>
	/// Lane of the current strike: 0 for the middle band, 1 for Armin x below -1.25, 2 otherwise.
	/// Jumps use 3 and 4 instead, and each of those lights two markers. Send_Pos copies the value
	/// for the effect and item messages.
	/// </summary>
	private int Attack_Pos=0;
	private int PunchAtPos=0;
	private int BoomeranAtPos=0;
	private float BoomeranPos=0f;
	private int Send_Pos=0;
	
	/// <summary>
	/// Speed level, kept between 0 and 4 by Speed_Up and Speed_Down. Many timings subtract a
	/// multiple of it. For example, the jump lead-in 0.2 - AnimeUp*0.05 falls from 0.2 s at level 0
	/// to 0 s at level 4.
	/// </summary>
	private int AnimeUp=0;
		
	private float speed=0;
	private float speed_up=0;
	
	/// <summary>
	/// When false, strikes still animate and play their effects but never enable hit colliders.
	/// Clear, Fiver_Start and Clear_Animation clear it; Fiver_End sets it again.
	/// </summary>
	private bool Collider_Flg=true;
	
	public AudioClip sound_jump;
	public AudioClip sound_fall;
	public AudioClip sound_hand;
	public AudioClip sound_come;
	public AudioClip sound_attack;
	public AudioClip soundfook;
	public AudioClip soundflash;
	public AudioClip soundcatch;
	public AudioClip soundhold;
	public AudioClip soundrelese;
	
	private float jump_speed=0;
	private float jump_yieldTime=0;
	private float punch_yieldTime=0;
	private float boomeran_yieldTime=0;
	private float shadow_speed=0;
	private float jump_change_speed;
	
	private bool GameOver=false;
	private bool FiverTime = false;
	
	/// <summary>
	/// Allows one item message per arming. The first strike that lands sends Bullet_Lift_Came (or
	/// Bullet_Lift_Came2) and clears the flag; Item_Come sets it again.
	/// </summary>
	private bool Item_flg=true;
	
	private Vector3 Boomeran_pos;
	private int Attack_Num=0;
	
	private int Camera_Pos=0;
	
	private bool Support=false;
	private bool Support_Anime=false;
	/// <summary>
	/// Row index, 0 to 4, into attacks_no and attacks_clear. It records the pose the last finished
	/// step left: 0 after rising, punching, Down10 or a catch; 1 after a jump landing or
	/// Jump_Down10; 2 after boomerang, charged or Jump_Down15 steps; 3 after a retreat to z 15; 4
	/// after a Stay wait.
	/// </summary>
	private int Foward_Support_Anime=0;

	private bool Ray_flg=false;
	
	/// <summary>
	/// Counts Loop_cnt frame events in Boomeran_Motion2. The clip moves on to the throw on the
	/// third event.
	/// </summary>
	private int Boomeran_Cnt=0;
	/// <summary>
	/// Counts ShotBtnPush calls. On the third call Bulet_gold becomes true, and nothing in this
	/// class resets it.
	/// </summary>
	private int shotbtn_cnt=0;
	
	private bool Clear_flg=false;
	private bool Clear_Anime=false;
	
	private bool Clear_Logo=false;
	
	
	private bool Bulet_gold=false;
	
	/// <summary>
	/// attack_number_second keeps the row used by the previous sequence, so attack_setup can avoid
	/// picking the same row twice in a row.
	/// </summary>
	private int attack_number_first=0;
	private int attack_number_second=0;
	
	/// <summary>
	/// Each row is one attack sequence. Every string must name a parameterless method of this
	/// class, because attack_next runs it through Invoke. A name with no matching method runs
	/// nothing, and then no step calls attack_next again.
	/// </summary>
	private string[][] attacks0 = new string[][] {
	new string[] { "UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait05f","Charged_Animetion"},
	new string[] { "UpPlayer","Catch","Down10","Jump_Second","Jump_Down15","DoubleBoomeran","Stay_wait05f","DoubleBoomeran","Charged_Animetion"},
	new string[] { "UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait05f","Charged_Animetion"},
	new string[] { "UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","DoubleBoomeran","Stay_wait05f","DoubleBoomeran","Stay_wait05f"},
	new string[] { "UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait05f","Charged_Animetion","Stay_wait05f"},
	new string[] { "DoubleBoomeran","Stay_wait05f","DoubleBoomeran","UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Jump","Jump_Down15","Stay_wait05f"},
	new string[] { "Stay_wait05f","Charged_Animetion","UpPlayer","Catch","Down10","Jump_Second","Jump_Down15","DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
	new string[] { "UpPlayer","Jump","Jump_Down15","Stay_wait05f"},
	new string[] { "UpPlayer","Jump","Jump_Down10","Jump_Second","Jump_Down15","Stay_wait05f"},
	new string[] { "UpPlayer","Jump","Jump_Down5","Jump_Second","Jump_Down10","Jump_Second","Jump_Down15","Stay_wait05f"},
	new string[] { "UpPlayer","Punch2","Punch_Down","Stay_wait05f"},
	new string[] { "UpPlayer","Punch2","Punch3","Punch_Down","Stay_wait05f"},
	new string[] { "UpPlayer","Punch2","Punch3","Punch3","Punch_Down","Stay_wait05f"},
	new string[] { "Boomeran_Animetion","Stay_wait05f","Boomeran_Animetion","Stay_wait05f"}
	};
	
	/// <summary>
	/// Rows used once Support is set, chosen by Foward_Support_Anime so that the closing step fits
	/// the current pose. Rows 0 and 1 first bring the character back to z 15; rows 2 to 4 only
	/// wait. Every row ends with about 5 s of waiting, after which attack_next sends Wire_Action.
	/// </summary>
	string[][] attacks_no = new string[][] {
	new string[] { "Down_Support","Stay_wait5f"},
	new string[] { "Jump_Down_Support","Stay_wait5f"},
	new string[] { "Stay_wait5f"},
	new string[] { "Stay_wait5f_Down"},
	new string[] { "Stay_wait05f_bug"}
	};
	
	/// <summary>
	/// Same shape as attacks_no but with 0.5 s waits, and 0.1 s for row 4. These rows are used
	/// after Clear, and when a row ends, attack_next runs Clear_Animation.
	/// </summary>
	string[][] attacks_clear = new string[][] {
	new string[] { "Down_Support","Stay_wait01f"},
	new string[] { "Jump_Down_Support","Stay_wait01f"},
	new string[] { "Stay_wait01f"},
	new string[] { "Stay_wait01f_Down"},
	new string[] { "Stay_wait01f_bug"}
	};
	
	/// <summary>
	/// ani, shadow, jumpefect, Flash and human_efect are assigned only through these setters.
	/// Nothing in this class calls them, so they must have run before Start, which reads ani,
	/// jumpefect and Flash at once.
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
		human_efect= o;
	}
	
	//======================================================================================================================//
	private void Start()
	{
		// Resets the global time scale. Every WaitForSeconds and Time.deltaTime used below runs at
		// this rate.
		Time.timeScale=1f;
		
		// attack_set_array is public but created only here, so anything that reads it before Start
		// sees null.
		attack_set_array = new ArrayList();
		
		// Plain assignment replaces any handler already set on each animator, so this component
		// alone receives their frame events.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		
		Boomeran_pos = Boomeran.transform.position;
		Start_Animation();
	}
	
	/// <summary>
	/// Opening move. It plays Run15 and fades the sprite in, waits 1 s, and tweens z to 15 over 2
	/// s. One second after that it calls ani_attack, so the first attack starts about 4 s after
	/// this call. Fiver_End also calls it, after a 3 s delay.
	/// </summary>
	private void Start_Animation()
	{
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			// The fade runs as its own coroutine alongside the waits below; its callback is empty.
			StartCoroutine(GoRGBA255(ani.AniSprite,2f, () => {
				
			}));
			
			wait (1.0f, ()=>{
				
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 15.0f)).onComplete(theTween => {
					
					wait (1.0f, ()=>{
						ani_attack();
					});
				}));
			});
		}
	}
	
	/// <summary>
	/// Moves the character back to z 43 while dimming it. The tween and the 2 s wait start
	/// together, so ani_attack begins a fresh sequence just as the move ends.
	/// </summary>
	private void FeverEnd_Animation()
	{
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			wait (1.0f, ()=>{
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 43.0f)));
				StartCoroutine(GoRGBA40(ani.AniSprite,2f, () => {
					
				}));
				wait (2.0f, ()=>{
					ani_attack();
				});
			});
		}
	}
	
	/// <summary>
	/// End-of-stage move. It turns off collider use, retreats to z 43 while dimming, and 2 s later
	/// tells Manager Clear_moji. No further attack is started from here.
	/// </summary>
	private void Clear_Animation()
	{
		if(!GameOver){
			Collider_Flg=false;
			ani.AniSpriteAnimator.Play("Run15");
			wait (1.0f, ()=>{
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 43.0f)));
				StartCoroutine(GoRGBA40(ani.AniSprite,2f, () => {
					
				}));
				wait (2.0f, ()=>{
					this.Manager.SendMessage("Clear_moji");
				});
			});
		}
	}
	
	/// <summary>
	/// Builds a new sequence and starts it only if attack_setup did not already start one. The
	/// Support and Clear branches call attack_next themselves, which moves now_attack_point to 1,
	/// so the check stops a second start.
	/// </summary>
	private void ani_attack()
	{
		if(!GameOver){
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}
	//======================================================================================================================//
	
	private int attack_number_tmp = 0;
	public ArrayList attack_set_array;
	
	//攻撃セットアップ
	private void attack_setup(){
		// Fills attack_set_array and resets now_attack_point. Clear_flg is checked before Support,
		// and each of those flags is consumed here: it is cleared and turned into Clear_Anime or
		// Support_Anime, which attack_next reads at the end of the row.
		if(!GameOver){
			attack_set_array.Clear();
			now_attack_point = 0;
			if(!Clear_flg){
				if(!Support){
					if(AnimeUp>=0){
						// Redraws until the row differs from the previous one. attacks0 must
						// therefore keep at least two rows, or the loop never ends. Example: if
						// row 7 ran last and the draw gives 7, it draws again until it gets some
						// other value in 0 to 13.
						attack_number_first	= UnityEngine.Random.Range( 0, attacks0.Length);
						while(attack_number_first == attack_number_second){
							attack_number_first	= UnityEngine.Random.Range( 0, attacks0.Length);
						}
						
						attack_number_second=attack_number_first;
						
							string[] attacks_sets = attacks0[attack_number_first];
							foreach( string atttack_set in attacks_sets ){
								attack_set_array.Add( (object)atttack_set );
							}
					}
				}else{
					// The support row is picked from the pose the last step left, e.g. 3 after a
					// retreat selects Stay_wait5f_Down.
					Support=false;
					Support_Anime=true;
					Debug.Log(Foward_Support_Anime);
					string[] attacks_sets = attacks_no[Foward_Support_Anime];
						foreach( string atttack_set in attacks_sets ){
							attack_set_array.Add( (object)atttack_set );
						}
					attack_next();
					return;
				}
			}else{
				// Clear uses the same index into attacks_clear. When that row ends, attack_next
				// runs Clear_Animation instead of a new random sequence.
				Clear_flg=false;
				Clear_Anime=true;
				string[] attacks_sets = attacks_clear[Foward_Support_Anime];
						foreach( string atttack_set in attacks_sets ){
							attack_set_array.Add( (object)atttack_set );
						}
					attack_next();
					return;
			}
		}
	}

	//攻撃モーションを実行
	public int now_attack_point=0;
	/// <summary>
	/// Runs one step per call. Each step calls back here when it finishes. Because Clear_flg and
	/// Support are tested first, setting either one drops the rest of the current row at the next
	/// step boundary and restarts through attack_setup.
	/// </summary>
	private void attack_next(){
		if(!GameOver){
			if(!Clear_flg){
				if(!Support){
					// At the end of the row, the mode decides what follows. A Clear row leads to
					// Clear_Animation, a support row sends Wire_Action to Helper_Manager, and a
					// normal row picks a new random sequence.
					if( now_attack_point == attack_set_array.Count){
						if(!Clear_Anime){
							if(!Support_Anime){
								ani_attack();
							}else{
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime=false;
							}
						}else{
							Clear_Animation();
							Clear_Anime=false;
						}
						
						return;
					}
			
					string aniAction = (string)attack_set_array[ now_attack_point ];
					// Invoke runs the method by name through Unity's scheduler rather than in this
					// call, so now_attack_point is already incremented when the step begins.
					Invoke( aniAction, 0f );
						now_attack_point++;
					
				}else{
					attack_setup();
				}
			}else{
				attack_setup();
			}
		}
	}
	
	//===============================================一旦壁の当たり判定をなくします===============================================//
	private void Collider_False(){
		// Turns off all six hit colliders. The timed callbacks after jump, boomerang and charged
		// strikes use it to end their hit window.
		Collider_C_Bottom.collider.enabled = false;
		Collider_L_Bottom.collider.enabled = false;
		Collider_R_Bottom.collider.enabled = false;
		Collider_C.collider.enabled = false;
		Collider_L.collider.enabled = false;
		Collider_R.collider.enabled = false;
	}
	
	
	//===============================================Up==================================================//
	private void Up(float upkyori){
		// Advances toward the camera to z = upkyori at a speed scaled by AnimeUp. Example from z
		// 15 to 2 at AnimeUp 0: speed_up is 1.5, and 13 * 0.023076924 / 1.5 gives about 0.2 s. At
		// AnimeUp 4, speed_up is 2.5 and the move takes about 0.12 s. It does nothing while
		// FiverTime is true.
		if(!GameOver){
			if(!FiverTime){
				speed_up=((AnimeUp)*0.25f)+1.5f;
			
				speed=((ani.transform.position.z - upkyori) * 0.023076924f)/speed_up;
			
				Go.to( ani.transform, speed, new GoTweenConfig()
				    .position( new Vector3( ani.transform.position.x, ani.transform.position.y, upkyori ))
				    .onComplete(theTween => {
					Foward_Support_Anime=0;
					attack_next();
				}));
			}
		}
	}
	
	/// <summary>
	/// Only picks the run clip and plays the sound. The forward move itself starts from the
	/// Up_Start or Up_Start_Stay frame event in HandledAnimationEvent, which calls Up(2). Run_Up is
	/// chosen when z is at least 15, Run_Stay otherwise.
	/// </summary>
	private void UpPlayer()
	{
		if(!GameOver){
			if(!FiverTime){
				audio.clip = sound_come;
				audio.Play();
				if(ani.transform.position.z >= 15f ){
					ani.AniSpriteAnimator.Play("Run_Up");
				}else{
					ani.AniSpriteAnimator.Play("Run_Stay");
				}
			}
		}
	}
	//===============================================Down==================================================//
	
	private void Down(float downPosition){
		// Moves back to z = downPosition at 0.07692308 s per unit. Example from z 2: 13 units to
		// 15 take 1.0 s, and 8 units to 10 take about 0.62 s. The end pose is 3 for 15 and 0 for
		// 10; other targets keep the previous value.
		if(!GameOver){
			speed=(Convert.ToSingle(downPosition) - ani.transform.position.z ) * 0.07692308f;
			
			Go.to( ani.transform, speed, new GoTweenConfig()
			    .position( new Vector3( ani.transform.position.x, ani.transform.position.y, downPosition ) )
			    .onComplete(theTween => {
				if(downPosition == 15){
					Foward_Support_Anime=3;
				}else if(downPosition == 10){
					Foward_Support_Anime=0;
				}
				attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Used by attacks_no row 0. It retreats to z 15 at the same rate as Down, but leaves
	/// Foward_Support_Anime unchanged.
	/// </summary>
	private void Down_Support(){
		if(!GameOver){
			speed=(Convert.ToSingle(15) - ani.transform.position.z ) * 0.07692308f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to( ani.transform, speed, new GoTweenConfig()
			    .position( new Vector3( ani.transform.position.x, ani.transform.position.y, 15.0f) )
			    .onComplete(theTween => {
				attack_next();
			}));
		}
	}
	/// <summary>
	/// The tween is started before the clip, so the retreat and the Run_Back animation begin
	/// together.
	/// </summary>
	private void Down15()
	{
		if(!GameOver){
			Down(15f);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
 	
	private void Down10()
	{
		if(!GameOver){
			Down(10f);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}	
	
	//====================================================Wait===========================================================//
	private void Stay(float wait_num){
		// Chooses the run clip by an exact float test: only z equal to 15.0 gives Run15, so z 15.1
		// gives Run5. After the wait it marks pose 4 and advances.
		if(!GameOver){
			if(ani.transform.position.z == 15.0f ){
					ani.AniSpriteAnimator.Play("Run15");
			}else{
				ani.AniSpriteAnimator.Play("Run5");
				}
						
			
			
			wait (wait_num, ()=>{
				Foward_Support_Anime=4;
				attack_next();
			});
		}
	}
	private void Stay_wait03f(){
		Stay(0.3f);
	}
	private void Stay_wait05f(){
		Stay(0.5f);
	}
	private void Stay_wait1f(){
		Stay(1f);
	}
	private void Stay_wait2f(){
		Stay(2f);
	}
	/// <summary>
	/// Plays Run15 first; Stay then plays Run15 or Run5 again according to z.
	/// </summary>
	private void Stay_wait5f(){
	ani.AniSpriteAnimator.Play("Run15");
	Stay(5f);
	}
	private void Stay_wait5f_Down(){
		Stay(5f);
	}
	
	private void Stay_wait01f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}
	private void Stay_wait01f_Down(){
		Stay(0.5f);
	}
	
	private void Stay_wait01f_bug(){
		// Moves to z 15.1 over the wait itself, so a later Stay sees z other than 15.0 and plays
		// Run5. It marks pose 2 when done.
		Go.to( ani.transform, 0.1f, new GoTweenConfig().position( new Vector3( ani.transform.position.x,ani.transform.position.y, 15.1f)));
		wait (0.1f, ()=>{
			Foward_Support_Anime=2;
			attack_next();
		});
	}
	private void Stay_wait05f_bug(){
		Go.to( ani.transform, 5f, new GoTweenConfig().position( new Vector3( ani.transform.position.x,ani.transform.position.y, 15.1f)));
		wait (5f, ()=>{
			Foward_Support_Anime=2;
			attack_next();
		});
	}
	//===============================アニメーションイベント===============================================//
	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){	
		if(!GameOver){
			if(clip.name=="Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Up_Start")
				{
					Up(2f);
				}
				
				if (frame.eventInfo == "Up_Start_Stay")
				{
					ani.AniSpriteAnimator.Play("Run5");
					Up(2f);
				}
				// Ray_flg is set by Speed_Up, so the ray effect is triggered once per speed
				// increase, at the next Ray_Cast frame.
				if (frame.eventInfo == "Ray_Cast" && Ray_flg)
				{
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg=false;
				}
				
				if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1")
				{
					Manager.SendMessage("Back_shock_once");
				}
				
				if (frame.eventInfo == "Sound0")
				{
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
			
			if(clip.name=="Punch" || clip.name == "Punch2" || clip.name == "Punch3"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				// Samples Armin's x at this frame to fix the punch lane and show its marker.
				// Example: x = -2 gives Attack_Pos 1 and Warning[0]; x = 0.5 gives 0 and
				// Warning[1]; x = 1.25 fails the first test and gives 2.
				if (frame.eventInfo == "Punch_diverging")
				{
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos=0;
						Warning[1].transform.renderer.enabled=true;
					}else if(armin_pos.x < -1.25){
						Attack_Pos=1;
						Warning[0].transform.renderer.enabled=true;
					}else if(armin_pos.x > -1.25){
						Attack_Pos=2;
						Warning[2].transform.renderer.enabled=true;
					}
				}
				// Hides the markers and plays the strike clip for the lane fixed at
				// Punch_diverging. In the middle lane, Camera_Pos picks the clip: 0 plays _C, 1
				// plays _R and 2 plays _L.
				if (frame.eventInfo == "punch_change")
				{
					Warning[3].SendMessage("OffSound");
					
					for(int i =0;i<=2;i++){
						Warning[i].transform.renderer.enabled=false;
					}
					if(Attack_Pos == 0){
						
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play("Punch_C");
						}else if(Camera_Pos == 1){
							ani.AniSpriteAnimator.Play("Punch_R");
						}else if(Camera_Pos == 2){
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						
						// The collider is enabled only while Collider_Flg holds; Punch_jimen turns
						// all three lane colliders off 0.25 s later.
						if(Collider_Flg){
							Collider_C.collider.enabled = true;
						}
						Punch_jimen(0);
					}else if(Attack_Pos == 1){
						ani.AniSpriteAnimator.Play("Punch_L");
						if(Collider_Flg){
							Collider_L.collider.enabled = true;
						}
						Punch_jimen(1);
					}else if(Attack_Pos == 2){
						ani.AniSpriteAnimator.Play("Punch_R");
						if(Collider_Flg){
							Collider_R.collider.enabled = true;
						}
						Punch_jimen(2);
					}
				}
				
			}
			
			// The strike clips end the punch step. punch_back switches to Punch_Back, and
			// punch_end calls Punch_end, which advances the sequence.
			if(clip.name=="Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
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
			
			// Same lane sampling as single punches. The second part chooses the R or L clip family
			// from the clip that raised the event.
			if(clip.name=="Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Punch_diverging")
				{
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos=0;
						Warning[1].transform.renderer.enabled=true;
					}else if(armin_pos.x < -1.25){
						Attack_Pos=1;
						Warning[0].transform.renderer.enabled=true;
					}else if(armin_pos.x > -1.25){
						Attack_Pos=2;
						Warning[2].transform.renderer.enabled=true;
					}
				}
				if (frame.eventInfo == "punch_change")
				{
					Warning[3].SendMessage("OffSound");
					
					for(int i =0;i<=2;i++){
						Warning[i].transform.renderer.enabled=false;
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
			
			// punch_back returns through the back clip of the same hand: L strikes go to
			// DoublePunch_L_Back and all others to DoublePunch_R_Back.
			if(clip.name=="Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back"|| clip.name=="Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if (frame.eventInfo == "Back_shock_once")
				{
					Manager.SendMessage("Back_shock_once");
				}
				if (frame.eventInfo == "punch_back")
				{
					if(clip.name=="Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R"){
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
			
			
			
			if(clip.name=="Boomeran_Motion1"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				// The wind-up clip hands over to Motion2 and shows the boomerang held in hand.
				if (frame.eventInfo == "Go_Motion2"){
					ani.AniSpriteAnimator.Play("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled=true;
					Boomeran.SendMessage("OnSound");
				}
			}
			
			if(clip.name == "Boomeran_Motion2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				// Each boopos event snaps the held boomerang to a fixed point, so it follows the
				// hand frame by frame.
				if (frame.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3( -1.05f,-0.19f,14f);
				}
				if (frame.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3( -1.0f,-1.25f,14f);
				}
				if (frame.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.25f,14f);
				}
				if (frame.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3( -1.05f,-0.85f,14f);
				}
				
				if (frame.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.35f,14f);
				}
				
				if (frame.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.3f,14f);
				}
				
				// Motion2 loops until the third Loop_cnt event. The count goes 0 to 1, then 1 to
				// 2, and at 2 the clip switches to Motion3 and the counter resets to 0.
				if (frame.eventInfo == "Loop_cnt"){
					if(Boomeran_Cnt < 2){
						Boomeran_Cnt++;
					}else{
						ani.AniSpriteAnimator.Play("Boomeran_Motion3");
							Boomeran_Cnt=0;
							
							Boomeran.transform.renderer.enabled=false;
							
							// Hidden staging pose for the throw. The boomerang stays invisible
							// here until Throw_Hidden shows it again.
							Boomeran.transform.position = new Vector3( 0f,-2f,14f);
							Boomeran.transform.rotation = Quaternion.Euler(0f, 0f,115.0f);
							Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
					}
				}
			}
			
			if(clip.name=="Boomeran_Motion3"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Throw_OnDisp"){
					Throw.transform.renderer.enabled=true;
				}
				if (frame.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					
					// The boomerang flight and the character's step back run as two parallel
					// coroutines. Only Boomeran_Rotation calls attack_next when it finishes.
					Throw.transform.renderer.enabled=false;
					Boomeran.transform.renderer.enabled=true;
					StartCoroutine(Boomeran_Rotation( ));
					StartCoroutine(Boomeran_AniBack( ));
				}
			}
			
			if(clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				// Left and right throws show different boomerang objects, but both play their
				// sound through Boomeran.
				if (frame.eventInfo == "Go_MotionL2"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M2");
					Boomeran.transform.renderer.enabled=true;
					Boomeran.SendMessage("OnSound");
				}
				if (frame.eventInfo == "Go_MotionR2"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2");
					Boomeran_R.transform.renderer.enabled=true;
					Boomeran.SendMessage("OnSound");
				}
				
				}
			
			if(clip.name == "DoubleBoomeran_L-M2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3( -1.05f,-0.19f,14f);
				}
				if (frame.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3( -1.0f,-1.25f,14f);
				}
				if (frame.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.25f,14f);
				}
				if (frame.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3( -1.05f,-0.85f,14f);
				}
				
				if (frame.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.35f,14f);
				}
				
				if (frame.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.3f,14f);
				}
				
				if (frame.eventInfo == "Go_MotionL3"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3");
					
					Boomeran.transform.renderer.enabled=false;
					
					Boomeran.transform.position = new Vector3( 0f,-2f,14f);
					Boomeran.transform.rotation = Quaternion.Euler(0f, 0f,115.0f);
					Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
				}
			}
			
			
			// Mirror of the L-M2 handling, with x negated, for Boomeran_R.
			if(clip.name == "DoubleBoomeran_R-M2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "boopos0"){
					Boomeran_R.transform.position = new Vector3( 1.05f,-0.19f,14f);
				}
				if (frame.eventInfo == "boopos1"){
					Boomeran_R.transform.position = new Vector3( 1.0f,-1.25f,14f);
				}
				if (frame.eventInfo == "boopos2"){
					Boomeran_R.transform.position = new Vector3( 1.05f,-1.25f,14f);
				}
				if (frame.eventInfo == "boopos3"){
					Boomeran_R.transform.position = new Vector3( 1.05f,-0.85f,14f);
				}
				
				if (frame.eventInfo == "boopos4"){
					Boomeran_R.transform.position = new Vector3( 1.05f,-1.35f,14f);
				}
				
				if (frame.eventInfo == "boopos5"){
					Boomeran_R.transform.position = new Vector3( 1.05f,-1.3f,14f);
				}
				
				if (frame.eventInfo == "Go_MotionR3"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3");
					
					Boomeran_R.transform.renderer.enabled=false;
					
					Boomeran_R.transform.position = new Vector3( 0f,-2f,14f);
					Boomeran_R.transform.rotation = Quaternion.Euler(0f, 0f,255.0f);
					Boomeran_R.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
				}
			}
			
			// BoomeranAtPos, set when the double throw started, picks which throw sprite is shown
			// and which flight coroutine runs.
			if(clip.name=="DoubleBoomeran_R-M3" || clip.name == "DoubleBoomeran_L-M3"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Throw_OnDisp"){
					if(BoomeranAtPos==0){
						Throw.transform.renderer.enabled=true;
					}else{
						Throw_R.transform.renderer.enabled=true;
					}
				}
				if (frame.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					if(BoomeranAtPos==0){
						Throw.transform.renderer.enabled=false;
						Boomeran.transform.renderer.enabled=true;
						StartCoroutine(Boomeran_Rotation_L( ));
					}else{
						Throw_R.transform.renderer.enabled=false;
						Boomeran_R.transform.renderer.enabled=true;
						StartCoroutine(Boomeran_Rotation_R( ));
					}
					StartCoroutine(Boomeran_AniBack( ));
				}
			}
		
		}
		
	}
	/// <summary>
	/// Handles the jump effect's clip: its Jump_Stand frame restarts the character on Jump_Stand
	/// and starts the effect's transparency.
	/// </summary>
	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver){	
			if(clip.name=="Jump_Efect"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Jump_Stand"){
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
		
				}
			}
		}
	}
	//==========================================ジャンプ==================================================//
	private void Jump(){
		if(!GameOver){
			StartCoroutine(JumpStart());
		}
	}
	
	/// <summary>
	/// Full jump step. It waits 0.2 s, steps 6 units in z, crouches to y -4, rises to y 20, picks a
	/// landing side, then calls anim_fall after a delay. The step advances only from Jump_jimen,
	/// after the landing.
	/// </summary>
	private IEnumerator JumpStart()
	{
		if(!GameOver){
			jump_yieldTime=0.2f-((AnimeUp)*0.05f);
		
			yield return new WaitForSeconds(0.2f);
				
			Go.to( ani.transform, jump_yieldTime, new GoTweenConfig()
				    .position( new Vector3( ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6 ) ));
			
			yield return new WaitForSeconds(jump_yieldTime);
				
				audio.clip = sound_jump;
				audio.Play();
				ani.AniSpriteAnimator.Play("Jump_Before");
				
				// The jump time is split 2:24 between crouch and rise. At AnimeUp 0, jump_speed
				// 0.5 gives a crouch of 0.5/13 ≈ 0.038 s and a rise of ≈ 0.462 s. At AnimeUp 4 the
				// total is 0.4 s.
				jump_speed=0.5f-((AnimeUp)*0.025f);
				jump_change_speed=((jump_speed)/26)*2;
				jump_speed=jump_speed-jump_change_speed;
			
				Go.to( ani.transform, jump_change_speed, new GoTweenConfig()
				    .position( new Vector3( ani.transform.position.x, -4.0f, ani.transform.position.z ) )
				    .onComplete(theTween => {
					ani.AniSpriteAnimator.Play("Jump_Start");
				}));
			
			yield return new WaitForSeconds(jump_change_speed);
			
				Go.to( ani.transform, jump_speed, new GoTweenConfig()
				    .position( new Vector3( ani.transform.position.x, 20f, ani.transform.position.z ) )
				    .onComplete(theTween => {
				
					audio.clip = sound_fall;
					audio.Play();
				
					// Chooses the landing from Armin's x at the top of the jump: the middle band
					// picks 3 or 4 at random, x below -1.25 gives 4, and anything else gives 3.
					armin_pos = Armin.transform.position;
			
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos=UnityEngine.Random.Range(3, 5);
					}else if(armin_pos.x < -1.25){
						Attack_Pos=4;
					}else if(armin_pos.x > -1.25){
						Attack_Pos=3;
					}
			
					shadow_speed=0.5f-((AnimeUp)*0.05f);
		
					shadow.transform.renderer.enabled=true;
					// The shadow grows to 3.5 times its scale over 0.5 - AnimeUp*0.05 s, i.e. 0.5
					// s down to 0.3 s.
					shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale*3.5f);
					Warning[3].SendMessage("OnSound");
					if(Attack_Pos == 3){
						Warning[1].transform.renderer.enabled=true;
						Warning[2].transform.renderer.enabled=true;
						shadow.transform.position=new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
						// Teleports the character above the landing side at y 15 and z -1, so
						// anim_fall drops it from there.
						ani.transform.position=new Vector3(1f,15f,-1f);
					
					}else if(Attack_Pos == 4){
						Warning[0].transform.renderer.enabled=true;
						Warning[1].transform.renderer.enabled=true;
						shadow.transform.position=new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
						ani.transform.position=new Vector3(-1f,15f,-1f);
					}
					
					// Hang time before falling: 0.6 s at AnimeUp 0, down to 0.3 s at AnimeUp 4.
					jump_yieldTime=0.6f-((AnimeUp)*0.075f);
					wait (jump_yieldTime, ()=>{
							anim_fall();
					});
				}));
			
			yield return 0;
		}
	}
	private void Jump_Second(){
		if(!GameOver){
			StartCoroutine(JumpStart_Second());
		}
	}
	
	/// <summary>
	/// Chained jump. Compared with JumpStart, it has no 6-unit lead-in, pauses 0.1 s instead of 0.2
	/// s, and plays the jump sound before the crouch.
	/// </summary>
	private IEnumerator JumpStart_Second()
	{
		if(!GameOver){
			jump_yieldTime=0.2f-((AnimeUp)*0.05f);
		
			yield return new WaitForSeconds(0.1f);
			
			jump_speed=0.5f-((AnimeUp)*0.025f);
			jump_change_speed=((jump_speed)/26)*2;
			jump_speed=jump_speed-jump_change_speed;
			
			audio.clip = sound_jump;
			audio.Play();
			
			Go.to( ani.transform, jump_change_speed, new GoTweenConfig()
			    .position( new Vector3( ani.transform.position.x, -4.0f, ani.transform.position.z ) )
			    .onComplete(theTween => {
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			
			yield return new WaitForSeconds(jump_change_speed);
			
			Go.to( ani.transform, jump_speed, new GoTweenConfig()
			    .position( new Vector3( ani.transform.position.x, 20f, ani.transform.position.z ) )
			    .onComplete(theTween => {
				
				audio.clip = sound_fall;
				audio.Play();
				
				armin_pos = Armin.transform.position;
			
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
					Attack_Pos=UnityEngine.Random.Range(3, 5);
				}else if(armin_pos.x < -1.25){
					Attack_Pos=4;
				}else if(armin_pos.x > -1.25){
					Attack_Pos=3;
				}
				
				shadow_speed=0.5f-((AnimeUp)*0.05f);
		
				
				shadow.transform.renderer.enabled=true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale*3.5f);
					Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3){
					Warning[1].transform.renderer.enabled=true;
					Warning[2].transform.renderer.enabled=true;
					shadow.transform.position=new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position=new Vector3(1f,15f,-1f);
					
				}else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled=true;
					Warning[1].transform.renderer.enabled=true;
					shadow.transform.position=new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position=new Vector3(-1f,15f,-1f);
				}
				jump_yieldTime=0.6f-((AnimeUp)*0.075f);
				wait (jump_yieldTime, ()=>{
						anim_fall();
				});
				}));
			
			yield return 0;
		}
	}
	
	/// <summary>
	/// Landing. It hides the markers, drops to y -6 in 0.2 s, then starts two timers from that
	/// moment: Jump_jimen at 0.05 s and the landing colliders at 0.245 s. Jump_jimen turns them off
	/// again at 0.35 s, so they are live for about 0.1 s.
	/// </summary>
	private void anim_fall(){
		if(!GameOver){
			Warning[3].SendMessage("OffSound");
					
			for(int i =0;i<=2;i++){
				Warning[i].transform.renderer.enabled=false;
			}
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			
			Go.to( ani.transform, 0.2f, new GoTweenConfig()
				    .position( new Vector3( ani.transform.position.x, -6f, ani.transform.position.z ) )
				    .onComplete(theTween => {
				ani.AniSpriteAnimator.Play("Jump_Foot2");
				
				wait (0.05f, ()=>{
					Jump_jimen();
				});
				
				wait (0.245f, ()=>{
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
	
	//===============================================ヒットした時のエフェクトとか==================================================//
		
	private void Jump_jimen(){
		// Landing effects and messages: mud and smoke reset and shown, the shadow hidden, and
		// camera and manager shake messages sent. Send_Pos is 3 or 4 here.
		if(!GameOver){
			Mud.transform.position = new Vector3( Mud.transform.position.x,-7f,0f);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
			SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3( Smoke.transform.position.x,-7f,-1f);
			Mud.transform.renderer.enabled=true;
			Smoke.transform.renderer.enabled=true;
				
			Send_Pos=Attack_Pos;
				
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
				
			shadow.transform.renderer.enabled=false;
			shadow.transform.scaleTo(1f, 1f);
				
			Armin_Controller.SendMessage("Jump_while");
			UnityEngine.Camera.main.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			JumpEfect.SendMessage("Renderer_True");
			// Sends at most one item message per Item_Come, and the gold variant once Bulet_gold
			// is set.
			if (Item_flg){
				if(!Bulet_gold){
				Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
				Item_flg=false;
				}else{
				Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
				Item_flg=false;
				}
			}
			// The next step starts at once, while the landing colliders are still due to open and
			// close on their timers.
			Foward_Support_Anime=1;
				
			attack_next();
				
			wait (0.3f, ()=>{
				Collider_False();
			});
		}
	}
	
	/// <summary>
	/// Returns to z = downPosition with x forced to 0, at 0.085 s per unit. Starting from the
	/// landing at z -1: to 15 takes 1.36 s, to 10 takes 0.935 s, and to 5 takes 0.51 s.
	/// </summary>
	private void Jump_Down(float downPosition)
	{
		if(!GameOver){
			speed=(Convert.ToSingle(downPosition)- ani.transform.position.z ) * 0.085f;
			
			Go.to( ani.transform, speed, new GoTweenConfig()
			    .position( new Vector3( 0, ani.transform.position.y, downPosition ) )
			    .onComplete(c => {
				if(downPosition == 15){
						Foward_Support_Anime=2;
					}else if(downPosition == 10){
						Foward_Support_Anime=1;
					}
				attack_next();
			}));
		}
	}
	
	private void Jump_Down_Support(){
		if(!GameOver){
			speed=(Convert.ToSingle(15) - ani.transform.position.z ) * 0.075f;
			// Same return as Jump_Down15 at a slightly faster 0.075 s per unit, and it leaves the
			// pose index unchanged.
			JumpEfect.SendMessage("Up_Distance",15f);
			
			Go.to( ani.transform, speed, new GoTweenConfig()
			    .position( new Vector3( 0, ani.transform.position.y, 15.0f) )
			    .onComplete(c => {
				attack_next();
			}));
		}
	}
				
	private void Jump_Down15()
	{
		if(!GameOver){
			Jump_Down(15f);
			JumpEfect.SendMessage("Up_Distance",15f);
		}
	}
	
	private void Jump_Down10()
	{
		if(!GameOver){
			Jump_Down(10f);
			JumpEfect.SendMessage("Up_Distance",10f);
		}
	}
	
	private void Jump_Down5()
	{
		if(!GameOver){
			Jump_Down(5f);
			JumpEfect.SendMessage("Up_Distance",5f);
		}
	}
	//================================================カメラポジション=====================================================//
	
	private void Punch_Center(){
		// Camera_Pos affects only middle-lane punches, choosing the _C, _R or _L strike clip at
		// punch_change.
		Camera_Pos=0;
	}
	
	private void Punch_Left(){
		Camera_Pos=1;
	}
	
	private void Punch_Right(){
		Camera_Pos=2;
	}
	
	//==============================================================キャッチ======================================================//
	private void Relese_Zero(){
		// Resets the count kept by Repeated_Plus.
		catch_cnt=0;
	}
	
	private int catch_cnt;
	
	/// <summary>
	/// As an iterator, its body, including the count, runs only when it is started as a coroutine.
	/// Calls before the 12th only add to the count. On the 12th the character releases the hold,
	/// backs to z 3 in 0.17 s, may send an item message, and advances.
	/// </summary>
	private IEnumerator Repeated_Plus(){
	catch_cnt++;
		if(catch_cnt == 12){
			audio.loop = false;
			audio.Stop();
			
			ani.AniSpriteAnimator.Play("Relese");
			audio.clip = soundrelese;
			audio.Play();
			
			Rrepeated_Btn.SendMessage("OnHidden_Catch");
			
			Go.to( ani.transform, 0.17f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 3f ) ) );
				
				yield return new WaitForSeconds(0.17f);
				if(Item_flg){
					armin_pos = Armin.transform.position;
				
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						// Here the middle band picks Send_Pos 1 or 2 at random, and any other x
						// sends 0.
						Send_Pos=UnityEngine.Random.Range(1, 3);
					}else{
						Send_Pos=0;
					}
			
					if(!Bulet_gold){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg=false;
					}else{
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg=false;
					}
				}
		
				catch_cnt=0;
					Foward_Support_Anime=0;
					attack_next();
		}
	}
	
	/// <summary>
	/// Ends the catch without the release clip or an item message. It stops the looping hold sound,
	/// backs to z 3 and advances.
	/// </summary>
	private IEnumerator Cautch_Next(){
			audio.loop = false;
			audio.Stop();
			Rrepeated_Btn.SendMessage("OnHidden_Catch");			
			
				Go.to( ani.transform, 0.17f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 3f ) ) );
				
				yield return new WaitForSeconds(0.17f);
				
					Foward_Support_Anime=0;
					attack_next();
	}
	
	
	//Catch
	private void Catch()
	{
		if(!GameOver){
			StartCoroutine(Catch_Start());
		}
	}
	
	/// <summary>
	/// Catch step. It flashes all three markers, tells Armin_Controller the lane, plays Catch and
	/// lunges to z 0.1, then starts a looping hold sound. It does not advance the sequence itself;
	/// Repeated_Plus or Cautch_Next must do so.
	/// </summary>
	private IEnumerator Catch_Start()
	{
		if(!GameOver){
			yield return new WaitForSeconds(0.2f);
			Warning[3].SendMessage("OnSound");
			for(int i =0;i<=2;i++){
				Warning[i].transform.renderer.enabled=true;
			}
				
				// Reads armin_pos as stored by the last strike that sampled it, not a fresh
				// position.
				int maypos=0;
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
					maypos=0;
				}else if(armin_pos.x < -1.25){
					maypos=1;
				}else if(armin_pos.x > -1.25){
					maypos=2;
				}
		
			Armin_Controller.SendMessage("CatchTime",maypos);
			
					yield return new WaitForSeconds(0.4f);
					ani.AniSpriteAnimator.Play("Catch");
						Warning[3].SendMessage("OffSound");
					audio.clip = soundcatch;
					audio.Play();
		
					for(int i =0;i<=2;i++){
						Warning[i].transform.renderer.enabled=false;
					}
				
					
					Go.to( ani.transform, 0.2f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 0.1f ) ) );
					
					yield return new WaitForSeconds(0.6f);
					// The loop stays on until Repeated_Plus or Cautch_Next sets it false.
					audio.loop = true;
					audio.clip = soundhold;
					audio.Play();
				
				Smoke.transform.localPosition = new Vector3(0, -7f,-1.8f);
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
				Smoke.transform.renderer.enabled=true;
				
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
					
				Armin_Controller.SendMessage("CatchFlgTrue");
		}
	}
	
	//===================================================punch===================================================//
	
	private void Punch(){
		if(!GameOver){
			StartCoroutine(PunchStart());
		}
	}
	
	private void Punch2(){
		if(!GameOver){
			StartCoroutine(PunchStart2());
		}
	}
	
	private void Punch3(){
		if(!GameOver){
			StartCoroutine(PunchStart3());
		}
	}
	
	/// <summary>
	/// Lunges to z 1 in 0.05 s, back to 3 over punch_yieldTime, then to 8. At AnimeUp 0 the three
	/// legs take 0.05, 0.72 and 0.12 s. The punch step ends through the clip's punch_end event, not
	/// here.
	/// </summary>
	public IEnumerator PunchStart()
	{
		if(!GameOver){
			punch_yieldTime=0.72f-((AnimeUp)*0.05f);
		
			yield return new WaitForSeconds(0.5f);
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 1f ) ) );
			
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 3f ) ) );
			
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.6f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 8f ) ) );
			
			
			
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
		}

	}
	
	/// <summary>
	/// Same shape as PunchStart. At AnimeUp 0 the legs take 0.05, 0.6 and 0.1 s, ending at z 4.
	/// punch_yieldTime stays at 0.6 for a following Punch_Down.
	/// </summary>
	public IEnumerator PunchStart2()
	{
		if(!GameOver){
			punch_yieldTime=0.6f-((AnimeUp)*0.05f);
		
			yield return new WaitForSeconds(0.2f);
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 1f ) ) );
			
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 3f ) ) );
			
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.5f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 4f ) ) );
		
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
		}
	}
	
	/// <summary>
	/// No delay before the clip. At AnimeUp 0 the legs take 0.05, 0.4 and 0.1 s, and a following
	/// Punch_Down then takes 0.4 - 0.2 = 0.2 s.
	/// </summary>
	public IEnumerator PunchStart3()
	{
		if(!GameOver){
			punch_yieldTime=0.4f-((AnimeUp)*0.05f);
			
			yield return new WaitForSeconds(0f);
			ani.AniSpriteAnimator.Play("Punch3");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 1f ) ) );
			
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 3f ) ) );
			
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.3f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 4f ) ) );
	
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
		}
	}		
	//=========================================================ダブルパンチ====================================//
	
	private void DoublePunch(){
		if(!GameOver){
			StartCoroutine(DoublePunchStart());
		}
	}
	
	
	
	/// <summary>
	/// Picks the first hand at random: PunchAtPos 0 plays the R clip, 1 plays the L clip.
	/// DoublePunch2 reads the same field to use the other hand.
	/// </summary>
	private IEnumerator DoublePunchStart()
	{
	
		if(!GameOver){
			punch_yieldTime=0.3f;
			yield return new WaitForSeconds(0.01f);
			PunchAtPos=UnityEngine.Random.Range(0, 2);
			if(PunchAtPos==0){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to( ani.transform, 0.03f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 1f ) ) );
			
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime+0.1f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 3f ) ) );
		
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.play();
		}
	}
	
		
	/// <summary>
	/// Plays the opposite hand to DoublePunchStart, so the two punches always alternate. It sets
	/// punch_yieldTime 0.2, so a following DoublePunch_Down takes 0.4 s.
	/// </summary>
	private void DoublePunch2()
	{
		if(!GameOver){
			punch_yieldTime=0.2f;
			if(PunchAtPos==1){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to( ani.transform, 0.02f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 1f ) ) );
			
			GoTween retreat2 = Go.to( ani.transform, punch_yieldTime+0.1f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 3f ) ) );
			
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.play();
		}
	}
		
	//=========================================================パンチ攻撃========================================//
	private void Punch_jimen(int Attack_Pos)
	{
		if(!GameOver){
			audio.clip = sound_hand;
			audio.Play();
			Send_Pos=Attack_Pos;
			
			Mud.transform.position = new Vector3( Mud.transform.position.x,-7f,1f);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
			SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3( Smoke.transform.position.x,-7f,0f);

			Mud.transform.renderer.enabled=true;
			Smoke.transform.renderer.enabled=true;	
				
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			wait (0.25f, ()=>{
				if(Item_flg){
					if(!Bulet_gold){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg=false;
					}else{
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg=false;
					}
				}
				Collider_C.collider.enabled = false;
				Collider_L.collider.enabled = false;
				Collider_R.collider.enabled = false;
			});
		}
	}
	
	/// <summary>
	/// Called from the punch_end frame event. It marks pose 0 and runs the next step.
	/// </summary>
	private void Punch_end(){
		if(!GameOver){
			Foward_Support_Anime=0;
			attack_next();
		}
	}
			
	/// <summary>
	/// The retreat time depends on the last punch's punch_yieldTime, e.g. 0.6 - 0.2 = 0.4 s after
	/// Punch2 at AnimeUp 0.
	/// </summary>
	private void Punch_Down(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			Go.to( ani.transform, punch_yieldTime-0.2f, new GoTweenConfig()
			    .position( new Vector3( ani.transform.position.x, ani.transform.position.y, 15.0f ) )
			    .onComplete(theTween => {
				Foward_Support_Anime=3;
				attack_next();
			}));
		}
	}
	
	private void DoublePunch_Down(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			Go.to( ani.transform, punch_yieldTime+0.2f, new GoTweenConfig()
			    .position( new Vector3( ani.transform.position.x, ani.transform.position.y, 15.0f ) )
			    .onComplete(theTween => {
				Foward_Support_Anime=3;
				attack_next();
			}));
		}
	}
	//=======================================================ブーメランアニメーション攻撃===================================//
	
	private void Boomeran_Animetion(){
		if(!GameOver){
			StartCoroutine(Boomeran_Start());
		}
	}
	
	/// <summary>
	/// Only starts the wind-up clip. The rest of the throw is driven by Boomeran_Motion frame
	/// events.
	/// </summary>
	public IEnumerator Boomeran_Start()
	{
		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}
	
	/// <summary>
	/// Steps back to z 21 in 0.45 s and returns to 15 in 0.15 s, in parallel with the boomerang's
	/// flight.
	/// </summary>
	public IEnumerator Boomeran_AniBack()
	{
		speed=0.45f;
		Go.to( ani.transform, speed, new GoTweenConfig()
		    .position( new Vector3( ani.transform.position.x, ani.transform.position.y, 21f ) ));
		
		yield return new WaitForSeconds(speed);
		
		speed=0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to( ani.transform, speed, new GoTweenConfig()
		    .position( new Vector3( ani.transform.position.x, ani.transform.position.y, 15.0f ) ));
	}
	
	/// <summary>
	/// Single boomerang flight in three legs of 0.22 - AnimeUp*0.005 s each: out to z 7.5, down to
	/// z 1 with the hit, then on to z -5.5. Each leg is started when the previous one's time has
	/// passed.
	/// </summary>
	public IEnumerator Boomeran_Rotation()
	{
		Warning[3].SendMessage("OnSound");
		for(int i =0;i<=2;i++){
			Warning[i].transform.renderer.enabled=true;
		}
		
		boomeran_yieldTime=0.22f-((AnimeUp)*0.005f);
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( 0, -4f, 7.5f ))
		    .rotation( new Vector3( 0,0, 147.5f ),false)
		    .scale(new Vector3(2f, 2f, 1f)));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( 0, -6f, 1f ))
		    .rotation( new Vector3( 0,0, 180.0f ),false)
		    .onComplete(c => {
				Warning[3].SendMessage("OffSound");
				for(int i =0;i<=2;i++){
					Warning[i].transform.renderer.enabled=false;
				}
				
				// With Collider_Flg false, the mud, smoke and item handling below are skipped too,
				// since they sit inside this test.
				if(Collider_Flg){
					Collider_C_Bottom.collider.enabled = true;
					Collider_L_Bottom.collider.enabled = true;
					Collider_R_Bottom.collider.enabled = true;
				
					// Send_Pos 5 marks the boomerang hit for the Mud2 and smoke messages.
					Send_Pos=5;
				
					Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
					SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
					Mud2.transform.renderer.enabled=true;
					Smoke.transform.renderer.enabled=true;	
				
					Mud2.SendMessage("Mud_Punishing2",Send_Pos);
					Smoke.SendMessage("Scale_Bigger",Send_Pos);
					
					wait (0.25f, ()=>{
						Collider_False();
						if(Item_flg){
							armin_pos = Armin.transform.position;
				
							if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
								Send_Pos=UnityEngine.Random.Range(1, 3);
							}else{
								Send_Pos=0;
							}
			
							if(!Bulet_gold){
								Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
								Item_flg=false;
							}else{
								Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
								Item_flg=false;
							}
						}
					});
				}
			}));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
			
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( 0, -8f, -5.5f ))
		    .onComplete(c => {
				Boomeran.SendMessage("OffSound");
				Boomeran.renderer.enabled=false;
				
				// Restores the held pose, so the next Boomeran_Motion2 starts from a known
				// transform.
				Boomeran.transform.position = new Vector3( -1.05f,-0.19f,14f);
				Boomeran.transform.rotation = Quaternion.Euler(0f, 0f,70.0f);
				Boomeran.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
				
				Foward_Support_Anime=2;
				
				attack_next();
			}));
	}
	
	private void DoubleBoomeran(){
		if(!GameOver){
			StartCoroutine(DoubleBoomeran_Start());
		}
	}
	
	private void DoubleBoomeran2()
	{
		if(!GameOver){
			StartCoroutine(DoubleBoomeran_Start2());
		}
	}
	
	public IEnumerator DoubleBoomeran_Start()
	{
		BoomeranAtPos=UnityEngine.Random.Range(0, 2);
		BoomeranAtPos=1;
		
		// BoomeranAtPos 0 starts the left throw, any other value the right one. The M3 throw
		// events read it again.
		if(BoomeranAtPos==0){
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}else{
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}
		yield return new WaitForSeconds(0.2f);
	}
	
	public IEnumerator DoubleBoomeran_Start2()
	{
		// Flips the side from the last double throw and starts the other one.
		if(BoomeranAtPos==0){
			BoomeranAtPos=1;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}else{
			BoomeranAtPos=0;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}
		yield return new WaitForSeconds(0.2f);
	}
	
	/// <summary>
	/// Aims the left boomerang at Armin's lane: x offsets 0.55 for the middle, -1.5 below -1.25,
	/// and 1.5 otherwise. The two hit legs take 0.2 s each.
	/// </summary>
	public IEnumerator Boomeran_Rotation_L()
	{
		Warning[3].SendMessage("OnSound");
		
		armin_pos = Armin.transform.position;
				
		if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
			Attack_Pos=0;
			BoomeranPos=0.55f;
			Warning[1].transform.renderer.enabled=true;
		}else if(armin_pos.x < -1.25){
			Attack_Pos=1;
			BoomeranPos=-1.5f;
			Warning[0].transform.renderer.enabled=true;
		}else if(armin_pos.x > -1.25){
			Attack_Pos=2;
			BoomeranPos=1.5f;
			Warning[2].transform.renderer.enabled=true;
		}
		
		boomeran_yieldTime=0.2f;
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( BoomeranPos, -4f, 7.5f ))
		    .rotation( new Vector3( 0,0, 105.0f ),false)
		    .scale(new Vector3(2f, 2f, 1f)));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( BoomeranPos, -4f, 1f ))
		    .onComplete(c => {
				Warning[3].SendMessage("OffSound");
				
				for(int i =0;i<=2;i++){
					Warning[i].transform.renderer.enabled=false;
				}
				
				// Only the collider of the chosen lane is enabled, and only while Collider_Flg
				// holds. The mud and smoke still play either way.
				if(Attack_Pos == 0 && Collider_Flg){
					Collider_C.collider.enabled = true;
				}else if(Attack_Pos == 1 && Collider_Flg){
					Collider_L.collider.enabled = true;
				}else if(Attack_Pos == 2 && Collider_Flg){
					Collider_R.collider.enabled = true;
				}
				
				
				Send_Pos=Attack_Pos;
				
				Mud.transform.position = new Vector3( Mud.transform.position.x,-7f,1f);
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
				SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
				Smoke.transform.position = new Vector3( Smoke.transform.position.x,-7f,0f);

				Mud.transform.renderer.enabled=true;
				Smoke.transform.renderer.enabled=true;	
				
				Mud.SendMessage("Mud_Punishing",Send_Pos);
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				
				wait (0.2f, ()=>{
					Collider_False();
					if(Item_flg){
					if(!Bulet_gold){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg=false;
					}else{
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg=false;
					}
				}
				});
			}));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
			
		// The exit leg passes the camera at z -5.5, then resets the boomerang, marks pose 2 and
		// advances.
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( BoomeranPos, -4f, -5.5f ))
		    .onComplete(c => {
				Boomeran.SendMessage("OffSound");
				Boomeran.renderer.enabled=false;
				
				Boomeran.transform.position = new Vector3( -1.05f,-0.19f,14f);
				Boomeran.transform.rotation = Quaternion.Euler(0f, 0f,70.0f);
				Boomeran.transform.localScale = new Vector3(1f, 1f, 1f);
				
				Foward_Support_Anime=2;
				attack_next();
		}));
	}
	
	/// <summary>
	/// Mirror of Boomeran_Rotation_L for Boomeran_R. Its middle-lane offset is -0.55 and it rotates
	/// to 245.
	/// </summary>
	public IEnumerator Boomeran_Rotation_R()
	{
		Warning[3].SendMessage("OnSound");
		
		armin_pos = Armin.transform.position;
				
		if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
			Attack_Pos=0;
			BoomeranPos=-0.55f;
			Warning[1].transform.renderer.enabled=true;
		}else if(armin_pos.x < -1.25){
			Attack_Pos=1;
			BoomeranPos=-1.5f;
			Warning[0].transform.renderer.enabled=true;
		}else if(armin_pos.x > -1.25){
			Attack_Pos=2;
			BoomeranPos=1.5f;
			Warning[2].transform.renderer.enabled=true;
		}
		
		boomeran_yieldTime=0.2f;
		Go.to( Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( BoomeranPos, -4f, 7.5f ))
		    .rotation( new Vector3( 0,0, 245.0f ),false)
		    .scale(new Vector3(2f, 2f, 1f)));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		Go.to( Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( BoomeranPos, -4f, 1f ))
		    .onComplete(c => {
				Warning[3].SendMessage("OffSound");
				
				for(int i =0;i<=2;i++){
					Warning[i].transform.renderer.enabled=false;
				}
				
				if(Attack_Pos == 0 && Collider_Flg){
					Collider_C.collider.enabled = true;
				}else if(Attack_Pos == 1&& Collider_Flg){
					Collider_L.collider.enabled = true;
				}else if(Attack_Pos == 2&& Collider_Flg){
					Collider_R.collider.enabled = true;
				}
				
				
				Send_Pos=Attack_Pos;
				
				Mud.transform.position = new Vector3( Mud.transform.position.x,-7f,1f);
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
				SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
				Smoke.transform.position = new Vector3( Smoke.transform.position.x,-7f,0f);

				Mud.transform.renderer.enabled=true;
				Smoke.transform.renderer.enabled=true;	
				
				Mud.SendMessage("Mud_Punishing",Send_Pos);
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				
				wait (0.2f, ()=>{
					Collider_False();
					if(Item_flg){
						if(!Bulet_gold){
							Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
							Item_flg=false;
						}else{
							Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
							Item_flg=false;
						}
					}
				});
			}));
		
		yield return new WaitForSeconds(boomeran_yieldTime);
			
		Go.to( Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
		    .position( new Vector3( BoomeranPos, -4f, -5.5f ))
		    .onComplete(c => {
				Boomeran.SendMessage("OffSound");
				Boomeran_R.renderer.enabled=false;
				
				Boomeran_R.transform.position = new Vector3( -1.05f,-0.19f,14f);
				Boomeran_R.transform.rotation = Quaternion.Euler(0f, 0f,290.0f);
				Boomeran_R.transform.localScale = new Vector3(1f, 1f, 1f);
				
				Foward_Support_Anime=2;
				attack_next();
		}));
	}
	
	/// <summary>
	/// The flash clip's Flash_Big frame ends the charged attack through Charged_End, which advances
	/// the sequence.
	/// </summary>
	void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){
		if(!GameOver){
			if(clip.name=="Charged_Flash"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Flash_Big"){
					StartCoroutine(Charged_End());		
				}
			}
		}
	}
	
	private void Charged_Animetion(){
		if(!GameOver){
			StartCoroutine(Charged_Start());
		}
	}

	/// <summary>
	/// Charged attack. It steps to z 11, dashes sideways to x ±9 at z 2, and shows the markers. It
	/// then slides the other objects across, sweeps the three bottom colliders in 0.1 s windows,
	/// may drop an item, and finally plays the flash. The step completes only through the flash's
	/// Flash_Big event.
	/// </summary>
	private IEnumerator Charged_Start(){
			
			audio.clip = sound_come;	
				audio.Play();
					
				ani.AniSpriteAnimator.Play("Jump_Before");
				// Direction 0 sets up from one side with a dash to x 9; direction 1 mirrors every
				// position and rotation through 180° on y.
				int charged_attackdirection = UnityEngine.Random.Range(0, 2);
				
				Go.to( ani.transform, 0.1f, new GoTweenConfig().position( new Vector3( ani.transform.position.x, ani.transform.position.y, 11f ) )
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
				
				if(charged_attackdirection == 0){
					
					Fook.transform.rotation = Quaternion.Euler(0f, 0f,0f);
					Ani_Human.transform.rotation = Quaternion.Euler(0f, 0f,0f);
					Fook.transform.localPosition = new Vector3( 1.2f,-0.6f,1.5f);
					Ani_Human.transform.localPosition = new Vector3( 1f,-0.45f,1.25f);
					charged_attack=9f;
					charged_attacknum=0;
					
					charged_attack_human = -1f;
					charged_attack_fook = -2f;
				}else{
					
					Fook.transform.rotation = Quaternion.Euler(0f,180f,0f);
					Ani_Human.transform.rotation = Quaternion.Euler(0f, 180f,0f);
					Fook.transform.localPosition = new Vector3( -1.2f,-0.6f,1.5f);
					Ani_Human.transform.localPosition = new Vector3( -1f,-0.45f,1.25f);
					charged_attack=-9f;
					charged_attacknum=1;
					
					charged_attack_human = 1f;
					charged_attack_fook = 2f;
				}
				yield return new WaitForSeconds(0.1f);
				
				Go.to( ani.transform, 0.3f, new GoTweenConfig().position( new Vector3( charged_attack, ani.transform.position.y, 2f ) ));
				
				yield return new WaitForSeconds(0.4f);
				ani.transform.rotation = Quaternion.Euler(0f, 0f,0f);
				
				Warning[3].SendMessage("OnSound");
				for(int i =0;i<=2;i++){
					Warning[i].transform.renderer.enabled=true;
				}
				yield return new WaitForSeconds(0.3f);
				
				Go.to( Fook.transform, 0.3f, new GoTweenConfig().localPosition( new Vector3( 0, -0.6f ,1.5f) ));
					
				Warning[3].SendMessage("OffSound");
				audio.clip = soundfook;
				audio.Play();
				
				yield return new WaitForSeconds(0.4f);
				
				for(int i =0;i<=2;i++){
					Warning[i].transform.renderer.enabled=false;
				}
				
				Go.to( Ani_Human.transform, 0.6f, new GoTweenConfig().localPosition( new Vector3( charged_attack_human, -0.45f ,1.25f) ));
			
				yield return new WaitForSeconds(0.1f);
				
				Go.to( Fook.transform, 0.6f, new GoTweenConfig().localPosition( new Vector3( charged_attack_fook, -0.6f ,1.5f) ));
				
				
				
				// Direction 0 sweeps R, C, L and direction 1 sweeps L, C, R. Each collider is
				// enabled only if Collider_Flg holds, but is always disabled after 0.1 s.
				if(charged_attacknum == 0){
					Smoke.transform.localScale = new Vector3(0.15f,0.15f,1f);
					SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
					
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
					Smoke.transform.renderer.enabled=true;	
				
					Smoke.SendMessage("Scale_Bigger",Send_Pos);
					
					// Swaps the Ani_Human sprite for the strike frame; Charged_End sets the first
					// sprite back.
					Ani_Human.SetSprite("アニ斬り2");
					
					human_efect.transform.rotation=Quaternion.Euler(0f, 0f,0f);
					human_efect.transform.localPosition = new Vector3( 0f, -0.06f,0.1f);
					
					human_efect.transform.renderer.enabled=true;
					human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
					yield return new WaitForSeconds(0.1f);
					
					Collider_C_Bottom.collider.enabled = false;
					if(Collider_Flg){
						Collider_L_Bottom.collider.enabled = true;
					}
					
					yield return new WaitForSeconds(0.1f);
					
					Collider_L_Bottom.collider.enabled = false;
					Ani_Human_Back.transform.position = new Vector3(-5f,0,0);
					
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
					Smoke.transform.renderer.enabled=true;	
				
					Smoke.SendMessage("Scale_Bigger",Send_Pos);
					
					Ani_Human.SetSprite("アニ斬り2");
					
					human_efect.transform.rotation=Quaternion.Euler(0f, 180f,0f);
					human_efect.transform.localPosition = new Vector3( 0f, 0f,0.1f);
					
					human_efect.transform.renderer.enabled=true;
					human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
					yield return new WaitForSeconds(0.1f);
					
					Collider_C_Bottom.collider.enabled = false;
					if(Collider_Flg){
						Collider_R_Bottom.collider.enabled = true;
					}
					yield return new WaitForSeconds(0.1f);
					
					Collider_R_Bottom.collider.enabled = false;
					Ani_Human_Back.transform.position = new Vector3(5f,0,0);
				}
				// One second after the sweep, a possible item message, using the same middle-band
				// rule as Repeated_Plus.
				yield return new WaitForSeconds(1f);
				
				if(Item_flg){
					armin_pos = Armin.transform.position;
				
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Send_Pos=UnityEngine.Random.Range(1, 3);
					}else{
						Send_Pos=0;
					}
			
					if(Item_flg){
						if(!Bulet_gold){
							Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
							Item_flg=false;
						}else{
							Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
							Item_flg=false;
						}
					}
				}
				
				Go.to( Ani_Human_Back.transform, 1.5f, new GoTweenConfig().position( new Vector3( 0, -4f,15f ) ));
				
				yield return new WaitForSeconds(1.4f);
				
				// Starting this clip leads to its Flash_Big frame event, which runs Charged_End.
				Flash.transform.renderer.enabled=true;
				Flash.FlashAnimator.Play("Charged_Flash");
				audio.clip = soundflash;
					audio.Play();
			}
	/// <summary>
	/// Resets the charged-attack props, widens the flash for 0.2 s and hides it. It then snaps the
	/// character to (0, -6, 15) on Run15, marks pose 2 and advances.
	/// </summary>
	private IEnumerator Charged_End(){
		
		Ani_Human.SetSprite("アニ斬り1");
		
		human_efect.transform.renderer.enabled=false;
		
		Ani_Human_Back.transform.position = new Vector3(5f,0,0);
		
		Go.to( Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2f,1f,1f)));
		
		yield return new WaitForSeconds(0.2f);
		
		Flash.transform.renderer.enabled=false;
		
		Flash.transform.scaleTo(1f, 1f);
		
		ani.transform.position = new Vector3(0f,-6f,15);
		ani.AniSpriteAnimator.Play("Run15");
		Foward_Support_Anime=2;
		attack_next();
	}				
	//==============================================エネルギー=================================================//
	private void Speed_Up(){
		// Raises the speed level up to 4, since only values up to 3 are incremented. Each raise
		// also arms one ray effect and reports the level to the main camera.
		if(AnimeUp <= 3){
			AnimeUp++;
			Ray_flg=true;
			UnityEngine.Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	/// <summary>
	/// Lowers the level down to 0 and reports it to the main camera.
	/// </summary>
	private void Speed_Down(){
		if(AnimeUp > 0){
			AnimeUp--;
			UnityEngine.Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	//======================================================クリアタイム===========================================//
	
	private void Clear(){
		// Takes effect at the next step boundary, where attack_next restarts through
		// attack_setup's clear branch. Collider use stops at once.
		Clear_flg=true;
		Collider_Flg=false;
	}
	
	//=======================================================Fiverタイム============================================//
	
	private void Fiver_Start(){
		// Same mechanism as Clear. At the next step boundary an attacks_no row runs, and it ends
		// with Wire_Action.
		Support=true;
		Collider_Flg=false;
	}
	
	private void Fiver_End(){
		// Re-enables colliders and restarts the opening move after 3 s.
		FiverTime = false;
		Collider_Flg=true;
			wait (3f, ()=>{
				Start_Animation();
			});
	}
	
	//======================================================================================================//
	
	private void ShotBtnPush(){
		shotbtn_cnt++;
		if(shotbtn_cnt == 3){
			Bulet_gold=true;
		}
	}
	
	private void Item_Come(){
		Item_flg = true;
	}
	
	
	//================================================関数集計(コルーチン)===================================//
	
	private void wait(float sec, Action cb) {
		// Runs cb after sec seconds in its own coroutine. A null cb is skipped, and pending calls
		// are never cancelled.
		StartCoroutine((IEnumerator)myWaitForSeconds(sec, cb));
	}
	private IEnumerator myWaitForSeconds(float sec, Action cb) {
		yield return new WaitForSeconds(sec);
		if(cb != null){
			cb();
		}
	}
	
	//だんだん色を明るくします
		public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, Action cb) {
			// Steps where aTime/sec is 0.4 or less neither write the colour nor yield, so the
			// visible ramp starts at 0.4 of full brightness. With sec 2, it then climbs to full
			// over about 2.4 s of frame time (aTime from 0.8 to 2 at half of deltaTime per frame).
			float aTime = 0;
			while(aTime < sec){
				aTime += Time.deltaTime / 2;
				if (aTime/sec > 0.4f)
				{
					sprite.color = new Color( aTime/sec, aTime/sec , aTime/sec , sprite.color.a);
					yield return 0;
				}
			}
			if(cb !=null)
				cb();
			yield return 0;
		}
		
		//だんだん色を暗くします
		public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, Action cb) {
			// Runs until aTime reaches 0.5, about one second of frame time, dimming from full
			// brightness to about half. Alpha is kept as it was.
			float aTime = 0;
			while(aTime < 0.5f){
				aTime += Time.deltaTime / 2;
				sprite.color = new Color(1f - aTime, 1f - aTime, 1f - aTime, sprite.color.a);
				yield return 0;
			}
			if(cb !=null)
				cb();
			yield return 0;
		}
	}
