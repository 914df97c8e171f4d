/*
 * Drives one enemy character through scripted attack routines. Each routine is an array of step
 * names, and attack_next calls the next step by name with Invoke while now_attack_point walks the
 * list. A step either tweens the character's z depth with Go or starts a tk2d clip, and the tk2d
 * frame events (HandledAnimationEvent, EfectAnimationEvent, FlashAnimationEvent) then pick a lane
 * from Armin's x position, light warnings, switch hit colliders and play mud and smoke effects.
 * The step's last callback calls attack_next again, and when a routine runs out ani_attack picks
 * another, unless a fever (Support) or stage-clear (Clear_flg) request has swapped in a transition
 * row chosen by Foward_Support_Anime. AnimeUp, kept between 0 and 4 by Speed_Up and Speed_Down,
 * shortens many of the tween and wait times, and Item_flg lets the next landed hit ask Manager for
 * an item.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_28men : MonoBehaviour
{
		/// <summary>
		/// Assigned through setAni before Start runs; its transform z is the depth that Up, Down,
		/// Jump_Down, the punches and the boomerang recoil tween, and its sprite animator raises
		/// the frame events handled below.
		/// </summary>
		private Ani ani;
		private Shadow shadow;
		private Ani_jump_efect jumpefect;
		/// <summary>
		/// Assigned through setCharged_Flash; its animator's Flash_Big frame event ends the charged
		/// attack through Charged_End.
		/// </summary>
		private Charged_Flash Flash;
		private Ani_Human_Efect human_efect;

		// マネージャーをいれるゾーン
		public GameObject Manager;
		public GameObject Helper_Manager;
		/// <summary>
		/// Receives Jump_while each time a jump lands.
		/// </summary>
		public GameObject Armin_Controller;
		/// <summary>
		/// Only its x position is read, to choose the lane of punches, jump landings, double
		/// boomerangs and item drops.
		/// </summary>
		public GameObject Armin;

		// Efectをおさめるゾーン
		public GameObject JumpEfect;

		// ColliderObjをおさめるゾーン
		public GameObject Collider_C;
		public GameObject Collider_L;
		public GameObject Collider_R;
		/// <summary>
		/// The three bottom colliders are switched on by Boomeran_Rotation and by the charged
		/// sweep; the upper three (C, L, R) by punches, jump landings and double boomerangs.
		/// </summary>
		public GameObject Collider_C_Bottom;
		public GameObject Collider_L_Bottom;
		public GameObject Collider_R_Bottom;

		// Mudとかのアニメをおさめるゾーン
		public GameObject Mud;
		public GameObject Mud2;
		public GameObject Smoke;
		public tk2dSprite SmokeSprite;

		// ToguruぞーんMonban
		public GameObject Shoot_Btn;

		// エフェクトをおさめるゾーン
		public GameObject Efect_Ray;

		// Charged
		public GameObject Boomeran;			//ブーメラン
		public GameObject Boomeran_R;
		public GameObject Throw;			//アニ
		public GameObject Throw_R;
		/// <summary>
		/// Indexes 0 to 2 are the lane markers: [0] lights when Armin's x is below -1.25, [1] for
		/// the middle band, [2] for the right side. Index 3 only receives OnSound and OffSound
		/// messages, and every code path that sends OnSound to it later sends OffSound.
		/// </summary>
		public GameObject[] Warning;
		public tk2dSprite Ani_Human;
		public GameObject Fook;
		public GameObject Ani_Human_Back;

		// 音をおさめるゾーン
		public AudioClip sound_jump;
		public AudioClip sound_fall;
		public AudioClip sound_hand;
		public AudioClip sound_come;
		public AudioClip sound_attack;
		public AudioClip soundfook;
		public AudioClip soundflash;


		// 値をおさめるゾーン
		private bool Collider_Flg = true;
		private bool GameOver;

		// FeverTime 中は 立ち止まる フラグ
		private bool FiverTime;
		/// <summary>
		/// Set by Fiver_Start; the next attack_next call sees it, drops the rest of the current
		/// routine and runs a helper row from attacks_no instead.
		/// </summary>
		private bool Support;
		private bool Support_Anime;
		private bool Ray_flg;

		/// <summary>
		/// Set by Clear; handled like Support but rows come from attacks_clear and the finish is
		/// Clear_Animation.
		/// </summary>
		private bool Clear_flg;
		private bool Clear_Anime;
		private bool Clear_Logo;

		/// <summary>
		/// Becomes true once shotbtn_cnt reaches 3 and nothing here resets it; it switches item
		/// requests from Bullet_Lift_Came to Bullet_Lift_Came2.
		/// </summary>
		private bool Bulet_gold;
		/// <summary>
		/// True while an item is pending; the first hit path that reaches its item block sends one
		/// request to Manager and sets it false until Item_Come is called again.
		/// </summary>
		private bool Item_flg = true;


		/// <summary>
		/// Lane of the current attack: 0 middle, 1 left (x below -1.25), 2 right for punches and
		/// double boomerangs; 3 or 4 for jump landings, which cover two lanes each.
		/// </summary>
		private int Attack_Pos;
		/// <summary>
		/// Hand used by DoublePunch (0 right, 1 left); DoublePunch2 reads it to throw with the
		/// other hand.
		/// </summary>
		private int PunchAtPos;
		/// <summary>
		/// Side of the double boomerang: 0 uses Boomeran and Throw, anything else uses Boomeran_R
		/// and Throw_R.
		/// </summary>
		private int BoomeranAtPos;
		private float BoomeranPos;
		private int Send_Pos;
		private int Attack_Num;
		/// <summary>
		/// Set by Punch_Center, Punch_Left and Punch_Right; picks the middle-lane punch clip
		/// variant.
		/// </summary>
		private int Camera_Pos;
		/// <summary>
		/// Counts Loop_cnt events in Boomeran_Motion2; it goes 0, 1, 2 and on the third event
		/// switches to Boomeran_Motion3 and resets to 0.
		/// </summary>
		private int Boomeran_Cnt;

		private float speed;
		private float speed_up;
		private float jump_speed;
		private float jump_yieldTime;
		/// <summary>
		/// Shared between steps: the punch start coroutines and DoublePunch2 write it, and the
		/// following Punch_Down or DoublePunch_Down step reads it for its retreat time, so those
		/// steps depend on the routine order.
		/// </summary>
		private float punch_yieldTime;
		private float boomeran_yieldTime;
		private float shadow_speed;
		private float jump_change_speed;
		private Vector2 armin_pos;
		private Vector3 Boomeran_pos;

		/// <summary>
		/// Chooses the row of attacks_no or attacks_clear for a fever or clear transition, based on
		/// where the last finished step left the character: 0 after Up, Punch_end or Down to 10; 1
		/// after a jump landing or Jump_Down to 10; 2 after Jump_Down to 15, a boomerang, the
		/// charged end or the _bug waits; 3 after Down to 15 or a punch retreat; 4 after Stay.
		/// </summary>
		private int Foward_Support_Anime;
		/// <summary>
		/// Speed level, 0 to 4: Speed_Up increments only while it is at most 3 and Speed_Down
		/// decrements only while it is above 0.
		/// </summary>
		private int AnimeUp;
		private int shotbtn_cnt;


		/// <summary>
		/// Index chosen for the current routine; attack_number_second keeps the previous pick so
		/// the same routine never runs twice in a row.
		/// </summary>
		private int attack_number_first;
		private int attack_number_second;
		/// <summary>
		/// Step names of the routine being played, filled by attack_setup.
		/// </summary>
		public ArrayList attack_set_array;
		/// <summary>
		/// Index of the next step to invoke; attack_next advances it right after scheduling a step.
		/// </summary>
		public int now_attack_point;
		/// <summary>
		/// Pool of normal routines. Each string must match a parameterless method of this class,
		/// because attack_next calls it through Invoke, and each such step has to lead to exactly
		/// one later attack_next call, directly or through an animation event, or the routine
		/// stalls.
		/// </summary>
		private string[][] attacks0 = new string[][]{
		
				new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","DoubleBoomeran","Stay_wait05f",
						"DoubleBoomeran","Stay_wait05f"},			
				new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait05f","Charged_Animetion","Stay_wait05f"},
				new string[]{"DoubleBoomeran","Stay_wait05f","DoubleBoomeran","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Jump","Jump_Down15","Stay_wait05f"},
				new string[]{"Stay_wait05f","Charged_Animetion","Stay_wait05f"},
				
				new string[]{"UpPlayer","Jump","Jump_Down15","Stay_wait05f"},
				new string[]{"UpPlayer","Jump","Jump_Down10","Jump_Second","Jump_Down15","Stay_wait05f"},
				new string[]{"UpPlayer","Jump","Jump_Down5","Jump_Second","Jump_Down10","Jump_Second","Jump_Down15","Stay_wait05f"},
				
				new string[]{"UpPlayer","Punch2","Punch_Down","Stay_wait05f"},
				new string[]{"UpPlayer","Punch2","Punch3","Punch_Down","Stay_wait05f"},
				new string[]{"UpPlayer","Punch2","Punch3","Punch3","Punch_Down","Stay_wait05f"},
				
				new string[]{"Boomeran_Animetion","Stay_wait05f","Boomeran_Animetion","Stay_wait05f"}
				
		};
		/// <summary>
		/// Fever transition rows, indexed by Foward_Support_Anime, so it needs one row for each of
		/// the values 0 to 4; the rows first return the character to z 15 when needed and then
		/// wait.
		/// </summary>
		private string[][] attacks_no = new string[][]{
				
				new string[]{"Down_Support","Stay_wait5f"},			
				new string[]{"Jump_Down_Support","Stay_wait5f"},			
				new string[]{"Stay_wait5f"},			
				new string[]{"Stay_wait5f_Down"},			
				new string[]{"Stay_wait05f_bug"},			
				
		};
		/// <summary>
		/// Same row order as attacks_no but with shorter waits, used when the stage is cleared.
		/// </summary>
		private string[][] attacks_clear = new string[][]{
				
				new string[]{"Down_Support","Stay_wait01f"},			
				new string[]{"Jump_Down_Support","Stay_wait01f"},			
				new string[]{"Stay_wait01f"},			
				new string[]{"Stay_wait01f_Down"},			
				new string[]{"Stay_wait01f_bug"},			
				
		};


		/// <summary>
		/// Reference setters, meant to be called by name before Start; Start dereferences ani,
		/// jumpefect and Flash, and later steps use shadow and human_efect.
		/// </summary>
		void setAni (Ani o)
		{
				ani = o;
		}

		void setShadow (Shadow o)
		{
				shadow = o;
		}

		void setAni_jump_efect (Ani_jump_efect o)
		{
				jumpefect = o;
		}

		void setCharged_Flash (Charged_Flash o)
		{
				Flash = o;
		}

		void setAni_Human_Efect (Ani_Human_Efect o)
		{
				human_efect = o;
		}


		void Start ()
		{
				//クラスが完成したタイミングで読み込む(EventListenertみたいで面白いかも)
				
				Time.timeScale = 1;
				// Created here rather than at the field, so ani_attack must not run before Start.
				attack_set_array = new ArrayList ();

				//アニメーションイベントのハンドラを登録
				ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
				// tk2d calls these handlers for frames that carry an event, passing the clip and
				// frame number; the handlers dispatch on clip.name and the frame's eventInfo
				// string.
				jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
				Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;

				Boomeran_pos = Boomeran.transform.position;

				// Kicks off the first routine; everything after this is driven by tween callbacks,
				// waits and animation events.
				Start_Animation ();
		}	


		// ステージスタート前
		private void Start_Animation ()
		{
				// Fades the sprite in with GoRGBA255, waits 1 s, walks the character to z 15 over
				// 2 s, waits another 1 s and only then starts the attack loop. Fiver_End calls
				// this again after a fever.
				if (!GameOver) {
						ani.AniSpriteAnimator.Play ("Run15");
						StartCoroutine (GoRGBA255 (ani.AniSprite, 2.0f, () => {
								Wait (1.0f, () => {
										Go.to (ani.transform, 2.0f, new GoTweenConfig ()
										.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
										.onComplete (theTween => {
												Wait (1.0f, () => {
														ani_attack ();
												});
										}));
								});
						}));
				}
		}


		// フィーバーターン終了直後アニメーション
		private void FeverEnd_Animation ()
		{
				// Plays the run clip, then after 1 s FeverEnd_Animation_nest sends the character
				// away to z 43 while darkening it; no new routine is started from here.
				if (!GameOver) {
						ani.AniSpriteAnimator.Play ("Run15");
						Wait (1.0f, FeverEnd_Animation_nest);
				}
		}


		// ステージ終了直後アニメーションロゴ消したとき
		private void Clear_Animation ()
		{
				if (!GameOver) {
						// Colliders are disabled first so the exit run cannot hit Armin;
						// FeverEnd_Animation_nest is skipped and Clear_Animation_nest also tells
						// Manager to show the clear text.
						Collider_Flg = false;
						ani.AniSpriteAnimator.Play ("Run15");
						Wait (1.0f, Clear_Animation_nest);
				}
		}


		//四人の攻撃アニメーションをインベンターから呼び出してくる
		//
		private void ani_attack() {
				// attack_setup already calls attack_next itself for helper and clear rows, which
				// moves now_attack_point to 1, so the call below only fires for a freshly filled
				// normal routine.
				if (!GameOver) {
						//変数や、Animationの準備をする。
						attack_setup();			
							
						//Animationをスタート
						if (now_attack_point == 0) attack_next();
				}
		}
		private void attack_setup() {
				//ゲームが終わっていなかったら
				if (!GameOver) {
						//Animation用のArrayを削除する
						attack_set_array.Clear();
						//Animationを何番目に行うかを決めておく。
						now_attack_point = 0;
						// Three cases: a normal random routine, a helper row when Support is set,
						// or a clear row when Clear_flg is set. The two flags are consumed here
						// and turned into Support_Anime or Clear_Anime, which attack_next checks
						// when the row ends.
						if (Clear_flg == false) {
								//雑魚描写
								if (Support == false) {
										// AnimeUp never goes below 0 in this class, so a normal
										// routine is always loaded here.
										if (AnimeUp >= 0) {
												// Random.Range with int arguments excludes the upper
												// bound, so this picks 0 to 10 among the 11
												// routines.
												attack_number_first = Random.Range(0, attacks0.Length);
												// Re-rolls until the pick differs from the previous
												// one; the pool must keep at least two routines or
												// this loop would never end.
												while (attack_number_first == attack_number_second) {
														attack_number_first = Random.Range(0, attacks0.Length);
												}
												// Remembered so the next call can avoid repeating
												// it.
												attack_number_second = attack_number_first;
												string[] attack_set = attacks0[attack_number_first];
												foreach (string attack in attack_set) {
														attack_set_array.Add(attack);
												}
										}
								//ヘルパー描写
								}else {
										Support = false;
										Support_Anime = true;
										Debug.Log(Foward_Support_Anime);
										// The row depends on where the last step left the
										// character; for example after Down(15) the value is 3,
										// giving the single step Stay_wait5f_Down.
										string[] attack_set = attacks_no[Foward_Support_Anime];
												foreach (string attack in attack_set) {
														attack_set_array.Add(attack);
												}
										// Starts the row at once, because ani_attack will not:
										// now_attack_point becomes 1 here.
										attack_next();
										return;
								}
						}else {
								//クリア時の アニメーション
								Clear_flg = false;
								Clear_Anime = true;
								// Same indexing as the helper branch, but with attacks_clear.
								string[] attack_set = attacks_clear[Foward_Support_Anime];
								foreach (string attack in attack_set) {
										attack_set_array.Add(attack);
								}
								attack_next();
								return;
						}
						
				}
		}
		/// <summary>
		/// Central step driver, called from every step's completion. It first checks for pending
		/// clear or fever requests, then either ends the routine or schedules the next step.
		/// </summary>
		private void attack_next() {
				//ゲームが終わっていなかったら
				if (!GameOver) {
						//もし、アニメーションが終わっていたら
						if (Clear_flg == false) {
								// A pending Support or Clear_flg request reaches attack_setup from
								// the else branches below, which throws away the unfinished steps
								// of the current routine.
								if (Support == false) {
										// When the list is used up: a normal routine loops back
										// into ani_attack for a new pick; a helper row sends
										// Wire_Action to Helper_Manager and starts nothing, so the
										// loop stays idle until Start_Animation runs again
										// (Fiver_End does so after 3 s); a clear row hands over to
										// Clear_Animation.
										if(now_attack_point == attack_set_array.Count) {
												//もし、クリアアニメーションでないなら
												if (Clear_Anime == false) {
														//もし、ヘルパーのアニメーションがffalseなら
														if(Support_Anime == false) {
																//再度、攻撃選択
																ani_attack();
														//ヘルパーのアニメーションだったら
														}else {
																Helper_Manager.SendMessage("Wire_Action");
																Support_Anime = false;
														}
												}else {
														Clear_Animation();
														Clear_Anime = false;
												}
										}else {
												//次のアニメーションがあるならば
												string attack = (string)attack_set_array[now_attack_point];
												// Invoke schedules the method by name instead of
												// calling it in place, so now_attack_point is
												// already advanced when the step runs and the step's
												// own attack_next call reads the following entry.
												Invoke(attack, 0.0f);
												now_attack_point ++;
										}
								}else {
										attack_setup();
								}
						}else {
								attack_setup();
						}
				}
		}		


		void Collider_False ()
		{
				// Switches off all six hit colliders, whatever Collider_Flg says; used after
				// landings and boomerang hits to end the hit window.
				Collider_C_Bottom.collider.enabled = false;
				Collider_L_Bottom.collider.enabled = false;
				Collider_R_Bottom.collider.enabled = false;
				Collider_C.collider.enabled = false;
				Collider_L.collider.enabled = false;
				Collider_R.collider.enabled = false;
		}


		// z = 指定
		private void Up (float upkyori)
		{
				if (!GameOver) {
						if (!FiverTime) {
								// Time shrinks as AnimeUp rises. Worked example from z 15 to z 2:
								// 13 units times 0.023076924 gives 0.3; divided by 1.5 at AnimeUp
								// 0 that is 0.2 s, divided by 2.5 at AnimeUp 4 it is 0.12 s.
								speed_up = AnimeUp * 0.25f + 1.5f;
								speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;				
								// Nothing moves and attack_next is not called while FiverTime is
								// true, so the routine waits at this step.
								Go.to (ani.transform, speed,
								new GoTweenConfig ()
								.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori))
								.onComplete (c => {
										//アニメを秒数がきたら
										Foward_Support_Anime = 0;
										//Animationのリストを更新
										attack_next();
								}));
						}
				}
		}

		private void UpPlayer() {
				if ((!GameOver) && (!FiverTime)) {
						audio.clip = sound_come;
						audio.Play ();
						// The clip choice matters because Run_Up and Run_Stay carry the Up_Start
						// and Up_Start_Stay frame events that actually call Up(2.0); UpPlayer
						// itself never advances the routine.
						if (ani.transform.position.z >= 15.0f) {
								//Run_Upはもとに戻らない
								ani.AniSpriteAnimator.Play ("Run_Up");
						}else {
								//Run_Stayはもとに戻る
								ani.AniSpriteAnimator.Play ("Run_Stay");
						}
				}
		}
		// z = 指定
		private void Down (float downPosition)
		{
				if (!GameOver) {
						// One second per 13 units of depth, independent of AnimeUp: from z 2 to 15
						// takes 1.0 s, from z 4 to 10 about 0.46 s.
						speed = (downPosition - ani.transform.position.z) * 0.07692308f;				
						Go.to (ani.transform, speed,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition))
						.onComplete (c => {
								//アニメを秒数がきたら
								if (downPosition == 15.0f) {
										// Only the two depths used by Down15 and Down10 set a row;
										// any other target keeps the previous value.
										Foward_Support_Anime = 3;
								}else if (downPosition == 10.0f) {
										Foward_Support_Anime = 0;
								}
								//Animationのリストを更新
								attack_next();
						}));
				}
		}
		private void Down_Support ()
		{
				if (!GameOver) {
						// Same 13-units-per-second rate as Down, but always to z 15 and without
						// touching Foward_Support_Anime.
						speed = (15.0f - ani.transform.position.z) * 0.07692308f;				
						ani.AniSpriteAnimator.Play ("Run_Back");
						Go.to (ani.transform, speed,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
						.onComplete (c => {
								//Animationのリストを更新
								attack_next();
						}));
				}
		}
		private void Down15 ()
		{
				if (!GameOver) {
						Down (15.0f);
						ani.AniSpriteAnimator.Play ("Run_Back");
				}
		}
		private void Down10 ()
		{
				if (!GameOver) {
						Down (10.0f);
						ani.AniSpriteAnimator.Play ("Run5");
				}
		}


		// z=15なら Run15、それ以外は Run5 にしてW秒まつ
		private void Stay(float wait_num) {
				if (!GameOver) {
						// Exact comparison: only a character tweened to exactly 15 plays Run15;
						// after Stay_wait01f_bug or Stay_wait05f_bug leave it at 15.1 the Run5
						// clip plays.
						if (ani.transform.position.z == 15.0f) {
								ani.AniSpriteAnimator.Play ("Run15");
						}else {
								ani.AniSpriteAnimator.Play ("Run5");
						}
						Wait(wait_num, delegate {
								Foward_Support_Anime = 4;
								//Animationのリストを更新
								attack_next();
						});
				}
		}

		private void Stay_wait03f() {
				Stay(0.3f);
		}
		private void Stay_wait05f() {
				Stay(0.5f);
		}
		private void Stay_wait1f() {
				Stay(1.0f);
		}
		private void Stay_wait2f() {
				Stay(2.0f);
		}
		/// <summary>
		/// Run15 is requested first, but Stay may switch it to Run5 straight away if z is not
		/// exactly 15.
		/// </summary>
		private void Stay_wait5f() {
				ani.AniSpriteAnimator.Play ("Run15");
				Stay(5f);
		}
		private void Stay_wait5f_Down() {
				Stay(5f);
		}
		private void Stay_wait01f() {
				ani.AniSpriteAnimator.Play ("Run15");
				Stay(0.5f);
		}
		private void Stay_wait01f_Down() {
				Stay(0.5f);
		}
		// z=15.1へ移動してW秒まつ
		private void Stay_wait01f_bug ()
		{
				// Moves to z 15.1 and advances after the same 0.1 s, without playing a clip of its
				// own.
				Go.to (ani.transform, 0.1f,
				new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f)));
				Wait (0.1f, delegate {
						Foward_Support_Anime = 2;
						//Animationのリストを更新
						attack_next();
				});		
		}
		private void Stay_wait05f_bug() {
				// Same as Stay_wait01f_bug but over 5 s; this is the last step of the attacks_no
				// row chosen by the value 4 that Stay leaves behind.
				Go.to (ani.transform, 5.0f,
				new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f)));
				Wait (5.0f, delegate {
						Foward_Support_Anime = 2;
						//Animationのリストを更新
						attack_next();
				});	
		}


		/// アニメのイベント起動
		private void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
		{
				// Grouped by clip name; the first group handles run clips (starting the advance,
				// the ray effect once per Speed_Up, screen shakes and footstep sound), the later
				// groups handle punches, double punches and the three boomerang phases.
				if (!GameOver) {
						//
						//データがRun_Up、もしくは、Run_Stayは、
						//
						if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								//Eventが Up_StartだったらUpの関数を実行
								if (frame.eventInfo == "Up_Start") {
										// Both Up events move the character to z 2; the Stay
										// variant switches to Run5 first.
										Up (2.0f);
								}
								if (frame.eventInfo == "Up_Start_Stay") {
										ani.AniSpriteAnimator.Play ("Run5");
										Up (2.0f);
								}
								// Ray_flg is set by Speed_Up and cleared here, so the ray effect
								// fires once per speed increase.
								if ( frame.eventInfo == "Ray_Cast" && Ray_flg == true ) {
										Efect_Ray.SendMessage ("EfectRay_Enabled_True");
										Ray_flg = false;
								}
								if ( frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1") {
										Manager.SendMessage ("Back_shock_once");								
								}
								if (frame.eventInfo == "Sound0") {
										Manager.SendMessage ("Sound_PlayAshi");								
								}
						}
		
						//
						//データがPunch、もしくは、Punch2だったらEbeantがpunch_divergingだったら
						//
						if (clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								if (frame.eventInfo == "Punch_diverging") {
										// Lane choice from Armin's x: between -1.25 and 1.25 is
										// the middle (0), below -1.25 the left (1), anything else
										// the right (2). At exactly -1.25 no branch matches and
										// Attack_Pos keeps its previous value.
										armin_pos = Armin.transform.position;
										Warning[3].SendMessage ("OnSound");	
										if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
												Attack_Pos = 0;
												Warning [1].transform.renderer.enabled = true;
										} else if (armin_pos.x < -1.25) {
												Attack_Pos = 1;
												Warning [0].transform.renderer.enabled = true;
										} else if (armin_pos.x > -1.25) {
												Attack_Pos = 2;
												Warning [2].transform.renderer.enabled = true;
										}
								}
						
								//punch_changeだったら、
								if (frame.eventInfo == "punch_change") {
										Warning[3].SendMessage ("OffSound");	// warning　オフ 
										// The warning markers stay lit from Punch_diverging until
										// this frame, which is when the hit actually lands.
										for(int Warning_cnt = 0 ; Warning_cnt <= 2 ; Warning_cnt++){
												Warning [Warning_cnt].transform.renderer.enabled = false;
										}
										if (Attack_Pos == 0) {
												// The middle lane has three clip variants picked by
												// Camera_Pos: 0 plays Punch_C, 1 plays Punch_R and 2
												// plays Punch_L.
												if (Camera_Pos == 0) {	//とりあえずCenterではないならというしょり
														ani.AniSpriteAnimator.Play ("Punch_C");
												} else if (Camera_Pos == 1) {
														ani.AniSpriteAnimator.Play ("Punch_R");
												} else if (Camera_Pos == 2) {
														ani.AniSpriteAnimator.Play ("Punch_L");
												}
												// Only the lane's collider is switched on;
												// Punch_jimen switches the three upper ones off
												// again 0.25 s later.
												if (Collider_Flg == true) {
														Collider_C.collider.enabled = true;
												}
												Punch_jimen (0);
										} else if (Attack_Pos == 1) {
												ani.AniSpriteAnimator.Play ("Punch_L");
												if (Collider_Flg == true) {
														Collider_L.collider.enabled = true;
												}
												Punch_jimen (1);
										} else if (Attack_Pos == 2) {
												ani.AniSpriteAnimator.Play ("Punch_R");
												if (Collider_Flg == true) {
														Collider_R.collider.enabled = true;
												}
												Punch_jimen (2);
										}
								}
						}
		
						//
						//Punch_Back
						//
						if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);					
								//Backのとき
								if (frame.eventInfo == "Back_shock_once") {
										Manager.SendMessage ("Back_shock_once");
								}	
								// The hit clip plays its own punch_back event to switch into the
								// retreat clip, whose punch_end event then advances the routine
								// through Punch_end.
								if (frame.eventInfo == "punch_back") {
										ani.AniSpriteAnimator.Play ("Punch_Back");
								}
								// This is where punch steps hand control back: without a punch_end
								// frame event in the clip the routine would stall.
								if (frame.eventInfo == "punch_end") {
										Punch_end ();
								}
						}
				
						//
						//データがDoublePunch、もしくは、DoublePunch2だったらEbeantがpunch_divergingだったら
						//
						if (clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2") {
								// Same lane logic as single punches, but the hand is taken from
								// the clip name, so DoublePunch and DoublePunch2 each produce
								// their own hit.
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								if (frame.eventInfo == "Punch_diverging") {
										armin_pos = Armin.transform.position;
										Warning[3].SendMessage ("OnSound");	
										if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
												Attack_Pos = 0;
												Warning [1].transform.renderer.enabled = true;
										} else if (armin_pos.x < -1.25) {
												Attack_Pos = 1;
												Warning [0].transform.renderer.enabled = true;
										} else if (armin_pos.x > -1.25) {
												Attack_Pos = 2;
												Warning [2].transform.renderer.enabled = true;
										}
								}
				
								//punch_changeだったら、
								if (frame.eventInfo == "punch_change") {
										Warning[3].SendMessage ("OffSound");	// warning　オフ
										for(int Warning_cnt = 0 ; Warning_cnt <= 2 ; Warning_cnt++){
												Warning [Warning_cnt].transform.renderer.enabled = false;
										}

										//ぶきが右手だったら
										if ( clip.name == "Double_RPunch" || clip.name == "Double_RPunch2" ){
												if (Attack_Pos == 0) {
														if (Camera_Pos == 0) {	//とりあえずCenterではないならというしょり
																ani.AniSpriteAnimator.Play ("Double_RPunch_C");
														} else if (Camera_Pos == 1) {
																ani.AniSpriteAnimator.Play ("Double_RPunch_R");
														} else if (Camera_Pos == 2) {
																ani.AniSpriteAnimator.Play ("Double_RPunch_L");
														}
														if (Collider_Flg == true) {
																Collider_C.collider.enabled = true;
														}
														Punch_jimen (0);
												} else if (Attack_Pos == 1) {
														ani.AniSpriteAnimator.Play ("Double_RPunch_L");
														if (Collider_Flg == true) {
																Collider_L.collider.enabled = true;
														}
														Punch_jimen (1);
												} else if (Attack_Pos == 2) {
														ani.AniSpriteAnimator.Play ("Double_RPunch_R");
														if (Collider_Flg == true) {
																Collider_R.collider.enabled = true;
														}
														Punch_jimen (2);
												}
										}

										//ぶきが左手だったら
										if ( clip.name == "Double_LPunch" || clip.name == "Double_LPunch2" ){
												if (Attack_Pos == 0) {
														if (Camera_Pos == 0) {	//とりあえずCenterではないならというしょり
																ani.AniSpriteAnimator.Play ("Double_LPunch_C");
														} else if (Camera_Pos == 1) {
																ani.AniSpriteAnimator.Play ("Double_LPunch_R");
														} else if (Camera_Pos == 2) {
																ani.AniSpriteAnimator.Play ("Double_LPunch_L");
														}
														if (Collider_Flg == true) {
																Collider_C.collider.enabled = true;
														}
														Punch_jimen (0);
												} else if (Attack_Pos == 1) {
														ani.AniSpriteAnimator.Play ("Double_LPunch_L");
														if (Collider_Flg == true) {
																Collider_L.collider.enabled = true;
														}
														Punch_jimen (1);
												} else if (Attack_Pos == 2) {
														ani.AniSpriteAnimator.Play ("Double_LPunch_R");
														if (Collider_Flg == true) {
																Collider_R.collider.enabled = true;
														}
														Punch_jimen (2);
												}
										}
								}
						}
		
						//
						//Punch_Back
						//
						if (clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || 
					    			clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);					
								//Backのとき
								if (frame.eventInfo == "Back_shock_once") {
										Manager.SendMessage ("Back_shock_once");
								}	
								if (frame.eventInfo == "punch_back") {
										// The retreat clip follows the hand: any left-hand hit
										// clip goes to DoublePunch_L_Back, every other clip in
										// this group to DoublePunch_R_Back.
										if ( clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" ){
												ani.AniSpriteAnimator.Play ("DoublePunch_L_Back");
										}else{
												ani.AniSpriteAnimator.Play ("DoublePunch_R_Back");
										}
								}
								if (frame.eventInfo == "punch_end") {
										Punch_end ();
								}
						}
		
		
						//
						// Boomeranアニメターン
						//
						// ブーメランターンアニメ１
						if (clip.name == "Boomeran_Motion1") {
								// Single boomerang: Motion1 shows the weapon, Motion2 spins it
								// through fixed poses, Motion3 throws it, and the thrown flight in
								// Boomeran_Rotation finishes the step.
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// go_Motion2になったら
								if (frame.eventInfo == "Go_Motion2") {
										ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
										Boomeran.transform.renderer.enabled = true;
										Boomeran.SendMessage ("OnSound");	
								}
						}
						// ブーメランターンアニメ２
						if (clip.name == "Boomeran_Motion2") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// ポジション 0
								if (frame.eventInfo == "boopos0") {
										Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
								}
								// ポジション 1
								if (frame.eventInfo == "boopos1") {
										Boomeran.transform.position = new Vector3 (-1.0f, -1.25f, 14.0f);
								}
								// ポジション 2
								if (frame.eventInfo == "boopos2") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.25f, 14.0f);
								}
								// ポジション 3
								if (frame.eventInfo == "boopos3") {
										Boomeran.transform.position = new Vector3 (-1.05f, -0.85f, 14.0f);
								}
								// ポジション 4
								if (frame.eventInfo == "boopos4") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.35f, 14.0f);
								}
								// ポジション 5
								if (frame.eventInfo == "boopos5") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.3f, 14.0f);
								}
								// ループが2になったら
								if (frame.eventInfo == "Loop_cnt") {
										// With the counter starting at 0, the first two Loop_cnt
										// events only count and the third moves on, so the spin
										// loop plays about three times.
										if (Boomeran_Cnt < 2) {
												Boomeran_Cnt ++;
										}else{
												// Before the throw the weapon is hidden and reset to
												// its launch pose (position, 115° roll, 1.5 scale),
												// which Boomeran_Rotation tweens from.
												ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
												Boomeran_Cnt = 0;
												Boomeran.transform.renderer.enabled = false;
												Boomeran.transform.position = new Vector3 (0.0f, -2.0f, 14.0f);;
												Boomeran.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 115.0f);
												Boomeran.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
										}
								}
						}
						// ブーメランターンアニメ３
						if (clip.name == "Boomeran_Motion3") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// 投げる手を表示
								if (frame.eventInfo == "Throw_OnDisp") {
										// The throwing hand is shown only between Throw_OnDisp and
										// Throw_Hidden; at Throw_Hidden the weapon takes its
										// place.
										Throw.transform.renderer.enabled = true;
								}
								// 投げる手を解除
								if (frame.eventInfo == "Throw_Hidden") {
										Boomeran.SendMessage ("OnSound2");	
										Throw.transform.renderer.enabled = false;
										Boomeran.transform.renderer.enabled = true;
										// The flight and the character's recoil run in parallel;
										// only the flight calls attack_next.
										StartCoroutine (Boomeran_Rotation ());
										StartCoroutine (Boomeran_AniBack ());
								}
						}
			
						// ブーメランターンアニメに行く(バグ対策)LR
						if (clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1") {
								// Double boomerang first phase; the L and R clips each carry their
								// own Go_Motion event name, so both can share this block.
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// ブーメランターンアニメに行くはずのL
								if (frame.eventInfo == "Go_MotionL2") {
										//ターンアニメL
										ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M2");	
										//Anime音
										Boomeran.transform.renderer.enabled = true;
										Boomeran.SendMessage ("OnSound");	
								}
								// ブーメランターンアニメに行くはずのR
								if (frame.eventInfo == "Go_MotionR2") {
										//ターンアニメR
										ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M2");	
										//Anime音
										Boomeran_R.transform.renderer.enabled = true;
										// The sound goes to Boomeran even on the right side,
										// because the sound messages in this class are only sent
										// to Boomeran.
										Boomeran.SendMessage ("OnSound");	
								}
						}
				
						// ブーメランターンアニメ２(ダブル)L
						if (clip.name == "DoubleBoomeran_L-M2") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// ポジション 0
								if (frame.eventInfo == "boopos0") {
										Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
								}
								// ポジション 1
								if (frame.eventInfo == "boopos1") {
										Boomeran.transform.position = new Vector3 (-1.0f, -1.25f, 14.0f);
								}
								// ポジション 2
								if (frame.eventInfo == "boopos2") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.25f, 14.0f);
								}
								// ポジション 3
								if (frame.eventInfo == "boopos3") {
										Boomeran.transform.position = new Vector3 (-1.05f, -0.85f, 14.0f);
								}
								// ポジション 4
								if (frame.eventInfo == "boopos4") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.35f, 14.0f);
								}
								// ポジション 5
								if (frame.eventInfo == "boopos5") {
										Boomeran.transform.position = new Vector3 (-1.05f, -1.3f, 14.0f);
								}
								if (frame.eventInfo == "Go_MotionL3") {
										ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M3");
										Boomeran.transform.renderer.enabled = false;
										Boomeran.transform.position = new Vector3 (0.0f, -2.0f, 14.0f);;
										Boomeran.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 115.0f);
										Boomeran.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
								}
						} 
				
						// ブーメランターンアニメ２(ダブル)R
						if (clip.name == "DoubleBoomeran_R-M2") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// ポジション 0
								if (frame.eventInfo == "boopos0") {
										Boomeran_R.transform.position = new Vector3 (1.05f, -0.19f, 14.0f);
								}
								// ポジション 1
								if (frame.eventInfo == "boopos1") {
										Boomeran_R.transform.position = new Vector3 (1.0f, -1.25f, 14.0f);
								}
								// ポジション 2
								if (frame.eventInfo == "boopos2") {
										Boomeran_R.transform.position = new Vector3 (1.05f, -1.25f, 14.0f);
								}
								// ポジション 3
								if (frame.eventInfo == "boopos3") {
										Boomeran_R.transform.position = new Vector3 (1.05f, -0.85f, 14.0f);
								}
								// ポジション 4
								if (frame.eventInfo == "boopos4") {
										Boomeran_R.transform.position = new Vector3 (1.05f, -1.35f, 14.0f);
								}
								// ポジション 5
								if (frame.eventInfo == "boopos5") {
										Boomeran_R.transform.position = new Vector3 (1.05f, -1.3f, 14.0f);
								}
								if (frame.eventInfo == "Go_MotionR3") {
										ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M3");
										Boomeran_R.transform.renderer.enabled = false;
										Boomeran_R.transform.position = new Vector3 (0.0f, -2.0f, 14.0f);;
										Boomeran_R.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 255.0f);
										Boomeran_R.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
								}
						}
				
						// ブーメランターンアニメ３LR存在する
						if (clip.name == "DoubleBoomeran_R-M3" || clip.name == "DoubleBoomeran_L-M3") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// 投げる手を表示
								if (frame.eventInfo == "Throw_OnDisp") {
										// BoomeranAtPos set by the DoubleBoomeran start coroutines
										// decides which hand and which weapon are used.
										if (BoomeranAtPos == 0) {
												Throw.transform.renderer.enabled = true;
										} else {
												Throw_R.transform.renderer.enabled = true;
										}
								}
								// 投げる手を解除
								if (frame.eventInfo == "Throw_Hidden") {
										Boomeran.SendMessage ("OnSound2");	
										// Each side starts its own flight coroutine; both end by
										// calling attack_next, and Boomeran_AniBack pushes the
										// character back in parallel.
										if (BoomeranAtPos == 0) {
												Throw.transform.renderer.enabled = false;
												Boomeran.transform.renderer.enabled = true;
												StartCoroutine (Boomeran_Rotation_L ());
										} else {
												Throw_R.transform.renderer.enabled = false;
												Boomeran_R.transform.renderer.enabled = true;
												StartCoroutine (Boomeran_Rotation_R ());
										}
										StartCoroutine (Boomeran_AniBack ());
								}
						}
			
			
				}
		}

		/// <summary>
		/// Only the Jump_Stand frame of the jump effect clip matters: it stops the character's
		/// current clip, plays the standing pose and starts the effect's fade.
		/// </summary>
		private void EfectAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
		{
				if (!GameOver) {
						// データがJump_Efect
						if (clip.name == "Jump_Efect") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// 突っ立ちモーションに変わったとき
								if (frame.eventInfo == "Jump_Stand") {
										// Stopping first makes Jump_Stand restart even if another
										// clip is in the middle of playing.
										ani.AniSpriteAnimator.Stop ();
										ani.AniSpriteAnimator.Play ("Jump_Stand");
										JumpEfect.SendMessage ("Transparent_Start");
								}
						}
				}
		}
		
		private void Jump ()
		{
				if (!GameOver) {
						StartCoroutine (JumpStart ());
				}
		}				
		/// <summary>
		/// Jump timeline: a short wait, a step forward of 6 units in z, a crouch to y -4, a rise to
		/// y 20 off screen, then a lane choice, shadow and warnings, and finally anim_fall after a
		/// delay. All durations shrink with AnimeUp.
		/// </summary>
		IEnumerator JumpStart ()
		{
				if (!GameOver) {
						int Reading_Animation_Num = 1;
						// 0.2 s at AnimeUp 0 down to 0 s at AnimeUp 4.
						jump_yieldTime =  Reading_Animation_Num * 0.2f - AnimeUp * 0.05f;
						yield return new WaitForSeconds (0.2f);
						Go.to (ani.transform, jump_yieldTime,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6.0f)));
						yield return new WaitForSeconds (jump_yieldTime);
						audio.clip = sound_jump;
						audio.Play ();
						ani.AniSpriteAnimator.Play ("Jump_Before");
						jump_speed = Reading_Animation_Num * 0.5f - AnimeUp * 0.025f;
						// The crouch takes one thirteenth of jump_speed and the rise the rest: at
						// AnimeUp 0, 0.5 s becomes about 0.038 s crouch and 0.462 s rise.
						jump_change_speed = jump_speed / 26.0f * 2.0f;
						jump_speed = jump_speed - jump_change_speed;
						Go.to (ani.transform, jump_change_speed,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, -4.0f, ani.transform.position.z))
						.onComplete (theTween => {
								ani.AniSpriteAnimator.Play ("Jump_Start");
						}));
						yield return new WaitForSeconds (jump_change_speed);
						Go.to (ani.transform, jump_speed,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, 20.0f, ani.transform.position.z))
						.onComplete (theTween => {
								audio.clip = sound_fall;
								audio.Play ();
								armin_pos = Armin.transform.position;
								// Landing lanes cover two lanes each: 3 hits middle and right, 4
								// hits middle and left. A middle Armin gets either one at random
								// (Random.Range(3, 5) gives 3 or 4); a left Armin gets 4 and a
								// right one gets 3.
								if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
										Attack_Pos = Random.Range (3, 5);
								} else if (armin_pos.x < -1.25) {
										Attack_Pos = 4;
								} else if (armin_pos.x > -1.25) {
										Attack_Pos = 3;
								}
								// The shadow grows 3.5 times over 0.5 s at AnimeUp 0, or 0.3 s at
								// AnimeUp 4, as the landing warning.
								shadow_speed = Reading_Animation_Num * 0.5f - AnimeUp * 0.05f;
								shadow.transform.renderer.enabled = true;
								Go.to (shadow.transform, shadow_speed,
								new GoTweenConfig ()
								.scale (shadow.transform.lossyScale * 3.5f));
								Warning [3].SendMessage ("OnSound");	// warning　オン　入れないとならんラジ
								if (Attack_Pos == 3) {
										Warning [1].transform.renderer.enabled = true;
										Warning [2].transform.renderer.enabled = true;
										// The character is placed above the landing spot at z -1
										// while off screen, so the following Jump_Down step starts
										// from z -1 and recentres x to 0.
										shadow.transform.position = new Vector3 (1.0f, shadow.transform.position.y, shadow.transform.position.z);
										ani.transform.position = new Vector3 (1.0f, 15.0f, -1.0f);
								} else if (Attack_Pos == 4) {
										Warning [0].transform.renderer.enabled = true;
										Warning [1].transform.renderer.enabled = true;
										shadow.transform.position = new Vector3 (-1.0f, shadow.transform.position.y, shadow.transform.position.z);
										ani.transform.position = new Vector3 (-1.0f, 15.0f, -1.0f);
								}
								// Hang time before the drop: 0.6 s at AnimeUp 0 down to 0.3 s at
								// AnimeUp 4.
								jump_yieldTime = Reading_Animation_Num * 0.6f - AnimeUp * 0.075f;
								Wait (jump_yieldTime, delegate {
										anim_fall ();
								});
						}));
						// The coroutine ends here; the tween callbacks and Wait carry the jump on
						// to anim_fall and Jump_jimen.
						yield return 0;
				}
		}
		private void Jump_Second ()
		{
				if (!GameOver) {
						StartCoroutine (JumpStart_Second ());
				}
		}				
		/// <summary>
		/// Second jump in a chain: no step forward in z and a shorter start wait; the rest matches
		/// JumpStart, including the lane choice and the drop through anim_fall.
		/// </summary>
		IEnumerator JumpStart_Second ()
		{
				if (!GameOver) {
						int Reading_Animation_Num = 1;
						jump_yieldTime = Reading_Animation_Num * 0.2f - AnimeUp * 0.05f;
						yield return new WaitForSeconds (0.1f);
						jump_speed = Reading_Animation_Num * 0.5f - AnimeUp * 0.025f;
						jump_change_speed = jump_speed / 26.0f * 2.0f;
						jump_speed = jump_speed - jump_change_speed;
						audio.clip = sound_jump;
						audio.Play ();
						Go.to (ani.transform, jump_change_speed,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, -4.0f, ani.transform.position.z))
						.onComplete (theTween => {
								ani.AniSpriteAnimator.Play ("Jump_Start");
						}));
						yield return new WaitForSeconds (jump_change_speed);
						Go.to (ani.transform, jump_speed,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, 20.0f, ani.transform.position.z))
						.onComplete (theTween => {
								audio.clip = sound_fall;
								audio.Play ();
								armin_pos = Armin.transform.position;
								if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
										Attack_Pos = Random.Range (3, 5);
								} else if (armin_pos.x < -1.25) {
										Attack_Pos = 4;
								} else if (armin_pos.x > -1.25) {
										Attack_Pos = 3;
								}
								shadow_speed = Reading_Animation_Num * 0.5f - AnimeUp * 0.05f;
								shadow.transform.renderer.enabled = true;
								Go.to (shadow.transform, shadow_speed,
								new GoTweenConfig ()
								.scale (shadow.transform.lossyScale * 3.5f));
								Warning [3].SendMessage ("OnSound");	// warning　オン　入れないとならんラジ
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
								jump_yieldTime = Reading_Animation_Num * 0.6f - AnimeUp * 0.075f;
								Wait (jump_yieldTime, delegate {
										anim_fall ();
								});
						}));
						yield return 0;
				}
		}
		private void anim_fall ()
		{
				// Drops to y -6 in 0.2 s. Jump_jimen runs 0.05 s after touchdown and the landing
				// colliders switch on at 0.245 s; Jump_jimen's Collider_False fires at 0.35 s,
				// leaving a hit window of about 0.105 s.
				if (!GameOver) {
						Warning [3].SendMessage ("OffSound");	// warning　オフ がしめないと止まらんラジ
						for(int Warning_cnt = 0 ; Warning_cnt <= 2 ; Warning_cnt++){
								Warning [Warning_cnt].transform.renderer.enabled = false;
						}
						ani.AniSpriteAnimator.Play ("Jump_Foot1");
						Go.to (ani.transform, 0.2f,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, -6.0f, ani.transform.position.z))
						.onComplete (theTween => {
								ani.AniSpriteAnimator.Play ("Jump_Foot2");
								Wait (0.05f, delegate {
										Jump_jimen ();
								});
								Wait (0.245f, delegate {
						
										// Only lanes 3 and 4 enable colliders here, so the landing
										// hits only when Attack_Pos was set by a jump.
										if (Attack_Pos == 3 && Collider_Flg == true) {
												Collider_C.collider.enabled = true;
												Collider_R.collider.enabled = true;
										}			
										if (Attack_Pos == 4 && Collider_Flg == true) {
												Collider_C.collider.enabled = true;
												Collider_L.collider.enabled = true;
										}
								});
						}));
				}
		}
		
		// jump 押した時1回のみ呼ばれるぶん
		private void Jump_jimen ()
		{
				if (!GameOver) {
						// Resets mud and smoke to ground height and full opacity before they are
						// shown again, since earlier effects may have changed them.
						Mud.transform.position = new Vector3 (Mud.transform.position.x, -7f, 0);
			
						Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);				
						SmokeSprite.color = new Color (1, 1, 1, 1);
			
						Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7f, -1f);
						Mud.transform.renderer.enabled = true;
						Smoke.transform.renderer.enabled = true;
			
						// The landing lane (3 or 4) is sent to the mud and smoke effects and to
						// any item request.
						Send_Pos = Attack_Pos;
						Mud.SendMessage ("Mud_Punishing", Send_Pos);
						Smoke.SendMessage ("Scale_Bigger", Send_Pos);
						shadow.transform.renderer.enabled = false;
						Go.to (shadow.transform, 1.0f,
							new GoTweenConfig ()
							.scale (new Vector3 (1.0f, 1.0f, 1.0f)));
			
						// Armin's controller, the main camera and Manager each get their landing
						// reaction message here.
						Armin_Controller.SendMessage ("Jump_while");
						Camera.main.SendMessage ("GoUp");
						Manager.SendMessage ("Back_shock_H");
						JumpEfect.SendMessage ("Renderer_True");
						// Item request shared by all hit types: the first landed hit after
						// Item_Come sends the lane to Manager, using the second message once
						// Bulet_gold is set.
						if (Item_flg == true) {
								//Itemは3,5,7,9
								if (Bulet_gold == false) {
										Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
										Item_flg = false;
								} else {
										Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
										Item_flg = false;
								}
						}
						// The routine advances right at landing, so the next step (a Jump_Down or
						// Jump_Second) starts while the effects and the hit window are still
						// running.
						Foward_Support_Anime = 1;
						attack_next();
						// Ends the landing hit window.
						Wait (0.3f, delegate {
								Collider_False ();
						});
				}
		}
		
		// z = 指定
		private void Jump_Down (float downPosition)
		{
				if (!GameOver) {								
						// 0.085 s per unit of depth: from the z -1 left by a jump, Jump_Down(15)
						// takes 16 × 0.085 = 1.36 s. Unlike Down, this also brings x back to 0.
						speed = (downPosition - ani.transform.position.z) * 0.085f;
						Go.to (ani.transform, speed,
						new GoTweenConfig ()
						.position (new Vector3 (0.0f, ani.transform.position.y, downPosition))
						.onComplete (c => {
								//アニメを秒数がきたら
						if (downPosition == 15.0f) {					
										// Only the 15 and 10 targets set a row; Jump_Down5 keeps
										// the previous value.
										Foward_Support_Anime = 2;
								}else if (downPosition == 10.0f) {
										Foward_Support_Anime = 1;
								}
								attack_next();
						}));
				}
		}
		
		// z = 指定
		private void Jump_Down_Support ()
		{
				if (!GameOver) {
						speed = (15.0f - ani.transform.position.z) * 0.075f;
						// Tells the jump effect the depth it returns to; the same message is sent
						// by the Jump_Down steps with their own depths.
						JumpEfect.SendMessage ("Up_Distance", 15.0f);//Up_Distanceで数値を決めた場合この数字が初めのポジションとなる
						Go.to (ani.transform, speed,
						new GoTweenConfig ()
						.position (new Vector3 (0.0f, ani.transform.position.y, 15.0f))
						.onComplete (c => {
								//アニメを秒数がきたら
								attack_next();
						}));
				}
		}
		
		// z = 指定
		private void Jump_Down15 ()
		{
				if (!GameOver) {
						Jump_Down (15.0f);
						JumpEfect.SendMessage ("Up_Distance", 15.0f);//Up_Distanceで数値を決めた場合この数字が初めのポジションとなる
				}
		}
		
		// z = 指定
		private void Jump_Down10 ()
		{
				if (!GameOver) {
						Jump_Down (10.0f);
						JumpEfect.SendMessage ("Up_Distance", 10.0f);//Up_Distanceで数値を決めた場合この数字が初めのポジションとなる
				}
		}
		
		// z = 指定
		private void Jump_Down5 ()
		{
				if (!GameOver) {
						Jump_Down (5.0f);
						JumpEfect.SendMessage ("Up_Distance", 5.0f);
				}
		}
		
		//
		// Punch
		//
		// カメラの位置
		private void Punch_Center ()
		{
				// Camera position setters, reached only by name (for example through SendMessage);
				// they change which middle-lane punch clip plays.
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
		private void Punch2 ()
		{
				if (!GameOver) {
						StartCoroutine (PunchStart2 ());
				}
		}
		private void Punch3 ()
		{
				if (!GameOver) {
						StartCoroutine (PunchStart3 ());
				}
		}
		
		/// <summary>
		/// All three punch starters play a clip and chain three z tweens: a jump to 1, a drift to
		/// 3, then a move back. The clip's frame events do the hit and call Punch_end.
		/// </summary>
		public IEnumerator PunchStart ()
		{
				if (!GameOver) {
						int Reading_Animation_Num = 1;
						// 0.72 s at AnimeUp 0, down to 0.52 s at AnimeUp 4; the last leg takes 0.6
						// s less, for example 0.12 s at AnimeUp 0.
						punch_yieldTime = Reading_Animation_Num * 0.72f - AnimeUp * 0.05f;
						yield return new WaitForSeconds (0.5f);
			
						ani.AniSpriteAnimator.Play ("Punch2");			
						GoTween retreat1 = Go.to (ani.transform, 0.05f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
						GoTween retreat2 = Go.to (ani.transform, punch_yieldTime,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f)));
							
						// A GoTweenChain plays its appended tweens one after the other, so each
						// leg starts from where the previous one ends.
						GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.6f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 8.0f)));
			
						GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3);			
						chain.play ();
				}
		}	
		public IEnumerator PunchStart2 ()
		{
				if (!GameOver) {
						int Reading_Animation_Num = 1;
						// 0.6 s at AnimeUp 0 down to 0.4 s at AnimeUp 4; the last leg, to z 4,
						// takes 0.5 s less.
						punch_yieldTime = Reading_Animation_Num * 0.6f - AnimeUp * 0.05f;
						yield return new WaitForSeconds (0.2f);
			
						ani.AniSpriteAnimator.Play ("Punch2");
						GoTween retreat1 = Go.to (ani.transform, 0.05f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
						GoTween retreat2 = Go.to (ani.transform, punch_yieldTime,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f)));
						GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.5f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4.0f)));
			
						GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3);			
						chain.play ();
				}
		}	
		public IEnumerator PunchStart3 ()
		{
				if (!GameOver) {
						int Reading_Animation_Num = 1;
						// 0.4 s at AnimeUp 0 down to 0.2 s; no start delay, so a Punch3 following
						// Punch2 begins as soon as it is invoked.
						punch_yieldTime = Reading_Animation_Num * 0.4f - AnimeUp * 0.05f;
						yield return new WaitForSeconds (0f);
			
						ani.AniSpriteAnimator.Play ("Punch3");
						GoTween retreat1 = Go.to (ani.transform, 0.05f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
						GoTween retreat2 = Go.to (ani.transform, punch_yieldTime,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f)));
						GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.3f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4.0f)));
			
						GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3);			
						chain.play ();
				}
		}	
		
		// Doublepunch
		private void DoublePunch ()
		{
				if (!GameOver) {
						StartCoroutine (DoublePunchStart ());
				}
		}
		private IEnumerator DoublePunchStart ()
		{
				if (!GameOver) {
						int Reading_Animation_Num = 1;
						punch_yieldTime = Reading_Animation_Num * 0.3f;
						yield return new WaitForSeconds (0.01f);
			
						// Random.Range(0, 2) gives 0 or 1: 0 throws the right hand first, and
						// DoublePunch2 then throws the left.
						PunchAtPos = Random.Range (0, 2);
						if (PunchAtPos == 0) {
								ani.AniSpriteAnimator.Play ("Double_RPunch2");
						} else {
								ani.AniSpriteAnimator.Play ("Double_LPunch2");
						}
						GoTween retreat1 = Go.to (ani.transform, 0.03f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
						GoTween retreat2 = Go.to (ani.transform, punch_yieldTime + 0.1f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f)));
			
						GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2);			
						chain.play ();
				}
		}
		
		private void DoublePunch2 ()
		{
				if (!GameOver) {
						punch_yieldTime = 0.2f;
						// Reads PunchAtPos from DoublePunch, so it has to follow DoublePunch in a
						// routine to get the opposite hand.
						if (PunchAtPos == 1) {
								ani.AniSpriteAnimator.Play ("Double_RPunch2");
						} else {
								ani.AniSpriteAnimator.Play ("Double_LPunch2");
						}
						GoTween retreat1 = Go.to (ani.transform, 0.02f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
						GoTween retreat2 = Go.to (ani.transform, punch_yieldTime + 0.1f,
							new GoTweenConfig ()
							.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f)));
			
						GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2);			
						chain.play ();
				}
		}
		
		// punch 押した時1回のみ呼ばれるぶん
		private void Punch_jimen (int Attack_Pos)
		{
				if (!GameOver) {
						audio.clip = sound_hand;
						audio.Play ();
						// The parameter shadows the Attack_Pos field; the value passed in is the
						// lane chosen in the punch_change handler.
						Send_Pos = Attack_Pos;
						Mud.transform.position = new Vector3 (Mud.transform.position.x, -7f, 1);
						Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
						SmokeSprite.color = new Color (1, 1, 1, 1);
						Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7f, 0);
			
						Mud.transform.renderer.enabled = true;
						Smoke.transform.renderer.enabled = true;
						Mud.SendMessage ("Mud_Punishing", Send_Pos);
						Smoke.SendMessage ("Scale_Bigger", Send_Pos);
						// After 0.25 s the item request is made and the three upper colliders are
						// switched off, ending the punch hit window.
						Wait (0.25f, delegate {
								if (Item_flg == true) {
										//Itemは3,5,7,9
										if (Bulet_gold == false) {
												Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
												Item_flg = false;
										} else {
												Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
												Item_flg = false;
										}
								}
								Collider_C.collider.enabled = false;
								Collider_L.collider.enabled = false;
								Collider_R.collider.enabled = false;
						});
				}
		}
		
		// パンチ終了
		private void Punch_end ()
		{
				if (!GameOver) {
						// Called from the punch_end frame event; this is how punch steps advance
						// the routine.
						Foward_Support_Anime = 0;
						attack_next();
				}
		}
		
		private void Punch_Down ()
		{
				if (!GameOver) {
						// Retreat to z 15 taking 0.2 s less than the last punch_yieldTime: after
						// Punch3 at AnimeUp 0 (0.4 s) this takes 0.2 s.
						ani.AniSpriteAnimator.Play ("Punch_Run_Back");
						Go.to (ani.transform, punch_yieldTime - 0.2f,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
						.onComplete (theTween => {
								Foward_Support_Anime = 3;
								attack_next();
						}));
				}
		}
		
		private void DoublePunch_Down ()
		{
				if (!GameOver) {
						ani.AniSpriteAnimator.Play ("Punch_Run_Back");
						// Takes 0.2 s more than the last punch_yieldTime; DoublePunch2 sets that
						// to 0.2, so the retreat takes 0.4 s.
						Go.to (ani.transform, punch_yieldTime + 0.2f,
						new GoTweenConfig ()
						.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
						.onComplete (theTween => {
								Foward_Support_Anime = 3;
								attack_next();
						}));
				}
		}
		
		//
		// Charged
		//
		// 通常のブーメランアタック
		private void Boomeran_Animetion ()
		{
				if (!GameOver) {
						StartCoroutine (Boomeran_Start ());
				}
		}
				
		public IEnumerator Boomeran_Start ()
		{
				// Only starts the Motion1 clip after 0.2 s; the rest of the boomerang is driven by
				// its frame events.
				yield return new WaitForSeconds (0.2f);
				ani.AniSpriteAnimator.Play ("Boomeran_Motion1");				
		}				
		public IEnumerator Boomeran_AniBack ()
		{
				// Recoil: back to z 21 in 0.45 s, then to z 15 in 0.15 s with the run clip.
				speed = 0.45000002f;
				Go.to (ani.transform, speed,
				new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 21.0f)));
				yield return new WaitForSeconds (speed);
				speed = 0.15f;
				ani.AniSpriteAnimator.Play ("Run15");
				Go.to (ani.transform, speed,
				new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f)));
		}

		
		
		public IEnumerator Boomeran_Rotation ()
		{
				// All three lane markers light, since this single boomerang sweeps every lane with
				// the bottom colliders.
				Warning [3].SendMessage ("OnSound");	// warning　オン　入れないとならんラジ
				for(int Warning_cnt = 0 ; Warning_cnt <= 2 ; Warning_cnt++){
						Warning [Warning_cnt].transform.renderer.enabled = true;
				}
		
				// 0.22 s per leg at AnimeUp 0 down to 0.20 s at AnimeUp 4. Each leg waits its own
				// duration before the next starts, so the three legs run one after another.
				boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;
				Go.to (Boomeran.transform, boomeran_yieldTime,
				new GoTweenConfig ()
				.position (new Vector3 (0.0f, -4.0f, 7.5f))
				.rotation (new Vector3 (0.0f, 0.0f, 147.5f))		
				.scale (new Vector3 (2.0f, 2.0f, 1.0f)));
				yield return new WaitForSeconds (boomeran_yieldTime);
				Go.to (Boomeran.transform, boomeran_yieldTime,
				new GoTweenConfig ()
				.position (new Vector3 (0.0f, -6.0f, 1.0f))
				.rotation (new Vector3 (0.0f, 0.0f, 180.0f))		
				.onComplete (c => {
						Warning [3].SendMessage ("OffSound");	// warning　オフ がしめないと止まらんラジ
						for(int Warning_cnt = 0 ; Warning_cnt <= 2 ; Warning_cnt++){
								Warning [Warning_cnt].transform.renderer.enabled = false;
						}
			
						if (Collider_Flg == true) {
								// All three bottom colliders switch on at the end of the second
								// leg and stay on until Collider_False runs 0.25 s later.
								Collider_C_Bottom.collider.enabled = true;
								Collider_L_Bottom.collider.enabled = true;
								Collider_R_Bottom.collider.enabled = true;
				
								// 以下同じ実施文
								Send_Pos = 5;
								Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
								SmokeSprite.color = new Color (1, 1, 1, 1);
								Mud2.transform.renderer.enabled = true;
								Smoke.transform.renderer.enabled = true;
								Mud2.SendMessage ("Mud_Punishing2", Send_Pos);	
								Smoke.SendMessage ("Scale_Bigger", Send_Pos);
								Wait (0.25f, delegate {
										Collider_False ();
										if (Item_flg == true) {
												armin_pos = Armin.transform.position;
												// Item lane for a full-width hit: a middle Armin
												// gets 1 or 2 at random, any other position gets 0.
												if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
														Send_Pos = Random.Range (1, 3);	
												} else {
														Send_Pos = 0;	
												}
						
												//Itemは3,5,7,9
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
				Go.to (Boomeran.transform, boomeran_yieldTime,
				new GoTweenConfig ()
				.position (new Vector3 (0.0f, -8.0f, -5.5f))
				.onComplete (c => {
						Boomeran.SendMessage ("OffSound");	// SoundManager　オフ がしめないと止まらんラジ
						Boomeran.renderer.enabled = false;
						// Puts the weapon back in its pre-spin pose so the next Boomeran_Motion2
						// starts from it; only this last leg calls attack_next.
						Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
						Boomeran.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 70.0f);
						Boomeran.transform.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
						//ループのアニメから抜けたら
						Foward_Support_Anime = 2;
						attack_next();
				}));
		}
		
		// ダブルブーメラン
		private void DoubleBoomeran ()
		{
				if (!GameOver) {
						StartCoroutine (DoubleBoomeran_Start ());
				}
		}
		private void DoubleBoomeran2 ()
		{
				if (!GameOver) {
						StartCoroutine (DoubleBoomeran_Start2 ());
				}
		}
		public IEnumerator DoubleBoomeran_Start ()
		{
				// The random pick is overwritten by the next line, so the R-M1 clip is the one
				// played.
				BoomeranAtPos = Random.Range (0, 2);
				BoomeranAtPos = 1; //なぜか0だとRのみ動き続けて1だとLのみ動き続ける
				if (BoomeranAtPos == 0) {
						ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M1");
				} else {
						ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M1");
				}
				yield return new WaitForSeconds (0.2f);
		}				
		public IEnumerator DoubleBoomeran_Start2 ()
		{
		
				// Flips the side relative to the last value.
				if (BoomeranAtPos == 0) {
						BoomeranAtPos = 1;
						ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M1");
				} else {
						BoomeranAtPos = 0;
						ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M1");
				}
				yield return new WaitForSeconds (0.2f);
		}				
		public IEnumerator Boomeran_Rotation_L ()
		{
				Warning [3].SendMessage ("OnSound");	// warning　オン　入れないとならんラジ
				// Lane choice as in the punches; BoomeranPos is the flight's x for that lane (0.55
				// in the middle for this left weapon).
				armin_pos = Armin.transform.position;
				if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
						Attack_Pos = 0;
						BoomeranPos = 0.55f;
						Warning [1].transform.renderer.enabled = true;
				} else if (armin_pos.x < -1.25) {
						Attack_Pos = 1;
						BoomeranPos = -1.5f;
						Warning [0].transform.renderer.enabled = true;
				} else if (armin_pos.x > -1.25) {
						Attack_Pos = 2;
						BoomeranPos = 1.5f;
						Warning [2].transform.renderer.enabled = true;
				}
		
				// Three 0.2 s legs regardless of AnimeUp: out toward z 7.5 with a spin and
				// scale-up, down to z 1 where it hits, then away to z -5.5.
				boomeran_yieldTime = 0.2f;
				Go.to (Boomeran.transform, boomeran_yieldTime,
				new GoTweenConfig ()
				.position (new Vector3 (BoomeranPos, -4.0f, 7.5f))
				.rotation (new Vector3 (0.0f, 0.0f, 105.0f))		
				.scale (new Vector3 (2.0f, 2.0f, 1.0f)));
				yield return new WaitForSeconds (boomeran_yieldTime);
				Go.to (Boomeran.transform, boomeran_yieldTime,
				new GoTweenConfig ()
				.position (new Vector3 (BoomeranPos, -4.0f, 1.0f))		
				.onComplete (c => {
						Warning [3].SendMessage ("OffSound");	// warning　オフ がしめないと止まらんラジ
						for(int Warning_cnt = 0 ; Warning_cnt <= 2 ; Warning_cnt++){
								Warning [Warning_cnt].transform.renderer.enabled = false;
						}
						// Only the lane's upper collider switches on, and Collider_False runs 0.2
						// s later.
						if (Attack_Pos == 0 && Collider_Flg == true) {
								Collider_C.collider.enabled = true;
						} else if (Attack_Pos == 1 && Collider_Flg == true) {
								Collider_L.collider.enabled = true;
						} else if (Attack_Pos == 2 && Collider_Flg == true) {
								Collider_R.collider.enabled = true;
						}
			
						// Mud, smoke and the item request use the lane, as in Punch_jimen.
						Send_Pos = Attack_Pos;
						Mud.transform.position = new Vector3 (Mud.transform.position.x, -7f, 1);
						Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
						SmokeSprite.color = new Color (1, 1, 1, 1);
						Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7f, 0);
			
						Mud.transform.renderer.enabled = true;
						Smoke.transform.renderer.enabled = true;
						Mud.SendMessage ("Mud_Punishing", Send_Pos);
						Smoke.SendMessage ("Scale_Bigger", Send_Pos);
						Wait (0.2f, delegate {
								Collider_False ();
								if (Item_flg == true) {
										//Itemは3,5,7,9
										if (Bulet_gold == false) {
												Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
												Item_flg = false;
										} else {
												Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
												Item_flg = false;
										}
								}
						});
				}));
				yield return new WaitForSeconds (boomeran_yieldTime);
				// The last leg's callback resets the weapon and calls attack_next, so the step
				// ends after about 0.6 s of flight.
				Go.to (Boomeran.transform, boomeran_yieldTime,
					new GoTweenConfig ()
					.position (new Vector3 (BoomeranPos, -4.0f, -5.5f))
					.onComplete (c => {
						Boomeran.SendMessage ("OffSound");	// SoundManager　オフ がしめないと止まらんラジ
						Boomeran.renderer.enabled = false;
						Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
						Boomeran.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 70.0f);
						Boomeran.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						//ループのアニメから抜けたら
						Foward_Support_Anime = 2;
						attack_next();
				}));
		}
				
		public IEnumerator Boomeran_Rotation_R ()
		{	
				// Mirror of Boomeran_Rotation_L for the right weapon: the middle lane flies at x
				// -0.55 and the spin goes to 245°.
				Warning [3].SendMessage ("OnSound");	// warning　オン　入れないとならんラジ
				armin_pos = Armin.transform.position;
				if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
						Attack_Pos = 0;
						BoomeranPos = -0.55f;
						Warning [1].transform.renderer.enabled = true;
				} else if (armin_pos.x < -1.25) {
						Attack_Pos = 1;
						BoomeranPos = -1.5f;
						Warning [0].transform.renderer.enabled = true;
				} else if (armin_pos.x > -1.25) {
						Attack_Pos = 2;
						BoomeranPos = 1.5f;
						Warning [2].transform.renderer.enabled = true;
				}
		
				boomeran_yieldTime = 0.2f;
				// Tweens Boomeran_R, while the sound messages are still sent to Boomeran.
				Go.to (Boomeran_R.transform, boomeran_yieldTime,
				new GoTweenConfig ()
				.position (new Vector3 (BoomeranPos, -4.0f, 7.5f))
				.rotation (new Vector3 (0.0f, 0.0f, 245.0f))		
				.scale (new Vector3 (2.0f, 2.0f, 1.0f)));
				yield return new WaitForSeconds (boomeran_yieldTime);
				Go.to (Boomeran_R.transform, boomeran_yieldTime,
				new GoTweenConfig ()
				.position (new Vector3 (BoomeranPos, -4.0f, 1.0f))		
				.onComplete (c => {
						Warning [3].SendMessage ("OffSound");	// warning　オフ がしめないと止まらんラジ
						for(int Warning_cnt = 0 ; Warning_cnt <= 2 ; Warning_cnt++){
								Warning [Warning_cnt].transform.renderer.enabled = false;
						}
						if (Attack_Pos == 0 && Collider_Flg == true) {
								Collider_C.collider.enabled = true;
						} else if (Attack_Pos == 1 && Collider_Flg == true) {
								Collider_L.collider.enabled = true;
						} else if (Attack_Pos == 2 && Collider_Flg == true) {
								Collider_R.collider.enabled = true;
						}
			
						Send_Pos = Attack_Pos;
						Mud.transform.position = new Vector3 (Mud.transform.position.x, -7f, 1);
						Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
						SmokeSprite.color = new Color (1, 1, 1, 1);
						Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7f, 0);
			
						Mud.transform.renderer.enabled = true;
						Smoke.transform.renderer.enabled = true;
						Mud.SendMessage ("Mud_Punishing", Send_Pos);
						Smoke.SendMessage ("Scale_Bigger", Send_Pos);
						Wait (0.2f, delegate {
								Collider_False ();
								if (Item_flg == true) {
										//Itemは3,5,7,9
										if (Bulet_gold == false) {
												Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
												Item_flg = false;
										} else {
												Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
												Item_flg = false;
										}
								}
						});
				}));
				yield return new WaitForSeconds (boomeran_yieldTime);
				Go.to (Boomeran_R.transform, boomeran_yieldTime,
					new GoTweenConfig ()
					.position (new Vector3 (BoomeranPos, -4.0f, -5.5f))
					.onComplete (c => {
						Boomeran.SendMessage ("OffSound");	// SoundManager　オフ がしめないと止まらんラジ
						Boomeran_R.renderer.enabled = false;
						Boomeran_R.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
						Boomeran_R.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 290.0f);		
						Boomeran_R.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						//ループのアニメから抜けたら
						Foward_Support_Anime = 2;
						attack_next();
				}));
		}


		private void FlashAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
		{
				if (!GameOver) {
						// データがCharged_Flash
						if (clip.name == "Charged_Flash") {
								tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
								// Flashが広がったら
								if (frame.eventInfo == "Flash_Big") {
										// The charged routine's step only finishes when the flash
										// clip reaches this event, through Charged_End.
										StartCoroutine (Charged_End ());
								}
						}
			
			
			
				}
		}

		private void Charged_Animetion ()
		{
				if (!GameOver) {
						StartCoroutine (Charged_Start ());
				}
		}
		//奥義スペシャル
		private IEnumerator Charged_Start ()
		{
				//ボイス
				audio.clip = sound_come;
				audio.Play ();
				//ターンアニメ
				ani.AniSpriteAnimator.Play ("Jump_Before");

				// 0 sweeps from the right (hook and figure on the right side, bottom colliders
				// right to centre to left); 1 mirrors all of it.
				int charged_attackdirection = Random.Range (0, 2);


				Go.to (ani.transform, 0.1f,
				new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 11.0f))
				.onComplete (theTween => {
						//テクスチャ変化してぷにらせる
						if (charged_attackdirection == 0) {
								ani.AniSpriteAnimator.Play ("Charged_Fead");
						} else {
								ani.AniSpriteAnimator.Play ("Charged_Fead_left");
						}
				}));
				//テクスチャ変化してぷにらせる
				float charged_attack;
				int charged_attacknum;
				float charged_attack_human;
				float charged_attack_fook;
				// The hook and figure are mirrored with a 180° y rotation and opposite x offsets;
				// charged_attack is the x the character dashes to (9 or -9).
				if (charged_attackdirection == 0) {
						Fook.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
						Ani_Human.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
						Fook.transform.localPosition = new Vector3 (1.2f, -0.6f, 1.5f);
						Ani_Human.transform.localPosition = new Vector3 (1.0f, -0.45f, 1.25f);
						charged_attack = 9.0f;
						charged_attacknum = 0;
						charged_attack_human = -1.0f;
						charged_attack_fook = -2.0f;
				} else {
						Fook.transform.rotation = Quaternion.Euler (0.0f, 180.0f, 0.0f);
						Ani_Human.transform.rotation = Quaternion.Euler (0.0f, 180.0f, 0.0f);
						Fook.transform.localPosition = new Vector3 (-1.2f, -0.6f, 1.5f);
						Ani_Human.transform.localPosition = new Vector3 (-1.0f, -0.45f, 1.25f);
						charged_attack = -9.0f;
						charged_attacknum = 1;	
						charged_attack_human = 1.0f;
						charged_attack_fook = 2.0f;	
				}
		
				// The pull-back tween to z 11 takes 0.1 s and its callback switches to the fade
				// clip; this wait lines the dash to z 2 up with it.
				yield return new WaitForSeconds (0.1f);		
				Go.to (ani.transform, 0.3f, new GoTweenConfig ()
			.position (new Vector3 (charged_attack, ani.transform.position.y, 2f)));//2fで居るらしい

				yield return new WaitForSeconds (0.4f);

				//アニメパーツの場所変更
				ani.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);

			
				Warning [3].SendMessage ("OnSound");	// warning　オン　入れないとならんラジ
				for (int Warning_cnt = 0; Warning_cnt <= 2; Warning_cnt++) {
						Warning [Warning_cnt].transform.renderer.enabled = true;
				}
		
				yield return new WaitForSeconds (0.3f);		
				// After the warnings have been lit for 0.3 s the hook slides to the centre, and
				// 0.4 s later the warnings go out and the figure and hook move across.
				Go.to (Fook.transform, 0.3f, new GoTweenConfig ()
			.localPosition (new Vector3 (0.0f, -0.6f, 1.5f)));
		
				Warning [3].SendMessage ("OffSound");	// warning　オフ がしめないと止まらんラジ
				audio.clip = soundfook;
				audio.Play ();
				yield return new WaitForSeconds (0.4f);
				for (int Warning_cnt = 0; Warning_cnt <= 2; Warning_cnt++) {
						Warning [Warning_cnt].transform.renderer.enabled = false;
				}
				Go.to (Ani_Human.transform, 0.6f, new GoTweenConfig ()
			.localPosition (new Vector3 (charged_attack_human, -0.45f, 1.25f)));
				yield return new WaitForSeconds (0.1f);
				Go.to (Fook.transform, 0.6f, new GoTweenConfig ()
			.localPosition (new Vector3 (charged_attack_fook, -0.6f, 1.5f)));
			

				// Collider sweep with 0.1 s per stage: each bottom collider is on for one stage,
				// then the next one takes over, so a single lane is live at a time.
				if (charged_attacknum == 0) {
						Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
						SmokeSprite.color = new Color (1, 1, 1, 1);
				
						//モーション１終了２に切り替わった時と一致
						yield return new WaitForSeconds (0.1f);	
						// Each collider is switched on only if Collider_Flg allows, but switched
						// off regardless.
						if (Collider_Flg == true) {
								Collider_R_Bottom.collider.enabled = true;
						}
						audio.clip = sound_attack;
						audio.Play ();	
						yield return new WaitForSeconds (0.1f);	
						Collider_R_Bottom.collider.enabled = false;
						if (Collider_Flg == true) {
								Collider_C_Bottom.collider.enabled = true;
						}
						Smoke.transform.renderer.enabled = true;
						Smoke.SendMessage ("Scale_Bigger", Send_Pos);
					
						Ani_Human.SetSprite ("アニ斬り2");
						human_efect.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
						human_efect.transform.localPosition = new Vector3 (0f, -0.06f, 0.1f);
						human_efect.transform.renderer.enabled = true;
						human_efect.Ani_EfectSpriteAnimator.Play ("Charged_Attack");
						//モーション２終了３に切り替わった時と一致
						yield return new WaitForSeconds (0.1f);	
						Collider_C_Bottom.collider.enabled = false;
						if (Collider_Flg == true) {
								Collider_L_Bottom.collider.enabled = true;
						}
						yield return new WaitForSeconds (0.1f);	
						Collider_L_Bottom.collider.enabled = false;
						// The back figure is parked off screen on the side the sweep ended; it is
						// tweened to the middle after the item step.
						Ani_Human_Back.transform.position = new Vector3 (-5f, 0f, 0f);
				} else {
						//モーション１終了２に切り替わった時と一致
						yield return new WaitForSeconds (0.1f);	
						// Mirror of the branch above: left, then centre, then right.
						if (Collider_Flg == true) {
								Collider_L_Bottom.collider.enabled = true;
						}
						audio.clip = sound_attack;
						audio.Play ();	
						yield return new WaitForSeconds (0.1f);	
						Collider_L_Bottom.collider.enabled = false;
						if (Collider_Flg == true) {
								Collider_C_Bottom.collider.enabled = true;
						}
						Smoke.transform.renderer.enabled = true;
						Smoke.SendMessage ("Scale_Bigger", Send_Pos);
					
						Ani_Human.SetSprite ("アニ斬り2");
						human_efect.transform.rotation = Quaternion.Euler (0.0f, 180.0f, 0.0f);
						human_efect.transform.localPosition = new Vector3 (0f, 0.0f, 0.1f);
						human_efect.transform.renderer.enabled = true;
						human_efect.Ani_EfectSpriteAnimator.Play ("Charged_Attack");
						//モーション２終了３に切り替わった時と一致
						yield return new WaitForSeconds (0.1f);	
						Collider_C_Bottom.collider.enabled = false;
						if (Collider_Flg == true) {
								Collider_R_Bottom.collider.enabled = true;
						}
						yield return new WaitForSeconds (0.1f);	
						Collider_R_Bottom.collider.enabled = false;
						Ani_Human_Back.transform.position = new Vector3 (5f, 0f, 0f);
				}
					
				// Item lane is computed as after a full-width boomerang: 1 or 2 for a middle
				// Armin, otherwise 0.
				yield return new WaitForSeconds (1.0f);
				//場所が0,-6,0
				//Item頼む
				if (Item_flg == true) {
						armin_pos = Armin.transform.position;
						if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
								Send_Pos = Random.Range (1, 3);	
						} else {
								Send_Pos = 0;	
						}
						if (Item_flg == true) {
								//Itemは3,5,7,9
								if (Bulet_gold == false) {
										Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
										Item_flg = false;
								} else {
										Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
										Item_flg = false;
								}
						}
				}

				// The flash starts 1.4 s into this 1.5 s move; its Flash_Big event then finishes
				// the step in Charged_End.
				Go.to (Ani_Human_Back.transform, 1.5f,
				new GoTweenConfig ()
				.position (new Vector3 (0.0f, -4.0f, 15.0f)));
				yield return new WaitForSeconds (1.4f);
		
				//とじたら
				Flash.transform.renderer.enabled = true;//Flash.renderer.enabled=true;は使えないらしい
				// The renderer is reached through the transform, as the existing note says.
				Flash.FlashAnimator.Play ("Charged_Flash");
				//SE設置
				audio.clip = soundflash;
				audio.Play ();
		
		}
		
		// フラッシュが広がった瞬間におあきる
		private IEnumerator Charged_End ()
		{
				// Restores the figure's sprite, hides the slash effect and parks the back figure,
				// then widens the flash for 0.2 s before hiding it and letting its scale return
				// over 1 s.
				Ani_Human.SetSprite ("アニ斬り1");
				human_efect.transform.renderer.enabled = false;
				Ani_Human_Back.transform.position = new Vector3 (5f, 0f, 0f);
				Go.to (Flash.transform, 0.2f, new GoTweenConfig ()
			.scale (new Vector3 (2.0f, 1.0f, 1.0f)));
				yield return new WaitForSeconds (0.2f);
		

				Flash.transform.renderer.enabled = false;
				Go.to (Flash.transform, 1f, new GoTweenConfig ()
			.scale (new Vector3 (1.0f, 1.0f, 1.0f)));
				// Puts the character straight back at the run position (0, -6, 15), undoing the
				// dash to x ±9, before advancing with row 2.
				ani.transform.position = new Vector3 (0f, -6f, 15.0f);
				ani.AniSpriteAnimator.Play ("Run15");
				Foward_Support_Anime = 2;
				attack_next();
		}

		
		//
		// スピードはや
		//
		private void Speed_Up ()
		{
				// Allows five levels, 0 to 4; each step up also arms the one-time ray effect and
				// tells the camera the new level.
				if (AnimeUp <= 3) {
						AnimeUp ++;
						Ray_flg = true;
						Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
				}
		}
		
		private void Speed_Down ()
		{
				// Stops at 0; the camera is told only when the level actually changes.
				if (AnimeUp > 0) {
						AnimeUp --;
						Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
				}
		}
		
		//
		// STAGE_CLEAR
		//
		private void Clear ()
		{
				// Only flags the request; the current step finishes, and the next attack_next call
				// runs the clear row from attacks_clear and then Clear_Animation.
				Clear_flg = true;
				Collider_Flg = false;
		}
		
		//
		// FEVER中止まる
		// スネークが伸びて聞きはじめる
		//
		private void Fiver_Start ()
		{
				// Only flags the request, like Clear; FiverTime is not set here.
				Support = true;
				Collider_Flg = false;
		}
		private void Fiver_End ()
		{
				// Colliders are allowed again at once, but the character only returns through
				// Start_Animation after 3 s.
				FiverTime = false;
				Collider_Flg = true;
				Wait (3.0f, delegate {
						Start_Animation ();
				});
		}
		
		private void ShotBtnPush ()
		{
				shotbtn_cnt ++;
				// Exact comparison: the flag is set on the third press and later presses keep it
				// set.
				if (shotbtn_cnt == 3) {
						Bulet_gold = true;
				}
		}
		
		//
		// アイテム出る
		//
		private void Item_Come ()
		{
				// Re-arms a single item request; several calls before a hit still yield one
				// request.
				Item_flg = true;
		}
		
		
		//エフェクトをウェイトかけるの
		void Wait (float sec, System.Action cb)
		{
				// Callback timer used throughout instead of separate coroutines; the callback runs
				// once after sec seconds.
				StartCoroutine (myWaitForSeconds (sec, cb));
		}
		private IEnumerator myWaitForSeconds (float sec, System.Action cb)
		{
				yield return new WaitForSeconds (sec);
				// A null callback just ends the wait.
				if (cb != null) {
						cb ();
				}
		}
		//色
		public IEnumerator GoRGBA255 (tk2dSprite sprite, float sec, System.Action cb)
		{
				// Time runs at half speed (deltaTime / 2), and the loop only yields while writing
				// a color, so the early part is skipped within the first frame. With sec 2 the
				// grey level jumps to about 0.4 and then rises toward 1 over about 2.4 s before
				// the callback runs.
				float aTime = 0;
				while (aTime < sec) {
						aTime += Time.deltaTime / 2f;
						// The alpha is kept; only the RGB brightness changes.
						if (aTime / sec > 0.4f) {
								sprite.color = new Color (aTime / sec, aTime / sec, aTime / sec, sprite.color.a);  
								yield return 0;
						}
				}
				if (cb != null) {
						cb ();
				}
				yield return 0;
		}
		public IEnumerator GoRGBA40 (tk2dSprite sprite, float sec, System.Action cb)
		{
				float aTime = 0;
				// The sec argument is not read: aTime reaches 0.5 after about 1 s at half speed,
				// fading the brightness from 1 down to about 0.5.
				while (aTime < 0.5f) {
						aTime += Time.deltaTime / 2f;
						sprite.color = new Color (1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);  
						yield return 0;
				}
				if (cb != null) {
						cb ();
				}
				yield return 0;
		}
		private void FeverEnd_Animation_nest ()
		{
				// Sends the character away to z 43 over 2 s while it darkens; the empty callback
				// just ends the fade.
				Go.to (ani.transform, 2f, new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43.0f)));  
				StartCoroutine (GoRGBA40 (ani.AniSprite, 2f, () => {
						return;
				}));
		}
		private void Clear_Animation_nest ()
		{
				Go.to (ani.transform, 2f,
				new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43.0f)));
				// Same exit as FeverEnd_Animation_nest.
				StartCoroutine (GoRGBA40 (ani.AniSprite, 2f, () => {
						return;
				}));
				// Manager shows the clear text when the 2 s move ends.
				Wait (2f, () => {
						Manager.SendMessage ("Clear_moji");
				});  
		}

}
