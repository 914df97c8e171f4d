/*
 * Runs a scripted enemy through queued action sequences. attack_setup fills attack_set_array with
 * method names from one of three string tables, and attack_next calls the entry at
 * now_attack_point by name with Invoke. Each action finishes asynchronously, through a tween
 * onComplete, a wait callback or a tk2d frame event routed into one of the three event handlers,
 * and then calls attack_next again. Foward_Support_Anime records the pose the last action ended in
 * and picks the row used when Support or Clear_flg interrupts. Hits are made by briefly enabling
 * collider objects chosen from Armin's x position, and effects, warnings and items are driven on
 * other objects through SendMessage.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_18men : MonoBehaviour
{
	/// <summary>
	/// These five references are private and are assigned only by the set methods below, so those
	/// methods must have run before Start, which dereferences ani, jumpefect and Flash.
	/// </summary>
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private Charged_Flash Flash;
	private Ani_Human_Efect human_efect;
	
	/// <summary>
	/// Lane of the current hit. Punches use 0 (centre), 1 (left) and 2 (right). Jump landings use 3
	/// (centre and right colliders) or 4 (centre and left). The value is forwarded to Mud and Smoke
	/// as Send_Pos.
	/// </summary>
	private int Attack_Pos;
	/// <summary>
	/// Argument sent with the SendMessage calls. The boomerang ground hit sets it to 5, and the
	/// item drop after boomerang or charged attacks sets it to 0, 1 or 2.
	/// </summary>
	public int Send_Pos;
	/// <summary>
	/// Speed level, held between 0 and 4 by Speed_Up and Speed_Down. Punch and boomerang timings
	/// shrink with it; for example PunchStart4 gives 0.52 - 4*0.05 = 0.32 s at level 4.
	/// </summary>
	public int AnimeUp;
	private int Attack_Num;
	/// <summary>
	/// Set by Punch_Center, Punch_Left and Punch_Right; it only chooses which clip a centre-lane
	/// punch plays.
	/// </summary>
	private int Camera_Pos;
	/// <summary>
	/// Counts Loop_cnt frame events in Boomeran_Motion2. Starting from 0, the first two events
	/// raise it to 1 and then 2, and the third switches to Boomeran_Motion3 and resets it to 0.
	/// </summary>
	public int Boomeran_Cnt;
		
	/// <summary>
	/// Tween duration in seconds, recomputed from the distance still to travel before each move.
	/// </summary>
	public float speed;
	public float speed_up;
	public float jump_speed;
	public float jump_yieldTime;
	public float punch_yieldTime;
	public float boomeran_yieldTime;
	public float shadow_speed;
	public float jump_change_speed;
	
	/// <summary>
	/// Only its x is read. Thresholds of ±1.25 split it into left, centre and right.
	/// </summary>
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
	/// Indices 0, 1 and 2 are the left, centre and right indicators whose renderers are toggled.
	/// Index 3 only receives OnSound and OffSound.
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
	
	
	bool GameOver = false;
	public bool FiverTime = false;
	public bool Support = false;
	//true:補助まで待機中
	public bool Support_Anime = false;
	//true:支援アニメーション中
	public bool Ray_flg = false;
	
	/// <summary>
	/// Gates every enabling of a hit collider, while the disabling steps always run. Clear and
	/// Fiver_Start turn it off, and Fiver_End turns it back on.
	/// </summary>
	public bool Collider_Flg = true;
	/// <summary>
	/// Set by Clear and consumed by attack_setup. attack_setup then loads an attacks_clear row and
	/// sets Clear_Anime, so the end of that short sequence runs Clear_Animation instead of a new
	/// attack.
	/// </summary>
	public bool Clear_flg = false;
	public bool Clear_Anime = false;
	public bool Clear_Logo = false;
	
	/// <summary>
	/// Becomes true on the third ShotBtnPush and switches item messages to Bullet_Lift_Came2.
	/// </summary>
	public bool Bulet_gold = false;
	/// <summary>
	/// One-shot gate. The first hit after Item_Come sends an item message and clears it, so later
	/// hits send none until Item_Come runs again.
	/// </summary>
	public bool Item_flg = true;
	
	/// <summary>
	/// Row index, 0 to 4, into attacks_no and attacks_clear. Each finishing action sets it for the
	/// pose it ended in: 0 after Up, Down(10) or Punch_end; 1 after a landing or Jump_Down(10); 2
	/// after Jump_Down(15), a boomerang or a charged attack; 3 after Down(15) or Punch_Down; 4
	/// after Stay.
	/// </summary>
	public int Foward_Support_Anime;
	
	/// <summary>
	/// Counts shot button presses. The equality test in ShotBtnPush fires only once, because the
	/// count keeps rising after 3.
	/// </summary>
	public int shotbtn_cnt = 0;
	
	/// <summary>
	/// attack_number_second keeps the previous pick, so attack_setup never repeats the same
	/// attacks0 row twice in a row.
	/// </summary>
	public int attack_number_first;
	public int attack_number_second;
	
	/// <summary>
	/// Each entry must name a parameterless method of this class, because attack_next runs it
	/// through Invoke. The chain moves on only when that method, or an event it triggers, calls
	/// attack_next again. UpPlayer finishes through Up_Start frame events, Punch4 through
	/// punch_end, Jump through Jump_jimen, Boomeran_Animetion through Boomeran_Rotation, and
	/// Charged_Animetion through the Flash_Big event.
	/// </summary>
	private string[][] attacks0 = new string[][]
	{
		new string[]{"UpPlayer","Jump","Jump_Down5","Jump_Second","Jump_Down5","Charged_Animetion","UpPlayer","Punch4","Punch4","Punch_Down","Boomeran_Animetion","Stay_wait05f"},
		new string[]{"UpPlayer","Stay_wait05f","Punch4","Punch4","Punch_Down","Boomeran_Animetion","UpPlayer","Jump","Jump_Down10","UpPlayer","Punch4","Punch_Down","Charged_Animetion"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump","Jump_Down15","Boomeran_Animetion"},
		new string[]{"UpPlayer","Jump","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","Stay_wait05f","Jump_Second","Jump_Down5","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch_Down","Boomeran_Animetion"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15","Boomeran_Animetion","Stay_wait05f"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15","UpPlayer","Punch4","Punch4","Punch_Down","Charged_Animetion","UpPlayer","Jump","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15","Boomeran_Animetion","Stay_wait05f"}
	};
	
	
	/// <summary>
	/// Interrupt sequences used when Support is set, indexed by Foward_Support_Anime. When one
	/// finishes, attack_next sends Wire_Action instead of starting a new attack, so the loop stops
	/// until Fiver_End calls Start_Animation.
	/// </summary>
	private string[][] attacks_no = new string[][]
	{
		new string[]{"Down_Support","Stay_wait5f"},
		new string[]{"Jump_Down_Support","Stay_wait5f"},
		new string[]{"Stay_wait5f"},
		new string[]{"Stay_wait5f_Down"},
		new string[]{"Stay_wait05f_bug"}
	};
	
	/// <summary>
	/// Same row layout as attacks_no, used when Clear_flg is set. Its end leads to Clear_Animation.
	/// </summary>
	private string[][] attacks_clear = new string[][]
	{
		new string[]{"Down_Support","Stay_wait01f"},
		new string[]{"Jump_Down_Support","Stay_wait01f"},
		new string[]{"Stay_wait01f"},
		new string[]{"Stay_wait01f_Down"},
		new string[]{"Stay_wait01f_bug","Stay_wait01f"}
	};
	
	/// <summary>
	/// Holds the method-name strings of the running sequence. now_attack_point is the index of the
	/// next one to invoke.
	/// </summary>
	public ArrayList attack_set_array;
	public int now_attack_point;
	
	void setAni (Ani o) {
		ani = o;
	}
	
	void setShadow (Shadow o) {
		shadow = o;
	}
	
	void setAni_jump_efect (Ani_jump_efect o) {
		jumpefect = o;
	}
	
	void setCharged_Flash (Charged_Flash o) {
		Flash = o;
	}
	
	void setAni_Human_Efect (Ani_Human_Efect o) {
		human_efect = o;
	}
	
	
	/// <summary>
	/// Resets the time scale, hooks the three animators' frame-event callbacks and starts the
	/// entrance. Plain assignment replaces any handler already set on those animators.
	/// </summary>
	void Start(){
		Time.timeScale = 1f;
		attack_set_array = new ArrayList();
		
		
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		
		Boomeran_pos = Boomeran.transform.position;
		
		Start_Animation();
	}
	
	/// <summary>
	/// Entrance. The character fades in and runs, then 1 s later tweens z to 15 over 2 s, and 1 s
	/// after arriving starts the attack loop, about 4 s in total.
	/// </summary>
	void Start_Animation(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			// GoRGBA255 adds half of deltaTime per step, so with sec 2 the fade runs at half speed
			// and takes roughly 2.4 s once the ratio passes 0.4.
			StartCoroutine(GoRGBA255(ani.AniSprite,2f,delegate{
		    }));
			wait(1f,delegate{
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15)).onComplete(delegate(AbstractGoTween theTween){
					wait(1f,delegate{
						ani_attack();
					});
				}));
			});
		}
	}
	
	/// <summary>
	/// Runs back to z 43 while GoRGBA40 darkens the sprite; it does not restart the attack loop.
	/// </summary>
	void FeverEnd_Animation(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f,delegate{
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43)));
				StartCoroutine(GoRGBA40(ani.AniSprite,2f,delegate {
				}));
			});
		}
	}
	
	/// <summary>
	/// Same retreat as FeverEnd_Animation with colliders disabled. The Clear_moji message goes out
	/// 3 s after the call (1 s plus 2 s).
	/// </summary>
	void Clear_Animation(){
		if(!GameOver){
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f,delegate{
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43)));
				StartCoroutine(GoRGBA40(ani.AniSprite,2f,delegate {
				}));
				wait(2f,delegate{
					Manager.SendMessage("Clear_moji");
				});
			});
		}
	}
	
	/// <summary>
	/// attack_setup's Support and Clear branches already call attack_next, which moves
	/// now_attack_point to 1. The zero check therefore starts the sequence only for the normal
	/// branch and avoids a second start for the others.
	/// </summary>
	void ani_attack(){
		if(!GameOver){
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}
	
	/// <summary>
	/// Clear_flg takes priority over Support, and Support over a normal pick. Both interrupt
	/// branches clear their flag before calling attack_next, so that call runs the first entry
	/// instead of re-entering attack_setup.
	/// </summary>
	void attack_setup(){
		
		if(!GameOver){
			attack_set_array.Clear();
			now_attack_point = 0;
			
			
			if(!Clear_flg){
				if(!Support){
					// A new normal sequence is chosen at every AnimeUp level, from 0 to 4.
					if(AnimeUp >= 0){
						// While attack_number_second still holds its default 0, row 0 cannot be
						// the first pick. With six rows each redraw matches the previous row with
						// probability 1/6.
						attack_number_first = Random.Range (0, attacks0.Length);
						while(attack_number_first == attack_number_second){
							attack_number_first = Random.Range (0, attacks0.Length);
						}
						attack_number_second = attack_number_first;
						
						string[] attacks = attacks0[attack_number_first];
						foreach(string atk in attacks){
							attack_set_array.Add(atk);
						}
					}
				}else{
					Support = false;
					Support_Anime = true;
					string[] attacks_suport = attacks_no[Foward_Support_Anime];
					
					foreach(string atk in attacks_suport){
						attack_set_array.Add(atk);
					}
					
					attack_next();
					return;
				}
			}else{
				Clear_flg = false;
				Clear_Anime = true;
				string[] attacks_clears = attacks_clear[Foward_Support_Anime];
				
				foreach(string atk in attacks_clears){
					attack_set_array.Add(atk);
				}
				
				attack_next();
				return;
			}
		}
	}
	
	/// <summary>
	/// If Clear_flg or Support becomes set mid-sequence, the next call drops the remaining entries
	/// and loads the interrupt row chosen by the latest Foward_Support_Anime. At the end of the
	/// array exactly one follow-up runs: a new random attack, Wire_Action after an interrupt
	/// sequence, or Clear_Animation after a clear sequence.
	/// </summary>
	void attack_next(){
		if(!GameOver){
			
			if(!Clear_flg){
				if(!Support){
					if (now_attack_point == attack_set_array.Count) {
						if(!Clear_Anime){
							if(!Support_Anime){
								ani_attack();
							}else{
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime = false;
							}
						}else{
							Clear_Animation();
							Clear_Anime = false;
						}
						return;
					}
					
					string atkName = (string)attack_set_array[now_attack_point];
					Invoke(atkName, 0);
					
					now_attack_point++;
				}else{
					attack_setup();
					return;
				}
			}else{
				attack_setup();
				return;
			}
			
		}
	}
	
	/// <summary>
	/// Turns off all six hit colliders, both upper and bottom.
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
	/// Reached from Up_Start frame events, never from the sequence directly. The duration scales
	/// with distance: going from z 15 to 2 gives 13*(0.3/13)/1.5 = 0.2 s. During FiverTime no tween
	/// runs and attack_next is not called, so the sequence waits.
	/// </summary>
	void Up (float upkyori){
		if(!GameOver){
			if(!FiverTime){
				speed_up = 1.5f;
				speed = (ani.transform.position.z - upkyori) * (0.3f / 13f) / speed_up;
				Go.to(ani.transform, speed,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,upkyori)).onComplete(delegate(AbstractGoTween theTween){
					Foward_Support_Anime = 0;
					attack_next();
				}));
			}
		}
	}
	
	/// <summary>
	/// Only picks the run clip: Run_Up from z 15 or further, Run_Stay otherwise. The frame events
	/// inside those clips trigger Up(2), which is what advances the sequence.
	/// </summary>
	void UpPlayer(){
		if(!GameOver){
			if(!FiverTime){
				audio.clip = sound_come;
				audio.Play();
				
				if(ani.transform.position.z >= 15){
					ani.AniSpriteAnimator.Play("Run_Up");
				}else{
					ani.AniSpriteAnimator.Play("Run_Stay");
				}
			}
		}
	}
	
	/// <summary>
	/// Duration is distance/13, so going from z 2 to 15 takes 1 s. Only targets 15 and 10 update
	/// Foward_Support_Anime; any other target leaves its previous value.
	/// </summary>
	void Down (float downPosition){
		if(!GameOver){
			speed = (downPosition - ani.transform.position.z) * (1 / 13f);
			Go.to(ani.transform, speed,new GoTweenConfig().position(new Vector3((ani.transform.position.x),ani.transform.position.y,downPosition)).onComplete(delegate(AbstractGoTween theTween){
				if(downPosition == 15f){
					Foward_Support_Anime = 3;
				}else if(downPosition == 10f){
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Row 0 of the interrupt tables. It returns to z 15 and continues without changing
	/// Foward_Support_Anime.
	/// </summary>
	void Down_Support (){
		if(!GameOver){
			speed = (15 - ani.transform.position.z) * (1 / 13f);
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, speed,new GoTweenConfig().position(new Vector3((ani.transform.position.x),ani.transform.position.y,15)).onComplete(delegate(AbstractGoTween theTween){
				attack_next();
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
			Down(10);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
	/// <summary>
	/// Run15 is chosen only when z equals 15 exactly; any other z, such as 15.1, plays Run5.
	/// </summary>
	void Stay(float wait_num){
		if(!GameOver){
			if(ani.transform.position.z == 15){
				ani.AniSpriteAnimator.Play("Run15");
			}else{
				ani.AniSpriteAnimator.Play("Run5");
			}
			
			wait(wait_num,delegate{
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
		Stay(1f);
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
	/// Nudges z to 15.1 over 0.1 s and continues after the same 0.1 s, leaving Foward_Support_Anime
	/// unchanged.
	/// </summary>
	void Stay_wait01f_bug() {
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f)));
		wait(0.1f,delegate{
			attack_next();
		});
		
	}
	
	/// <summary>
	/// A 5 s drift to z 15.1. Marking the pose as 2 makes a later interrupt use the plain-wait row.
	/// </summary>
	void Stay_wait05f_bug() {
		Go.to(ani.transform, 5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f)));
		wait(5f,delegate{
			Foward_Support_Anime = 2;
			attack_next();
		});
		
	}
	
	
	/// <summary>
	/// Dispatches on clip name and then on the frame's eventInfo string. These strings have to
	/// match the events authored in the tk2d clips, and an unmatched name does nothing.
	/// </summary>
	void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver){
			if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name =="Run5" || clip.name == "Run15" || clip.name == "Run_Stay"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Up_Start") {
					Up(2f);
				}
				
				if (frame.eventInfo == "Up_Start_Stay") {
					ani.AniSpriteAnimator.Play("Run5");
					Up(2f);
				}
				
				if (frame.eventInfo == "Ray_Cast") {
					if(Ray_flg){
						Efect_Ray.SendMessage("EfectRay_Enabled_True");
						Ray_flg = false;
					}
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
				
				// Lane choice from Armin's x: between -1.25 and 1.25 gives 0 with Warning[1];
				// below -1.25 gives 1 with Warning[0]; otherwise 2 with Warning[2]. For example x
				// = 2 gives 2. At x exactly -1.25 no branch matches, so Attack_Pos keeps its
				// previous value and no warning lights.
				if (frame.eventInfo == "Punch_diverging") {
					armin_pos = Armin.transform.position;
					
					Warning[3].SendMessage("OnSound");
					
					if((armin_pos.x < 1.25) && (armin_pos.x > -1.25)){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					}else if(armin_pos.x < -1.25){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}else if(armin_pos.x > -1.25){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				}
				// Hides the warnings and commits to the lane stored at Punch_diverging. For the
				// centre lane, Camera_Pos picks Punch_C, Punch_R or Punch_L.
				if(frame.eventInfo == "punch_change"){
			
					Warning[3].SendMessage("OffSound");
					
					for(int i = 0; i<=2;i++){
						Warning[i].transform.renderer.enabled = false;
					}
					
					if(Attack_Pos == 0){
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play("Punch_C");
						}else if(Camera_Pos == 1){
							ani.AniSpriteAnimator.Play("Punch_R");
						}else if(Camera_Pos == 2){
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						
						
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;
						}
						
						Punch_jimen(Attack_Pos);
						
					}else if(Attack_Pos == 1){
						
						ani.AniSpriteAnimator.Play("Punch_L");
						
						if(Collider_Flg){
							Collider_L.transform.collider.enabled = true;
						}
						
						Punch_jimen(Attack_Pos);
						
						
					}else if(Attack_Pos == 2){
						ani.AniSpriteAnimator.Play("Punch_R");
						
						if(Collider_Flg){
							Collider_R.transform.collider.enabled = true;
						}
						
						Punch_jimen(Attack_Pos);
					}
				}
			}
			
			if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}
				
				if(frame.eventInfo == "punch_back"){
					ani.AniSpriteAnimator.Play("Punch_Back");
				}
				
				// This frame event is the only point where a punch action returns control to the
				// sequence.
				if(frame.eventInfo == "punch_end"){
					Punch_end();
				}
			}
			
			if(clip.name == "Boomeran_Motion1"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				// Shows the boomerang while switching clips. The boopos events below then set its
				// position frame by frame.
				if(frame.eventInfo == "Go_Motion2"){
					ani.AniSpriteAnimator.Play("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			
			if(clip.name == "Boomeran_Motion2"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
				}
				if(frame.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1, -1.25f, 14f);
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
				// Stays in Boomeran_Motion2 until the third Loop_cnt event, then hides the
				// boomerang and resets its transform for the throw clip.
				if(frame.eventInfo == "Loop_cnt"){
					if(Boomeran_Cnt < 2){
						Boomeran_Cnt++;
					}else{
						ani.AniSpriteAnimator.Play("Boomeran_Motion3");
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3(0,-2,14f);
						Boomeran.transform.rotation = Quaternion.Euler(0f, 0f, 115f);
						Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1);
					}
				}
			}
			
			if(clip.name == "Boomeran_Motion3"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Throw_OnDisp"){
					Throw.transform.renderer.enabled = true;
				}
				// Starts the boomerang flight and the character's step back in parallel. Only
				// Boomeran_Rotation calls attack_next.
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
	/// When the jump effect reaches Jump_Stand, the character's animator is stopped and switched to
	/// Jump_Stand, and the effect starts fading.
	/// </summary>
	void EfectAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver){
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
	
	
	void Jump () {
		if(!GameOver){
			StartCoroutine(JumpStart());
		}
	}
	
	/// <summary>
	/// Timeline: wait 0.15 s, advance z by 6 over 0.195 s, then crouch and rise. jump_change_speed
	/// = 0.45/26*2 ≈ 0.0346 s is the crouch to y -4, and the remaining ≈ 0.4154 s is the rise to y
	/// 20. The closing yield ends the coroutine; the rest of the jump continues in the rise tween's
	/// onComplete.
	/// </summary>
	IEnumerator JumpStart () {
		if(!GameOver){
			jump_yieldTime = 0.195f;
			yield return new WaitForSeconds(0.15f);
			
			Go.to(ani.transform, jump_yieldTime,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,ani.transform.position.z + 6f)));
			yield return new WaitForSeconds(jump_yieldTime);
			
			audio.clip = sound_jump;
			audio.Play();
			ani.AniSpriteAnimator.Play("Jump_Before");
			
			jump_speed = 0.45f;
			jump_change_speed = (jump_speed / 26) * 2;
			jump_speed = jump_speed - jump_change_speed;
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,-4f,ani.transform.position.z)).onComplete(delegate(AbstractGoTween theTween){
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			yield return new WaitForSeconds(jump_change_speed);
			
			Go.to(ani.transform, jump_speed ,new GoTweenConfig().position(new Vector3(ani.transform.position.x,20,ani.transform.position.z)).onComplete(delegate(AbstractGoTween theTween){
				audio.clip = sound_fall;
				audio.Play();
				
				armin_pos = Armin.transform.position;
				
				if((armin_pos.x < 1.25) && (armin_pos.x > -1.25)){
					// Random.Range on ints excludes the upper bound, so the centre case picks 3 or
					// 4. The later branches use the same ±1.25 split as the punches.
					Attack_Pos = Random.Range (3,5);
				}else if(armin_pos.x < -1.25){
					Attack_Pos = 4;
				}else if(armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				
				shadow_speed = 0.49f;
				
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
				Warning[3].SendMessage("OnSound");
				
				if(Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
					// Moves the character to the chosen side high above the ground, matching the
					// shadow x of ±1. It then falls after 0.4525 s.
					ani.transform.position = new Vector3(1f,15f,-1f);
				}else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f);
				}
				
				jump_yieldTime = 0.4525f;
				wait(jump_yieldTime,delegate{
					anim_fall();
				});
			}));
			yield return 0;
		}
	}
	
	void Jump_Second () {
		if(!GameOver){
			StartCoroutine(JumpStart_Second());
		}
	}
	
	/// <summary>
	/// Same jump as JumpStart without the forward step. It uses a slightly longer rise, 0.475 -
	/// 0.0365 ≈ 0.4385 s, and a 0.525 s hang before the fall.
	/// </summary>
	IEnumerator JumpStart_Second () {
		if(!GameOver){
			jump_yieldTime = 0.095f;
			yield return new WaitForSeconds(jump_yieldTime);
			
			ani.AniSpriteAnimator.Play("Jump_Before");
			
			jump_speed = 0.475f;
			jump_change_speed = (jump_speed / 26) * 2;
			jump_speed = jump_speed - jump_change_speed;
			
			audio.clip = sound_jump;
			audio.Play();
			
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,-4f,ani.transform.position.z)).onComplete(delegate(AbstractGoTween theTween){
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			yield return new WaitForSeconds(jump_change_speed);
			
			Go.to(ani.transform, jump_speed ,new GoTweenConfig().position(new Vector3(ani.transform.position.x,20,ani.transform.position.z)).onComplete(delegate(AbstractGoTween theTween){
				audio.clip = sound_fall;
				audio.Play();
				
				armin_pos = Armin.transform.position;
				
				if((armin_pos.x < 1.25) && (armin_pos.x > -1.25)){
					Attack_Pos = Random.Range (3,5);
				}else if(armin_pos.x < -1.25){
					Attack_Pos = 4;
				}else if(armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				
				shadow_speed = 0.495f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
				Warning[3].SendMessage("OnSound");
				
				if(Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(1f,15f,-1f);
				}else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f);
				}
				
				jump_yieldTime = 0.525f;
				wait(jump_yieldTime,delegate{
					anim_fall();
				});
			}));
			yield return 0;
			
		}
	}
	
	/// <summary>
	/// Drops y to -6 in 0.2 s, then lands 0.05 s later and enables colliders 0.245 s later.
	/// Jump_jimen disables them 0.3 s after it runs, so they stay live for about 0.105 s.
	/// </summary>
	void anim_fall (){
		if(!GameOver){
			Warning[3].SendMessage("OffSound");
			
			for(int i = 0; i<=2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,-6f,ani.transform.position.z)).onComplete(delegate(AbstractGoTween theTween){
				ani.AniSpriteAnimator.Play("Jump_Foot2");
				wait(0.05f,delegate{
					Jump_jimen();
				});
				wait(0.245f,delegate{
					if(Attack_Pos == 3){
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;
							Collider_R.transform.collider.enabled = true;
						}
					}
					
					if(Attack_Pos == 4){
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;
							Collider_L.transform.collider.enabled = true;
						}
					}
				});
			}));
		}
	}
	
	/// <summary>
	/// Calls attack_next while the landing colliders are still due to turn on. The following
	/// Jump_Down entry therefore starts moving at the same moment as the ground hit.
	/// </summary>
	void Jump_jimen(){
		if(!GameOver){
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7f,0);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,-1);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Send_Pos =  Attack_Pos;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			
			
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			shadow.transform.renderer.enabled = false;
			// Puts the shadow back to its base scale after the 3.5x growth applied during the
			// jump.
			shadow.transform.scaleTo(1f, 1f);
			
			Armin_Controller.SendMessage("Jump_while");
			
			Camera.main.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			
			JumpEfect.SendMessage("Renderer_True");
			
			if(Item_flg){
				if(!Bulet_gold){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				}else{
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
			}
			
			Foward_Support_Anime = 1;
			attack_next();
			wait(0.3f,delegate{
				Collider_False();
			});
		}
	}
	
	/// <summary>
	/// Also recentres x to 0. Duration is distance/13.33, so going from z -1 after a landing to 15
	/// takes 16*0.075 = 1.2 s. A target of 5 leaves Foward_Support_Anime at the 1 set by
	/// Jump_jimen.
	/// </summary>
	void Jump_Down (float downPosition){
		if(!GameOver){
			speed = (downPosition - ani.transform.position.z) * (1 / 13.333333333333f);
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0f,ani.transform.position.y,downPosition)).onComplete(delegate(AbstractGoTween c){
				if(downPosition == 15f){
					Foward_Support_Anime = 2;
				}else if(downPosition == 10f){
					Foward_Support_Anime = 1;
				}
				attack_next();
			}));
			
		}
	}
	
	/// <summary>
	/// Row 1 of the interrupt tables. It returns to z 15 and moves the jump effect to match,
	/// without changing Foward_Support_Anime.
	/// </summary>
	void Jump_Down_Support (){
		if(!GameOver){
			speed = (15 - ani.transform.position.z) * (1 / 13.333333333333f);
			
			JumpEfect.SendMessage("Up_Distance",15f);
			
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0f,ani.transform.position.y,15)).onComplete(delegate(AbstractGoTween c){
				attack_next();
			}));
			
		}
	}
	
	
	
	void Jump_Down15 () {
		if(!GameOver){
			Jump_Down(15f);
			JumpEfect.SendMessage("Up_Distance",15f);
		}
	}
	
	void Jump_Down10 () {
		if(!GameOver){
			Jump_Down(10f);
			JumpEfect.SendMessage("Up_Distance",10f);
		}
	}
	
	void Jump_Down5 () {
		if(!GameOver){
			Jump_Down(5f);
			JumpEfect.SendMessage("Up_Distance",5f);
		}
	}
	
	
	
	/// <summary>
	/// These three setters only record which centre punch clip to use at the next punch_change.
	/// </summary>
	void Punch_Center (){
		Camera_Pos = 0;
	}
	
	void Punch_Left(){
		Camera_Pos = 1;
	}
	
	
	void Punch_Right(){
		Camera_Pos = 2;
	}
	
	void Punch () {
		if(!GameOver){
			StartCoroutine(PunchStart());
		}
	}
	
	void Punch2 () {
		if(!GameOver){
			StartCoroutine(PunchStart2());
		}
	}
	
	void Punch3 () {
		if(!GameOver){
			StartCoroutine(PunchStart3());
		}
	}
	
	void Punch4 () {
		if(!GameOver){
			StartCoroutine(PunchStart4());
		}
	}
	
	void Punch5 () {
		if(!GameOver){
			StartCoroutine(PunchStart5());
		}
	}
	
	
	/// <summary>
	/// The three-step chain moves to z 1 in 0.05 s, then to 3 over punch_yieldTime, then to 8. None
	/// of the steps calls attack_next; the punch clip's frame events finish the action.
	/// </summary>
	public IEnumerator PunchStart () {
		if(!GameOver){
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.5f);
			
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,3f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,8f)));
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
		}
	}
	
	public IEnumerator PunchStart2 () {
		if(!GameOver){
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.2f);
			
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,3f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,6f)));
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
		}
	}
	
	public IEnumerator PunchStart3 () {
		if(!GameOver){
			
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0);
			
			ani.AniSpriteAnimator.Play("Punch3");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,3f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,4f)));
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
			
		}
	}
	
	/// <summary>
	/// At AnimeUp 0, punch_yieldTime is 0.52, so the steps take 0.05, 0.52 and 0.22 s. The
	/// punch_yieldTime left here also sets the length of a following Punch_Down.
	/// </summary>
	public IEnumerator PunchStart4 () {
		if(!GameOver){
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0);
			
			ani.AniSpriteAnimator.Play("Punch4");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,2f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,4f)));
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
			
		}
	}
	
	public IEnumerator PunchStart5 () {
		if(!GameOver){
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds(0);
			
			ani.AniSpriteAnimator.Play("Punch5");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,(ani.transform.position.y),1f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,2f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,4f)));
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			chain.play();
			
		}
	}
	
	/// <summary>
	/// The parameter shadows the field of the same name. Mud is placed at z 1 here, against 0 for
	/// landings. After 0.25 s the optional item is sent and the three upper colliders switch off,
	/// which ends the hit window.
	/// </summary>
	void Punch_jimen(int Attack_Pos){
		if(!GameOver){
			audio.clip = sound_hand;
			audio.Play();
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7f,1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			wait(0.25f,delegate{
				if(Item_flg){
					if(!Bulet_gold){
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg = false;
					}else{
						Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
						Item_flg = false;
					}
				}
				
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
	/// Uses punch_yieldTime from the latest PunchStart variant: 0.52 - 0.2 = 0.32 s at AnimeUp 0
	/// with Punch4, or 0.12 s at AnimeUp 4.
	/// </summary>
	void Punch_Down(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			Go.to(ani.transform, punch_yieldTime - 0.2f ,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15)).onComplete(delegate(AbstractGoTween theTween){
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
	/// Only starts the first clip. Frame events in HandledAnimationEvent carry the boomerang
	/// through the Motion2 and Motion3 clips.
	/// </summary>
	public IEnumerator Boomeran_Start () {
		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}
	
	/// <summary>
	/// Moves the character back to z 21 and then returns it to 15 in 0.15 s. This is a side motion
	/// only; sequencing stays with Boomeran_Rotation.
	/// </summary>
	public IEnumerator Boomeran_AniBack () {
		speed = 0.45000002f;
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,21f)));
		
		yield return new WaitForSeconds(speed);
		
		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15)));
	}
	
	/// <summary>
	/// Three flight legs, each boomeran_yieldTime long: 0.22 s at AnimeUp 0 and 0.2 s at 4. The
	/// second leg's end is the ground hit, which enables the bottom colliders for 0.25 s. The third
	/// leg sends the boomerang off and resets it to its Motion2 start pose before continuing the
	/// sequence.
	/// </summary>
	public IEnumerator Boomeran_Rotation () {
		Warning[3].SendMessage("OnSound");
		for(int i = 0; i <= 2;i++){
			Warning[i].transform.renderer.enabled = true;
		}
		
		boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;
		
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0,-4,7.5f)) .rotation(new Vector3(0,0,147.5f)).scale(new Vector3(2,2,1)) );
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0,-6,1)) .rotation(new Vector3(0,0,180)).onComplete(delegate(AbstractGoTween c){
			Warning[3].SendMessage("OffSound");
			for(int i = 0; i <= 2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				
				Send_Pos = 5;
				
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
				SmokeSprite.color = new Color(1f,1f,1f,1f);
				
				
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				
				Mud2.SendMessage("Mud_Punishing2",Send_Pos);
				
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				
				wait(0.25f,delegate{
					Collider_False();
					
					if(Item_flg){
						armin_pos = Armin.transform.position;
						
						if((armin_pos.x < 1.25) && (armin_pos.x > -1.25)){
							// A centre-lane target gets item position 1 or 2 at random, since the
							// upper bound is excluded. Any other x gives 0.
							Send_Pos = Random.Range (1,3);
						}else{
							Send_Pos = 0;
						}
						if(!Bulet_gold){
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
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0,-8,-5.5f)).onComplete(delegate(AbstractGoTween c){
			Boomeran.SendMessage("OffSound");
			Boomeran.renderer.enabled = false;
			Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
			Boomeran.transform.rotation = Quaternion.Euler(0f, 0f, 70f);
			Boomeran.transform.localScale = new Vector3(1.2f, 1.2f, 1);
			Foward_Support_Anime = 2;
			attack_next();
		}));
		
	}
	
	
	/// <summary>
	/// The Flash_Big frame is where a charged attack hands control back to the sequence, through
	/// Charged_End.
	/// </summary>
	void FlashAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if(!GameOver){
			if(clip.name == "Charged_Flash"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if (frame.eventInfo == "Flash_Big") {
					StartCoroutine(Charged_End());
				}
			}
		}
	}
	
	void Charged_Animetion () {
		if(!GameOver){
			StartCoroutine(Charged_Start());
		}
	}
	
	/// <summary>
	/// Direction 0 sets up on the right at x 9 and sweeps the bottom colliders right, centre, left.
	/// Direction 1 mirrors this from x -9. Each collider stays on for 0.08 s. After the sweep and
	/// item drop, the flash starts about 0.9 s later, and its Flash_Big frame calls Charged_End.
	/// </summary>
	IEnumerator Charged_Start () {
		audio.clip = sound_come;
		audio.Play();
		ani.AniSpriteAnimator.Play("Jump_Before");
		// Integer Random.Range, so the result is 0 or 1 with equal chance.
		int charged_attackdirection = Random.Range(0,2);
		
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,11)).onComplete(delegate(AbstractGoTween theTween){
			if (charged_attackdirection == 0) {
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
			Fook.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			Ani_Human.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			
			Fook.transform.localPosition = new Vector3(1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(1f,-0.45f,1.25f);
			
			charged_attack = 9f;
			charged_attacknum = 0;
			
			charged_attack_human = -1f;
			charged_attack_fook = -2;
		}else{
			
			
			Fook.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			Ani_Human.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			
			Fook.transform.localPosition = new Vector3(-1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1f,-0.45f,1.25f);
			
			charged_attack = -9f;
			charged_attacknum = 1;
			
			charged_attack_human = 1f;
			charged_attack_fook = 2;
		}
		
		Go.to(ani.transform,0.2f,new GoTweenConfig().position(new Vector3(charged_attack,ani.transform.position.y,2)));
		
		yield return new WaitForSeconds(0.4f);
		
		ani.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		
		Warning[3].SendMessage("OnSound");
		for(int i = 0; i <= 2;i++){
			Warning[i].transform.renderer.enabled = true;
		}
		
		yield return new WaitForSeconds(0.3f);
		Go.to(Fook.transform,0.2f,new GoTweenConfig().localPosition(new Vector3(0,-0.6f,1.5f)));
		
		Warning[3].SendMessage("OffSound");
		
		audio.clip = soundfook;
		audio.Play();
		
		yield return new WaitForSeconds(0.3f);
		
		for(int i = 0; i <= 2;i++){
			Warning[i].transform.renderer.enabled = false;
		}
		Go.to(Ani_Human.transform,0.5f,new GoTweenConfig().localPosition(new Vector3(charged_attack_human,-0.45f,1.25f)));
		
		yield return new WaitForSeconds(0.1f);
		
		Go.to(Fook.transform,0.5f,new GoTweenConfig().localPosition(new Vector3(charged_attack_fook,-0.6f,1.5f)));
		
		if(charged_attacknum == 0){
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			
			yield return new WaitForSeconds(0.08f);
			
			if(Collider_Flg){
				Collider_R_Bottom.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_R_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			
			Ani_Human.SetSprite("アニ斬り2");
			
			
			human_efect.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			human_efect.transform.localPosition = new Vector3(0f,-0.06f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds(0.08f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_L_Bottom.collider.enabled = true;
			}
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_L_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(-5f,0,0);
		}else{
			yield return new WaitForSeconds(0.08f);
			
			if(Collider_Flg){
				Collider_L_Bottom.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.08f);
			
			Collider_L_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			
			human_efect.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			human_efect.transform.localPosition = new Vector3(0f,0f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds(0.08f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg){
				Collider_R_Bottom.collider.enabled = true;
			}
			
			yield return new WaitForSeconds(0.08f);
			Collider_R_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(5f,0,0);
		}
		
		yield return new WaitForSeconds(0.08f);
		
		if(Item_flg){
			armin_pos = Armin.transform.position;
			
			if((armin_pos.x < 1.25) && (armin_pos.x > -1.25)){
				Send_Pos = Random.Range (1,3);
			}else{
				Send_Pos = 0;
			}
			
			if(Item_flg){
				if(!Bulet_gold){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				}else{
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
			}
		}
		
		
		
		Go.to(Ani_Human_Back.transform,1f,new GoTweenConfig().position(new Vector3(0f,-4f,15)));
		
		yield return new WaitForSeconds(0.9f);
		
		
		Flash.transform.renderer.enabled = true;
		Flash.FlashAnimator.Play("Charged_Flash");
		audio.clip = soundflash;
		audio.Play();
	}
	
	/// <summary>
	/// Restores the sprite and effects, stretches the flash to twice its width over 0.2 s and
	/// resets it. It then snaps the character back to (0, -6, 15) before continuing the sequence.
	/// </summary>
	IEnumerator Charged_End () {
		Ani_Human.SetSprite("アニ斬り1");
		
		human_efect.transform.renderer.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(5f,0,0);
		
		Go.to(Flash.transform,0.2f,new GoTweenConfig().scale(new Vector3(2f,1f,1f)));
		yield return new WaitForSeconds(0.2f);
		Flash.transform.renderer.enabled = false;
		Flash.transform.scaleTo(1f, 1f);
		
		ani.transform.position = new Vector3(0,-6,15);
		ani.AniSpriteAnimator.Play("Run15");
		
		Foward_Support_Anime = 2;
		attack_next();
		
	}
	
	/// <summary>
	/// Raises the level only up to 4. Ray_flg makes the next Ray_Cast frame event enable Efect_Ray
	/// once.
	/// </summary>
	void Speed_Up () {
		if(AnimeUp <= 3){
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	void Speed_Down () {
		if(AnimeUp > 0){
			AnimeUp--;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	/// <summary>
	/// Takes effect at the next attack_next call, which drops the current sequence for an
	/// attacks_clear row.
	/// </summary>
	void Clear () {
		Clear_flg = true;
		Collider_Flg = false;
	}
	
	/// <summary>
	/// Sets Support, not FiverTime. The next step runs an attacks_no row, and its end sends
	/// Wire_Action and stops the loop.
	/// </summary>
	void Fiver_Start () {
		Support = true;
		Collider_Flg = false;
	}
	
	/// <summary>
	/// Restarts the whole entrance and attack loop 3 s after the call.
	/// </summary>
	void Fiver_End () {
		FiverTime = false;
		Collider_Flg = true;
		wait(3f,delegate{
			Start_Animation();
		});
	}
	
	void ShotBtnPush () {
		shotbtn_cnt++;
		if(shotbtn_cnt == 3){
			Bulet_gold = true;
		}
	}
	
	void Item_Come () {
		Item_flg = true;
	}
	
	/// <summary>
	/// Runs cb once, sec seconds later, on a coroutine owned by this component.
	/// </summary>
	private void wait(float sec,System.Action cb)
	{
		StartCoroutine(myWaitForSeconds(sec,cb));
	}

	private IEnumerator myWaitForSeconds(float sec,System.Action cb)
	{
		yield return new WaitForSeconds(sec);
		if (cb != null) {cb();}
	}
	
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec,System.Action cb) {
		float aTime = 0f;
		// The loop yields only after the ratio passes 0.4, so aTime jumps to that point within one
		// frame. Brightness then ramps from about 0.4 to 1, while the existing alpha is kept.
		while (aTime < sec) {
			aTime += Time.deltaTime/2;
			if(aTime / sec > 0.4f){
				sprite.color = new Color(aTime/sec,aTime/sec,aTime/sec,sprite.color.a);
				yield return 0;
			}
		}
		if (cb != null) {cb();}

		yield return 0;
	}
	
	/// <summary>
	/// The sec argument is not used. aTime reaches 0.5 at half of deltaTime, about 1 s, so RGB
	/// fades from 1 to 0.5 with alpha unchanged.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec,System.Action cb) {
		float aTime = 0f;
		while (aTime < 0.5f) {
			aTime += Time.deltaTime/2;
			sprite.color = new Color(1-aTime,1-aTime,1-aTime,sprite.color.a);
			yield return 0;
		}
		if (cb != null) {cb();}
		
		yield return 0;
	}
}
