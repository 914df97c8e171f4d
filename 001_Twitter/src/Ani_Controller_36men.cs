/*
 * Runs an enemy character through scripted attack sequences. attack_setup fills attack_set_array
 * with method names from one of three tables, and attack_next starts them one at a time by name
 * through Invoke. Each step ends by calling attack_next again, from a tween's onComplete, a wait
 * callback, or a tk2d frame event handled in HandledAnimationEvent, EfectAnimationEvent or
 * FlashAnimationEvent. Hits briefly enable lane colliders, show Warning markers and message
 * Manager and other objects. Shared fields such as Attack_Pos, Send_Pos, Item_flg and
 * Foward_Support_Anime carry state from one step to the next, and the Support and Clear flags swap
 * the next batch for a retreat sequence.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Every step plays its clips through the inherited audio property, so an AudioSource has to be on
/// the same GameObject. RequireComponent makes Unity add one when this script is attached.
/// </summary>
[RequireComponent (typeof(AudioSource))]

public class Ani_Controller_36men : MonoBehaviour {
	/// <summary>
	/// Receives Back_shock_once, Back_shock_H, Sound_PlayAshi, Clear_moji and the Bullet_Lift_Came
	/// / Bullet_Lift_Came2 item messages, the last two with a lane number.
	/// </summary>
	public GameObject Manager;
	public GameObject Helper_Manager;
	/// <summary>
	/// Receives Jump_while on each jump landing, and CatchTime (with a lane) and CatchFlgTrue
	/// during a catch.
	/// </summary>
	public GameObject Armin_Controller;
	/// <summary>
	/// Only its transform position is read. Its x value decides which lane an attack or item aims
	/// at.
	/// </summary>
	public GameObject Armin;
	public GameObject JumpEfect;
	/// <summary>
	/// Each lane collider is switched on only for a short hit window and switched off again by
	/// Collider_False or by a timed callback.
	/// </summary>
	public GameObject Collider_C;
	public GameObject Collider_L;
	public GameObject Collider_R;
	/// <summary>
	/// The bottom colliders are used by the single boomerang and by the charged sweep. Punches and
	/// jumps use the three above.
	/// </summary>
	public GameObject Collider_C_Bottom;
	public GameObject Collider_L_Bottom;
	public GameObject Collider_R_Bottom;
	public GameObject Mud;
	public GameObject Mud2;
	public GameObject Smoke;
	/// <summary>
	/// Its color is reset to opaque white before each smoke burst, so that every burst starts fully
	/// visible.
	/// </summary>
	public tk2dSprite SmokeSprite;
	public GameObject Shoot_Btn;
	public GameObject Efect_Ray;
	public GameObject Boomeran;
	public GameObject Boomeran_R;
	public GameObject Throw;
	public GameObject Throw_R;
	/// <summary>
	/// Indexes 0, 1 and 2 are the left, centre and right lane markers, matching Attack_Pos 1, 0 and
	/// 2. Index 3 only receives OnSound and OffSound.
	/// </summary>
	public GameObject[] Warning;
	public tk2dSprite Ani_Human;
	public GameObject Fook;
	public GameObject Ani_Human_Back;
	/// <summary>
	/// Receives OnHidden_Catch whenever a catch ends, whether by the twelfth press or by
	/// Cautch_Next.
	/// </summary>
	public GameObject Rrepeated_Btn;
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
	
	
	/// <summary>
	/// The animated character itself. Nearly every step tweens ani.transform and plays clips on
	/// ani.AniSpriteAnimator.
	/// </summary>
	private Ani ani;
	private Shadow shadow;
	
	/// <summary>
	/// These setters take references from outside. Start reads ani, jumpefect and Flash straight
	/// away, so setAni, setAni_jump_efect and setCharged_Flash must already have run when Start is
	/// called.
	/// </summary>
	void setAni(Ani o) {
		this.ani=o;
	}
	/// <summary>
	/// shadow is touched only by the jump steps and Jump_jimen, so it must be set before the first
	/// Jump or Jump_Second runs.
	/// </summary>
	void setShadow(Shadow o) {
		this.shadow=o;
	}
	
	private Ani_jump_efect jumpefect;
	
	void setAni_jump_efect(Ani_jump_efect o) {
		this.jumpefect=o;
	}
	
	private Charged_Flash Flash;
	
	void setCharged_Flash(Charged_Flash o) {
		this.Flash=o;
	}
	
	private Ani_Human_Efect human_efect;
	
	/// <summary>
	/// human_efect is used only by Charged_Start and Charged_End.
	/// </summary>
	void setAni_Human_Efect(Ani_Human_Efect o) {
		this.human_efect=o;
	}
	
	/// <summary>
	/// Each row is one attack sequence, and each string is the name of a method in this class
	/// started by attack_next through Invoke. Every method named here has to lead back to
	/// attack_next itself, directly or through a tween or frame event; otherwise the sequence stops
	/// at that step.
	/// </summary>
	string[][] attacks0 = new string[][]{
		new string[] {"UpPlayer","DoublePunch","DoublePunch2", "DoublePunch_Down","Charged_Animetion","UpPlayer","Punch4","Punch4","Punch_Down","Charged_Animetion","DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
		new string[] {"UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
		new string[] {"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Jump_Second","Jump_Down10","Charged_Animetion","Catch","Down15","Boomeran_Animetion"},
		new string[] {"DoubleBoomeran","Stay_wait05f","DoubleBoomeran","UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Jump","Jump_Down15","Stay_wait05f"},
		new string[] {"UpPlayer","Jump_Second","Jump_Down5","UpPlayer","Catch","Down15","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","DoubleBoomeran","Stay_wait05f","DoubleBoomeran","Charged_Animetion","Stay_wait05f"},
		
		new string[] {"UpPlayer","Jump","Jump_Down5","Jump_Second","Jump_Down5","Charged_Animetion","UpPlayer","Punch4","Punch4","Punch_Down","Boomeran_Animetion","Stay_wait05f"},
		new string[] {"UpPlayer","Stay_wait05f","Punch4","Punch4","Punch_Down","Boomeran_Animetion","UpPlayer","Jump","Jump_Down10","UpPlayer","Punch4","Punch_Down","Charged_Animetion"},
		new string[] {"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump","Jump_Down15","Boomeran_Animetion"},
		new string[] {"UpPlayer","Jump","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","Stay_wait05f","Jump_Second","Jump_Down5","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch_Down","Boomeran_Animetion"},
		new string[] {"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15","Boomeran_Animetion","Stay_wait05f"},
		new string[] {"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15","UpPlayer","Punch4","Punch4","Punch_Down","Charged_Animetion","UpPlayer","Jump","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15","Boomeran_Animetion","Stay_wait05f"},
	};
	
	/// <summary>
	/// Retreat sequences for the support phase, indexed by Foward_Support_Anime. Indexes 0 to 4
	/// match where the last step left the character: 0 runs back, 1 jumps back, 2 and 3 wait, 4
	/// drifts to z 15.1. The index must stay within these five rows.
	/// </summary>
	string[][] attacks_no = new string[][]{
		new string[] {"Down_Support","Stay_wait5f"},
		new string[] {"Jump_Down_Support","Stay_wait5f"},
		
		new string[] {"Stay_wait5f"},
		new string[] {"Stay_wait5f_Down"},
		new string[] {"Stay_wait05f_bug"},
	};
	
	/// <summary>
	/// Same indexing as attacks_no, with shorter waits, used once when Clear has been called. When
	/// the row finishes, attack_next runs Clear_Animation.
	/// </summary>
	string[][] attacks_clear = new string[][]{
		new string[] {"Down_Support","Stay_wait01f"},
		new string[] {"Jump_Down_Support","Stay_wait01f"},
		new string[] {"Stay_wait01f"},
		new string[] {"Stay_wait01f_Down"},
		new string[] {"Stay_wait01f_bug"},
	};
	
	/// <summary>
	/// Most entry points return early while this is true. The Stay_wait bug variants, the Boomeran
	/// coroutines and Charged_Start do not check it.
	/// </summary>
	bool GameOver=false;
	
	bool FiverTime=false;
	
	/// <summary>
	/// When false, hit steps still animate and drop items but leave colliders off. Clear and
	/// Fiver_Start clear it, and Fiver_End sets it again.
	/// </summary>
	bool Collider_Flg=true;
	
	/// <summary>
	/// Allows one item drop. Item_Come sets it, and the first hit that lands afterwards sends
	/// Bullet_Lift_Came or Bullet_Lift_Came2 and clears it.
	/// </summary>
	bool Item_flg=true;
	
	/// <summary>
	/// Set by Fiver_Start. The next attack_next abandons the current sequence and attack_setup
	/// loads the matching attacks_no row.
	/// </summary>
	bool Support=false;
	
	/// <summary>
	/// Marks that the running batch is a support retreat, so attack_next sends Wire_Action to
	/// Helper_Manager instead of starting a new attack.
	/// </summary>
	bool Support_Anime=false;
	
	/// <summary>
	/// Set by Speed_Up and consumed by the first Ray_Cast frame event that follows, so each
	/// speed-up triggers the ray effect once.
	/// </summary>
	bool Ray_flg=false;
	
	bool Clear_flg=false;
	
	bool Clear_Anime=false;
	
	bool Clear_Logo=false;

	/// <summary>
	/// Switches item drops to Bullet_Lift_Came2. Only ShotBtnPush sets it, and nothing in this
	/// class resets it.
	/// </summary>
	bool Bulet_gold=false;

	/// <summary>
	/// Records where the last finished step left the character, and later indexes attacks_no and
	/// attacks_clear. 0 is set after Up, punches, Down10 and catches; 1 after a jump landing or
	/// Jump_Down10; 2 after Jump_Down15, boomerangs and the charged attack; 3 after Down15 and the
	/// punch retreats; 4 after Stay.
	/// </summary>
	int Foward_Support_Anime=0;
	
	int shotbtn_cnt=0;
	
	/// <summary>
	/// Target lane of the current hit: 0 centre, 1 left, 2 right, 3 or 4 for a jump landing across
	/// centre+right or left+centre.
	/// </summary>
	int Attack_Pos=0;
	
	/// <summary>
	/// Hand of the first double punch (0 right, 1 left). DoublePunch2 reads it and plays the other
	/// hand.
	/// </summary>
	int PunchAtPos=0;
	
	/// <summary>
	/// 0 throws from the left clips, Throw and Boomeran; any other value uses the right clips,
	/// Throw_R and Boomeran_R.
	/// </summary>
	int BoomeranAtPos=0;
	
	/// <summary>
	/// x position the side boomerang flies to, chosen from the player's lane in Boomeran_Rotation_L
	/// and Boomeran_Rotation_R.
	/// </summary>
	float BoomeranPos=0;
	
	/// <summary>
	/// Lane value handed to Mud, Smoke and Manager. It is 0 to 4 from Attack_Pos, 5 for the bottom
	/// boomerang hit, and 0 to 2 for item drops after catches and boomerangs.
	/// </summary>
	int Send_Pos=0;
	
	/// <summary>
	/// Speed level, kept within 0 to 4 by Speed_Up and Speed_Down. Most timing formulas subtract a
	/// multiple of it, so higher values make steps quicker.
	/// </summary>
	int AnimeUp=0;
	int attack_number_first=0;
	/// <summary>
	/// Index of the previous attacks0 row, so the same row is never picked twice in a row.
	/// </summary>
	int attack_number_second=0;
	
	/// <summary>
	/// Count of Repeated_Plus calls during a catch. Twelve releases the player, and Relese_Zero
	/// resets it.
	/// </summary>
	int catch_cnt=0;
	
	int Attack_Num=0;
	
	/// <summary>
	/// Set by Punch_Center, Punch_Left and Punch_Right. Read only when a punch aims at the centre
	/// lane.
	/// </summary>
	int Camera_Pos=0;
	
	/// <summary>
	/// Counts Loop_cnt frame events in Boomeran_Motion2 to decide when the throw starts.
	/// </summary>
	int Boomeran_Cnt=0;
	
	/// <summary>
	/// Scratch duration shared by Up, Down, Jump_Down and Boomeran_AniBack. Each one computes it
	/// afresh before use.
	/// </summary>
	float speed=0;
	
	float speed_up=0;
	
	float jump_speed=0;
	
	/// <summary>
	/// Reused for several delays inside the jump coroutines. Each value is read right after it is
	/// computed.
	/// </summary>
	float jump_yieldTime=0;
	
	float punch_yieldTime=0;
	
	float boomeran_yieldTime=0;
	
	float shadow_speed=0;
	
	float jump_change_speed=0;
	
	Vector2 armin_pos;
	
	Vector3 Boomeran_pos;

	/// <summary>
	/// Method names of the current batch, copied from one row of the three tables. attack_setup
	/// clears it before each refill.
	/// </summary>
	public System.Collections.ArrayList attack_set_array;
	
	/// <summary>
	/// Index of the next step to start. attack_next compares it with Count to detect the end of a
	/// batch.
	/// </summary>
	public int now_attack_point=0;
	
	/// <summary>
	/// Wires the three animators' frame events to this class's handlers and starts the intro run.
	/// </summary>
	void Start(){
		// Time.timeScale is global in Unity, so this puts every WaitForSeconds and tween used by
		// the sequence at normal speed.
		Time.timeScale=1.0f;
		attack_set_array = new System.Collections.ArrayList();
		// Plain assignment, not +=, so any handler already attached to these animators is
		// replaced.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;

		Start_Animation();
	}
	
	/// <summary>
	/// Timeline: the sprite fade-in starts at once and takes about 4 s, because GoRGBA255 advances
	/// at half speed. After 1 s the character runs to z 15 over 2 s, and 1 s after arriving
	/// ani_attack starts the first batch, about 4 s after the call.
	/// </summary>
	void Start_Animation(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			StartCoroutine(GoRGBA255(ani.AniSprite,2,()=>{}));
			wait(1,()=>
			{
				Go.to( ani.transform, 2, new GoTweenConfig()
				 	.position(  new Vector3(ani.transform.position.x,ani.transform.position.y,15) )
				 	.onComplete(theTween => 
					{
						wait(1,()=>
						{
							ani_attack();
						});
					})
				);
			});
		}
	}
	
	/// <summary>
	/// Runs back to z 43 while dimming. It does not start another batch.
	/// </summary>
	void FeverEnd_Animation(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1,()=>
			{
				Go.to( ani.transform, 2, new GoTweenConfig()
				 	.position(  new Vector3(ani.transform.position.x,ani.transform.position.y,43) )
					);
				StartCoroutine(GoRGBA40(ani.AniSprite,2,()=>{}));
			});
		}
	}
	
	/// <summary>
	/// Turns colliders off, runs back to z 43 and dims like FeverEnd_Animation. Clear_moji goes to
	/// Manager 3 s after the call (1 s delay plus the nested 2 s).
	/// </summary>
	void Clear_Animation(){
		if(!GameOver){
			Collider_Flg=false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1,()=>
			{
				Go.to( ani.transform, 2, new GoTweenConfig()
				 	.position(  new Vector3(ani.transform.position.x,ani.transform.position.y,43) )
					);
				StartCoroutine(GoRGBA40(ani.AniSprite,2,()=>{}));
			wait(2,()=>{Manager.SendMessage("Clear_moji");});
			});
		}
	}

	/// <summary>
	/// attack_setup can already start the first step itself, through the support and clear
	/// branches. The now_attack_point check stops a second start in that case.
	/// </summary>
	void ani_attack(){
		if(!GameOver){
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}
	
	/// <summary>
	/// Chooses the next batch: a random attacks0 row normally, an attacks_no row once after
	/// Support, or an attacks_clear row once after Clear_flg. Clear_flg is checked first, so it
	/// wins when both are set.
	/// </summary>
	void attack_setup(){
		if(!GameOver){
			attack_set_array.Clear();
			now_attack_point = 0;
			if(!Clear_flg){
				if(!Support){
						// A normal sequence is picked from attacks0 at every speed.
						if(AnimeUp>=0){
							// Random.Range with ints excludes the upper bound, so this gives 0 to
							// 10 for the 11 rows. The retry loop needs at least two rows or it
							// never ends.
							attack_number_first=Random.Range(0,attacks0.Length);
							while(attack_number_first==attack_number_second){
								attack_number_first=Random.Range(0,attacks0.Length);
							}
							attack_number_second=attack_number_first;
							string[] sequence_array = attacks0[attack_number_first];
							foreach(string sequence_item in sequence_array){
								attack_set_array.Add(sequence_item);
							}
						}
				} else {
					// Support is cleared so the retreat runs only once. Support_Anime makes the
					// end of this batch send Wire_Action instead of starting a new attack.
					Support=false;
					Support_Anime=true;
					Debug.Log(Foward_Support_Anime);
					// Foward_Support_Anime was left by the last completed step. For example, after
					// Punch_Down it is 3, so the batch becomes Stay_wait5f_Down.
					string[] sequence_array = attacks_no[Foward_Support_Anime];
					foreach(string sequence_item in sequence_array){
						attack_set_array.Add(sequence_item);
					}
					// Starts the retreat at once. That leaves now_attack_point at 1 when the call
					// came through ani_attack, which keeps ani_attack from starting it again.
					attack_next();
				}
			} else {
				// Clear_Anime routes the end of this batch to Clear_Animation.
				Clear_flg=false;
				Clear_Anime=true;
				string[] sequence_array = attacks_clear[Foward_Support_Anime];
				foreach(string sequence_item in sequence_array){
					attack_set_array.Add(sequence_item);
				}
				attack_next();
			}
		}
	}

	/// <summary>
	/// Advances the sequence by one step. A pending Support or Clear_flg replaces the rest of the
	/// batch, and at the end of a batch it decides between a new attack, Wire_Action and the clear
	/// run.
	/// </summary>
	void attack_next(){
		if(!GameOver){
			if(!Clear_flg){
				if(!Support){
					// The batch is used up. Which follow-up runs depends on whether it was a
					// normal, support or clear batch.
					if(now_attack_point == attack_set_array.Count){
						if(!Clear_Anime){
							if(!Support_Anime){
								ani_attack();
							} else {
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime=false;
							}
						} else {
							Clear_Animation();
							Clear_Anime=false;
						}
					} else {
						// The step is started through Invoke with zero delay, so it runs after
						// this call returns. The index is advanced before it runs, which makes the
						// step's own later attack_next move on to the next entry.
						string sequence_item = (string)attack_set_array[now_attack_point];
						Invoke(sequence_item , 0 );
						now_attack_point ++;
					}
				} else {
					// Support or Clear_flg was raised during a batch. The remaining steps are
					// dropped, and attack_setup loads the retreat and starts it.
					attack_setup();
				}
			} else {
				attack_setup();
			}
		}
	}
	
	/// <summary>
	/// Switches off all six hit colliders. It is used as the end of most hit windows.
	/// </summary>
	void Collider_False(){
		Collider_C_Bottom.collider.enabled=false;
		Collider_L_Bottom.collider.enabled=false;
		Collider_R_Bottom.collider.enabled=false;
		Collider_C.collider.enabled=false;
		Collider_L.collider.enabled=false;
		Collider_R.collider.enabled=false;
	}

	/// <summary>
	/// Runs toward the camera to z = upkyori. Duration is distance × 0.023076924 / (1.5 +
	/// 0.25·AnimeUp); from z 15 to 2 that is 13 × 0.023076924 = 0.3, so 0.2 s at AnimeUp 0 and 0.12
	/// s at AnimeUp 4.
	/// </summary>
	void Up(float upkyori){
		if(!GameOver&&!FiverTime){
			speed_up=AnimeUp*0.25f+1.5f;
			speed=((ani.transform.position.z)-upkyori)*0.023076924f/speed_up;
			Go.to( ani.transform, speed, new GoTweenConfig()
					.position(  new Vector3(ani.transform.position.x,ani.transform.position.y,upkyori) )
					.onComplete(theTween => 
					{
						// Arrival counts as position 0 for the retreat table before the sequence
						// continues.
						Foward_Support_Anime=0;
						attack_next();
					})
					);
		}
	}
	
	/// <summary>
	/// Only starts a run clip. The Up_Start or Up_Start_Stay frame event in that clip calls Up(2),
	/// whose tween then advances the sequence.
	/// </summary>
	void UpPlayer(){
		if(!GameOver&&!FiverTime){
			audio.clip = sound_come;
			audio.Play ();
			if(ani.transform.position.z>=15){
				ani.AniSpriteAnimator.Play("Run_Up");
			} else {
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
		}
	}

	/// <summary>
	/// Central frame-event dispatcher for the character's clips. It matches the clip name first,
	/// then the frame's eventInfo, and turns these events into gameplay (aiming, hits, clip
	/// changes, sequence progress).
	/// </summary>
	void HandledAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip,int frameNo){
		if(!GameOver){
			// Run clips carry the Up triggers as well as the ray, screen-shake and footstep cues.
			if(clip.name=="Run_Up"||clip.name=="Run_Back"||clip.name=="Run5"||clip.name=="Run15"||clip.name=="Run_Stay"){
				
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Up_Start"){
				
					Up(2);
				}
				// Up_Start_Stay comes from Run_Stay, played when the character stands nearer than
				// z 15, and switches to Run5 before running in.
				if(currentFrame.eventInfo=="Up_Start_Stay"){
				
					ani.AniSpriteAnimator.Play("Run5");
					Up(2);
				}
				// The ray fires only on the first Ray_Cast after a Speed_Up.
				if(currentFrame.eventInfo=="Ray_Cast"){
					if(Ray_flg==true){
		
						Efect_Ray.SendMessage("EfectRay_Enabled_True");
						Ray_flg=false;
					}
				}
				if(currentFrame.eventInfo=="Shock_H0" || currentFrame.eventInfo=="Shock_H1"){
		
					Manager.SendMessage("Back_shock_once");
				}
				if(currentFrame.eventInfo=="Sound0"){
		
					Manager.SendMessage("Sound_PlayAshi");
				}
			}


			// Single punches: Punch_diverging aims and shows a warning, and punch_change swaps to
			// the aimed clip and opens the hit.
			if(clip.name=="Punch_Second"||clip.name=="Punch2"||clip.name=="Punch3"||clip.name=="Punch4"){
				
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Punch_diverging"){
					
					// Lanes: x strictly between -1.25 and 1.25 is centre (0), x below -1.25 is
					// left (1). The last branch catches x at 1.25 or more, since smaller x already
					// matched; x exactly -1.25 matches no branch and keeps the previous
					// Attack_Pos.
					armin_pos=Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
						Attack_Pos=0;
						Warning[1].transform.renderer.enabled=true;
						
					} 
					else if(armin_pos.x<-1.25f){
						Attack_Pos=1;
						Warning[0].transform.renderer.enabled=true;
					}
					else if(armin_pos.x>-1.25f){
						Attack_Pos=2;
						Warning[2].transform.renderer.enabled=true;
					}
				}
				else if(currentFrame.eventInfo=="punch_change"){
					
					// Warning markers are hidden at the moment the punch lands.
					Warning[3].SendMessage("OffSound");
					for(int i=0;i<=2;i++){
						
						Warning[i].transform.renderer.enabled=false;
					}
					// For the centre lane, Camera_Pos 1 plays Punch_R and 2 plays Punch_L, so the
					// clip follows the camera setting rather than the lane.
					if(Attack_Pos==0){
						
						if(Camera_Pos==0){
							
							ani.AniSpriteAnimator.Play("Punch_C");
						}
						else if(Camera_Pos==1){
							
							ani.AniSpriteAnimator.Play("Punch_R");
						}
						else if(Camera_Pos==2){
							
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						if(Collider_Flg){
							
							Collider_C.collider.enabled=true;
						}
						// The collider opened above stays on until Punch_jimen's 0.25 s callback.
						Punch_jimen(0);
					}
					else if(Attack_Pos==1){
						
						ani.AniSpriteAnimator.Play("Punch_L");
						if(Collider_Flg){
							
							Collider_L.collider.enabled=true;
						}
						Punch_jimen(1);
					}
					else if(Attack_Pos==2){
						
						ani.AniSpriteAnimator.Play("Punch_R");
						if(Collider_Flg){
							
							Collider_R.collider.enabled=true;
						}
						Punch_jimen(2);
					}
				}
			}

			// Follow-through clips: punch_back switches to Punch_Back, and punch_end hands control
			// back to the sequence.
			if(clip.name=="Punch_C"||clip.name=="Punch_L"||clip.name=="Punch_R"||clip.name=="Punch_Back"){
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Back_shock_once"){
					
					Manager.SendMessage("Back_shock_once");
				}
				if(currentFrame.eventInfo=="punch_back"){
					
					ani.AniSpriteAnimator.Play("Punch_Back");
				}
				
				if(currentFrame.eventInfo=="punch_end"){
					
					Punch_end();
				}
			}
			
			
/* ダブル */

			if(clip.name=="Double_RPunch"||clip.name=="Double_LPunch"||clip.name=="Double_RPunch2"||clip.name=="Double_LPunch2"){
				
				// Double punches aim the same way as single punches. The right-hand and left-hand
				// clips each have their own centre, left and right landing clips.
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Punch_diverging"){
					
					armin_pos=Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
						Attack_Pos=0;
						Warning[1].transform.renderer.enabled=true;
						
					} 
					else if(armin_pos.x<-1.25f){
						Attack_Pos=1;
						Warning[0].transform.renderer.enabled=true;
					}
					else if(armin_pos.x>-1.25f){
						Attack_Pos=2;
						Warning[2].transform.renderer.enabled=true;
					}
				}
				else if(currentFrame.eventInfo=="punch_change"){
					
					Warning[3].SendMessage("OffSound");
					for(int i=0;i<=2;i++){
						
						Warning[i].transform.renderer.enabled=false;
					}
					
					// Right-hand landing clips. The Camera_Pos mapping for the centre lane is the
					// same as for single punches.
					if(clip.name=="Double_RPunch"||clip.name=="Double_RPunch2"){
						//右からのパンチ
						if(Attack_Pos==0){
							
							if(Camera_Pos==0){
								
								ani.AniSpriteAnimator.Play("Double_RPunch_C");
							}
							else if(Camera_Pos==1){
								
								ani.AniSpriteAnimator.Play("Double_RPunch_R");
							}
							else if(Camera_Pos==2){
								
								ani.AniSpriteAnimator.Play("Double_RPunch_L");
							}
							if(Collider_Flg){
								
								Collider_C.collider.enabled=true;
							}
							Punch_jimen(0);
						}
						else if(Attack_Pos==1){
							
							ani.AniSpriteAnimator.Play("Double_RPunch_L");
							if(Collider_Flg){
								Collider_L.collider.enabled=true;
								}
							Punch_jimen(1);
						}
						else if(Attack_Pos==2){
							
							ani.AniSpriteAnimator.Play("Double_RPunch_R");
							if(Collider_Flg){
								Collider_R.collider.enabled=true;
								}
							Punch_jimen(2);
						}
					}
					
					if(clip.name=="Double_LPunch"||clip.name=="Double_LPunch2"){
						//左からのパンチ
						if(Attack_Pos==0){
							
							if(Camera_Pos==0){
								
								ani.AniSpriteAnimator.Play("Double_LPunch_C");
							}
							else if(Camera_Pos==1){
								
								ani.AniSpriteAnimator.Play("Double_LPunch_R");
							}
							else if(Camera_Pos==2){
								
								ani.AniSpriteAnimator.Play("Double_LPunch_L");
							}
							if(Collider_Flg){
								
								Collider_C.collider.enabled=true;
							}
							Punch_jimen(0);
						}
						else if(Attack_Pos==1){
							
							ani.AniSpriteAnimator.Play("Double_LPunch_L");
							if(Collider_Flg){
								
								Collider_L.collider.enabled=true;
							}
							Punch_jimen(1);
						}
						else if(Attack_Pos==2){
							
							ani.AniSpriteAnimator.Play("Double_LPunch_R");
							if(Collider_Flg){
								
								Collider_R.collider.enabled=true;
							}
							Punch_jimen(2);
						}
					}
				}
			}

			// Follow-through for double punches. The back clip keeps the hand that struck.
			if(clip.name=="Double_RPunch_C"||clip.name=="Double_RPunch_L"||clip.name=="Double_RPunch_R"||clip.name=="DoublePunch_R_Back"||
				clip.name=="Double_LPunch_C"||clip.name=="Double_LPunch_L"||clip.name=="Double_LPunch_R"||clip.name=="DoublePunch_L_Back"){
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Back_shock_once"){
					
					Manager.SendMessage("Back_shock_once");
				}
				if(currentFrame.eventInfo=="punch_back"){
					
					// Left-hand landing clips go back through DoublePunch_L_Back and all others
					// through DoublePunch_R_Back.
					if(clip.name=="Double_LPunch_C"||clip.name=="Double_LPunch_L"||clip.name=="Double_LPunch_R"){
						ani.AniSpriteAnimator.Play("DoublePunch_L_Back");
					}
					else{
						ani.AniSpriteAnimator.Play("DoublePunch_R_Back");
					}
				}
				
				if(currentFrame.eventInfo=="punch_end"){
					
					// Punch_end resumes the sequence. For a double punch the next entry is usually
					// DoublePunch2 or DoublePunch_Down.
					Punch_end();
				}
			}
