/*
 * Runs the attack loop of the animated character ani. attack_setup fills attack_set_array with a
 * row of step-method names, and attack_next runs the next name. Each step leads back to
 * attack_next once its tween, timer or tk2d animation event finishes, so the loop only advances
 * through those callbacks. Rows come at random from attacks0, or from attacks_no or attacks_clear
 * after a Fiver_Start or Clear message; Foward_Support_Anime picks the row and records where the
 * last step left the character. Animation frame events do the hits: they read Armin's x to pick a
 * lane, show Warning markers, enable colliders gated by Collider_Flg and send mud, smoke and item
 * messages. AnimeUp, moved by Speed_Up and Speed_Down, shortens most timings.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_22men : MonoBehaviour {
	
	/// <summary>
	/// Character whose transform every step tweens and whose animator every step plays; stored by
	/// setAni and dereferenced in Start, so it must be set before Start runs.
	/// </summary>
	private Ani ani;
	/// <summary>
	/// Receives SendMessage calls for screen shocks, footstep sound, item drops and, at the end of
	/// a clear, Clear_moji.
	/// </summary>
	public GameObject Manager;
	/// <summary>
	/// Receives Wire_Action once a support row from attacks_no has run to its end.
	/// </summary>
	public GameObject Helper_Manager;
	/// <summary>
	/// Shown, scaled up by 3.5 and moved to the landing side while a jump is in the air, then
	/// hidden and rescaled on landing.
	/// </summary>
	private Shadow shadow;
	public GameObject Armin_Controller;
	/// <summary>
	/// Only this object's x position is read, to choose the lane of punches and jump landings and
	/// the slot of item drops.
	/// </summary>
	public GameObject Armin;
	private Ani_jump_efect jumpefect;	
	public GameObject JumpEfect;	
	/// <summary>
	/// Collider_C, Collider_L and Collider_R are enabled by punches and jump landings, and the
	/// three Bottom colliders by the boomerang and the charged attack. Every enable is gated by
	/// Collider_Flg; the disables are not gated.
	/// </summary>
	public GameObject Collider_C;
	public GameObject Collider_L;
	public GameObject Collider_R;
	public GameObject Collider_C_Bottom;
	public GameObject Collider_L_Bottom;
	public GameObject Collider_R_Bottom;
	/// <summary>
	/// Cleared by Clear, Clear_Animation and Fiver_Start, set again by Fiver_End; while false the
	/// attacks still animate but no hit collider is switched on.
	/// </summary>
	bool Collider_Flg = true;
	public GameObject Mud;
	public GameObject Mud2;
	public GameObject Smoke;
	public tk2dSprite SmokeSprite;
	public GameObject Shoot_Btn;
	public GameObject Efect_Ray;
	public GameObject Boomeran;
	public GameObject Throw;
	/// <summary>
	/// Indices 0, 1 and 2 are the lane markers shown for x below -1.25, the centre band and the
	/// right side; Warning[3] receives OnSound and OffSound, so the array needs at least four
	/// entries.
	/// </summary>
	public GameObject[] Warning;
	private Charged_Flash Flash;
	public tk2dSprite Ani_Human;
	private Ani_Human_Efect human_efect;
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
	/// Lane of the current hit: 0 centre, 1 left, 2 right for punches; 3 covers centre and right, 4
	/// covers centre and left for jump landings.
	/// </summary>
	private int Attack_Pos;
	/// <summary>
	/// 0 or 1, drawn in DoublePunchStart; DoublePunch2 reads it to throw with the other hand.
	/// </summary>
	private int PunchAtPos;
	/// <summary>
	/// Lane code sent with the Mud, Smoke and item messages; the boomerang impact uses 5.
	/// </summary>
	private int Send_Pos;
	/// <summary>
	/// Speed level, kept in 0..4 by Speed_Up and Speed_Down; higher levels shorten punch, jump and
	/// boomerang timings.
	/// </summary>
	private int AnimeUp;
	private int Attack_Num;
	/// <summary>
	/// Set to 0, 1 or 2 by the Punch_Center, Punch_Left and Punch_Right messages; it chooses the
	/// clip variant for a centre-lane punch.
	/// </summary>
	private int Camera_Pos;
	/// <summary>
	/// Counts Loop_cnt events of Boomeran_Motion2 before the throw clip starts.
	/// </summary>
	private int Boomeran_Cnt;
	
	/// <summary>
	/// Shared scratch duration for Up, Down, Jump_Down and Boomeran_AniBack, so it only holds the
	/// most recent value computed.
	/// </summary>
	private float speed;
	private float speed_up;
	private float jump_speed;
	private float jump_yieldTime;
	/// <summary>
	/// Set by each punch and read afterwards by Punch_Down and DoublePunch_Down, so the retreat
	/// time depends on the last punch of the row.
	/// </summary>
	private float punch_yieldTime;
	private float boomeran_yieldTime;
	private float shadow_speed;
	private float jump_change_speed;
	Vector2 armin_pos;
	Vector3 Boomeran_pos;
	
	/// <summary>
	/// Checked by nearly every step and event handler; while true they return without calling
	/// attack_next, so the loop stops.
	/// </summary>
	private bool GameOver;
	/// <summary>
	/// While true, Up and UpPlayer do nothing; Fiver_End clears it.
	/// </summary>
	private bool FiverTime;
	/// <summary>
	/// Pending support request from Fiver_Start; attack_setup consumes it and queues an attacks_no
	/// row.
	/// </summary>
	private bool Support;
	/// <summary>
	/// Marks that the running row came from attacks_no, so its end sends Wire_Action instead of
	/// choosing a new attack.
	/// </summary>
	private bool Support_Anime;
	/// <summary>
	/// Armed by each Speed_Up; the next Ray_Cast frame event fires Efect_Ray once and disarms it.
	/// </summary>
	private bool Ray_flg;
	/// <summary>
	/// Pending clear request from Clear; it takes priority over Support in attack_setup and
	/// attack_next.
	/// </summary>
	private bool Clear_flg;
	/// <summary>
	/// Marks that the running row came from attacks_clear, so its end runs Clear_Animation.
	/// </summary>
	private bool Clear_Anime;
	private bool Clear_Logo;
	/// <summary>
	/// Allows one item drop. The first impact that sees it true sends Bullet_Lift_Came or
	/// Bullet_Lift_Came2 and clears it until Item_Come sets it again.
	/// </summary>
	private bool Item_flg = true;
	/// <summary>
	/// Once true, item drops use Bullet_Lift_Came2; set on the third ShotBtnPush and not reset
	/// here.
	/// </summary>
	private bool Bulet_gold;
	
	/// <summary>
	/// Records the pose the last step ended in, 0 to 4, and indexes attacks_no and attacks_clear.
	/// For example, Punch_Down sets 3, so a support row then starts with Stay_wait5f_Down.
	/// </summary>
	private int Foward_Support_Anime;
	/// <summary>
	/// Counts ShotBtnPush messages; only the exact value 3 sets Bulet_gold.
	/// </summary>
	private int shotbtn_cnt;
	
	//連続攻撃の際にもかぶらないようにしているやつ
	private int attack_number_first;
	/// <summary>
	/// Index of the previous attacks0 row. It starts at 0, so the very first draw can never be row
	/// 0.
	/// </summary>
	private int attack_number_second;
	
	/// <summary>
	/// Names of the steps of the current row; now_attack_point is the index of the next one, and
	/// equals Count when the row has finished.
	/// </summary>
	public ArrayList attack_set_array;
	public int now_attack_point;
	
	/// <summary>
	/// Random attack rows. The identical rows 0 and 1 give the double punch 2 of the 10 indices.
	/// Because only a repeated index is rerolled, row 0 followed by row 1 can still run the same
	/// sequence twice in a row.
	/// </summary>
	private string[][] attacks0 = new string[][] { 
		new string[] {"UpPlayer", "DoublePunch", "DoublePunch2","DoublePunch_Down", "Stay_wait1f"},
		new string[] {"UpPlayer", "DoublePunch", "DoublePunch2","DoublePunch_Down", "Stay_wait1f"},
		new string[] {"Stay_wait05f", "Charged_Animetion", "Stay_wait05f"},
		new string[] {"UpPlayer", "Jump", "Jump_Down15", "Stay_wait05f"},
		new string[] {"UpPlayer", "Jump", "Jump_Down10", "Jump_Second", "Jump_Down15", "Stay_wait05f"},
		new string[] {"UpPlayer", "Jump", "Jump_Down5", "Jump_Second", "Jump_Down10", "Jump_Second", "Jump_Down15", "Stay_wait05f"},
		new string[] {"UpPlayer", "Punch2", "Punch_Down", "Stay_wait05f"},
		new string[] {"UpPlayer", "Punch2", "Punch3", "Punch_Down", "Stay_wait05f"},
		new string[] {"UpPlayer", "Punch2", "Punch3", "Punch3", "Punch_Down", "Stay_wait05f"},
		new string[] {"Boomeran_Animetion", "Stay_wait05f", "Boomeran_Animetion", "Stay_wait05f"},
	};
	

	/// <summary>
	/// Support rows indexed by Foward_Support_Anime, from 0 to 4: each first returns the character
	/// to z 15 from the pose it was left in, then waits.
	/// </summary>
	private string[][] attacks_no = new string[][] { 
		new string[] {"Down_Support", "Stay_wait5f"},
		new string[] {"Jump_Down_Support", "Stay_wait5f"},
		new string[] {"Stay_wait5f"},
		new string[] {"Stay_wait5f_Down"},
		new string[] {"Stay_wait05f_bug"},
	};
	
	/// <summary>
	/// Clear rows with the same index as attacks_no, but with short 0.1 or 0.5 second waits before
	/// Clear_Animation runs.
	/// </summary>
	private string[][] attacks_clear = new string[][] { 
		new string[] {"Down_Support", "Stay_wait01f"},
		new string[] {"Jump_Down_Support", "Stay_wait01f"},
		new string[] {"Stay_wait01f"},
		new string[] {"Stay_wait01f_Down"},
		new string[] {"Stay_wait01f_bug"},
	};
	
	/// <summary>
	/// The set methods only store references; Start dereferences ani, jumpefect and Flash, so those
	/// setters must have run before Start.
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

	//スピードを通常化
	Time.timeScale = 1f;
	
		attack_set_array = new ArrayList();
	
	// All three animators report frame events here. Without these assignments no hit phase,
	// punch_end or Charged_End would fire, and rows that wait on them would never advance.
	ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
	jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
	Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
			Boomeran_pos = Boomeran.transform.position;
	

	Start_Animation();
}
	
	/// <summary>
	/// Fades the character in while it runs to z 15 over 2 s, then waits 1 s before the first
	/// ani_attack. Fiver_End also uses this to restart the loop.
	/// </summary>
	void Start_Animation(){
		
		if(!GameOver){
			
			ani.AniSpriteAnimator.Play("Run15");
			// GoRGBA255 with sec 2 raises the tint from about 0.4 to 1; see its own comment for
			// the timing.
			StartCoroutine(GoRGBA255(ani.AniSprite, 2f, () => {
			}));
			wait(1.0f, () => {
				Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false).onComplete( (theTween) =>{
					wait(1.0f, () => {
						ani_attack();
					});
				}));
			});
			
			
		}
	}
	
	/// <summary>
	/// Runs back to z 43 while dimming the tint; no row is queued, so the attack loop stays idle.
	/// </summary>
	void FeverEnd_Animation(){
		
		if(!GameOver){
			
			ani.AniSpriteAnimator.Play("Run15");
			wait(1.0f, () => {
				Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f), false));
			StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () => {
			}));
				
			});
		}
	}

	/// <summary>
	/// Ends a clear row. It disables hits, retreats to z 43 and dims, then tells Manager to show
	/// Clear_moji 3 s after the call (1 s plus 2 s).
	/// </summary>
	void Clear_Animation(){
		
		if(!GameOver){
			
			Collider_Flg = false;
			
			ani.AniSpriteAnimator.Play("Run15");
			wait(1.0f, () => {
				Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f), false));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () => {
				}));
				wait(2.0f, () => {
					Manager.SendMessage("Clear_moji");
				});

			});
		}
	}
	
	
	/// <summary>
	/// In the normal branch attack_setup leaves now_attack_point at 0 and the row starts here. In
	/// the support and clear branches attack_setup already ran the first step and the pointer is 1,
	/// so this check keeps that step from running twice.
	/// </summary>
	void ani_attack() {
		if(!GameOver){
			//最初に攻撃を決める
			attack_setup();

			//攻撃させる
			if (now_attack_point == 0) attack_next();
		}
	}

	/// <summary>
	/// Always clears the queue and pointer first, so any unfinished row is discarded. Clear_flg is
	/// tested before Support, so a pending clear wins when both are set.
	/// </summary>
	void attack_setup() {
		if(!GameOver){
		
		attack_set_array.Clear();
		now_attack_point = 0;

		if(Clear_flg == false){
		if(Support == false){
			
			// A new sequence is queued at every AnimeUp level. The level only changes the timing of
			// its steps.
			if(AnimeUp >= 0){
				// Random.Range with ints excludes the upper bound, giving 0..9. The loop rerolls
				// until the index differs from the previous one.
				attack_number_first = Random.Range(0, attacks0.Length);
				//攻撃法を決める
				while(attack_number_first == attack_number_second){
					attack_number_first = Random.Range(0, attacks0.Length);
				}
				
				attack_number_second = attack_number_first;
				
				//攻撃法
				string[] attacks_row = attacks0[attack_number_first];

					foreach (string attack_name in attacks_row) {
					attack_set_array.Add(attack_name);
				}
				
			}
			
		}
		else
		{Support = false;
		// Support is consumed here, and Support_Anime makes the end of this row send Wire_Action
		// instead of drawing a new attack.
		Support_Anime = true;

			Debug.Log(Foward_Support_Anime);
		
				// Example: after Jump_jimen set Foward_Support_Anime to 1, the row is
				// Jump_Down_Support followed by Stay_wait5f.
				string[] attacks_row = attacks_no[Foward_Support_Anime];

					foreach (string attack_name in attacks_row) {
					attack_set_array.Add(attack_name);
				}
				
				
		// The row starts immediately and setup returns, because ani_attack is not the caller on
		// this path.
		attack_next();
		return;
		}
		}
		else
		{ Clear_flg = false;
		// Clear_Anime makes the end of this row run Clear_Animation; the row itself is picked by
		// the same pose index as a support row.
		Clear_Anime = true;

				string[] attacks_row = attacks_clear[Foward_Support_Anime];

					foreach (string attack_name in attacks_row) {
					attack_set_array.Add(attack_name);
				}
				
				
		attack_next();
		return;
			
			}
		
		}
	}

	/// <summary>
	/// Called by each finished step. A pending clear or support request replaces the current row
	/// through attack_setup; otherwise the next step runs, or, at the end of the row, a new random
	/// row starts or the support or clear ending runs.
	/// </summary>
	void attack_next() {
		if(!GameOver){
		
		if(Clear_flg == false){
		if(Support == false){
		// End of the row: with neither ending flag set, ani_attack draws a fresh row and the loop
		// continues indefinitely.
		if (now_attack_point == attack_set_array.Count) {
			if(Clear_Anime == false){
			if(Support_Anime == false){
				
			ani_attack();
				
			}
				
			else
			{Helper_Manager.SendMessage("Wire_Action");
			Support_Anime = false;
				
			}
				
			}
			else
			{ Clear_Animation();
				// The clear ending likewise queues nothing further after Clear_Animation.
				Clear_Anime = false;
			
			}
		}
		else
		{
			// The step is found by name through Invoke, so every string in the rows must exactly
			// match a method of this class.
			string attack = (string)attack_set_array[now_attack_point];
			Invoke(attack, 0);
			now_attack_point += 1;
			
		}
		
		}
		else
		{
			// A pending request abandons the rest of the current row at the point where its next
			// step would have started.
			attack_setup();
			
			
			}
		}
		else
		{
			attack_setup();
			
			
			}
		
		}
		
	}	
        
/// <summary>
/// Turns off all six hit colliders regardless of Collider_Flg; used after jump landings and the
/// boomerang impact.
/// </summary>
void Collider_False(){

	Collider_C_Bottom.collider.enabled = false;
	Collider_L_Bottom.collider.enabled = false;
	Collider_R_Bottom.collider.enabled = false;
	Collider_C.collider.enabled = false;
	Collider_L.collider.enabled = false;
	Collider_R.collider.enabled = false;
				
		}
		
/// <summary>
/// Dashes forward to z upkyori and then advances the row. Duration = (z - upkyori) * 0.023076924 /
/// (AnimeUp * 0.25 + 1.5); from z 15 to 2 that is 0.3 / 1.5 = 0.2 s at level 0 and 0.3 / 2.5 = 0.12
/// s at level 4.
/// </summary>
void Up(float upkyori) {
	if(!GameOver){
		if(FiverTime == false){
			
			speed_up = AnimeUp * 0.25f + 1.5f;
			
			speed =  (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false).onComplete( (c) =>{
			
			// A forward end pose is recorded, so a support row would start with Down_Support.
			Foward_Support_Anime = 0;
			
			attack_next();
		}));
		}
	}
}
	
	/// <summary>
	/// Does not call attack_next itself. The Run_Up or Run_Stay clip raises Up_Start or
	/// Up_Start_Stay, HandledAnimationEvent calls Up(2), and Up's completion advances the row. At z
	/// 15 or more the character runs up; nearer, it first stays.
	/// </summary>
	void UpPlayer() {
		if(!GameOver){
			if(FiverTime == false){
				
			audio.clip = sound_come;
			audio.Play();
				
				if(ani.transform.position.z >= 15.0f){
					ani.AniSpriteAnimator.Play("Run_Up");
				}
				else{
					ani.AniSpriteAnimator.Play("Run_Stay");
					
				}
				

			}
		}
	}
	
	/// <summary>
	/// Moves back to downPosition at 1/13 s per unit; from z 2 to 15 that is 13 * 0.07692308 = 1.0
	/// s. The equality tests work because the callers pass exactly the literals 15 and 10.
	/// </summary>
	void Down(float downPosition) {
		if(!GameOver){
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition), false).onComplete( (c) =>{
			
			if(downPosition == 15.0f){
				Foward_Support_Anime = 3;
			}
			else if(downPosition == 10.0f){
				Foward_Support_Anime = 0;
			}
			
			attack_next();
		}));
		}
	}
	
	
	/// <summary>
	/// Runs back to z 15 with the same 1/13 s per unit rate as Down, but records no pose.
	/// </summary>
	void Down_Support() {
		if(!GameOver){
			speed = (15f - ani.transform.position.z) * 0.07692308f;
		ani.AniSpriteAnimator.Play("Run_Back");
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false).onComplete( (c) =>{
			
			attack_next();
		}));
		}
	}
	
	void Down15() {
		if(!GameOver){
			Down(15.0f);
		ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	void Down10() {
		if(!GameOver){
			Down(10.0f);
		ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
/// <summary>
/// Plays the idle run that matches the depth, then records pose 4 after wait_num seconds and
/// advances. Only an exact z of 15 picks Run15.
/// </summary>
void Stay(float wait_num) {
		if(!GameOver){
			
			
		if(ani.transform.position.z == 15f){
			ani.AniSpriteAnimator.Play("Run15");
		}
		else{

			ani.AniSpriteAnimator.Play("Run5");

		}
		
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
		
		Stay(0.5f);
	}
	
	void Stay_wait1f() {
		
		Stay(1.0f);
	}

	void Stay_wait2f() {
		
		Stay(2f);
	}
	void Stay_wait5f() {
		
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5f);
	}
	void Stay_wait5f_Down() {
		
		Stay(5f);
	}
	
	void Stay_wait01f() {
		
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}
	void Stay_wait01f_Down() {
		
		Stay(0.5f);
	}
	
	/// <summary>
	/// Eases to z 15.1 in 0.1 s and advances after the same 0.1 s, recording pose 2.
	/// </summary>
	void Stay_wait01f_bug() {
		
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
		
		wait(0.1f, () => {
			
			Foward_Support_Anime = 2;
			
			attack_next();
		});
	}
	/// <summary>
	/// Same as Stay_wait01f_bug, but over 5 s.
	/// </summary>
	void Stay_wait05f_bug() {
		
		Go.to(ani.transform, 5, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
		
		wait(5f, () => {
			
			Foward_Support_Anime = 2;
			
			attack_next();
		});
	}
	
/// <summary>
/// Receives frame events from ani's animator. It groups them by clip name: run clips start dashes
/// and fire effects, punch clips choose the lane and land the hit, punch follow-through clips end
/// the punch, and the boomerang clips stage the throw.
/// </summary>
void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {	
		
		if(GameOver == false){
		
		if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay"){
			
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);			
			
			// Up_Start dashes from the running clip. Up_Start_Stay first switches to Run5 and then
			// dashes; both go to z 2.
			if(frame.eventInfo == "Up_Start" ){
				
			Up(2f);
				
			}
			
			
			if(frame.eventInfo == "Up_Start_Stay" ){
			ani.AniSpriteAnimator.Play("Run5");
			
			Up(2f);
				
			}

			
			if(frame.eventInfo == "Ray_Cast" && Ray_flg == true){
				
				Efect_Ray.SendMessage("EfectRay_Enabled_True");
				Ray_flg = false;
			}
			
			// Either shock frame sends the same Back_shock_once message.
			if(frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1"){
					
				Manager.SendMessage("Back_shock_once");
			}
					if(frame.eventInfo == "Sound0"){
				
						Manager.SendMessage("Sound_PlayAshi");
								
					}
			
		}
		
		if(clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3"){
			
			
			
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			
			// Lane choice: x strictly between -1.25 and 1.25 is centre (0, Warning[1]), x below
			// -1.25 is left (1, Warning[0]), and x of 1.25 or more reaches the last branch (2,
			// Warning[2]).
			if(frame.eventInfo == "Punch_diverging"){
			
				armin_pos = Armin.transform.position;
				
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
			
			// The hit frame. Warnings are hidden, the lane clip plays, that lane's collider turns
			// on if Collider_Flg allows, and Punch_jimen spawns the impact and later turns the
			// colliders off.
			if(frame.eventInfo == "punch_change"){
				
				Warning[3].SendMessage("OffSound");
				
				for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = false;	
			}
				
				if(Attack_Pos == 0){
					
					
					// Only the centre lane depends on Camera_Pos: 0 plays Punch_C, 1 plays Punch_R
					// and 2 plays Punch_L.
					if(Camera_Pos == 0){
					ani.AniSpriteAnimator.Play("Punch_C");	
					}
					else if(Camera_Pos == 1){
					ani.AniSpriteAnimator.Play("Punch_R");	
						
					}
					else if(Camera_Pos == 2){
					ani.AniSpriteAnimator.Play("Punch_L");	
						
					}
					
					if(Collider_Flg){
			Collider_C.collider.enabled = true;
					}
			Punch_jimen(0);
					
				}
				else if(Attack_Pos == 1){
					
					ani.AniSpriteAnimator.Play("Punch_L");
					if(Collider_Flg){
			Collider_L.collider.enabled = true;
					}
						Punch_jimen(1);
			
				}
				else if(Attack_Pos == 2){
					
					ani.AniSpriteAnimator.Play("Punch_R");
					if(Collider_Flg){
			Collider_R.collider.enabled = true;
					}
						Punch_jimen(2);
			
				}

			}
			
		}

		if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
			
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			
						if(frame.eventInfo == "Back_shock_once" ){
				
				Manager.SendMessage("Back_shock_once");
				
			}

			if(frame.eventInfo == "punch_back" ){
				
			ani.AniSpriteAnimator.Play("Punch_Back");
				
			}
			
			// punch_end advances the row, so the next Punch3 or Punch_Down starts only when this
			// clip reaches that frame.
			if(frame.eventInfo == "punch_end"){
			
				Punch_end();
				
			}
		}
		
		
		
		// Same lane choice and hit as the single punch. The clip's R or L hand selects which
		// family of lane clips plays.
		if(clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2"){
			
			
			
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			
			if(frame.eventInfo == "Punch_diverging"){
				
				armin_pos = Armin.transform.position;
				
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
			
			if(frame.eventInfo == "punch_change"){
				
				Warning[3].SendMessage("OffSound");
				
				for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = false;	
			}
				
				if(clip.name == "Double_RPunch" || clip.name == "Double_RPunch2"){
				
				if(Attack_Pos == 0){
					
					
					if(Camera_Pos == 0){
					ani.AniSpriteAnimator.Play("Double_RPunch_C");	
					}
					else if(Camera_Pos == 1){
					ani.AniSpriteAnimator.Play("Double_RPunch_R");	
						
					}
					else if(Camera_Pos == 2){
					ani.AniSpriteAnimator.Play("Double_RPunch_L");	
						
					}
					
					if(Collider_Flg){
			Collider_C.collider.enabled = true;
					}
			Punch_jimen(0);
					
				}
				else if(Attack_Pos == 1){
					
					ani.AniSpriteAnimator.Play("Double_RPunch_L");
					if(Collider_Flg){
			Collider_L.collider.enabled = true;
					}
						Punch_jimen(1);
			
				}
				else if(Attack_Pos == 2){
					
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
					}
					else if(Camera_Pos == 1){
					ani.AniSpriteAnimator.Play("Double_LPunch_R");	
						
					}
					else if(Camera_Pos == 2){
					ani.AniSpriteAnimator.Play("Double_LPunch_L");	
						
					}
					
					if(Collider_Flg){
			Collider_C.collider.enabled = true;
					}
			Punch_jimen(0);
					
				}
				else if(Attack_Pos == 1){
					
					ani.AniSpriteAnimator.Play("Double_LPunch_L");
					if(Collider_Flg){
			Collider_L.collider.enabled = true;
					}
						Punch_jimen(1);
			
				}
				else if(Attack_Pos == 2){
					
					ani.AniSpriteAnimator.Play("Double_LPunch_R");
					if(Collider_Flg){
			Collider_R.collider.enabled = true;
					}
						Punch_jimen(2);
			
				}
					
				}

			}
			
		}

		if(clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back"){
			
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			
						if(frame.eventInfo == "Back_shock_once" ){
				
				Manager.SendMessage("Back_shock_once");
				
			}

			if(frame.eventInfo == "punch_back" ){
				
				// Each hand returns through its own back clip, chosen from the name of the clip
				// that raised the event.
				if(clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R"){
			
					ani.AniSpriteAnimator.Play("DoublePunch_L_Back");
					
				}
				else
				{
						ani.AniSpriteAnimator.Play("DoublePunch_R_Back");
					
					}
				
			}
			
			if(frame.eventInfo == "punch_end"){
			
				Punch_end();
				
			}
		}
		
		
		
		// Go_Motion2 makes the boomerang visible and starts the held-boomerang loop clip.
		if(clip.name == "Boomeran_Motion1"){
		
				
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			if(frame.eventInfo == "Go_Motion2"){
				
				ani.AniSpriteAnimator.Play("Boomeran_Motion2");

				Boomeran.transform.renderer.enabled = true;
				
				Boomeran.SendMessage("OnSound");
				
			}
						
		}
		
		if(clip.name == "Boomeran_Motion2"){
			
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			
			// The boopos frames pin the boomerang sprite to fixed offsets so that it follows the
			// character's hand frame by frame.
			if(frame.eventInfo == "boopos0"){
				
				Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
				
			}
			
			if(frame.eventInfo == "boopos1"){
				Boomeran.transform.position = new Vector3(-1.0f, -1.25f, 14f);
			}
			
			if(frame.eventInfo == "boopos2"){
				Boomeran.transform.position = new Vector3(-1.05f, -1.25f, 14f);
			}
			
			if(frame.eventInfo == "boopos3"){
				Boomeran.transform.position = new Vector3(-1.05f, -0.85f, 14f);
			}
			
			if(frame.eventInfo == "boopos4"){
				Boomeran.transform.position = new Vector3(-1.05f, -1.35f, 14f);
			}
			
			if(frame.eventInfo == "boopos5"){
				Boomeran.transform.position = new Vector3(-1.05f, -1.3f, 14f);
			}
			
			// Loop_cnt events with the count at 0 and then at 1 only increment it, so the third
			// event starts Boomeran_Motion3. It also hides the boomerang, resets the count to 0
			// and sets the boomerang's throw pose.
			if(frame.eventInfo == "Loop_cnt"){
				
				if(Boomeran_Cnt < 2){
					
				Boomeran_Cnt += 1;
				
				}
				else
				{
				
				ani.AniSpriteAnimator.Play("Boomeran_Motion3");
				
				Boomeran_Cnt = 0;
				
				Boomeran.transform.renderer.enabled = false;
				Boomeran.transform.position = new Vector3(0, -2f, 14f);
				Boomeran.transform.rotation = Quaternion.Euler(0,0,115f);
				Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1);
				
				}
				
			}
}

		if(clip.name == "Boomeran_Motion3"){
		
				
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			if(frame.eventInfo == "Throw_OnDisp"){
				
					Throw.transform.renderer.enabled = true;
				
			}
				// Release frame: the throw sprite is swapped for the boomerang, and the flight and
				// the character's retreat start as two parallel coroutines.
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
	
	/// <summary>
	/// Receives jump effect frame events. Jump_Stand stops the current clip, plays Jump_Stand on
	/// ani and starts the effect's fade.
	/// </summary>
	void EfectAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {	
		
		if(GameOver == false){
		if(clip.name == "Jump_Efect"){
			
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
						
			if(frame.eventInfo == "Jump_Stand" ){
				

				ani.AniSpriteAnimator.Stop();
				ani.AniSpriteAnimator.Play("Jump_Stand");

				JumpEfect.SendMessage("Transparent_Start");
				
				
			}
			
			
		}
		}
		
	}

	void Jump() {
		if(!GameOver){
		
			StartCoroutine(JumpStart());
			
		}
	}
	/// <summary>
	/// Four phases with the row held until landing. First a 0.2 s pause, then a step 6 units deeper
	/// over 0.2 - AnimeUp * 0.05 s, which is 0 at level 4. Then a crouch to y -4 and a leap to y
	/// 20, after which the landing side is chosen and anim_fall is scheduled.
	/// </summary>
	IEnumerator JumpStart() {
		if(!GameOver){
		
            
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0.2f);
			
			Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6f), false));
			
			yield return new WaitForSeconds(jump_yieldTime);
			
			audio.clip = sound_jump;
			audio.Play();
			ani.AniSpriteAnimator.Play("Jump_Before");
			// The 0.5 - AnimeUp * 0.025 s total is split: 2/26 goes to the crouch and the rest to
			// the leap. At level 0 that is 0.5 / 13 ≈ 0.038 s of crouch and ≈ 0.462 s of rising.
			jump_speed = (0.5f - AnimeUp * 0.025f);
			jump_change_speed = jump_speed / 26.0f * 2.0f;
			jump_speed = jump_speed - jump_change_speed;
			
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4f, ani.transform.position.z), false).onComplete( (theTween) =>{
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			
			yield return new WaitForSeconds(jump_change_speed);
			
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20f, ani.transform.position.z), false).onComplete( (theTween) =>{
				
			audio.clip = sound_fall;
			audio.Play();
				
				// Landing side: from the centre band one of 3 or 4 is drawn (Random.Range(3, 5)
				// gives 3 or 4), left of -1.25 gives 4 and anything else gives 3. Each covers the
				// centre plus one side.
				armin_pos = Armin.transform.position;
			
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Attack_Pos = Random.Range(3, 5);
			}
			
			else if(armin_pos.x < -1.25){
				Attack_Pos = 4;
			}
			
			else if(armin_pos.x > -1.25){
				Attack_Pos = 3;
			}
			
				 // The shadow grows over 0.5 - AnimeUp * 0.05 s, which is 0.5 s at level 0 and 0.3
				 // s at level 4.
				 shadow_speed = 0.5f - AnimeUp * 0.05f;

				shadow.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
			
				Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3){
					
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					
					shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
					// While off screen the character is moved to x ±1, y 15, z -1, so it drops
					// onto the chosen side close to the camera.
					ani.transform.position = new Vector3(1, 15f, -1f);
				}
				else if(Attack_Pos == 4){
					
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					
					shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(-1, 15f, -1f);
				}
				
				// Hang time before falling: 0.6 - AnimeUp * 0.075, which is 0.6 s at level 0 and
				// 0.3 s at level 4.
				jump_yieldTime = 0.6f - AnimeUp * 0.075f;
				
				wait(jump_yieldTime, () => {
					anim_fall();
				});
			}));
			
            yield return 0;    
		}
	}
	


	void Jump_Second() {
		if(!GameOver){
		
			StartCoroutine(JumpStart_Second());
			
		}
	}
	/// <summary>
	/// Repeat jump used while the character is already near the camera. It pauses only 0.1 s and
	/// skips the forward step and the Jump_Before clip; the rest matches JumpStart.
	/// </summary>
	IEnumerator JumpStart_Second() {
		if(!GameOver){
            
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0.1f);
			
			jump_speed = (0.5f - AnimeUp * 0.025f);
			jump_change_speed = jump_speed / 26.0f * 2.0f;
			jump_speed = jump_speed - jump_change_speed;
			
			audio.clip = sound_jump;
			audio.Play();
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4f, ani.transform.position.z), false).onComplete( (theTween) =>{
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			
			yield return new WaitForSeconds(jump_change_speed);
			
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20f, ani.transform.position.z), false).onComplete( (theTween) =>{
				
				audio.clip = sound_fall;
				audio.Play();
				
				armin_pos = Armin.transform.position;
			
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Attack_Pos = Random.Range(3, 5);
			}
			
			else if(armin_pos.x < -1.25){
				Attack_Pos = 4;
			}
			
			else if(armin_pos.x > -1.25){
				Attack_Pos = 3;
			}
				
				 shadow_speed = 0.5f - AnimeUp * 0.05f;

				shadow.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
			
				Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3){
					
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					
					shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(1, 15f, -1f);
				}
				else if(Attack_Pos == 4){
					
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					
					shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(-1, 15f, -1f);
				}
				
				jump_yieldTime = 0.6f - AnimeUp * 0.075f;
				
				wait(jump_yieldTime, () => {
					anim_fall();
				});
			}));
			
            yield return 0;    
		}
	}
	
	/// <summary>
	/// Hides the warnings and drops to y -6 in 0.2 s. The impact follows 0.05 s after touchdown,
	/// and the lane colliders open 0.245 s after touchdown, the centre with the right for 3 or with
	/// the left for 4.
	/// </summary>
	void anim_fall(){
		if(!GameOver){
			
				Warning[3].SendMessage("OffSound");
				for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = false;	
			}
		ani.AniSpriteAnimator.Play("Jump_Foot1");
	
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6f, ani.transform.position.z), false).onComplete( (theTween) =>{
				ani.AniSpriteAnimator.Play("Jump_Foot2");
				
				wait(0.05f, () => {
					Jump_jimen();
				});
				
				wait(0.1f + 0.145f, () => {
				
					if(Attack_Pos == 3){
						
						if(Collider_Flg){
					Collider_C.collider.enabled = true;
					Collider_R.collider.enabled = true;
						}
					}
					if(Attack_Pos == 4){
						
						if(Collider_Flg){
						Collider_C.collider.enabled = true;
						Collider_L.collider.enabled = true;
						}
					}
				
				});
				

				
				}));
			}
	}
	
	/// <summary>
	/// Landing impact. It spawns mud and smoke in the landing lane, hides and resets the shadow,
	/// notifies Armin_Controller, the camera and the Manager, and may drop an item. It then
	/// advances the row and closes all colliders 0.3 s later.
	/// </summary>
	void Jump_jimen() {
		if(!GameOver){
			
			
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 0);

			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
				SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, -1);
		
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			// Send_Pos is 3 or 4 here, unlike the 0 to 2 lanes sent by punches.
			Send_Pos = Attack_Pos;
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
				shadow.transform.renderer.enabled = false;	
				shadow.transform.scaleTo(1, 1);
			
			Armin_Controller.SendMessage("Jump_while");
			
			Camera.main.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			
			JumpEfect.SendMessage("Renderer_True");
			
			if(Item_flg == true){
				
				if(Bulet_gold == false){
			Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
				Item_flg = false;
				}
				else{
			Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
				Item_flg = false;
				}
			}
			
			Foward_Support_Anime = 1;
			
			// The row advances at touchdown, so Jump_Second or a Jump_Down step begins while the
			// landing colliders are still open.
			attack_next();
			
			wait(0.3f, () => {
			Collider_False();
		});
			
			}
	}

	/// <summary>
	/// Walks back to downPosition at 0.085 s per unit and recentres x to 0. From the landing depth
	/// of -1 to 15 that is 16 * 0.085 = 1.36 s; to 5 it is 0.51 s.
	/// </summary>
	void Jump_Down(float downPosition) {
		if(!GameOver){
				
			speed =  (downPosition - ani.transform.position.z) * 0.085f;

        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0, ani.transform.position.y, downPosition), false).onComplete( (c) =>{
		
			if(downPosition == 15.0f){
				Foward_Support_Anime = 2;
			}
			else if(downPosition == 10.0f){
				Foward_Support_Anime = 1;
			}
		
		attack_next();
			
		}));
		}
		}
	
	/// <summary>
	/// Support variant of the return from a landing: it goes back to z 15 at 0.075 s per unit and
	/// records no pose.
	/// </summary>
	void Jump_Down_Support() {
		if(!GameOver){
			
			speed =  (15f - ani.transform.position.z) * 0.075f;
			
			JumpEfect.SendMessage("Up_Distance", 15f);
				
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0 , ani.transform.position.y, 15f), false).onComplete( (c) =>{
			
			attack_next();
		}));
		}
	}
	
	void Jump_Down15() {
		if(!GameOver){
			Jump_Down(15.0f);
			JumpEfect.SendMessage("Up_Distance", 15f);
		}
	}
	void Jump_Down10() {
		if(!GameOver){
			Jump_Down(10.0f);
			JumpEfect.SendMessage("Up_Distance", 10f);
		}
	}
	
void Jump_Down5() {
		if(!GameOver){
			Jump_Down(5.0f);
			JumpEfect.SendMessage("Up_Distance", 5f);
		}
	}
	
	void Punch_Center() {
		Camera_Pos = 0;
	}
	void Punch_Left() {
		Camera_Pos = 1;
	}
	void Punch_Right() {
		Camera_Pos = 2;
	}
	
	void Punch() {
		if(!GameOver){
		
			StartCoroutine(PunchStart());
			
		}
	}
	void Punch2() {
		if(!GameOver){
		
			StartCoroutine(PunchStart2());
			
		}
	}
	void Punch3() {
		if(!GameOver){
		
			StartCoroutine(PunchStart3());
			
		}
	}
	
	/// <summary>
	/// Wind-up of 0.5 s, then a lunge to z 1 in 0.05 s, a drift to z 3 and a pull back to z 8. The
	/// chained tween targets use the x and y read when the chain is built.
	/// </summary>
	public IEnumerator PunchStart() {
		
		if(!GameOver){
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.5f);
			
			ani.AniSpriteAnimator.Play("Punch2");
				
        GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
		GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false));
		GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 8f), false));
		
		GoTweenChain chain = new GoTweenChain();
        chain.append( retreat1 );
		chain.append( retreat2 );
		chain.append( retreat3 );
        chain.play();
		}
	}
	
	public IEnumerator PunchStart2() {
		
		if(!GameOver){
			// At level 0 the drift takes 0.6 s and the final leg 0.1 s; the row continues only
			// when the Punch2 clip raises punch_end.
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.2f);
			
			ani.AniSpriteAnimator.Play("Punch2");
				
        GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
		GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false));
		GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4f), false));

		GoTweenChain chain = new GoTweenChain();
        chain.append( retreat1 );
		chain.append( retreat2 );
		chain.append( retreat3 );
        chain.play();
		}
	}
	
	public IEnumerator PunchStart3() {
		
		if(!GameOver){
			// Follow-up punch with no wind-up; at level 0 it uses 0.4 s and 0.1 s legs.
			punch_yieldTime = 0.4f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0f);
			
			ani.AniSpriteAnimator.Play("Punch3");
				
        GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
		GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false));
		GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4f), false));
		
		GoTweenChain chain = new GoTweenChain();
        chain.append( retreat1 );
		chain.append( retreat2 );
		chain.append( retreat3 );
        chain.play();
		}
	}
	
	
	
	void DoublePunch() {
		if(!GameOver){
		
			StartCoroutine(DoublePunchStart());
			
		}
	}
	
	/// <summary>
	/// First hand of the double punch: PunchAtPos 0 throws right first, 1 throws left. The lunge
	/// and drift use fixed times, 0.03 s and 0.4 s, that do not depend on AnimeUp.
	/// </summary>
	IEnumerator DoublePunchStart() {
		
		if(!GameOver){
			punch_yieldTime = 0.3f;
			yield return new WaitForSeconds(0.01f);

		PunchAtPos = Random.Range(0, 2);
			
			if(PunchAtPos == 0){
			ani.AniSpriteAnimator.Play("Double_RPunch2");
			}
			else
			{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
				
        GoTween retreat1 = Go.to(ani.transform, 0.03f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
		GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false));
		
		GoTweenChain chain = new GoTweenChain();
        chain.append( retreat1 );
		chain.append( retreat2 );
        chain.play();
		}
	}
	
	
	
	/// <summary>
	/// The second hand is the opposite of the first: PunchAtPos 1 gives the right clip here, 0 the
	/// left. It leaves punch_yieldTime at 0.2 for DoublePunch_Down.
	/// </summary>
	void DoublePunch2() {
		if(!GameOver){
			punch_yieldTime = 0.2f;
			if(PunchAtPos == 1){
			ani.AniSpriteAnimator.Play("Double_RPunch2");
			}
			else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
				
        GoTween retreat1 = Go.to(ani.transform, 0.02f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
		GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false));
		
		GoTweenChain chain = new GoTweenChain();
        chain.append( retreat1 );
		chain.append( retreat2 );
        chain.play();
		}
	}
	
	
	
	
	/// <summary>
	/// The parameter hides the Attack_Pos field and carries the lane from the caller. It plays the
	/// hit sound and spawns mud and smoke in that lane; 0.25 s later it may drop an item and closes
	/// the three lane colliders.
	/// </summary>
	void Punch_jimen(int Attack_Pos) {
		if(!GameOver){
			
		audio.clip = sound_hand;
		audio.Play();
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 1);

			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
				SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, 0);
		
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			wait(0.25f, () => {
				if(Item_flg == true){
					
					if(Bulet_gold == false){
			Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
				Item_flg = false;
				}
				else{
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
		/// Records a forward end pose, so a pending support would return with Down_Support, and
		/// advances the row.
		/// </summary>
		void Punch_end() {
			if(!GameOver){
			
			Foward_Support_Anime = 0;
			
			attack_next();
		}
	}
	
	/// <summary>
	/// Retreats to z 15 in punch_yieldTime - 0.2 s; after Punch3 at level 0 that is 0.4 - 0.2 = 0.2
	/// s.
	/// </summary>
	void Punch_Down() {
		if(!GameOver){
		ani.AniSpriteAnimator.Play("Punch_Run_Back");
		
        Go.to(ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false).onComplete( (theTween) =>{
			
			Foward_Support_Anime = 3;
			
			attack_next();
		}));
		}
	}
	
	/// <summary>
	/// Retreats to z 15 in punch_yieldTime + 0.2 s, which is 0.4 s after DoublePunch2.
	/// </summary>
	void DoublePunch_Down() {
		if(!GameOver){
		ani.AniSpriteAnimator.Play("Punch_Run_Back");
		
        Go.to(ani.transform, punch_yieldTime + 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false).onComplete( (theTween) =>{
			
			Foward_Support_Anime = 3;
			
			attack_next();
		}));
		}
	}
	
	void Boomeran_Animetion() {
		if(!GameOver){
		StartCoroutine(Boomeran_Start());
		}
	}
	

	/// <summary>
	/// The row does not advance here. The clip chain Motion1, Motion2 and Motion3, followed by
	/// Boomeran_Rotation, calls attack_next at the end of the flight.
	/// </summary>
	public IEnumerator Boomeran_Start() {
				
					
		yield return new WaitForSeconds(0.2f);

				
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}	
			
	/// <summary>
	/// Runs from the character's current depth back to z 21 in 0.45 s, then returns to z 15 in 0.15
	/// s during the throw.
	/// </summary>
	public IEnumerator Boomeran_AniBack() {
		
		speed = 0.25f + 0.2f;
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21f), false));
		
		yield return new WaitForSeconds(speed);
		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false));
		
	}
	
	/// <summary>
	/// The boomerang flies toward the camera in three legs of 0.22 - AnimeUp * 0.005 s each (0.2 s
	/// at level 4), while all lane warnings are shown. Its sweep across the bottom lanes falls at
	/// the end of the second leg.
	/// </summary>
	public IEnumerator Boomeran_Rotation() {
		
		Warning[3].SendMessage("OnSound");
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = true;
			}
		

			boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;

			Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0, -4f, 7.5f), false).rotation(new Vector3(0,0,147.5f), false).scale(new Vector3(2.0f, 2.0f, 1.0f), false));

			yield return new WaitForSeconds(boomeran_yieldTime);
			
			Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0, -6f, 1f), false).rotation(new Vector3(0,0,180f), false).onComplete( (c) =>{
				
				
				Warning[3].SendMessage("OffSound");
				for(int i = 0; i <= 2; i++){
				Warning[i].transform.renderer.enabled = false;	
				}
				

			// Impact at the end of the second leg: all three bottom colliders open, then close
			// 0.25 s later, when an item may drop. The mud, smoke and bottom colliders all depend
			// on Collider_Flg here.
			if(Collider_Flg){
			Collider_C_Bottom.collider.enabled = true;
			Collider_L_Bottom.collider.enabled = true;
			Collider_R_Bottom.collider.enabled = true;
		
				Send_Pos = 5;

				Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
				SmokeSprite.color = new Color(1f, 1f, 1f, 1f);

				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
						
				Mud2.SendMessage("Mud_Punishing2", Send_Pos);
				Smoke.SendMessage("Scale_Bigger", Send_Pos);

				wait(0.25f, () => {
				Collider_False();
				
				if(Item_flg == true){
				armin_pos = Armin.transform.position;

					// Item slot: from the centre band 1 or 2 is drawn, and from either side the
					// slot is 0.
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Send_Pos = Random.Range(1, 3);
					}
					
					else {
						Send_Pos = 0;
					}
					
					if(Bulet_gold == false){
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
			
			yield return new WaitForSeconds(boomeran_yieldTime);
			
			// Final leg past the camera. On completion the boomerang is reset to its held pose,
			// pose 2 is recorded and the row advances.
			Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0, -8f, -5.5f), false).onComplete( (c) =>{
				Boomeran.SendMessage("OffSound");
				Boomeran.renderer.enabled = false;
				
				Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
				Boomeran.transform.rotation = Quaternion.Euler(0,0,70.0f);
				Boomeran.transform.localScale = new Vector3(1.2f, 1.2f, 1);
				
				Foward_Support_Anime = 2;
				attack_next();
			}));

		
		}
	
	/// <summary>
	/// Receives flash frame events. Flash_Big finishes the charged attack, which is the only way
	/// that step advances the row.
	/// </summary>
	void FlashAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {	
		
		if(GameOver == false){
		if(clip.name == "Charged_Flash"){
			
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
						
			if(frame.eventInfo == "Flash_Big" ){
				
				StartCoroutine(Charged_End());
				
			}
			
			
		}
		}
		
	}
	
	
	void Charged_Animetion() {
		if(!GameOver){
		
			StartCoroutine(Charged_Start());
			
		}
	}
	
	/// <summary>
	/// Charged sweep. It chooses a side at random (0 right, 1 left), mirrors the hook and the
	/// figure, dashes to x ±9 and z 2 and shows all warnings. The hook then fires, and the bottom
	/// colliders open one after another for 0.1 s each. After an item drop and a 1.4 s slide, the
	/// flash plays; its Flash_Big event runs Charged_End.
	/// </summary>
	IEnumerator Charged_Start() {
		
		audio.clip = sound_come;
		audio.Play();
		ani.AniSpriteAnimator.Play("Jump_Before");
		
		int charged_attackdirection = Random.Range(0, 2);

		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 11f), false).onComplete( (theTween) =>{
			if(charged_attackdirection == 0){
				ani.AniSpriteAnimator.Play("Charged_Fead");
			}
			else{
			ani.AniSpriteAnimator.Play("Charged_Fead_left");
			}
		}));
		
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		
		// Every mirrored value flips sign between the two sides, for example the dash target x of
		// 9 or -9 and the hook end x of -2 or 2.
		if(charged_attackdirection == 0){
			Fook.transform.rotation = Quaternion.Euler(0,0,0);
		Ani_Human.transform.rotation = Quaternion.Euler(0,0,0);
			
			Fook.transform.localPosition = new Vector3(1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3(1, -0.45f, 1.25f);
			
			charged_attack = 9;
			charged_attacknum = 0;
		charged_attack_human = -1f;
		charged_attack_fook = -2.0f;
		}
		else{
			Fook.transform.rotation = Quaternion.Euler(0,180,0);
		Ani_Human.transform.rotation = Quaternion.Euler(0,180,0);
			
			Fook.transform.localPosition = new Vector3(-1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1, -0.45f, 1.25f);
			
			charged_attack = -9;
			charged_attacknum = 1;
		charged_attack_human = 1;
		charged_attack_fook = 2;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		Go.to(ani.transform, 0.3f, new GoTweenConfig().position(new Vector3(charged_attack, ani.transform.position.y, 2f), false));
		
		yield return new WaitForSeconds(0.4f);
		ani.transform.rotation = Quaternion.Euler(0,0,0);
		Warning[3].SendMessage("OnSound");
			for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = true;	
			}
		yield return new WaitForSeconds(0.3f);
		
		Go.to(Fook.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(0, -0.6f, 1.5f), false));
			Warning[3].SendMessage("OffSound");
		
		
			audio.clip = soundfook;
			audio.Play();
		
		yield return new WaitForSeconds(0.4f);
		for(int i = 0; i <= 2; i++){
			Warning[i].transform.renderer.enabled = false;	
			}
		
		Go.to(Ani_Human.transform, 0.6f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human, -0.45f, 1.25f), false));
		
		yield return new WaitForSeconds(0.1f);
		
		Go.to(Fook.transform, 0.6f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook, -0.6f, 1.5f), false));
		
		
		// Side 0 sweeps the bottom colliders right, centre, left; side 1 sweeps left, centre,
		// right. Each opens only if Collider_Flg allows but always closes after 0.1 s.
		if(charged_attacknum == 0){
			
				Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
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

			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
		
		
		    Ani_Human.SetSprite("アニ斬り2");
            human_efect.transform.rotation = Quaternion.Euler(0,0,0);
			human_efect.transform.localPosition = new Vector3(0,-0.06f, 0.1f);
			human_efect.transform.renderer.enabled = true;
			
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");

		
		yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg){
        Collider_L_Bottom.collider.enabled = true;
			}
		yield return new WaitForSeconds(0.1f);
		
		Collider_L_Bottom.collider.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(-5, 0, 0);
		
	
		}
		else
		{
			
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
			
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
		
		
		    Ani_Human.SetSprite("アニ斬り2");
            human_efect.transform.rotation = Quaternion.Euler(0,180,0);
			human_efect.transform.localPosition = new Vector3(0, 0f, 0.1f);
			human_efect.transform.renderer.enabled = true;
			
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
		
		yield return new WaitForSeconds(0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg){
        Collider_R_Bottom.collider.enabled = true;
			}
			
		yield return new WaitForSeconds(0.1f);
		Collider_R_Bottom.collider.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(5, 0, 0);
		
		}
		
		// One second after the sweep the item slot is chosen as in Boomeran_Rotation: 1 or 2 from
		// the centre band, otherwise 0.
		yield return new WaitForSeconds(1f);
		
		 if(Item_flg == true){
				armin_pos = Armin.transform.position;
				
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
				Send_Pos = Random.Range(1, 3);
				}
			
				else {
				Send_Pos = 0;
				}
				
					if(Item_flg == true){
					
					if(Bulet_gold == false){
			Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
					}
					else{
			Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
					}
				}
			}
			
			Go.to(Ani_Human_Back.transform, 1.5f, new GoTweenConfig().position(new Vector3(0, -4f, 15f), false));

			yield return new WaitForSeconds(1.4f);
			
			Flash.transform.renderer.enabled = true;
			Flash.FlashAnimator.Play("Charged_Flash");	
				audio.clip = soundflash;
				audio.Play();
		
}
	
	/// <summary>
	/// Restores the sprites and flash. It then snaps the character to x 0, y -6, z 15, records pose
	/// 2 and advances the row.
	/// </summary>
	IEnumerator Charged_End() {

		Ani_Human.SetSprite("アニ斬り1");
			human_efect.transform.renderer.enabled = false;
			
		Ani_Human_Back.transform.position = new Vector3(5, 0, 0);

		Go.to(Flash.transform, 0.2f, new GoTweenConfig().scale( new Vector3(2.0f, 1.0f, 1.0f)));
		
		
		yield return new WaitForSeconds(0.2f);
		
		Flash.transform.renderer.enabled = false;
		Flash.transform.scaleTo(1.0f, 1.0f);
		
		ani.transform.position = new Vector3(0, -6, 15f);
		
		ani.AniSpriteAnimator.Play("Run15");
		
		Foward_Support_Anime = 2;
			attack_next();
		
	}
	
	/// <summary>
	/// AnimeUp rises only from 3 or less, so it tops out at 4. Each step up also arms one Ray_Cast
	/// effect and reports the level to the main camera.
	/// </summary>
	void Speed_Up() {
		if(AnimeUp <= 3){
                AnimeUp += 1;
			
			Ray_flg = true;
				Camera.main.SendMessage("AnimeSpeed", AnimeUp);
			
            }
	}
	/// <summary>
	/// Lowers the level only from above 0, so it never goes below 0.
	/// </summary>
	void Speed_Down() {
		if(AnimeUp > 0){
            AnimeUp -= 1;
			
			Camera.main.SendMessage("AnimeSpeed", AnimeUp);
			
            }
	}
	
	/// <summary>
	/// Takes effect when attack_next next runs, which abandons the current row for an attacks_clear
	/// row; hit colliders stay off from now on.
	/// </summary>
	void Clear() {
            Clear_flg = true;
			Collider_Flg = false;

	}

	/// <summary>
	/// Like Clear, but queues an attacks_no row and ends with Wire_Action.
	/// </summary>
	void Fiver_Start() {
            Support = true;

			Collider_Flg = false;
	}
	
	/// <summary>
	/// Re-enables hits and restarts the loop with Start_Animation after 3 s.
	/// </summary>
	void Fiver_End() {
            FiverTime = false;

			Collider_Flg = true;
			
			wait(3, () => {
			Start_Animation();
		});
	}
	
	void ShotBtnPush() {
		shotbtn_cnt++;
		
		if(shotbtn_cnt == 3){
			Bulet_gold = true;
		}
	
	}
	void Item_Come() {
			Item_flg = true;
	}		
	
	/// <summary>
	/// Runs cb after sec seconds on a coroutine of this component; a null cb is skipped.
	/// </summary>
	void wait(float sec, System.Action cb)
    {
        StartCoroutine(myWaitForSeconds(sec, cb));        
    }
    
    IEnumerator myWaitForSeconds(float sec, System.Action cb)
    {
        yield return new WaitForSeconds(sec);
        
        if (cb != null)
            cb ();
    }
	
	/// <summary>
	/// The tint rises at half of game time, and nothing is drawn until the ratio passes 0.4: that
	/// first part is advanced within one frame by repeated Time.deltaTime steps. With sec 2 the
	/// visible fade then goes from about 0.4 to 1 over the remaining 0.6 * 2 * 2 = 2.4 s.
	/// </summary>
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb) {
     
    	float aTime = 0.0f;
        while(aTime < sec){
            aTime += Time.deltaTime / 2.0f;
			if(aTime/sec > 0.4f){
            sprite.color = new Color(aTime/sec, aTime/sec, aTime/sec, sprite.color.a);
            yield return(0);
			}
        }
		
        if (cb != null)
            cb ();
        
        yield return(0);
    }
	
	
	/// <summary>
	/// Dims the tint from 1 toward 0.5 as aTime grows at half of game time, taking about 1 s; the
	/// loop stops when aTime reaches 0.5, and sec is not read.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb) {
     
       float aTime = 0.0f;
        while(aTime < 0.5f){
            aTime += Time.deltaTime / 2.0f;
            sprite.color = new Color(1.0f - aTime, 1.0f - aTime, 1.0f - aTime, sprite.color.a);
            yield return(0);
        }

        if (cb != null)
            cb ();
        
        yield return(0);
    }
}
