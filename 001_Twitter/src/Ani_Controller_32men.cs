/*
 * Drives one enemy character through a repeating attack script. A randomly chosen row of step
 * names is queued, and attack_next starts each step by name through Invoke. Each step resumes the
 * queue by calling attack_next when its tween, wait, animation frame event or catch release
 * finishes. Flags set by messages such as Fiver_Start, Clear and Speed_Up are checked only between
 * steps, and the support and clear flags swap the next queue for a retreat row picked by
 * Foward_Support_Anime. Boomerang and catch attacks aim at one of three lanes from the Armin
 * position, show warnings, briefly enable a lane collider and may ask the Manager for an item
 * drop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ani_Controller_32men : MonoBehaviour {
	
	Ani				 ani;
	private Shadow   shadow;
	private Ani_jump_efect   jumpefect;
	private	Charged_Flash Flash;
	private Ani_Human_Efect human_efect;
	
	public GameObject 	Manager;
	public GameObject  	Helper_Manager;
	public GameObject   Armin_Controller;
	public GameObject   Armin;
	
	public GameObject   JumpEfect;
	public GameObject   Collider_C;
	public GameObject   Collider_L;
	public GameObject   Collider_R;
	public GameObject   Collider_C_Bottom;
	public GameObject   Collider_L_Bottom;
	public GameObject   Collider_R_Bottom;
	
	public GameObject   Mud;
	public GameObject   Mud2;
	public GameObject   Smoke;
	public tk2dSprite 	SmokeSprite;
	
	public GameObject   Shoot_Btn;
	public GameObject   Efect_Ray;
	
	public GameObject   Boomeran;
	public GameObject   Boomeran_R;

	public GameObject   Throw;
	public GameObject   Throw_R;
	
	/// <summary>
	/// Entries 0, 1 and 2 are the lane markers shown for Attack_Pos 1, 0 and 2, the Collider_L,
	/// Collider_C and Collider_R lanes. Entry 3 receives OnSound and OffSound, so at least four
	/// objects must be assigned.
	/// </summary>
	public	GameObject[]  Warning;
	
	public tk2dSprite   Ani_Human;
	public GameObject   Fook;
	public GameObject   Ani_Human_Back;
	
	
	private bool		GameOver = false;
	private bool	    FiverTime = false;
	/// <summary>
	/// Support requests a one-off retreat row at the next attack_next. Support_Anime marks that
	/// such a row is running, so the queue ends with Wire_Action instead of looping.
	/// </summary>
	private bool 		Support = false;
	private bool 		Support_Anime = false;
	private bool 		Ray_flg = false;
	/// <summary>
	/// Clear_flg requests the clear row. Clear_Anime marks it as running, so Clear_Animation
	/// follows when the row ends.
	/// </summary>
	private bool 		Clear_flg = false;
	private bool 		Clear_Anime = false;
	
	private bool 		Clear_Logo = false;
	
	private bool        Bulet_gold =false;
	
	/// <summary>
	/// Index into attacks_no or attacks_clear, set by the last finished step: 0 after Up, Down10 or
	/// a release, 2 after a boomerang, 3 after a retreat to z 15, and 4 after any Stay.
	/// </summary>
	private int 		Foward_Support_Anime = 0;
	
	private int         Attack_Pos = 0;
	private int 		PunchAtPos = 0;
	private int 		BoomeranAtPos = 0;
	private float 		BoomeranPos = 0f;
	/// <summary>
	/// Lane code sent to Mud, Smoke and the Manager: normally the Attack_Pos of the last hit (0
	/// centre, 1 left, 2 right).
	/// </summary>
	private int 		Send_Pos = 1;
	/// <summary>
	/// Speed level: Speed_Up raises it to at most 4 and Speed_Down lowers it to at least 0. It
	/// shortens the Up, punch and boomerang timings.
	/// </summary>
	private int 		AnimeUp = 0;
	private int 		Attack_Num = 0;
	private int 		Camera_Pos = 0;
	private int 		Boomeran_Cnt = 0;
	
	private int 		shotbtn_cnt = 0;
	
	private int    		attack_number_first;
	private int    		attack_number_second;
	
	/// <summary>
	/// When false, boomerang impacts still show mud and smoke but enable no lane collider. Clear,
	/// Fiver_Start and Clear_Animation clear it, and Fiver_End restores it.
	/// </summary>
	private bool   		Collider_Flg = true;
	
	private float  		speed;	
	private float 		speed_up;	
	private float  		jump_speed;	
	private float  		jump_yieldTime;	
	private float  		punch_yieldTime;	
	private float  		boomeran_yieldTime;	
	private float  		shadow_speed;
	private float  		jump_change_speed;
	
	/// <summary>
	/// Counts Repeated_Plus calls during a catch. The tenth call releases and resets the count, and
	/// Relese_Zero also resets it.
	/// </summary>
	private int    		catch_cnt=0;
	
	/// <summary>
	/// Queue of step names for the current row, consumed from index now_attack_point.
	/// </summary>
	public	System.Collections.ArrayList  attack_set_array ;
	public	int  now_attack_point;
	
	/// <summary>
	/// Allows one item drop. The first hit or release that sends Bullet_Lift_Came clears it, and
	/// Item_Come re-arms it.
	/// </summary>
	private bool   Item_flg = true;
	
	/// <summary>
	/// Last sampled Armin position. Catch_Start reads this cached value rather than sampling again.
	/// </summary>
	private Vector2 armin_pos;
	private Vector3 Boomeran_pos;
	
	/// <summary>
	/// Each row is one full attack sequence of method names run in order. attack_setup picks a row
	/// at random, so with a single row this one always runs.
	/// </summary>
	string[][]  attacks0 =  new string[][] {						
		new string[] { "UpPlayer", "Catch", "Down15", "Stay_wait1f" },
	};	
	
	/// <summary>
	/// Indexed by Foward_Support_Anime, so the retreat starts from wherever the last step left the
	/// character: 0 still needs a run back to z 15, 3 is already there and 4 follows a Stay.
	/// </summary>
	string[][]  attacks_no =  new string[][] {						
		new string[] { "Down_Support", "Stay_wait5f" },
		new string[] { "Jump_Down_Support", "Stay_wait5f" },
		new string[] { "Stay_wait5f" },	
		new string[] { "Stay_wait5f_Down" },	
		new string[] { "Stay_wait01f_bug" },	
	};	
	
	/// <summary>
	/// Same layout as attacks_no but with 0.5 s waits; used once Clear has been requested.
	/// </summary>
	string[][]  attacks_clear =  new string[][] {						
		new string[] { "Down_Support", "Stay_wait01f" },
		new string[] { "Jump_Down_Support", "Stay_wait01f" },
		new string[] { "Stay_wait01f" },	
		new string[] { "Stay_wait01f_Down" },	
		new string[] { "Stay_wait01f_bug" },	
	};	
	
	/// <summary>
	/// These setters hold the only assignments of the helper components in this class. Start
	/// dereferences ani and jumpefect, so both must be set before Start runs.
	/// </summary>
	void setAni(Ani o) {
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
	
	void Start () {
		
		// Time.timeScale is global and persists, so it is reset to 1 before any WaitForSeconds or
		// tween here depends on it.
		Time.timeScale = 1;
		
		attack_set_array = new System.Collections.ArrayList();
		
		// Frame events from the character clips and the jump-effect clips are routed to the two
		// handlers below. Assigning with = replaces any earlier handler.
		ani.AniSpriteAnimator.AnimationEventTriggered =
			new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(HandledAnimationEvent);
		
		jumpefect.jumpEfectAnimator.AnimationEventTriggered =
			new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(EfectAnimationEvent);
	
		Boomeran_pos = Boomeran.transform.position;
		
		Start_Animation();
		
	}
	

	void Start_Animation () {
		
		if(!GameOver){
		
			ani.AniSpriteAnimator.Play("Run15");
		
			// Fades the sprite up from dark while it runs in; GoRGBA255 covers the timing.
			StartCoroutine( GoRGBA255( ani.AniSprite , 2f  , ()=> { }) );
			
			// The first attack begins about 4 s after this call: a 1 s wait, the 2 s approach to z
			// 15, then 1 s more.
			wait(1f,()=>{
			
				Go.to(ani.transform,  2f, new GoTweenConfig().position(new Vector3( ani.transform.position.x,ani.transform.position.y, 15),false) 
					.onComplete( theTween => {
					
					wait(1f,()=>{
						ani_attack();
					});
				
				}
				)
				);
				
			});
			
			}
		
	}
	
	/// <summary>
	/// Moves back to z 43 while dimming and does not restart attacks. Fiver_End brings the
	/// character back later through Start_Animation.
	/// </summary>
	void FeverEnd_Animation () {
		
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			
			wait(1f,()=>{
				
			Go.to(ani.transform,  2f, new GoTweenConfig().position(new Vector3( ani.transform.position.x,ani.transform.position.y, 43) ,false) );
			
			StartCoroutine( GoRGBA40( ani.AniSprite , 2f , null ) );
			});
			}
		
	}
	
	void Clear_Animation () {
		
		if(!GameOver){
		// Turns lane colliders off for the rest of the exit.
		Collider_Flg = false;
		ani.AniSpriteAnimator.Play("Run15");
		
		wait(1f,()=>{
					
			Go.to(ani.transform,  2f, new GoTweenConfig().position(new Vector3( ani.transform.position.x,ani.transform.position.y,43 ) ,false)  );
			
			StartCoroutine( GoRGBA40( ani.AniSprite , 2f , null ) );
			
			// The Manager receives Clear_moji 3 s after Clear_Animation starts: the 1 s wait plus
			// these 2 s.
			wait(2f,()=>{
				this.Manager.SendMessage("Clear_moji");
			});
			
			});
		}
		
	}
	
	/// <summary>
	/// Support and clear rows start their first step inside attack_setup, which moves
	/// now_attack_point to 1. The check stops the step from being started a second time.
	/// </summary>
	void ani_attack() {
		if(!GameOver){
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}
	
	void attack_setup() {
		
		if(!GameOver){
			attack_set_array.Clear();
			now_attack_point = 0;
			
			if(!Clear_flg){
				if(!Support){
				// Steps are added at every speed level, so attack_next always has a step to run.
				if(AnimeUp >= 0){
				
					string[] attack0 = attacks0[Random.Range(0, attacks0.Length)] ;
					foreach(string f in attack0) {
						attack_set_array.Add(f);	
					}
				}
			}
			else{
				// Support is consumed here so that it triggers only one retreat row.
				Support = false;
				Support_Anime = true;
				
				string[] attack_support = attacks_no[Foward_Support_Anime] ;
				foreach(string l in attack_support){
					attack_set_array.Add(l);
				}
				// Started directly and returned early; ani_attack then sees now_attack_point at 1
				// and skips its own start.
				attack_next();
				
				return;
			}
		}
			else{
				Clear_flg = false;
				Clear_Anime = true;
				
				string[] attack_support = attacks_clear[Foward_Support_Anime] ;
				foreach(string l in attack_support){
					attack_set_array.Add(l);
				}
				attack_next();
				return;
			}
		}
	}
	
	/// <summary>
	/// Called after every step finishes. Either Clear_flg or Support set causes the queue to be
	/// rebuilt through attack_setup instead of running the next queued step; the brace layout hides
	/// this nesting.
	/// </summary>
	void attack_next() {
		if(!GameOver){
		
			if(!Clear_flg){
				if(!Support){
		
					// Queue exhausted: a normal row loops into a new random row, a support row
					// ends by sending Wire_Action to Helper_Manager and stops, and a clear row
					// ends with Clear_Animation and stops.
					if(now_attack_point == attack_set_array.Count) {
						
						if(!Clear_Anime){
							if(!Support_Anime){
								
								ani_attack();
							}
							else{
								
								this.Helper_Manager.SendMessage("Wire_Action");
								Support_Anime = false;
							}
							
							return;
						}else{
							
							Clear_Animation();
							Clear_Anime = false;
							return;
						}
						
					}	
			
			// Steps run by name through MonoBehaviour.Invoke, so each entry must match a
			// parameterless method of this class. Each step must later call attack_next itself, or
			// the sequence halts.
			string attack = ((string)attack_set_array[now_attack_point]);
			Invoke(attack,0f);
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
	/// Turns off both rows of lane colliders, top and bottom.
	/// </summary>
	void Collider_False(){
				Collider_C_Bottom.transform.collider.enabled = false;
				Collider_L_Bottom.transform.collider.enabled = false;
				Collider_R_Bottom.transform.collider.enabled = false;
		
				Collider_C.transform.collider.enabled = false;
				Collider_L.transform.collider.enabled = false;
				Collider_R.transform.collider.enabled = false;
	
	}
	
	/// <summary>
	/// Tweens forward to z upkyori, with the duration scaled by distance and speed level. From z 15
	/// to 2 at AnimeUp 0: 13 × 0.023076924 ≈ 0.3, divided by 1.5, takes 0.2 s. At AnimeUp 4 the
	/// divisor is 2.5, so it takes 0.12 s.
	/// </summary>
	void Up( float upkyori ){
		if(!GameOver && !FiverTime){
			speed_up = AnimeUp * 0.25f + 1.5f;
			speed = ((ani.transform.position.z - upkyori)*0.023076924f)/speed_up;
			Go.to(ani.transform, speed, new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , upkyori) , false)
				.onComplete( theTween => {
							Foward_Support_Anime = 0;
							attack_next();
				}
			));
			}
	}
	
	/// <summary>
	/// Does not call attack_next. The Up_Start or Up_Start_Stay frame event of the Run_Up or
	/// Run_Stay clip calls Up, whose completion advances the sequence.
	/// </summary>
	void UpPlayer(){
		if(!GameOver && !FiverTime){
			audio.clip = sound_come;
			audio.Play();
			
			if(ani.transform.position.z >=15){
				ani.AniSpriteAnimator.Play("Run_Up");
			}else{
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
			
			}
		
	}
	
	/// <summary>
	/// Duration is distance × 0.07692308, about 1 s per 13 units, so from z 2 to 15 takes about 1
	/// s. downPosition must be behind the current z, or the duration comes out negative.
	/// </summary>
	void Down( float downPosition ){
		if(!GameOver){
			speed = (downPosition - ani.transform.position.z)*0.07692308f;
			Go.to(ani.transform, speed, new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , downPosition) , false)
				.onComplete( theTween => {
							// Exact float comparison matches because callers pass the literals 15f
							// or 10f; the result picks the retreat row for a later support or
							// clear.
							if( downPosition == 15f){
								Foward_Support_Anime = 3;
							}else if(downPosition == 10f){
							Foward_Support_Anime = 0;
							}
							attack_next();
				}
			));
		}
	}
	
	/// <summary>
	/// Runs back to z 15 at the same 1 s per 13 units rate as Down, then continues the row.
	/// </summary>
	void Down_Support(){
		if(!GameOver){
			speed = (15f - ani.transform.position.z)*0.07692308f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, speed, new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f) , false)
				.onComplete( theTween => {
							attack_next();
				}
			));
		}
	}
	
	void Down15(){
		if(!GameOver){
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
	
	
	
	/// <summary>
	/// The clip choice needs z to be exactly 15, so a character left at 15.1 by Stay_wait01f_bug
	/// plays Run5.
	/// </summary>
	void Stay(float wait_num){
		if(!GameOver){
					if(ani.transform.position.z == 15){
				ani.AniSpriteAnimator.Play("Run15");
					}else{
				ani.AniSpriteAnimator.Play("Run5");
					}
				wait(wait_num, () => {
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
		Stay(1f);
	}
	
	void Stay_wait2f(){
		Stay(2f);
	}
	
	
	/// <summary>
	/// Run15 is set here, but Stay replaces it with Run5 unless z is exactly 15.
	/// </summary>
	void Stay_wait5f(){
	ani.AniSpriteAnimator.Play("Run15");
		Stay(5f);
	}
	
	void Stay_wait5f_Down(){
		Stay(5f);
	}
	
	
	/// <summary>
	/// This waits 0.5 s, the same as Stay_wait05f.
	/// </summary>
	void Stay_wait01f(){
	ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}
	
	void Stay_wait01f_Down(){
		Stay(0.5f);
	}
	
	/// <summary>
	/// Nudges z to 15.1 over 0.1 s and continues after 0.1 s, leaving Foward_Support_Anime
	/// unchanged.
	/// </summary>
	void Stay_wait01f_bug(){
		
		Go.to(ani.transform, 0.1f , new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15.1f) , false ) )
				;
			wait(0.1f, () => {
							attack_next();
			});
	}
	
	void HandledAnimationEvent ( tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo )
	{
		if(!GameOver){
		// Only these running clips carry the frame events handled here; frames of any other clip
		// are ignored.
		if ( clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15"|| clip.name == "Run_Stay")
	    {
	      tk2dSpriteAnimationFrame         frame = clip.GetFrame( frameNo );
	      if ( frame.eventInfo == "Up_Start" ) Up(2f);
		  
		  if ( frame.eventInfo == "Up_Start_Stay" ) { 
				ani.AniSpriteAnimator.Play("Run5");
				Up(2f);
			}
			
			// Speed_Up sets Ray_flg, so the ray effect fires once on the next Ray_Cast frame after
			// each speed increase.
			if ( frame.eventInfo == "Ray_Cast" && Ray_flg ) { 
				Efect_Ray.SendMessage("EfectRay_Enabled_True");
				Ray_flg = false;
				
			}
			
			
			// Both shock frames send the same single Back_shock_once message.
			if ( frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1" ) { 
				this.Manager.SendMessage("Back_shock_once");
			}
			
			if ( frame.eventInfo == "Sound0" ) { 
				this.Manager.SendMessage("Sound_PlayAshi");
			}
			
		}
		}
	}
	
	void EfectAnimationEvent ( tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo )
	{
		
		if(!GameOver){
		// When the jump effect reaches its Jump_Stand frame, the character switches to the
		// Jump_Stand clip and the effect object receives Transparent_Start.
		if ( clip.name == "Jump_Efect" )
	    {
	      tk2dSpriteAnimationFrame         frame = clip.GetFrame( frameNo );
		if ( frame.eventInfo == "Jump_Stand" ) { 
			ani.AniSpriteAnimator.Stop();
			ani.AniSpriteAnimator.Play("Jump_Stand");
			JumpEfect.SendMessage("Transparent_Start");
		}
		}
		
		}
		
	}
	
	public AudioClip    sound_jump;  
	public AudioClip    sound_fall;  
	public AudioClip    sound_hand;  
	public AudioClip    sound_come;  
	public AudioClip    sound_attack;  
	
	public AudioClip    soundfook;  	
	public AudioClip    soundflash;  	
	public AudioClip    soundcatch;  	
	public AudioClip    soundhold;  	
	public AudioClip    soundrelese;  	
	
	/// <summary>
	/// These three only record a lane code in Camera_Pos: 0 centre, 1 left, 2 right.
	/// </summary>
	void Punch_Center(){
		Camera_Pos = 0;
	}
	
	void Punch_Left(){
		Camera_Pos = 1;
	}
	
	void Punch_Right(){
		Camera_Pos = 2;
	}
	
	void Relese_Zero(){
		catch_cnt = 0;
	}
	
	/// <summary>
	/// Each call adds one to catch_cnt, and calls before the tenth have no other effect.
	/// </summary>
	IEnumerator Repeated_Plus(){
		
		catch_cnt++;
		
		// The tenth call stops the looping hold sound, hides the button and pulls back to z 3 over
		// 0.17 s before resuming the sequence.
		if(catch_cnt ==10){
			
			audio.loop = false;
			audio.Stop();
			
			ani.AniSpriteAnimator.Play("Relese");
			audio.clip = soundrelese;
			audio.Play();
			
			Rrepeated_Btn.SendMessage("OnHidden_Catch");
			Go.to(ani.transform, 0.17f , new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f) , false ) );
			
			yield return new  WaitForSeconds(0.17f);
			
			if(Item_flg){
				armin_pos = Armin.transform.position;
				
				if(armin_pos.x <1.25 && armin_pos.x > -1.25){
					// Random.Range with int bounds excludes the maximum, so a centred Armin sends
					// the item to lane 1 or 2. An off-centre Armin sends it to lane 0.
					Send_Pos = Random.Range(1,3);
				}else{
					Send_Pos = 0;
				}
				
				if(!Bulet_gold){
					this.Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				}else{
					this.Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
				
			}
			
			catch_cnt = 0;
			
			Foward_Support_Anime = 0;
			attack_next();
			
		}
	}
	
	
	/// <summary>
	/// Releases immediately, without counting or dropping an item, then resumes the sequence.
	/// </summary>
	IEnumerator Cautch_Next(){
		
			audio.loop = false;
			audio.Stop();
			Rrepeated_Btn.SendMessage("OnHidden_Catch");
			Go.to(ani.transform, 0.17f , new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , 3f) , false ) );
			yield return new  WaitForSeconds(0.17f);
			
			Foward_Support_Anime = 0;
			attack_next();
	}
	
	void Catch(){
		if(!GameOver){
			StartCoroutine(Catch_Start());
		}
	}
	
	public GameObject Rrepeated_Btn;
	
	/// <summary>
	/// Warns for 0.4 s, lunges to z 0.1, then holds with a looping sound. Nothing here calls
	/// attack_next; the sequence waits for Repeated_Plus or Cautch_Next.
	/// </summary>
	IEnumerator Catch_Start(){
			
		if(!GameOver){
			yield return new  WaitForSeconds(0.2f);
			
			Warning[3].SendMessage("OnSound");
		
			for (int j= 0; j<=2; j++){
				Warning[j].transform.renderer.enabled = true;
			}
			
			int maypos = 0;
			
			// Lane comes from the armin_pos cached by an earlier boomerang or release. An x of
			// exactly -1.25 matches no branch and keeps lane 0.
			if(armin_pos.x <1.25 && armin_pos.x > -1.25){
				maypos = 0;
			}else if(armin_pos.x < -1.25){
				maypos = 1;
			}else if(armin_pos.x > -1.25){
				maypos = 2;
			}
			
	
			Armin_Controller.SendMessage("CatchTime",maypos);
			
			yield return new  WaitForSeconds(0.4f);
			ani.AniSpriteAnimator.Play("Catch");
			
			Warning[3].SendMessage("OffSound");
			audio.clip = soundcatch;
			audio.Play();
			
			for (int j= 0; j<=2; j++){
				Warning[j].transform.renderer.enabled = false;
			}
			
			Go.to(ani.transform, 0.2f , new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , 0.1f) , false ) )
				;
			yield return new  WaitForSeconds(0.6f);
			
			// Loop is set so the hold sound repeats until a release turns loop off and stops it.
			audio.loop = true;
			audio.clip = soundhold;
			audio.Play();
			
			Smoke.transform.localPosition = new Vector3(0f,-7f,-1.8f);
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f );
			Smoke.transform.renderer.enabled = true;
			// Scale_Bigger reuses whatever Send_Pos the last attack left.
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			Armin_Controller.SendMessage("CatchFlgTrue");
		}
		
	}
	
	
	void Punch(){
		if(!GameOver){
			StartCoroutine(PunchStart());
		}
	}
	
	/// <summary>
	/// punch_yieldTime drops 0.05 s per speed level: 0.95 s at level 0 and 0.75 s at level 4. The
	/// chain moves to z 1 in 0.05 s, to z 3 in punch_yieldTime, then to z 10 in punch_yieldTime
	/// minus 0.6 (0.35 s down to 0.15 s). Nothing here calls attack_next.
	/// </summary>
	public IEnumerator PunchStart(){
		if(!GameOver){
			
			punch_yieldTime = 0.95f - (AnimeUp * 0.05f);
			
			yield return new  WaitForSeconds(1f);
			
			ani.AniSpriteAnimator.Play("Punch");
			
			GoTween retreat1 = Go.to(ani.transform,  0.05f,  new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y , 1 ))),
			retreat2 = Go.to(ani.transform,  punch_yieldTime, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y , 3 ))),
			retreat3 = Go.to(ani.transform,  punch_yieldTime - 0.6f, new GoTweenConfig().position(new Vector3( ani.transform.position.x, ani.transform.position.y , 10 )))
			;
			var chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
			
		}
	}
	
	
	
	/// <summary>
	/// The parameter hides the Attack_Pos field, so the field keeps its value.
	/// </summary>
	void Punch_jimen(int Attack_Pos){
		if(!GameOver){
			
			audio.clip = sound_hand;
			audio.Play();
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7f,1f);
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f );
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,0f);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			wait(0.25f, () => { 
			
			if(Item_flg){
			this.Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
			Item_flg = false;
			}
			
			// Only the upper colliders are turned off here; Collider_False also clears the bottom
			// ones.
			Collider_C.transform.collider.enabled = false;
			Collider_L.transform.collider.enabled = false;
			Collider_R.transform.collider.enabled = false;
			});
			
		}
	}
	
	
	void Punch_end(){
		if(!GameOver){
		Foward_Support_Anime = 0;
		attack_next();
		}
	}
	
	/// <summary>
	/// Duration uses punch_yieldTime from the last PunchStart, for example 0.95 − 0.2 = 0.75 s at
	/// level 0.
	/// </summary>
	void Punch_Down(){
		
		if(!GameOver){
		ani.AniSpriteAnimator.Play("Punch_Run_Back");
		Go.to(ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f) , false )
			.onComplete( theTween => {
				Foward_Support_Anime = 3;
				attack_next();
		})
		);
		
		}
	}
	
	/// <summary>
	/// Backs off to z 21 in 0.45 s, then returns to z 15 in 0.15 s; it does not advance the
	/// sequence.
	/// </summary>
	public IEnumerator Boomeran_AniBack(){
		
				speed = 0.45000002f;
				Go.to(ani.transform, speed , new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , 21f) , false ) );
				yield return new  WaitForSeconds(speed);
				speed = 0.15f;
				ani.AniSpriteAnimator.Play("Run15");
				Go.to(ani.transform, speed , new GoTweenConfig().position( new Vector3( ani.transform.position.x , ani.transform.position.y , 15f) , false ) );
		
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
		
		BoomeranAtPos = Random.Range(0,2);
		BoomeranAtPos =1;
		
		if(BoomeranAtPos == 0){
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}else{
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}
		
			yield return new  WaitForSeconds(0.2f);
			
	}
	
	/// <summary>
	/// Flips BoomeranAtPos and plays the clip for the other side, so repeated calls alternate
	/// between R and L.
	/// </summary>
	public IEnumerator DoubleBoomeran_Start2(){
			
			
		if(BoomeranAtPos == 0){
			BoomeranAtPos = 1;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}else{
			BoomeranAtPos = 0;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}
		
			yield return new  WaitForSeconds(0.2f);
			
	}
	
	/// <summary>
	/// Three phases of boomeran_yieldTime each: fly toward the lane while spinning and doubling in
	/// size, strike at z 1, then pass through to z -5.5 and reset.
	/// </summary>
	public IEnumerator Boomeran_Rotation_L(){
		
		
			Warning[3].SendMessage("OnSound");
		  
		armin_pos = Armin.transform.position;
		
			// Centre lane is x strictly between -1.25 and 1.25, left is below -1.25, and anything
			// else reaching the last branch is right.
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25){ 
				Attack_Pos = 0;
				BoomeranPos = 0.55f;
				Warning[1].transform.renderer.enabled = true;
			}else if(armin_pos.x < -1.25){ 
				Attack_Pos = 1;
				BoomeranPos = -1.5f;
				Warning[0].transform.renderer.enabled = true;
			}else if(armin_pos.x > -1.25){ 
				Attack_Pos = 2;
				BoomeranPos = 1.5f;
				Warning[2].transform.renderer.enabled = true;
			}
			
			// 0.25 s per phase at level 0 and 0.23 s at level 4.
			boomeran_yieldTime = 0.25f - (AnimeUp * 0.005f);
			
	
			Go.to(Boomeran.transform, boomeran_yieldTime, 
					new GoTweenConfig()
						.position( new Vector3( BoomeranPos , -4f , 7.5f) , false )
						.rotation( new Vector3( 0 , 0 , 105 ) , false)
						.scale( new Vector3(2,2,1) , false )
			);
				
			yield return new  WaitForSeconds(boomeran_yieldTime);
			
	
			Go.to(Boomeran.transform, boomeran_yieldTime, 
					new GoTweenConfig()
						.position( new Vector3( BoomeranPos , -4f , 1f) , false )
							.onComplete( c => {
				
					Warning[3].SendMessage("OffSound");
				  
							for (int j= 0; j<=2; j++){
								Warning[j].transform.renderer.enabled = false;
							}
							
							
							// With Collider_Flg off during fever or clear, no lane becomes
							// dangerous while the effects still play.
							if(Attack_Pos == 0 && Collider_Flg){
								Collider_C.transform.collider.enabled = true;
							}else if(Attack_Pos == 1 && Collider_Flg){
								Collider_L.transform.collider.enabled = true;
							}else if(Attack_Pos == 2 && Collider_Flg){
								Collider_R.transform.collider.enabled = true;
							}
							
							
							Send_Pos = Attack_Pos;
							Mud.transform.position = new Vector3(Mud.transform.position.x,-7f,1f);
							Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f );
							SmokeSprite.color = new Color(1f,1f,1f,1f);
							Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,0f);
							
							Mud.transform.renderer.enabled = true;
							Smoke.transform.renderer.enabled = true;
							
							Mud.SendMessage("Mud_Punishing",Send_Pos);
							Smoke.SendMessage("Scale_Bigger",Send_Pos);
							
							// After 0.25 s all six colliders go off, so a lane is dangerous only
							// briefly. Because Item_flg is cleared, the Manager asks for at most
							// one drop per Item_Come.
							wait(0.25f, () => { 
							Collider_False();
							if(Item_flg){
								
								if(!Bulet_gold){
									this.Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
								Item_flg = false;
								}else{
									this.Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
								Item_flg = false;
								}
							}
						
							});
							
							
					})
			);
	
			
			yield return new  WaitForSeconds(boomeran_yieldTime);
			
			Go.to(Boomeran.transform, boomeran_yieldTime, 
					new GoTweenConfig()
						.position( new Vector3( BoomeranPos , -4f , -5.5f) , false )
						.onComplete( c => {
							
						Boomeran.SendMessage("OffSound");
							Boomeran.renderer.enabled = false;
							// Returns to the starting pose so the next throw tweens from the same
							// place.
							Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
							Boomeran.transform.rotation = Quaternion.Euler(0f,0f,70f);
							Boomeran.transform.localScale = new Vector3(1,1,1);
							
							// 2 selects the plain Stay_wait5f retreat row if a support or clear
							// comes next.
							Foward_Support_Anime = 2;
							attack_next();
							
							})
			);
		
		
	}
	
	/// <summary>
	/// Mirror of Boomeran_Rotation_L using Boomeran_R, with a centre offset of -0.55 instead of
	/// 0.55 and a spin to 245 degrees.
	/// </summary>
	public IEnumerator Boomeran_Rotation_R(){
		
			Warning[3].SendMessage("OnSound");
		  
		armin_pos = Armin.transform.position;
		
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25){ 
				Attack_Pos = 0;
				BoomeranPos = -0.55f;
				Warning[1].transform.renderer.enabled = true;
			}else if(armin_pos.x < -1.25){ 
				Attack_Pos = 1;
				BoomeranPos = -1.5f;
				Warning[0].transform.renderer.enabled = true;
			}else if(armin_pos.x > -1.25){ 
				Attack_Pos = 2;
				BoomeranPos = 1.5f;
				Warning[2].transform.renderer.enabled = true;
			}
			
			boomeran_yieldTime = 0.25f - (AnimeUp * 0.005f);
			
	
			Go.to(Boomeran_R.transform, boomeran_yieldTime, 
					new GoTweenConfig()
						.position( new Vector3( BoomeranPos , -4f , 7.5f) , false )
						.rotation( new Vector3( 0 , 0 , 245 ) , false)
						.scale( new Vector3(2,2,1) , false )
			);
				
			yield return new  WaitForSeconds(boomeran_yieldTime);
			
	
			Go.to(Boomeran_R.transform, boomeran_yieldTime, 
					new GoTweenConfig()
						.position( new Vector3( BoomeranPos , -4f , 1f) , false )
							.onComplete( c => {
				
							Warning[3].SendMessage("OffSound");
				  
							for (int j= 0; j<=2; j++){
								Warning[j].transform.renderer.enabled = false;
							}
							
							
							if(Attack_Pos == 0 && Collider_Flg){
								Collider_C.transform.collider.enabled = true;
							}else if(Attack_Pos == 1 && Collider_Flg){
								Collider_L.transform.collider.enabled = true;
							}else if(Attack_Pos == 2 && Collider_Flg){
								Collider_R.transform.collider.enabled = true;
							}
							
							
							Send_Pos = Attack_Pos;
							Mud.transform.position = new Vector3(Mud.transform.position.x,-7f,1f);
							Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f );
							SmokeSprite.color = new Color(1f,1f,1f,1f);
							Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,0f);
							
							Mud.transform.renderer.enabled = true;
							Smoke.transform.renderer.enabled = true;
							
							Mud.SendMessage("Mud_Punishing",Send_Pos);
							Smoke.SendMessage("Scale_Bigger",Send_Pos);
							
							wait(0.25f, () => { 
							Collider_False();
							if(Item_flg){
								
								if(!Bulet_gold){
									this.Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
								Item_flg = false;
								}else{
									this.Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
								Item_flg = false;
								}
							}
							});
							
							
					})
			);
	
			
			yield return new  WaitForSeconds(boomeran_yieldTime);
			
			Go.to(Boomeran_R.transform, boomeran_yieldTime, 
					new GoTweenConfig()
						.position( new Vector3( BoomeranPos , -4f , -5.5f) , false )
						.onComplete( c => {
							
						Boomeran.SendMessage("OffSound");
							Boomeran_R.renderer.enabled = false;
							Boomeran_R.transform.position = new Vector3(-1.05f, -0.19f, 14f);
							Boomeran_R.transform.rotation = Quaternion.Euler(0f,0f,290f);
							Boomeran_R.transform.localScale = new Vector3(1,1,1);
							
							Foward_Support_Anime = 2;
							attack_next();
							
							})
			);
		
		
	}
	
	/// <summary>
	/// Increments only while AnimeUp is 3 or below, which caps it at 4.
	/// </summary>
	void Speed_Up(){
		
		if(AnimeUp <=3){
			AnimeUp++;
			
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
		
	}
	
	void Speed_Down(){
		if(AnimeUp > 0){
			AnimeUp--;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	
	/// <summary>
	/// Takes effect at the next attack_next call, which swaps in an attacks_clear row.
	/// </summary>
	void Clear(){
		Clear_flg = true;
		Collider_Flg = false;
	}
	/// <summary>
	/// Takes effect at the next attack_next call; lane colliders stay off until Fiver_End.
	/// </summary>
	void Fiver_Start(){
		Support = true;
		Collider_Flg = false;
		
	}
	
	/// <summary>
	/// Restores colliders and restarts the intro run after 3 s, which loops back into random
	/// attacks.
	/// </summary>
	void Fiver_End(){
		FiverTime = false;
		
		Collider_Flg = true;
		
		wait(3f,()=>{
		
		Start_Animation();
		
		});
	}
	
	/// <summary>
	/// Only the third press calls Clear; later presses keep counting without effect.
	/// </summary>
	void ShotBtnPush(){
				shotbtn_cnt++;
					if ( shotbtn_cnt ==3) {
						
						Clear(); 
		}
	}
	
	void Item_Come(){
		Item_flg = true;
	}
	
	/// <summary>
	/// Callbacks run on this component's coroutines, so deactivating or destroying the GameObject
	/// cancels pending ones.
	/// </summary>
	void wait(float sec, System.Action cb) {
		StartCoroutine( myWaitForSeconds( sec , cb ));	
	}
	
	IEnumerator myWaitForSeconds(float sec, System.Action cb) {
		yield return new WaitForSeconds(sec);
		if (cb != null) cb();
	}
	
	/// <summary>
	/// aTime grows by half the frame time, so reaching sec takes about 2 × sec real seconds. While
	/// aTime/sec is at most 0.4 the loop does not yield and repeats within one frame, so brightness
	/// starts just above 0.4 and rises to 1 with alpha kept.
	/// </summary>
	public IEnumerator  GoRGBA255( tk2dSprite sprite  , float sec , System.Action cb ){
		float aTime = 0;
  		while( aTime < sec ) {
    		aTime += Time.deltaTime/2;
    			if(aTime / sec >0.4f ){
    		
    		sprite.color = new Color( aTime / sec , aTime / sec , aTime / sec , sprite.color.a);
    		yield return 0;
    		
	    		}
  		}
  		if (cb != null) cb();
  		yield return 0;	
  
	}
	
	/// <summary>
	/// The loop runs until aTime reaches 0.5, about one real second at half the frame time, dimming
	/// RGB from 1 to about 0.5 with alpha kept.
	/// </summary>
	public IEnumerator  GoRGBA40( tk2dSprite sprite  , float sec , System.Action cb ){
		
		float aTime = 0;
		while( aTime <0.5f ) {
			aTime += Time.deltaTime/2;
			sprite.color = new Color( 1f - aTime , 1f - aTime , 1f - aTime , sprite.color.a);
			yield return 0;
		}
		if (cb != null) cb();
		yield return 0;	
		
	}

}