/* ダブル */


			if(clip.name=="Boomeran_Motion1"){
				// The single boomerang moves through three clips: Motion1 reveals it, Motion2
				// swings it with fixed keyframe positions, and Motion3 throws it.
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Go_Motion2"){
					
					ani.AniSpriteAnimator.Play("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled=true;
					Boomeran.SendMessage("OnSound");
				}
			}
			
			if(clip.name=="Boomeran_Motion2"){
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				// boopos0 to boopos5 pin the held boomerang to fixed points beside the character
				// while Motion2 plays.
				if(currentFrame.eventInfo=="boopos0"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-0.19f,14);
				}
				if(currentFrame.eventInfo=="boopos1"){
					
					Boomeran.transform.position=new Vector3(-1,-1.25f,14);
				}
				if(currentFrame.eventInfo=="boopos2"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-1.25f,14);
				}
				if(currentFrame.eventInfo=="boopos3"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-0.85f,14);
				}	
				if(currentFrame.eventInfo=="boopos4"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-1.35f,14);
				}
				if(currentFrame.eventInfo=="boopos5"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-1.3f,14);
				}
				// The count goes 0 to 1 to 2 on the first two Loop_cnt events, and the third one
				// throws. The boomerang is hidden and placed at its launch pose for
				// Boomeran_Rotation.
				if(currentFrame.eventInfo=="Loop_cnt"){
					
					if(Boomeran_Cnt<2){
						Boomeran_Cnt++;
					} else {
						ani.AniSpriteAnimator.Play("Boomeran_Motion3");
						Boomeran_Cnt=0;
						Boomeran.transform.renderer.enabled=false;
						Boomeran.transform.position=new Vector3(0,-2,14);
						Boomeran.transform.rotation = Quaternion.Euler(0,0,115);
						Boomeran.transform.localScale=new Vector3(1.5f,1.5f,1);
					}
				}
			}
			if(clip.name=="Boomeran_Motion3"){
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Throw_OnDisp"){
					
					Throw.transform.renderer.enabled=true;
				}
				// The throw and the character's run-back start at the same time.
				// Boomeran_Rotation's last tween is what calls attack_next.
				if(currentFrame.eventInfo=="Throw_Hidden"){
					
					Boomeran.SendMessage("OnSound2");
					Throw.transform.renderer.enabled=false;
					Boomeran.transform.renderer.enabled=true;
					StartCoroutine(Boomeran_Rotation());
					StartCoroutine(Boomeran_AniBack());
				}
			}


