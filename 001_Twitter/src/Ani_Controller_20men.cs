/*
 * Drives an animated enemy sprite through queues of action names. attack_setup fills
 * attack_set_array from attacks0, attacks_no or attacks_clear, and attack_next runs the entry at
 * now_attack_point by name. Each action finishes through a tween callback, a wait or a
 * sprite-animation frame event, and that finish calls attack_next again, so the queue only moves
 * when the previous step ends. Messages such as Clear, Fiver_Start and Speed_Up flip shared flags
 * (Clear_flg, Support, AnimeUp) that attack_next reads to switch to another queue or speed. Frame
 * events also aim punches at Armin's x position, enable hit colliders and launch the mud and smoke
 * effects.
 */
using UnityEngine;
using System.Collections;
using System;

public class Ani_Controller_20men : MonoBehaviour {
	
	public GameObject Manager;//スクリプト呼び出し
	public GameObject Helper_Manager;
	public GameObject Armin_Controller;//足
	public GameObject Armin;//Armin
	private Ani ani;
	private Shadow shadow;
	public GameObject JumpEfect;
	private Ani_jump_efect jumpefect;
	public GameObject Collider_C;//正面
	public GameObject Collider_L;//左ストレート
	public GameObject Collider_R;//右ストレート
	public GameObject Collider_C_Bottom;//正面
	public GameObject Collider_L_Bottom;//左ストレート
	public GameObject Collider_R_Bottom;//右ストレート
	public GameObject Mud;
	public GameObject Mud2;
	public GameObject Smoke;
	public tk2dSprite SmokeSprite;


	public GameObject Shoot_Btn;
	public GameObject Efect_Ray;
	public GameObject Boomeran;
	public GameObject Throw;
	/// <summary>
	/// Indices 0 to 2 are lane markers shown during a punch wind-up; index 3 only receives the
	/// OnSound and OffSound messages.
	/// </summary>
	public GameObject[] Warning;

	/// <summary>
	/// Punch lane chosen from Armin's x: 0 is the middle band, 1 is x below -1.25, 2 is the other
	/// side.
	/// </summary>
	private int Attack_Pos = 0;
	private int PunchAtPos = 0;
	private int Send_Pos = 0;
	/// <summary>
	/// Speed level, kept between 0 and 4 by Speed_Up and Speed_Down; it shortens the Up lunge.
	/// </summary>
	private int AnimeUp = 0;
	private int Attack_Num = 0;
	private int Camera_Pos = 0;
	private int Boomeran_Cnt = 0; 
	
	private float speed;
	private float speed_up;
	
	private float jump_speed = 0f;
	private float jump_yieldTime = 0.0f;
	private float punch_yieldTime = 0.0f;
	private float boomeran_yieldTime = 0.0f;
	
	private float shadow_speed;
	private float jump_change_speed;
	private Vector2 armin_pos;
	private Vector3 Boomeran_pos;

	private bool GameOver = false;
	private bool FiverTime = false;
	private bool Support = false;
	private bool Support_Anime = false;
	private bool Ray_flg = false;
	private bool Clear_flg = false;
	private bool Clear_Anime = false;
	private bool Clear_Logo = false;
	
	/// <summary>
	/// Row index into attacks_no and attacks_clear, recording where the last step left the sprite:
	/// 0 after Up or a punch, 3 after retreating to z=15, 4 after a Stay.
	/// </summary>
	private int Foward_Support_Anime = 0;

	/// <summary>
	/// While false, punches play but never enable their hit colliders.
	/// </summary>
	private bool Collider_Flg = true;
	public int shotbtn_cnt = 0;
	/// <summary>
	/// Lets only one Bullet_Lift_Came message out per punch until Item_Come sets it again.
	/// </summary>
	public bool Item_flg = true;
	
	public AudioClip sound_jump ;
	public AudioClip sound_fall ;
	public AudioClip sound_hand ;
	public AudioClip sound_come ;
	
	/// <summary>
	/// Current queue of method names, consumed in order by attack_next through now_attack_point.
	/// </summary>
	public System.Collections.ArrayList attack_set_array;
	public int now_attack_point = 0;
	
	/// <summary>
	/// Normal loop: lunge forward, two punches, retreat to z=15, then a 1 s pause.
	/// </summary>
	private string[][] attacks0 = new string[][]
	{
		new string[] { "UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait1f"},
	};
	