/* ダブル */
			if(clip.name=="DoubleBoomeran_L-M1"||clip.name=="DoubleBoomeran_R-M1"){
				
				// Side boomerangs: Go_MotionL2 or Go_MotionR2 picks the swing clip and shows that
				// side's boomerang.
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Go_MotionL2"){
					
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M2");
					Boomeran.transform.renderer.enabled=true;
					Boomeran.SendMessage("OnSound");
				}
				if(currentFrame.eventInfo=="Go_MotionR2"){
					
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2");
					Boomeran_R.transform.renderer.enabled=true;
					// Both sides use Boomeran for the throw sound.
					Boomeran.SendMessage("OnSound");
				}
			}
			
			
			// Left swing. Go_MotionL3 hides the boomerang at its launch pose and starts the throw
			// clip.
			if(clip.name=="DoubleBoomeran_L-M2"){
				
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="boopos0"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-0.19f,14);
				}
				if(currentFrame.eventInfo=="boopos1"){
					
					Boomeran.transform.position=new Vector3(-1,-1.25f,14);
				}
				if(currentFrame.eventInfo=="boopos2"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-1.25f,14);
				}
				if(currentFrame.eventInfo=="boopos3"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-0.85f,14);
				}	
				if(currentFrame.eventInfo=="boopos4"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-1.35f,14);
				}
				if(currentFrame.eventInfo=="boopos5"){
					
					Boomeran.transform.position=new Vector3(-1.05f,-1.3f,14);
				}
				if(currentFrame.eventInfo=="Go_MotionL3"){
					
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3");
					Boomeran.transform.renderer.enabled=false;
					Boomeran.transform.position=new Vector3(0,-2,14);
					Boomeran.transform.rotation = Quaternion.Euler(0,0,115);
					Boomeran.transform.localScale=new Vector3(1.5f,1.5f,1);
				}
			}
			
			// Right swing, mirrored in x with a 255° launch rotation.
			if(clip.name=="DoubleBoomeran_R-M2"){
				
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="boopos0"){
					
					Boomeran_R.transform.position=new Vector3(1.05f,-0.19f,14);
				}
				if(currentFrame.eventInfo=="boopos1"){
					
					Boomeran_R.transform.position=new Vector3(1,-1.25f,14);
				}
				if(currentFrame.eventInfo=="boopos2"){
					
					Boomeran_R.transform.position=new Vector3(1.05f,-1.25f,14);
				}
				if(currentFrame.eventInfo=="boopos3"){
					
					Boomeran_R.transform.position=new Vector3(1.05f,-0.85f,14);
				}	
				if(currentFrame.eventInfo=="boopos4"){
					
					Boomeran_R.transform.position=new Vector3(1.05f,-1.35f,14);
				}
				if(currentFrame.eventInfo=="boopos5"){
					
					Boomeran_R.transform.position=new Vector3(1.05f,-1.3f,14);
				}
				if(currentFrame.eventInfo=="Go_MotionR3"){
					
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3");
					Boomeran_R.transform.renderer.enabled=false;
					Boomeran_R.transform.position=new Vector3(0,-2,14);
					Boomeran_R.transform.rotation = Quaternion.Euler(0,0,255);
					Boomeran_R.transform.localScale=new Vector3(1.5f,1.5f,1);
				}
			}
			
			// Both throw clips end here. BoomeranAtPos picks which hand prop and which boomerang
			// take part.
			if(clip.name=="DoubleBoomeran_R-M3"||clip.name=="DoubleBoomeran_L-M3"){
				
				tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
				if(currentFrame.eventInfo=="Throw_OnDisp"){
					
					if(BoomeranAtPos==0){
						Throw.transform.renderer.enabled=true;
					} else {
						Throw_R.transform.renderer.enabled=true;
					}
				}
				if(currentFrame.eventInfo=="Throw_Hidden"){
					
					// As with the single throw, the flight and Boomeran_AniBack run together, and
					// only the flight's last tween advances the sequence.
					Boomeran.SendMessage("OnSound2");
					if(BoomeranAtPos==0){
						Throw.transform.renderer.enabled=false;
						Boomeran.transform.renderer.enabled=true;
						StartCoroutine(Boomeran_Rotation_L());
					} else {
						Throw_R.transform.renderer.enabled=false;
						Boomeran_R.transform.renderer.enabled=true;
						StartCoroutine(Boomeran_Rotation_R());
					}
					StartCoroutine(Boomeran_AniBack());
				}
			}