	/// <summary>
	/// Support queues, one per Foward_Support_Anime value; each ends with a 5 s Stay.
	/// </summary>
	private string[][] attacks_no = new string[][]
	{
		new string[] { "Down_Support","Stay_wait5f" },
		new string[] { "Jump_Down_Support","Stay_wait5f"},
		new string[] { "Stay_wait5f" },
		new string[] { "Stay_wait5f_Down" },
		new string[] { "Stay_wait5f_Down" }
	};
	
	/// <summary>
	/// Clear queues, also indexed by Foward_Support_Anime, with 0.5 s pauses or the 15.1 nudge.
	/// </summary>
	private string[][] attacks_clear = new string[][]
	{
		new string[] { "Down_Support","Stay_wait01f" },
		new string[] { "Jump_Down_Support","Stay_wait01f" },
		new string[] { "Stay_wait01f" },
		new string[] { "Stay_wait01f_Down" },
		new string[] { "Stay_wait01f_bug"}
	};

	/// <summary>
	/// Start dereferences ani and jumpefect, so these setters have to run before Start.
	/// </summary>
	void setAni( Ani o){
		ani = o;
	}
	void setShadow( Shadow o){
		shadow = o;
	}
	void setAni_jump_efect( Ani_jump_efect o){
		jumpefect = o;
	}
	/// <summary>
	/// Hooks both animators' frame events into this class so clip events can drive the queue.
	/// </summary>
	void Start () {
		Time.timeScale = 1f;
		attack_set_array = new ArrayList();

		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;

		Boomeran_pos = Boomeran.transform.position;

		Start_Animation();
	}