/* ダブル */

		}
	}
	
	/// <summary>
	/// When the jump effect reaches its Jump_Stand frame, the character is put into the Jump_Stand
	/// clip and the effect starts fading.
	/// </summary>
	void EfectAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip,int frameNo){
		if(!GameOver&&clip.name=="Jump_Efect"){
			tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
			if(currentFrame.eventInfo=="Jump_Stand"){
				
				ani.AniSpriteAnimator.Stop();
				ani.AniSpriteAnimator.Play("Jump_Stand");
				JumpEfect.SendMessage("Transparent_Start");
			}
		}
	}
	
	/// <summary>
	/// Starts the full jump; anim_fall and Jump_jimen carry it on from there.
	/// </summary>
	void Jump(){
		if(!GameOver){
			StartCoroutine(JumpStart());
		}
	}
	
	/// <summary>
	/// Timeline at AnimeUp 0: wait 0.5 s, step 6 toward larger z over 0.2 s, crouch to y -4, then
	/// rise to y 20, choose a landing side, and fall after a further delay.
	/// </summary>
	IEnumerator JumpStart(){
		if(!GameOver){
			// 0.2 s at AnimeUp 0, down to 0.0 s at AnimeUp 4.
			jump_yieldTime=0.2f-AnimeUp*0.05f;
			yield return new WaitForSeconds(0.5f);
			Go.to( ani.transform, jump_yieldTime, new GoTweenConfig().position(  new Vector3(ani.transform.position.x,ani.transform.position.y,ani.transform.position.z+6) ));
			yield return new WaitForSeconds(jump_yieldTime);
			ani.AniSpriteAnimator.Play("Jump_Before");
			// The total 0.5 − 0.025·AnimeUp is split 2/26 for the crouch and the rest for the
			// rise. At AnimeUp 0 that is 0.5/13 ≈ 0.038 s down and ≈ 0.462 s up.
			jump_speed=0.5f-AnimeUp*0.025f;
			jump_change_speed=jump_speed/26f*2;
			jump_speed=jump_speed-jump_change_speed;
			audio.clip = sound_jump;
			audio.Play ();
			Go.to( ani.transform, jump_change_speed, new GoTweenConfig()
			 	.position(  new Vector3(ani.transform.position.x,-4,ani.transform.position.z) )
			 	.onComplete(theTween => {
					ani.AniSpriteAnimator.Play("Jump_Start");
				})
				);
			yield return new WaitForSeconds(jump_change_speed);
			Go.to( ani.transform, jump_speed, new GoTweenConfig()
			 	.position(new Vector3(ani.transform.position.x,20,ani.transform.position.z) )
			 	.onComplete(theTween => {
					audio.clip = sound_fall;
					audio.Play ();
					// The landing side is chosen while the character is off screen. Centre picks 3
					// or 4 at random (the upper bound 5 is excluded), left gives 4 and right gives
					// 3.
					armin_pos=Armin.transform.position;
					if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
						
						Attack_Pos=Random.Range(3,5);
					}
					else if(armin_pos.x<-1.25f){
						
						Attack_Pos=4;
					}
					else if(armin_pos.x>-1.25f){
						
						Attack_Pos=3;
					}
					shadow_speed=0.5f-AnimeUp*0.05f;
					shadow.transform.renderer.enabled=true;
					// The shadow grows to 3.5 times its size over shadow_speed (0.5 s at AnimeUp
					// 0, 0.3 s at 4) to mark the landing spot.
					shadow.transform.scaleTo( shadow_speed,shadow.transform.lossyScale*3.5f);
					Warning[3].SendMessage("OnSound");
					// Side 3 warns centre and right and lands at x 1; side 4 warns left and centre
					// and lands at x -1. Both teleport the character above the field at z -1.
					if(Attack_Pos==3){

						Warning[1].transform.renderer.enabled=true;
						Warning[2].transform.renderer.enabled=true;
						shadow.transform.position=new Vector3(1,shadow.transform.position.y,shadow.transform.position.z);
						ani.transform.position=new Vector3(1,15,-1f);
					}
					else if(Attack_Pos==4){
						
						Warning[0].transform.renderer.enabled=true;
						Warning[1].transform.renderer.enabled=true;
						shadow.transform.position=new Vector3(-1,shadow.transform.position.y,shadow.transform.position.z);
						ani.transform.position=new Vector3(-1,15,-1f);
					}
					// Delay before the drop: 0.6 s at AnimeUp 0 and 0.3 s at AnimeUp 4.
					jump_yieldTime=0.6f-AnimeUp*0.075f;
					wait(jump_yieldTime,()=>{anim_fall();});
			})
			);
			yield return 0;
		}
	}
	
	void Jump_Second(){
		if(!GameOver){
			StartCoroutine(JumpStart_Second());
		}
	}
	
	/// <summary>
	/// A shorter variant with a 0.2 s wind-up and no forward step. Landing uses the same side
	/// choice and anim_fall.
	/// </summary>
	IEnumerator JumpStart_Second(){
		if(!GameOver){
			jump_yieldTime=0.2f-AnimeUp*0.05f;
			yield return new WaitForSeconds(0.2f);
			// Base 0.6 s, split as in JumpStart: about 0.046 s of crouch and 0.554 s of rise at
			// AnimeUp 0.
			jump_speed=0.6f-AnimeUp*0.025f;
			jump_change_speed=jump_speed/26f*2;
			jump_speed=jump_speed-jump_change_speed;
			audio.clip = sound_jump;
			audio.Play ();
			Go.to( ani.transform, jump_change_speed, new GoTweenConfig()
			 	.position(  new Vector3(ani.transform.position.x,-4,ani.transform.position.z) )
			 	.onComplete(theTween => {
					ani.AniSpriteAnimator.Play("Jump_Start");
				})
				);
			yield return new WaitForSeconds(jump_change_speed);
			Go.to( ani.transform, jump_speed, new GoTweenConfig()
			 	.position(new Vector3(ani.transform.position.x,20,ani.transform.position.z) )
			 	.onComplete(theTween => {
					audio.clip = sound_fall;
					audio.Play ();
					armin_pos=Armin.transform.position;
					if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
						
						Attack_Pos=Random.Range(3,5);
					}
					else if(armin_pos.x<-1.25f){
						
						Attack_Pos=4;
					}
					else if(armin_pos.x>-1.25f){
						
						Attack_Pos=3;
					}
					shadow_speed=0.5f-AnimeUp*0.05f;
					shadow.transform.renderer.enabled=true;
					shadow.transform.scaleTo( shadow_speed,shadow.transform.lossyScale*3.5f);
					Warning[3].SendMessage("OnSound");
					if(Attack_Pos==3){

						Warning[1].transform.renderer.enabled=true;
						Warning[2].transform.renderer.enabled=true;
						shadow.transform.position=new Vector3(1,shadow.transform.position.y,shadow.transform.position.z);
						ani.transform.position=new Vector3(1,15,-1f);
					}
					else if(Attack_Pos==4){
						
						Warning[0].transform.renderer.enabled=true;
						Warning[1].transform.renderer.enabled=true;
						shadow.transform.position=new Vector3(-1,shadow.transform.position.y,shadow.transform.position.z);
						ani.transform.position=new Vector3(-1,15,-1f);
					}
					jump_yieldTime=0.6f-AnimeUp*0.075f;
					wait(jump_yieldTime,()=>{anim_fall();});
			})
			);
			yield return 0;
		}
	}

	/// <summary>
	/// Drops to y -6 in 0.2 s. Jump_jimen runs 0.05 s after touchdown and the colliders open at
	/// 0.245 s.
	/// </summary>
	void anim_fall(){
		if(!GameOver){
			Warning[3].SendMessage("OffSound");
			for(int i=0;i<=2;i++){
				
				Warning[i].transform.renderer.enabled=false;
			}
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			Go.to( ani.transform, 0.2f, new GoTweenConfig()
				.position(  new Vector3(ani.transform.position.x,-6,ani.transform.position.z) )
			 	.onComplete(theTween => {
					ani.AniSpriteAnimator.Play("Jump_Foot2");
					wait(0.05f,()=>{Jump_jimen();});
					// Jump_jimen queues Collider_False for 0.05 + 0.3 = 0.35 s after touchdown, so
					// the landing colliders stay live for about 0.105 s.
					wait(0.245f,()=>{
						if(Attack_Pos==3){
							if(Collider_Flg){
								Collider_C.collider.enabled=true;
								Collider_R.collider.enabled=true;
							}
						}
						if(Attack_Pos==4){
							if(Collider_Flg){
								Collider_C.collider.enabled=true;
								Collider_L.collider.enabled=true;
							}
						}
					});
				})
				);
		}
	}

	/// <summary>
	/// Landing effects: mud and smoke at y -7 with the landing side as Send_Pos, screen shake,
	/// camera lift and the jump effect. It also drops a pending item and moves the sequence on at
	/// once.
	/// </summary>
	void Jump_jimen(){
		if(!GameOver){
			Mud.transform.position=new Vector3(Mud.transform.position.x,-7,0);
			Smoke.transform.localScale=new Vector3(0.15f,0.15f,1);
			SmokeSprite.color	=new Color(1,1,1,1);
			Smoke.transform.position=new Vector3(Smoke.transform.position.x,-7,-1);
			Mud.transform.renderer.enabled=true;
			Smoke.transform.renderer.enabled=true;
			// Send_Pos becomes 3 or 4 here, so the Mud, Smoke and item messages receive the jump
			// side value.
			Send_Pos=Attack_Pos;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			shadow.transform.renderer.enabled=false;
			shadow.transform.scaleTo(1.0f,1.0f);
			Armin_Controller.SendMessage("Jump_while");
			Camera.main.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			JumpEfect.SendMessage("Renderer_True");
			if(Item_flg==true){
				if(Bulet_gold==false){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg=false;
				} else {
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg=false;
				}
			}
			
			// The sequence continues right after landing, so the next step (usually a Jump_Down)
			// runs while the collider window is still open.
			Foward_Support_Anime=1;
			attack_next();
			
			wait(0.3f,()=>{Collider_False();});
		}
	}
	
	/// <summary>
	/// Returns to x 0 and z = downPosition at 0.075 s per z unit. From the landing depth z -1 to 15
	/// that takes 16 × 0.075 = 1.2 s.
	/// </summary>
	void Jump_Down(float downPosition){
		if(!GameOver){
			speed=(downPosition-(ani.transform.position.z))*0.075f;
			Go.to( ani.transform, speed, new GoTweenConfig().position( new Vector3(0,ani.transform.position.y,downPosition) ).onComplete(c => 
			{
				// 15 records 2 and 10 records 1. Any other target, such as 5, keeps the value left
				// by Jump_jimen, which is 1.
				if(downPosition==15){
					Foward_Support_Anime=2;}
				else if(downPosition==10){
					Foward_Support_Anime=1;}
				attack_next();
			}));
			
		}
	}
	
	/// <summary>
	/// Support-phase return: the same 0.075 s per unit back to x 0, z 15, without updating
	/// Foward_Support_Anime.
	/// </summary>
	void Jump_Down_Support(){
		if(!GameOver){
			speed=(15-(ani.transform.position.z))*0.075f;
			JumpEfect.SendMessage("Up_Distance",15f);
			Go.to( ani.transform, speed, new GoTweenConfig().position( new Vector3(0,ani.transform.position.y,15) ).onComplete(c => 
				{
					attack_next();
				}));
		}
	}

	void Jump_Down15(){
		if(!GameOver){
			Jump_Down(15);
			// Up_Distance is sent after the tween starts, with the same target depth as a float.
			JumpEfect.SendMessage("Up_Distance",15f);
		}
	}
	void Jump_Down10(){
		if(!GameOver){
			Jump_Down(10);
			JumpEfect.SendMessage("Up_Distance",10f);
		}
	}
	void Jump_Down5(){
		if(!GameOver){
			Jump_Down(5);
			JumpEfect.SendMessage("Up_Distance",5f);
		}
	}
	

	/// <summary>
	/// Runs back to z = downPosition at 1/13 s per unit. From the catch depth z 3 to 10 that is
	/// 7/13 ≈ 0.54 s.
	/// </summary>
	void Down(float downPosition){
		if(!GameOver){
			speed=(downPosition-(ani.transform.position.z))*0.07692308f;
			Go.to( ani.transform, speed, new GoTweenConfig().position( new Vector3(ani.transform.position.x,ani.transform.position.y,downPosition) ).onComplete(c => 
			{
				// 15 records 3 and 10 records 0, matching the attacks_no rows for those depths.
				if(downPosition==15){
					Foward_Support_Anime=3;}
				else if(downPosition==10){
					Foward_Support_Anime=0;}
				attack_next();
			}));
			
		}
	}
	
	/// <summary>
	/// Support-phase run back to z 15 at the same 1/13 s per unit. For example, from z 2 it takes 1
	/// s.
	/// </summary>
	void Down_Support(){
		if(!GameOver){
			speed=(15-(ani.transform.position.z))*0.07692308f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to( ani.transform, speed, new GoTweenConfig().position( new Vector3(ani.transform.position.x,ani.transform.position.y,15) ).onComplete(c => 
				{
					attack_next();
				}));
		}
	}
	void Down15(){
		if(!GameOver){
			Down(15);
				// Played right after Down starts its tween, so Run_Back shows during the move.
				ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	void Down10(){
		if(!GameOver){
			Down(10);
				ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
	/// <summary>
	/// Idles for wait_num seconds, then records position 4 and continues. The clip is Run15 only
	/// when z is exactly 15, which holds after tweens that end at 15, but not after the 15.1 bug
	/// variants.
	/// </summary>
	void Stay(float wait_num){
		if(!GameOver){
			if(ani.transform.position.z==15){
				ani.AniSpriteAnimator.Play("Run15");
			} else {
				ani.AniSpriteAnimator.Play("Run5");
			}
			wait(wait_num,()=>{
				Foward_Support_Anime=4;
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
		Stay(1);
	}
	void Stay_wait2f(){
		Stay(2);
	}
	/// <summary>
	/// The extra Run15 is replaced at once by the clip Stay chooses.
	/// </summary>
	void Stay_wait5f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5);
	}
	void Stay_wait5f_Down(){
		Stay(5);
	}
	void Stay_wait01f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}
	void Stay_wait01f_Down(){
		Stay(0.5f);
	}
	/// <summary>
	/// These two drift to z 15.1 and record position 2. Neither checks GameOver.
	/// </summary>
	void Stay_wait01f_bug(){
		Go.to( ani.transform, 0.1f, new GoTweenConfig().position( new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f) ));
		wait(0.1f,()=>{
			Foward_Support_Anime=2;
			attack_next();
		});
	}
	void Stay_wait05f_bug(){
		Go.to( ani.transform, 5, new GoTweenConfig().position( new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f) ));
		wait(5,()=>{
			Foward_Support_Anime=2;
			attack_next();
		});
	}
	
	/// <summary>
	/// These three only set Camera_Pos, which changes the clip for centre-lane punches.
	/// </summary>
	void Punch_Center(){
		
		Camera_Pos=0;
	}
	
	void Punch_Left(){
		
		Camera_Pos=1;
	}
	
	void Punch_Right(){
		
		Camera_Pos=2;
	}
	
	void Relese_Zero(){
		
		catch_cnt=0;
	}
	
	/// <summary>
	/// Counts presses during a catch. The twelfth one releases: it stops the looping hold sound,
	/// backs off to z 3 in 0.17 s, may drop an item, then continues the sequence.
	/// </summary>
	IEnumerator Repeated_Plus(){
		catch_cnt++;
		if(catch_cnt==12){
			
			audio.loop=false;
			audio.Stop();
			ani.AniSpriteAnimator.Play("Relese");
			audio.clip = soundrelese;
			audio.Play ();
			Rrepeated_Btn.SendMessage("OnHidden_Catch");
			Go.to( ani.transform, 0.17f, new GoTweenConfig()
				.position(  new Vector3(ani.transform.position.x,ani.transform.position.y,3) )
			);
			yield return new WaitForSeconds(0.17f);
			// Item lane: a centre player gets 1 or 2 at random (upper bound 3 excluded); anywhere
			// else sends 0.
			if(Item_flg==true){

				armin_pos=Armin.transform.position;
				if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
					
					Send_Pos=Random.Range(1,3);
				} else {
					
					Send_Pos=0;
				}
				if(Bulet_gold==false){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg=false;
				} else {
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
	/// The other way out of a catch: the same sound stop, button hide and backing off as a
	/// twelve-press release, but no release clip and no item.
	/// </summary>
	IEnumerator Cautch_Next(){
		audio.loop=false;
		audio.Stop();
		Rrepeated_Btn.SendMessage("OnHidden_Catch");
		Go.to( ani.transform, 0.17f, new GoTweenConfig()
			.position(  new Vector3(ani.transform.position.x,ani.transform.position.y,3) )
		);
		yield return new WaitForSeconds(0.17f);
		Foward_Support_Anime=0;
		attack_next();
	}
	
	void Catch(){
		if(!GameOver){
			StartCoroutine(Catch_Start());
		}
	}
	
	/// <summary>
	/// Timeline: at 0.2 s all three warnings show; at 0.6 s the Catch clip plays and the character
	/// lunges to z 0.1; at 1.2 s the hold loop, smoke and CatchFlgTrue start. The sequence waits
	/// for Repeated_Plus or Cautch_Next.
	/// </summary>
	IEnumerator Catch_Start(){
		if(!GameOver){
			yield return new WaitForSeconds(0.2f);
			Warning[3].SendMessage("OnSound");
			for(int i=0;i<=2;i++){
				
				Warning[i].transform.renderer.enabled=true;
			}
			int maypos=0;
			// Uses armin_pos as last stored by an earlier step; it is not re-read from Armin here.
			if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
				
				maypos=0;
			} 
			else if(armin_pos.x<-1.25f){
				
				maypos=1;
			}
			else if(armin_pos.x>-1.25f){
				
				maypos=2;
			}

			Armin_Controller.SendMessage("CatchTime",maypos);
			yield return new WaitForSeconds(0.4f);
			ani.AniSpriteAnimator.Play("Catch");
			Warning[3].SendMessage("OffSound");
			audio.clip = soundcatch;
			audio.Play ();
			for(int i=0;i<=2;i++){
				
				Warning[i].transform.renderer.enabled=false;
			}
			
			Go.to( ani.transform, 0.2f, new GoTweenConfig()
				.position(  new Vector3(ani.transform.position.x,ani.transform.position.y,0.1f) )
			);
			yield return new WaitForSeconds(0.6f);
			// audio.loop stays on until Repeated_Plus or Cautch_Next turns it off.
			audio.loop=true;
			audio.clip = soundhold;
			audio.Play ();
			Smoke.transform.localPosition=new Vector3(0,-7,-1.8f);
			Smoke.transform.localScale=new Vector3(0.15f,0.15f,1);
			Smoke.transform.renderer.enabled=true;
			// Send_Pos still holds the lane of the previous hit.
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			Armin_Controller.SendMessage("CatchFlgTrue");
		}
	}

	/// <summary>
	/// These wrappers only start the clip and movement. The Punch_diverging, punch_change and
	/// punch_end frame events do the aiming, the hit and the hand-back to attack_next.
	/// </summary>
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
	void Punch4(){
		if(!GameOver){
			StartCoroutine(PunchStart4());
		}
	}
	
	/// <summary>
	/// After 0.5 s, plays Punch2 and chains three moves: to z 1 in 0.05 s, to z 3 in
	/// punch_yieldTime, then to z 8 in punch_yieldTime − 0.6.
	/// </summary>
	public IEnumerator PunchStart(){
		
		if(!GameOver){
			// 0.72 s at AnimeUp 0, making the last leg 0.12 s.
			punch_yieldTime=0.72f-AnimeUp*0.05f;
			yield return new WaitForSeconds(0.5f);
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,1) )
			              );
      		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,3) )
			              );
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.6f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,8) )
			              );
			// The three tweens are appended in order to a GoTweenChain and played from it.
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 ).append( retreat3 );	
			chain.play();
		}
	}
	
	/// <summary>
	/// Like PunchStart, with a 0.2 s wait, a 0.6 s base and a final leg to z 4 lasting
	/// punch_yieldTime − 0.5 (0.1 s at AnimeUp 0).
	/// </summary>
	public IEnumerator PunchStart2(){
		
		if(!GameOver){
			punch_yieldTime=0.6f-AnimeUp*0.05f;
			yield return new WaitForSeconds(0.2f);
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,1) )
			              );
      		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,3) )
			              );
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.5f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,4) )
			              );
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 ).append( retreat3 );	
			chain.play();
		}
	}
	/// <summary>
	/// Same timing as PunchStart2 with no wait, and it plays the Punch3 clip.
	/// </summary>
	public IEnumerator PunchStart3(){
		
		if(!GameOver){
			punch_yieldTime=0.6f-AnimeUp*0.05f;
			yield return new WaitForSeconds(0);
			ani.AniSpriteAnimator.Play("Punch3");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,1) )
			              );
      		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,3) )
			              );
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.5f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,4) )
			              );
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 ).append( retreat3 );	
			chain.play();
		}
	}
	
	/// <summary>
	/// The variant used by attacks0. Base 0.52 s, so the last leg is 0.22 s at AnimeUp 0 and 0.02 s
	/// at AnimeUp 4. punch_yieldTime is kept for a following Punch_Down.
	/// </summary>
	public IEnumerator PunchStart4(){
		
		if(!GameOver){
			punch_yieldTime=0.52f-AnimeUp*0.05f;
			yield return new WaitForSeconds(0);
			ani.AniSpriteAnimator.Play("Punch4");
			
			GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,1) )
			              );
      		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,2) )
			              );
			GoTween retreat3 = Go.to( ani.transform, punch_yieldTime-0.3f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,4) )
			              );
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 ).append( retreat3 );	
			chain.play();
		}
	}
	
	
	/// <summary>
	/// First blow of a double punch. It picks a random hand and plays that hand's second clip; the
	/// frame events handle aiming and landing.
	/// </summary>
	void  DoublePunch(){
		if(!GameOver){
			StartCoroutine(DoublePunchStart());
		}
	}
	
	IEnumerator  DoublePunchStart(){
		if(!GameOver){
			punch_yieldTime=0.3f;
			yield return new WaitForSeconds(0.01f);
			// 0 or 1 (the upper bound 2 is excluded). DoublePunch2 plays the other hand.
			PunchAtPos=Random.Range(0,2);
			if(PunchAtPos==0){
				
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}
			else{
				
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			
			}
			
			GoTween retreat1 = Go.to( ani.transform, 0.03f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,1) )
			              );
      		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime+0.1f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,3) )
			              );
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 );	
			chain.play();
		}
	}
	
	/// <summary>
	/// Second blow, started directly without a coroutine. punch_yieldTime becomes 0.2, which
	/// DoublePunch_Down then turns into a 0.4 s retreat.
	/// </summary>
	void  DoublePunch2(){
		if(!GameOver){
			punch_yieldTime=0.2f;
			if(PunchAtPos==1){
				
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}
			else{
				
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			
			}
			
			GoTween retreat1 = Go.to( ani.transform, 0.02f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,1) )
			              );
      		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime+0.1f, new GoTweenConfig()
			              .position(  new Vector3(ani.transform.position.x,ani.transform.position.y,3) )
			              );
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1 ).append( retreat2 );	
			chain.play();
		}
	}
	
	/// <summary>
	/// Ground-impact effects for a punch in lane Attack_Pos (this parameter hides the field). After
	/// 0.25 s it drops a pending item and closes the three lane colliders.
	/// </summary>
	void Punch_jimen(int Attack_Pos){
		if(!GameOver){
			audio.clip = sound_hand;
			audio.Play ();
			Send_Pos=Attack_Pos;
			Mud.transform.position=new Vector3(Mud.transform.position.x,-7,1);
			Smoke.transform.localScale=new Vector3(0.15f,0.15f,1);
			SmokeSprite.color	=new Color(1,1,1,1);
			Smoke.transform.position=new Vector3(Smoke.transform.position.x,-7,0);
			Mud.transform.renderer.enabled=true;
			Smoke.transform.renderer.enabled=true;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			// The callback reads Send_Pos when it fires, so a later hit that writes Send_Pos
			// within 0.25 s changes the item lane.
			wait(0.25f,()=>{
				if(Item_flg==true){
					if(Bulet_gold==false){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg=false;
					} else {
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg=false;
					}
				}
				Collider_C.collider.enabled=false;
				Collider_L.collider.enabled=false;
				Collider_R.collider.enabled=false;
			});
		}
	}

	/// <summary>
	/// Called by the punch_end frame event. It records position 0 and moves the sequence on.
	/// </summary>
	void Punch_end(){
		if(!GameOver){
			Foward_Support_Anime=0;
			attack_next();
		}
	}
	
	/// <summary>
	/// The retreat time reuses the last punch's punch_yieldTime: after Punch4 at AnimeUp 0 it is
	/// 0.52 + 0.1 = 0.62 s back to z 15.
	/// </summary>
	void Punch_Down(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			Go.to( ani.transform, punch_yieldTime+0.1f, new GoTweenConfig().position( new Vector3(ani.transform.position.x,ani.transform.position.y,15) ).onComplete(theTween => 
			{
				Foward_Support_Anime=3;
				attack_next();
			}
			));
		}
	}
	
	/// <summary>
	/// After DoublePunch2 the retreat takes 0.2 + 0.2 = 0.4 s.
	/// </summary>
	void DoublePunch_Down(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			Go.to( ani.transform, punch_yieldTime+0.2f, new GoTweenConfig().position( new Vector3(ani.transform.position.x,ani.transform.position.y,15) ).onComplete(theTween => 
			{
				Foward_Support_Anime=3;
				attack_next();
			}
			));
		}
	}
	
	/// <summary>
	/// Starts the Boomeran_Motion1 clip after 0.2 s; everything after that comes from its frame
	/// events.
	/// </summary>
	void Boomeran_Animetion(){
		if(!GameOver){
			StartCoroutine(Boomeran_Start());
		}
	}
	
	public IEnumerator Boomeran_Start(){

		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}
	
	/// <summary>
	/// Backs off to z 21 in 0.45 s, then returns to z 15 in 0.15 s, about 0.6 s in all. It does not
	/// advance the sequence.
	/// </summary>
	public IEnumerator Boomeran_AniBack(){
		
		speed=0.45f;
		Go.to( ani.transform, speed, new GoTweenConfig().position(  new Vector3(ani.transform.position.x,ani.transform.position.y,21) ));
		yield return new WaitForSeconds(speed);
		speed=0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to( ani.transform, speed, new GoTweenConfig().position(  new Vector3(ani.transform.position.x,ani.transform.position.y,15) ));
	}
	
	/// <summary>
	/// Three legs of boomeran_yieldTime each (0.22 s at AnimeUp 0, 0.20 s at 4): approach growing
	/// and turning, strike low with the bottom colliders, then pass out and reset. It finishes
	/// after about 0.66 s and then continues the sequence.
	/// </summary>
	public IEnumerator Boomeran_Rotation(){
		Warning[3].SendMessage("OnSound");
		for(int i=0;i<=2;i++){
			
			Warning[i].transform.renderer.enabled=true;
		}
		boomeran_yieldTime=0.22f-AnimeUp*0.005f;
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position( new Vector3(0,-4,7.5f) ).rotation(new Vector3(0,0,147.5f)).scale(new Vector3(2,2,1)));
		yield return new WaitForSeconds(boomeran_yieldTime);

		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position( new Vector3(0,-6,1) ).rotation(new Vector3(0,0,180)).onComplete(c =>{
			Warning[3].SendMessage("OffSound");
			for(int i=0;i<=2;i++){
				
				Warning[i].transform.renderer.enabled=false;
			}
			// With Collider_Flg false the strike shows no smoke and drops no item.
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled=true;
				Collider_L_Bottom.collider.enabled=true;
				Collider_R_Bottom.collider.enabled=true;
				// 5 marks a bottom-lane hit for Mud2 and Smoke.
				Send_Pos=5;
				Smoke.transform.localScale=new Vector3(0.15f,0.15f,1);
				SmokeSprite.color	=new Color(1,1,1,1);
				Mud2.transform.renderer.enabled=true;
				Smoke.transform.renderer.enabled=true;
				Mud2.SendMessage("Mud_Punishing2",Send_Pos);
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				// The bottom colliders stay open 0.25 s. The item lane then comes from the
				// player's current x.
				wait(0.25f,()=>{
					Collider_False();
					if(Item_flg==true){

						armin_pos=Armin.transform.position;
						if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
							
							Send_Pos=Random.Range(1,3);
						} else {
							
							Send_Pos=0;
						}
						if(Bulet_gold==false){
							Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
							Item_flg=false;
						} else {
							Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
							Item_flg=false;
						}
					}
				});
			}
		}));
		// The exit leg starts one leg-time after the strike leg, so the two run back to back.
		yield return new WaitForSeconds(boomeran_yieldTime);
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
			.position( new Vector3(0,-8,-5.5f))
			.onComplete(c => {
				Boomeran.SendMessage("OffSound");
				Boomeran.renderer.enabled=false;
				// Resets the boomerang to its held pose for the next Motion2.
				Boomeran.transform.position=new Vector3(-1.05f,-0.19f,14);
				Boomeran.transform.rotation = Quaternion.Euler(0,0,70);
				Boomeran.transform.localScale=new Vector3(1.2f,1.2f,1);
				
				
				Foward_Support_Anime=2;
				attack_next();
			})
		);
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
		BoomeranAtPos=Random.Range(0,2);
		BoomeranAtPos=1;
		if(BoomeranAtPos==0){
			
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		} else {
			
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}

		yield return new WaitForSeconds(0.2f);
	}
	/// <summary>
	/// Throws from the side opposite to the one BoomeranAtPos held and stores the new side.
	/// </summary>
	public IEnumerator DoubleBoomeran_Start2(){

		if(BoomeranAtPos==0){
			
			BoomeranAtPos=1;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		} else {
			
			BoomeranAtPos=0;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}

		yield return new WaitForSeconds(0.2f);
	}
	/// <summary>
	/// Left-hand flight aimed at the player's lane. It flies to BoomeranPos at z 7.5, dives to z 1
	/// where the lane collider opens, then exits to z -5.5, in 0.2 s legs, so it finishes after
	/// about 0.6 s.
	/// </summary>
	public IEnumerator Boomeran_Rotation_L(){
		Warning[3].SendMessage("OnSound");
		armin_pos=Armin.transform.position;
		
			if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
				
				Attack_Pos=0;
				// Target x: centre 0.55, left -1.5, right 1.5. The lane ranges are the same as for
				// punches.
				BoomeranPos=0.55f;
				Warning[1].transform.renderer.enabled=true;
			} 
			else if(armin_pos.x<-1.25f){
				
				Attack_Pos=1;
				BoomeranPos=-1.5f;
				Warning[0].transform.renderer.enabled=true;
			}
			else if(armin_pos.x>-1.25f){
				
				Attack_Pos=2;
				BoomeranPos=1.5f;
				Warning[2].transform.renderer.enabled=true;
			}
		
		boomeran_yieldTime=0.2f;
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position( new Vector3(BoomeranPos,-4,7.5f) ).rotation(new Vector3(0,0,105)).scale(new Vector3(2,2,1)));
		yield return new WaitForSeconds(boomeran_yieldTime);

		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position( new Vector3(BoomeranPos,-4,1) ).onComplete(c =>{
			Warning[3].SendMessage("OffSound");
			for(int i=0;i<=2;i++){
				
				Warning[i].transform.renderer.enabled=false;
			}
			if(Attack_Pos==0){
				if(Collider_Flg){
					Collider_C.collider.enabled=true;
				}
			} else if(Attack_Pos==1){
				if(Collider_Flg){
					Collider_L.collider.enabled=true;
				}
			} else if(Attack_Pos==2){
				if(Collider_Flg){
					Collider_R.collider.enabled=true;
				}
			}
			Send_Pos=Attack_Pos;
			Mud.transform.position=new Vector3(Mud.transform.position.x,-7,1);
			Smoke.transform.localScale=new Vector3(0.15f,0.15f,1);
			SmokeSprite.color	=new Color(1,1,1,1);
			Smoke.transform.position=new Vector3(Smoke.transform.position.x,-7,0);
			Mud.transform.renderer.enabled=true;
			Smoke.transform.renderer.enabled=true;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			// This lane collider stays open 0.2 s, 0.05 s less than after a punch.
			wait(0.2f,()=>{
				Collider_False();
				if(Item_flg==true){
					if(Bulet_gold==false){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg=false;
					} else {
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg=false;
					}
				}
			});
		}));
		yield return new WaitForSeconds(boomeran_yieldTime);
		Go.to( Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
			.position( new Vector3(BoomeranPos,-4,-5.5f))
			.onComplete(c => {
				Boomeran.SendMessage("OffSound");
				Boomeran.renderer.enabled=false;
				Boomeran.transform.position=new Vector3(-1.05f,-0.19f,14);
				Boomeran.transform.rotation = Quaternion.Euler(0,0,70);
				Boomeran.transform.localScale=new Vector3(1,1,1);
				
				
				Foward_Support_Anime=2;
				attack_next();
			})
		);
	}
	
	/// <summary>
	/// Mirror of Boomeran_Rotation_L for Boomeran_R. The centre target is -0.55 and the flight
	/// turns to 245°.
	/// </summary>
	public IEnumerator Boomeran_Rotation_R(){
		Warning[3].SendMessage("OnSound");
		armin_pos=Armin.transform.position;
		
			if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
				
				Attack_Pos=0;
				BoomeranPos=-0.55f;
				Warning[1].transform.renderer.enabled=true;
			} 
			else if(armin_pos.x<-1.25f){
				
				Attack_Pos=1;
				BoomeranPos=-1.5f;
				Warning[0].transform.renderer.enabled=true;
			}
			else if(armin_pos.x>-1.25f){
				
				Attack_Pos=2;
				BoomeranPos=1.5f;
				Warning[2].transform.renderer.enabled=true;
			}
		
		boomeran_yieldTime=0.2f;
		Go.to( Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position( new Vector3(BoomeranPos,-4,7.5f) ).rotation(new Vector3(0,0,245)).scale(new Vector3(2,2,1)));
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		Go.to( Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position( new Vector3(BoomeranPos,-4,1) ).onComplete(c =>{
			Warning[3].SendMessage("OffSound");
			for(int i=0;i<=2;i++){
				
				Warning[i].transform.renderer.enabled=false;
			}
			if(Attack_Pos==0){
				if(Collider_Flg){
					Collider_C.collider.enabled=true;
				}
			} else if(Attack_Pos==1){
				if(Collider_Flg){
					Collider_L.collider.enabled=true;
				}
			} else if(Attack_Pos==2){
				if(Collider_Flg){
					Collider_R.collider.enabled=true;
				}
			}
			Send_Pos=Attack_Pos;
			Mud.transform.position=new Vector3(Mud.transform.position.x,-7,1);
			Smoke.transform.localScale=new Vector3(0.15f,0.15f,1);
			SmokeSprite.color	=new Color(1,1,1,1);
			Smoke.transform.position=new Vector3(Smoke.transform.position.x,-7,0);
			Mud.transform.renderer.enabled=true;
			Smoke.transform.renderer.enabled=true;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			wait(0.2f,()=>{
				Collider_False();
				if(Item_flg==true){
					if(Bulet_gold==false){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg=false;
					} else {
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg=false;
					}
				}
			});
		}));

		yield return new WaitForSeconds(boomeran_yieldTime);
		Go.to( Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
			.position( new Vector3(BoomeranPos,-4,-5.5f))
			.onComplete(c => {
				Boomeran.SendMessage("OffSound");
				Boomeran_R.renderer.enabled=false;
				Boomeran_R.transform.position=new Vector3(-1.05f,-0.19f,14);
				Boomeran_R.transform.rotation = Quaternion.Euler(0,0,290);
				Boomeran_R.transform.localScale=new Vector3(1,1,1);
				
				
				Foward_Support_Anime=2;
				attack_next();
			})
		);
	}
	
	/// <summary>
	/// The Flash_Big frame of the charged flash ends the charged attack through Charged_End.
	/// </summary>
	void FlashAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip,int frameNo){
		if(!GameOver&&clip.name=="Charged_Flash"){
			tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
			if(currentFrame.eventInfo=="Flash_Big"){
				
				StartCoroutine(Charged_End());
			}
		}
	}
	
	/// <summary>
	/// Starts the charged attack. Charged_Start does not call attack_next; the sequence goes on
	/// only when the Flash_Big frame event runs Charged_End.
	/// </summary>
	void Charged_Animetion(){
		if(!GameOver){
			StartCoroutine(Charged_Start());
		}
	}
	
	/// <summary>
	/// Timeline: wind up to z 11, dash to x ±9 at z 2 (0.1 s), warnings at 0.5 s, hook out at 0.8
	/// s, slash from 1.2 s, sweep through the bottom colliders from 1.4 s to 1.7 s, item check at
	/// 2.7 s, flash at 4.1 s.
	/// </summary>
	IEnumerator Charged_Start(){
		audio.clip = sound_come;
		audio.Play ();
		ani.AniSpriteAnimator.Play("Jump_Before");

		
		// 0 attacks from the right side (x 9) and sweeps right to left; 1 mirrors every position
		// and rotation.
		int charged_attackdirection=Random.Range(0,2);
		
		Go.to( ani.transform, 0.1f, new GoTweenConfig()
			.position(  new Vector3(ani.transform.position.x,ani.transform.position.y,11))
		 	.onComplete(theTween => {
				if(charged_attackdirection==0)
					ani.AniSpriteAnimator.Play("Charged_Fead");
				else
					ani.AniSpriteAnimator.Play("Charged_Fead_left");
			})
		);
		
		float charged_attack,charged_attack_human,charged_attack_fook;
		int charged_attacknum;
		// Direction 0 faces the props unrotated at positive local x. Their slide targets are -1
		// for the human and -2 for the hook.
		if(charged_attackdirection==0){
			
			Fook.transform.rotation = Quaternion.Euler(0,0,0);
			Ani_Human.transform.rotation = Quaternion.Euler(0,0,0);
			Fook.transform.localPosition=new Vector3(1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition=new Vector3(1,-0.45f,1.25f);
			charged_attack=9;
			charged_attacknum=0;
			charged_attack_human=-1;
			charged_attack_fook=-2;
		} else {
			
			Fook.transform.rotation = Quaternion.Euler(0,180,0);
			Ani_Human.transform.rotation = Quaternion.Euler(0,180,0);
			Fook.transform.localPosition=new Vector3(-1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition=new Vector3(-1,-0.45f,1.25f);
			charged_attack=-9;
			charged_attacknum=1;
			charged_attack_human=1;
			charged_attack_fook=2;
		}
		
		yield return new WaitForSeconds(0.1f);
		Go.to( ani.transform, 0.3f, new GoTweenConfig()
			.position(  new Vector3(charged_attack,ani.transform.position.y,2))
		);
		
		yield return new WaitForSeconds(0.4f);
		
		// Clears any rotation on the character before the warnings show.
		ani.transform.rotation = Quaternion.Euler(0,0,0);
		
		Warning[3].SendMessage("OnSound");
		for(int i=0;i<=2;i++){
				
				Warning[i].transform.renderer.enabled=true;
		}
		
		yield return new WaitForSeconds(0.3f);
		
		Go.to( Fook.transform, 0.3f, new GoTweenConfig()
			.localPosition(  new Vector3(0,-0.6f,1.5f))
		);
		Warning[3].SendMessage("OffSound");
		audio.clip = soundfook;
		audio.Play ();
		
		yield return new WaitForSeconds(0.4f);
		
		
		for(int i=0;i<=2;i++){
				
				Warning[i].transform.renderer.enabled=false;
		}
		
		Go.to( Ani_Human.transform, 0.6f, new GoTweenConfig()
			.localPosition(  new Vector3(charged_attack_human,-0.45f,1.25f))
		);
		yield return new WaitForSeconds(0.1f);
		Go.to( Fook.transform, 0.6f, new GoTweenConfig()
			.localPosition(  new Vector3(charged_attack_fook,-0.6f,1.5f))
		);
		
		// The sweep opens R, then C, then L bottom colliders for 0.1 s each. Each is closed
		// without checking Collider_Flg, which only gates the opening.
		if(charged_attacknum==0){
			
			Smoke.transform.localScale=new Vector3(0.15f,0.15f,1);
			SmokeSprite.color	=new Color(1,1,1,1);
			
			yield return new WaitForSeconds(0.1f);
			if(Collider_Flg){
				Collider_R_Bottom.collider.enabled=true;
			}
			
			audio.clip = sound_attack;
			audio.Play ();
			
			yield return new WaitForSeconds(0.1f);
			Collider_R_Bottom.collider.enabled=false;
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled=true;
			}
			
			Smoke.transform.renderer.enabled=true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			// The slash sprite stays until Charged_End sets the other sprite.
			Ani_Human.SetSprite("アニ斬り2");
			
			human_efect.transform.rotation = Quaternion.Euler(0,0,0);
			human_efect.transform.localPosition=new Vector3(0,-0.06f,0.1f);
			human_efect.transform.renderer.enabled=true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled=false;
			if(Collider_Flg){
				Collider_L_Bottom.collider.enabled=true;
			}
			
			yield return new WaitForSeconds(0.1f);
			Collider_L_Bottom.collider.enabled=false;
			Ani_Human_Back.transform.position=new Vector3(-5,0,0);
		} else {
			
			
			// Direction 1 sweeps L, C, R with the same 0.1 s steps.
			yield return new WaitForSeconds(0.1f);
			if(Collider_Flg){
				Collider_L_Bottom.collider.enabled=true;
			}
			
			audio.clip = sound_attack;
			audio.Play ();
			
			yield return new WaitForSeconds(0.1f);
			Collider_L_Bottom.collider.enabled=false;
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled=true;
			}
			
			Smoke.transform.renderer.enabled=true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			Ani_Human.SetSprite("アニ斬り2");
			
			human_efect.transform.rotation = Quaternion.Euler(0,180,0);
			human_efect.transform.localPosition=new Vector3(0,0,0.1f);
			human_efect.transform.renderer.enabled=true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled=false;
			if(Collider_Flg){
				Collider_R_Bottom.collider.enabled=true;
			}
			
			yield return new WaitForSeconds(0.1f);
			Collider_R_Bottom.collider.enabled=false;
			Ani_Human_Back.transform.position=new Vector3(5,0,0);
		}
		
		yield return new WaitForSeconds(1f);
		
		// The inner check repeats the outer one; the item lane comes from the player's x at this
		// moment.
		if(Item_flg==true){		
		
				
				armin_pos=Armin.transform.position;
				if(armin_pos.x<1.25f && armin_pos.x>-1.25f){
					
					Send_Pos=Random.Range(1,3);
				} else {
					
					Send_Pos=0;
				}
				if(Item_flg==true){
					if(Bulet_gold==false){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg=false;
					} else {
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg=false;
					}
				}
		}
		
		Go.to( Ani_Human_Back.transform, 1.5f, new GoTweenConfig()
			.position(  new Vector3(0,-4,15))
		);
		// The flash is the last thing this coroutine does. Continuing depends on the flash clip's
		// Flash_Big event.
		yield return new WaitForSeconds(1.4f);
		Flash.transform.renderer.enabled=true;
		Flash.FlashAnimator.Play("Charged_Flash");
		audio.clip = soundflash;
		audio.Play ();
	}

	/// <summary>
	/// Undoes the charged attack's visuals, stretches the flash for 0.2 s, then snaps the character
	/// to (0, -6, 15), records position 2 and moves the sequence on.
	/// </summary>
	IEnumerator Charged_End(){
		

		Ani_Human.SetSprite("アニ斬り1");
		human_efect.transform.renderer.enabled=false;
		Ani_Human_Back.transform.position=new Vector3(5,0,0);
		Go.to( Flash.transform, 0.2f, new GoTweenConfig()
			.scale(new Vector3(2,1,1))
		);
		yield return new WaitForSeconds(0.2f);
		Flash.transform.renderer.enabled=false;
		Flash.transform.scaleTo(1.0f,1.0f);
		
		ani.transform.position=new Vector3(0,-6,15);
		ani.AniSpriteAnimator.Play("Run15");
		
		Foward_Support_Anime=2;
		attack_next();
	}
	
	/// <summary>
	/// Raises AnimeUp by one, up to 4. For example, at 4 Up's divisor becomes 2.5 and the boomerang
	/// legs 0.20 s. It also arms the ray effect and tells the main camera the new level.
	/// </summary>
	void Speed_Up(){
		if(AnimeUp<=3){
			AnimeUp++;
			Ray_flg=true;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	/// <summary>
	/// Lowers AnimeUp by one, down to 0, and tells the camera. Ray_flg is left unchanged.
	/// </summary>
	void Speed_Down(){
		if(AnimeUp>0){
			AnimeUp--;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	/// <summary>
	/// Takes effect at the next attack_next, which drops the rest of the batch and runs the
	/// matching attacks_clear row.
	/// </summary>
	void Clear(){
		Clear_flg=true;
		Collider_Flg=false;
	}
	/// <summary>
	/// Takes effect at the next attack_next, which runs the matching attacks_no retreat and, when
	/// it ends, sends Wire_Action.
	/// </summary>
	void  Fiver_Start(){
		Support=true;
		Collider_Flg=false;
	}
	
	/// <summary>
	/// Turns colliders back on and restarts the intro run 3 s later, and that run starts a new
	/// attack batch.
	/// </summary>
	void Fiver_End(){
		FiverTime=false;
		Collider_Flg=true;
		wait(3,()=>{
			Start_Animation();
		});
	}
	/// <summary>
	/// Bulet_gold turns on exactly at the third press. Later presses only raise the count.
	/// </summary>
	void ShotBtnPush(){

		shotbtn_cnt++;
		if(shotbtn_cnt==3){
			Bulet_gold=true;
		}
	}
	/// <summary>
	/// Arms one item drop for the next hit that lands.
	/// </summary>
	void  Item_Come(){
		Item_flg=true;
	}

	/// <summary>
	/// Runs cb after sec seconds of scaled time, using a coroutine on this component.
	/// </summary>
	void wait(float sec, System.Action cb)
    {
        StartCoroutine( myWaitForSeconds(sec, cb) );
    }
 
    IEnumerator myWaitForSeconds(float sec, System.Action cb)
    {
        yield return new WaitForSeconds(sec);
        if(cb != null)
            cb();
    }
 
    /// <summary>
    /// aTime grows by half of each frame's deltaTime, so the fade takes about 2·sec seconds (4 s
    /// for sec 2). RGB is set to aTime/sec only once that ratio passes 0.4, and alpha is kept.
    /// </summary>
    public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while(aTime < sec)
        {
            aTime += Time.deltaTime / 2;
			
			if(aTime/sec>0.4f){
			sprite.color = new Color(aTime/sec,aTime/sec,aTime/sec , sprite.color.a);
            yield return 0;
			}
        }
        if(cb != null)
            cb();
        yield return 0;
    }
	
	/// <summary>
	/// sec is not read; the loop is bound at 0.5. RGB goes from 1 toward 0.5 at half of deltaTime
	/// per frame, which takes about 1 s, and alpha is kept.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
    {
		float aTime = 0;
        while(aTime < 0.5f)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(1-aTime,1-aTime,1-aTime , sprite.color.a);
            yield return 0;
        }
		if(cb != null)
            cb();
        yield return 0;
    }
}