	/// <summary>
	/// Plays Run15 and fades the sprite in, waits 1 s, tweens z to 15 over 2 s, then waits 1 s more
	/// before the first attack, about 4 s after the call.
	/// </summary>
	void Start_Animation(){

		if(!GameOver){
			
			ani.AniSpriteAnimator.Play("Run15");

			StartCoroutine(GoRGBA255(ani.AniSprite, 2.0f, () => {
				
			}));
			
			wait (1f, delegate {

				Go.to(ani.transform, 2.0f, 
				      new GoTweenConfig()
				      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false)
				      .onComplete((AbstractGoTween theTween) => {
					
					wait (1f, delegate{

						ani_attack ();
					});

				}));

			});

		}

	}
	void FeverEnd_Animation(){
		
		if(!GameOver){			

			ani.AniSpriteAnimator.Play("Run15");
			
			wait (1f, delegate {
				
				Go.to(ani.transform, 2.0f, 
				      new GoTweenConfig()
				      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,43f),false));
				
				StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, () => {
					
				}));
				
			});
			
		}
		
	}
	/// <summary>
	/// Turns off collider use, backs the sprite to z=43 while darkening it, and 2 s after the
	/// retreat starts tells Manager to show the clear text.
	/// </summary>
	void Clear_Animation(){

		if(!GameOver){			

			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");

			wait (1f, delegate {

				Go.to(ani.transform, 2.0f, 
				      new GoTweenConfig()
				      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,43f),false));
				
				StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, () => {
					
				}));

				wait (2f, delegate {
					
					Manager.SendMessage("Clear_moji");
				});	

			});

		}

	}
	
	/// <summary>
	/// Rebuilds the queue and starts it.
	/// </summary>
	void ani_attack(){
		
		if(!GameOver){

			attack_setup ();			
			// The support and clear branches of attack_setup already call attack_next, which moves
			// the pointer to 1, so this check keeps the first step from running twice.
			if (now_attack_point == 0) attack_next ();	
		
		}
	}
	
	/// <summary>
	/// Clear_flg takes priority over Support; each flag is cleared here and turned into a matching
	/// *_Anime flag, so attack_next knows what to do when that queue ends.
	/// </summary>
	void attack_setup(){
		
		if(!GameOver){

			attack_set_array.Clear ();
			now_attack_point = 0;
			
			if (Clear_flg == false) {

				if (Support == false) {
					
					// AnimeUp never drops below 0, so the normal queue is always loaded here.
					if(AnimeUp >= 0){
						
						string[] s = attacks0 [UnityEngine.Random.Range (0, attacks0.Length)];
						foreach (string action in s) {
							attack_set_array.Add (action);
						}
					}

				}
				else {

					Support = false;
					Support_Anime = true;
				
					string[] s = attacks_no [Foward_Support_Anime];
					foreach (string action in s) {
						attack_set_array.Add (action);
					}

					attack_next();
					return;
				}
			}
			else{

				Clear_flg = false;
				Clear_Anime = true;

				string[] s = attacks_clear [Foward_Support_Anime];
				foreach (string action in s) {
					attack_set_array.Add (action);
				}
				
				attack_next();
				return;
				
			}
			
		}
	}
	
	/// <summary>
	/// If Clear_flg or Support became true mid-queue, the rest of the current queue is dropped and
	/// attack_setup loads the new one at the next step.
	/// </summary>
	void attack_next (){
		
		if(!GameOver){
			
			if (Clear_flg == false) {
			
				if (Support == false) {
					
					// End of queue: a normal queue loops back to ani_attack, a support queue hands
					// off to Helper_Manager and stops, and a clear queue plays Clear_Animation.
					if (now_attack_point == attack_set_array.Count) {

						if(Clear_Anime == false){

							if(Support_Anime == false){

								ani_attack ();

							} else if(Support_Anime == true){

								Helper_Manager.SendMessage ("Wire_Action");

								Support_Anime = false;

							}
						} else if(Clear_Anime == true){

							Clear_Animation();

							Clear_Anime = false;
						}												
						
					} else {
						
						// Invoke with zero delay schedules the parameterless method by name
						// instead of calling it directly, so the pointer is already advanced when
						// the action runs.
						string action_name = (string)attack_set_array [now_attack_point];
						
						this.Invoke (action_name, 0);
						now_attack_point += 1;
						
					}
					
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
	
	void Collider_False () {
		
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;

		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;

	}
	
	/// <summary>
	/// Tweens z toward upkyori. Duration is distance times 0.023076924 divided by speed_up, e.g. 15
	/// to 2 at AnimeUp 0 gives 13 × 0.023 / 1.5 = 0.2 s, and 0.12 s at AnimeUp 4.
	/// </summary>
	void Up (float upkyori){
		
		if(!GameOver && !FiverTime){
			
			speed_up = (AnimeUp * 0.25f) + 1.5f;
			
			speed = ((ani.transform.position.z - upkyori) * 0.023076924f) / speed_up;
			
			Go.to(ani.transform, (float)speed, 
			      new GoTweenConfig()
			      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,upkyori),false)
			      .onComplete((AbstractGoTween theTween) => {
				
				Foward_Support_Anime = 0;
				
				attack_next ();
			}));
		
		}
	}
	
	/// <summary>
	/// Does not advance the queue itself; the Up_Start or Up_Start_Stay frame event in Run_Up or
	/// Run_Stay calls Up, whose completion moves on.
	/// </summary>
	void UpPlayer(){
		
		if(!GameOver && !FiverTime){

			audio.clip = sound_come;
			audio.Play();

			if (ani.transform.position.z >= 15) {
				ani.AniSpriteAnimator.Play("Run_Up");
			} else {
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
						
		}
	}
	
	/// <summary>
	/// Duration is distance times 0.07692308, so a 13-unit retreat from z=2 to 15 takes 1 s; the
	/// end position sets which support or clear row applies next.
	/// </summary>
	void Down ( float downPosition){
		
		if(!GameOver){
			
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			
			Go.to(ani.transform, (float)speed, 
			      new GoTweenConfig()
			      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,downPosition),false)
			      .onComplete((AbstractGoTween theTween) => {
				
				if (downPosition == 15) {
					Foward_Support_Anime = 3;
				} else if (downPosition == 10) {
					Foward_Support_Anime = 0;
				}
				
				attack_next ();
			}));
		}
	}
	
	/// <summary>
	/// Retreats to z=15 without touching Foward_Support_Anime, then advances.
	/// </summary>
	void Down_Support(){
		if(!GameOver){
			
			
			speed = (15 - ani.transform.position.z) * 0.07692308f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, (float)speed, 
			      new GoTweenConfig()
			      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false)
			      .onComplete((AbstractGoTween theTween) => {
				
				attack_next ();
			}));
			
		}
	}
	
	void Down15(){
		
		if(!GameOver){
			Down (15);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
		
	}
	
	void Down10(){
		
		if(!GameOver){
			Down (10);
			ani.AniSpriteAnimator.Play("Run5");
		}
		
	}
	
	/// <summary>
	/// Picks the idle clip from the exact z (15 gives Run15, anything else Run5), then advances
	/// after wait_num seconds.
	/// </summary>
	void Stay(float wait_num){

		if(!GameOver){

			if (ani.transform.position.z == 15) {
				ani.AniSpriteAnimator.Play ("Run15");
			}else{
				ani.AniSpriteAnimator.Play ("Run5");

			}			

			wait (wait_num, delegate {

				
				Foward_Support_Anime = 4;
				
				attack_next ();


			});

		}

	}
	
	void Stay_wait03f(){
		Stay (0.3f);
	}
	
	void Stay_wait05f(){
		Stay (0.5f);
	}
	
	void Stay_wait1f(){
		Stay (1f);
	}
	
	void Stay_wait2f(){
		Stay (2f);
	}
	
	/// <summary>
	/// Plays Run15 before Stay, which picks its own clip again.
	/// </summary>
	void Stay_wait5f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay (5f);
	}
	
	void Stay_wait5f_Down(){
		Stay (5f);
	}
	
	void Stay_wait01f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay (0.5f);
	}
	
	void Stay_wait01f_Down(){
		Stay (0.5f);
	}

	/// <summary>
	/// Nudges z to 15.1 over 0.1 s and advances after the same 0.1 s, without going through Stay,
	/// so Foward_Support_Anime keeps its value.
	/// </summary>
	void Stay_wait01f_bug(){
		
		Go.to(ani.transform, 0.1f, 
		      new GoTweenConfig()
		      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f),false));
		
		wait (0.1f, delegate {
			attack_next();
		});
	}
	
	/// <summary>
	/// Frame-event dispatcher for the main sprite. Clips are grouped as run clips, punch wind-ups
	/// and punch follow-throughs, and each group reads its own eventInfo strings.
	/// </summary>
	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		
		if(!GameOver){
			if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay"){

				tk2dSpriteAnimationFrame ev = clip.GetFrame(frameNo);
				
				// Starting the lunge from a frame event keeps the run animation and the movement
				// in step; the target z is always 2.
				if (ev.eventInfo == "Up_Start") {
					Up (2);
				}
				
				if(ev.eventInfo == "Up_Start_Stay"){
					ani.AniSpriteAnimator.Play ("Run5");
					Up (2);
				}
				
				// Ray_flg is set by Speed_Up, so the ray effect fires once per speed increase, on
				// the next Ray_Cast frame.
				if(ev.eventInfo == "Ray_Cast"){

					if(Ray_flg == true){

						Efect_Ray.SendMessage("EfectRay_Enabled_True");

						Ray_flg = false;

					}

				}
				
				if (ev.eventInfo == "Shock_H0" || ev.eventInfo == "Shock_H1") {
					Manager.SendMessage("Back_shock_once");
				}

				if(ev.eventInfo == "Sound0"){
					
					Manager.SendMessage("Sound_PlayAshi");
					
				}
			
			}
			
			
			if(clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2"){
				
				tk2dSpriteAnimationFrame ev = clip.GetFrame(frameNo);
				
				// Samples Armin's x once at the wind-up to lock in the lane. At x = 1.25 the third
				// test sends it to lane 2, while exactly -1.25 matches no branch and leaves
				// Attack_Pos unchanged.
				if (ev.eventInfo == "Punch_diverging") {
					
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					
					if(armin_pos.x < (1.25) && armin_pos.x > (-1.25)){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					} else if(armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					} else if(armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
					
				}

				if (ev.eventInfo == "punch_change") {
					
					Warning[3].SendMessage("OffSound");
					
					for(int i = 0; i<=2; i++){
						Warning[i].transform.renderer.enabled = false;
					}
					
					
					// Right-hand wind-ups switch to the matching directional strike. For the
					// centre lane Camera_Pos picks the variant: 0 gives _C, 1 gives _R, 2 gives
					// _L.
					if (clip.name == "Double_RPunch" || clip.name == "Double_RPunch2") {	//Rの左から
						if (Attack_Pos == 0) {
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_RPunch_C");
							}else if(Camera_Pos == 1){
								ani.AniSpriteAnimator.Play("Double_RPunch_R");
							}else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play("Double_RPunch_L");
							}
							// Only the collider for the chosen lane is enabled, and Punch_jimen
							// turns it off 0.25 s later.
							if(Collider_Flg == true){
								Collider_C.transform.collider.enabled = true;
							}
							
							Punch_jimen(0);
						} else if (Attack_Pos == 1) {
							ani.AniSpriteAnimator.Play("Double_RPunch_L");
							if(Collider_Flg == true){
								Collider_L.transform.collider.enabled = true;
							}
							
							Punch_jimen(1);
						} else if (Attack_Pos == 2) {
							ani.AniSpriteAnimator.Play("Double_RPunch_R");
							if(Collider_Flg == true){
								Collider_R.transform.collider.enabled = true;
							}
							
							Punch_jimen(2);
						}
					}
					if (clip.name == "Double_LPunch" || clip.name == "Double_LPunch2") {	//Lの左から
						if (Attack_Pos == 0) {
							
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_LPunch_C");
							}else if(Camera_Pos == 1){
								ani.AniSpriteAnimator.Play("Double_LPunch_R");
							}else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play("Double_LPunch_L");
							}
							if(Collider_Flg == true){
								Collider_C.transform.collider.enabled = true;
							}
							
							Punch_jimen(0);

						} else if (Attack_Pos == 1) {
							ani.AniSpriteAnimator.Play("Double_LPunch_L");
							if(Collider_Flg == true){
								Collider_L.transform.collider.enabled = true;
							}
							
							Punch_jimen(1);
						} else if (Attack_Pos == 2) {
							ani.AniSpriteAnimator.Play("Double_LPunch_R");
							if(Collider_Flg == true){
								Collider_R.transform.collider.enabled = true;
							}
							
							Punch_jimen(2);
						}
					}
				}
				
			} 
			
			// Follow-through clips: punch_back swaps to the matching Back clip by hand, and
			// punch_end returns control to the queue.
			if (clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || 
			    clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back") {
				
				tk2dSpriteAnimationFrame ev = clip.GetFrame(frameNo);
				
				if (ev.eventInfo == "Back_shock_once") {
					Manager.SendMessage("Back_shock_once");
				}
				
				if (ev.eventInfo == "punch_back") {
					if(
						clip.name == "Double_LPunch_C" || 
						clip.name == "Double_LPunch_L" || 
						clip.name == "Double_LPunch_R"){
						ani.AniSpriteAnimator.Play("DoublePunch_L_Back");
					}else{
						ani.AniSpriteAnimator.Play("DoublePunch_R_Back");
					}
				}
									
				if (ev.eventInfo == "punch_end") {
					Punch_end();
				}
				
			} 
		}
	}
	
	/// <summary>
	/// The jump effect's Jump_Stand frame switches the main sprite to Jump_Stand and starts the
	/// effect's fade.
	/// </summary>
	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		
		if(!GameOver){
			if (clip.name == "Jump_Efect"){
				
				tk2dSpriteAnimationFrame ev = clip.GetFrame(frameNo);
				
				if (ev.eventInfo == "Jump_Stand") {
					
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}

			}
		}
	}
	void Punch_Center(){
		Camera_Pos = 0;
	}
	
	void Punch_Left(){
		Camera_Pos = 1;
	}
	
	void Punch_Right(){
		Camera_Pos = 2;
	}
	
	void DoublePunch(){
		
		if(!GameOver){
			StartCoroutine(DoublePunchStart());
		}
		
	}
	
	/// <summary>
	/// After a 0.01 s delay, picks a hand at random (Range(0,2) yields 0 or 1), lunges to z=1 in
	/// 0.03 s, then eases back to z=3 over punch_yieldTime + 0.1 = 0.4 s.
	/// </summary>
	private IEnumerator DoublePunchStart(){
		
		if(!GameOver){
			
			
			
			punch_yieldTime=0.3f;
			
			yield return new WaitForSeconds(0.01f);
			
			PunchAtPos = UnityEngine.Random.Range(0,2);
			
			if(PunchAtPos == 0){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to(ani.transform, (float)0.03f, 
			                         new GoTweenConfig()
			                         .position(new Vector3(ani.transform.position.x,ani.transform.position.y,1.0f),false));
			GoTween retreat2 = Go.to(ani.transform, (float)punch_yieldTime + 0.1f, 
			                         new GoTweenConfig()
			                         .position(new Vector3(ani.transform.position.x,ani.transform.position.y,3.0f),false));
			
			GoTweenChain chain = new GoTweenChain()
				.append(retreat1)
					.append(retreat2);
			
			chain.play();
			
		} 
	}
	
	void DoublePunch2(){
			
			if(!GameOver){

				punch_yieldTime =0.2f;

				// Uses the PunchAtPos from DoublePunchStart to throw the other hand: 0 had given
				// R, so here it gives L, and the reverse.
				if (PunchAtPos == 1) {
					ani.AniSpriteAnimator.Play ("Double_RPunch2");
				} else {
					ani.AniSpriteAnimator.Play ("Double_LPunch2");
				}
				
				GoTween retreat1 = Go.to (ani.transform, (float)0.02f, 
				                          new GoTweenConfig ()
				                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f), false));
				GoTween retreat2 = Go.to (ani.transform, (float)(punch_yieldTime + 0.1f), 
				                          new GoTweenConfig ()
				                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f), false));
				
				GoTweenChain chain = new GoTweenChain ()
						.append (retreat1)
					.append (retreat2);
				
				chain.play ();
			} 
	}
	
	/// <summary>
	/// The parameter shadows the Attack_Pos field and becomes Send_Pos for the effect messages.
	/// </summary>
	void Punch_jimen(int Attack_Pos){
		
		if(!GameOver){

			audio.clip = sound_hand;
			audio.Play();
			
			Send_Pos = Attack_Pos;
			
			// Mud and smoke are reset to y=-7 with full scale and opacity before each hit, so the
			// effects restart from the same state every punch.
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7,1);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1.0f);
			SmokeSprite.color = new Color (1, 1, 1, 1);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, -1);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			
			wait (0.25f, delegate {
				
				// Manager gets at most one Bullet_Lift_Came until Item_Come re-arms Item_flg.
				if(Item_flg == true){

					Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;

				}			
				
				Collider_C.transform.collider.enabled = false;
				Collider_L.transform.collider.enabled = false;
				Collider_R.transform.collider.enabled = false;
			});

		}
	}

	void Punch_end(){
		if (!GameOver) {
			
			Foward_Support_Anime = 0;
			attack_next ();
			
		}
	}
	
	/// <summary>
	/// Runs back to z=15 over punch_yieldTime + 0.2 s, which is 0.4 s after DoublePunch2 set 0.2,
	/// then marks row 3 and advances.
	/// </summary>
	void DoublePunch_Down(){
		
		if(!GameOver){
			
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			Go.to(ani.transform, (float)(punch_yieldTime + 0.2f), 
			      new GoTweenConfig()
			      .position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false)
			      .onComplete((AbstractGoTween theTween) => {
				
				Foward_Support_Anime = 3;
				
				attack_next ();
			}));
			
		}
	}
	
	/// <summary>
	/// Caps AnimeUp at 4 and arms the one-shot ray; each change is also sent to the main camera.
	/// </summary>
	void Speed_Up(){
		if(AnimeUp <= 3){
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}
	
	void Speed_Down(){
		if(AnimeUp > 0){
			AnimeUp--;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}
	
	void Clear(){
		
		Clear_flg = true;
		Collider_Flg = false;
		
	}
	
	void Fiver_Start(){
		
		Support = true;
		Collider_Flg = false;
		
	}
	
	void Fiver_End(){
		
		FiverTime = false;
		Collider_Flg = true;

		wait (3f, delegate {
			Start_Animation();
		});
	}
	
	/// <summary>
	/// The equality test means only the third press triggers Clear.
	/// </summary>
	void ShotBtnPush(){
		shotbtn_cnt++;
		
		if(shotbtn_cnt == 3){
			Clear();
		}

	}
	
	void Item_Come(){
		
		Item_flg = true;
	
	}
	
	/// <summary>
	/// Coroutines started here belong to this MonoBehaviour, and every callback used with it
	/// re-checks GameOver in the method it calls.
	/// </summary>
	void wait(float sec ,Action cb){
		StartCoroutine(myWaitForSeconds(sec , cb));
	}
	
	// wait process of coroutine.
	IEnumerator myWaitForSeconds(float sec, Action cb){
		yield return new WaitForSeconds(sec);
		if(cb != null) cb();
	}
	
	/// <summary>
	/// aTime grows by half the frame time, so sec=2 covers about 4 s of frames. Until the ratio
	/// passes 0.4 there is no yield, so those steps run within one frame and the tint starts near
	/// 0.4 gray before rising to white.
	/// </summary>
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, Action cb){
		
		float aTime = 0;
		
		while(aTime < sec){
			aTime += Time.deltaTime / 2;
			
			if(aTime / sec > 0.4f){
				sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
				yield return 0;
			}
		
		}
		
		if(cb != null) cb();
		
		yield return 0;
		
	}
	
	/// <summary>
	/// Runs for about one second of frame time (aTime from 0 to 0.5 at half speed), darkening RGB
	/// from 1 to about 0.5 while keeping alpha.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, Action cb){
		
		float aTime = 0;
		
		while(aTime < 0.5f){
			aTime += Time.deltaTime / 2;
			
			sprite.color = new Color((1-aTime), (1-aTime), (1-aTime), sprite.color.a);
			yield return 0;

		}
		
		if(cb != null) cb();
		
		yield return 0;
		
	}
}
