/*
 * Runs an enemy's attack loop in a Unity scene. It plays tk2d sprite clips, moves the character
 * along z with Go tweens, and reacts to clip frame events by showing warnings, enabling hit
 * colliders and spawning mud, smoke and item effects. Control runs through a queue: attack_setup
 * fills attack_set_array with names of methods on this class, and attack_next invokes the entry at
 * now_attack_point by name. Each action ends by calling attack_next again, from a tween callback,
 * a wait, or a frame event. Flags set by SendMessage handlers (Support, Clear_flg, FiverTime,
 * Item_flg, Bulet_gold) change which table the next refill uses and what the actions do.
 */
using UnityEngine;
using System.Collections;
using System;

public class Ani_Controller_11men : MonoBehaviour
{
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	
	/// <summary>
	/// Lane of the current attack, taken from Armin's x. Punches use 0 for centre, 1 for left and 2
	/// for right. Jump landings use 3 (centre plus right) and 4 (centre plus left). The value is
	/// copied into Send_Pos for the effects and item messages.
	/// </summary>
	private int Attack_Pos = 0;
	
	private int Attack_Cnt = 0;	   //何回攻撃をくらったかカウント
	
	/// <summary>
	/// Holds the lane last sent to Mud, Smoke and Manager. The boomerang impact sets it to 5, and
	/// the item spawn after that impact resets it to a random 1 or 2, or to 0.
	/// </summary>
	public int Send_Pos = 0;	   //広域:マッド発生させる時に送る位置情報を保存する箱
	
	/// <summary>
	/// Speed level, kept in 0..4 by Speed_Up and Speed_Down. Each level shortens punch_yieldTime by
	/// 0.05 s and boomeran_yieldTime by 0.005 s.
	/// </summary>
	public int AnimeUp = 0;// 広域:現在のレベル
	
	/// <summary>
	/// When false, attacks still animate but the code never enables the C, L, R or bottom
	/// colliders. Clear and Fiver_Start clear it; Fiver_End sets it again.
	/// </summary>
	public bool Collider_Flg = true;  //足
	/// <summary>
	/// One-shot permit for an item spawn. The first landing, punch or boomerang impact while it is
	/// true sends Bullet_Lift_Came or Bullet_Lift_Came2 and clears it. Item_Come re-arms it.
	/// </summary>
	public bool Item_flg = true;
	
	private int Attack_Num; //じゃんけんの数字しまうとこ
	
	/// <summary>
	/// Set by Punch_Center, Punch_Left and Punch_Right. Only the centre-lane punch reads it: 0
	/// plays Punch_C, 1 plays Punch_R and 2 plays Punch_L.
	/// </summary>
	private int Camera_Pos=0;
	
	/// <summary>
	/// Counts Loop_cnt events in Boomeran_Motion2. The counter goes 0→1→2, and the third event
	/// switches to Boomeran_Motion3 and resets it to 0.
	/// </summary>
	public int Boomeran_Cnt =0;//ブーメランが投げる回数
	
	/// <summary>
	/// Scratch duration in seconds, shared by Up, Down, Jump_Down and Boomeran_AniBack; each call
	/// overwrites it before starting its tween.
	/// </summary>
	public float speed;
	public float speed_up;
	
	public float jump_speed;
	/// <summary>
	/// Overwritten inside JumpStart and JumpStart_Second: 0.195 s for the backstep, 0.1 s for the
	/// second jump's pause, and 0.525 s from the apex to the fall.
	/// </summary>
	public float jump_yieldTime;
	/// <summary>
	/// Set by each PunchStart variant and read later by Punch_Down, so Punch_Down's retreat time
	/// depends on which punch ran last.
	/// </summary>
	public float punch_yieldTime;
	/// <summary>
	/// Length of each of the three boomerang flight legs: 0.22 s at level 0 and 0.2 s at level 4.
	/// </summary>
	public float boomeran_yieldTime;
	
	public float shadow_speed;
	/// <summary>
	/// Duration of the crouch before the jump rise: 0.475 / 26 * 2 ≈ 0.0365 s.
	/// </summary>
	public float jump_change_speed;
	
	/// <summary>
	/// Armin's position cut to 2D; only x is compared against the ±1.25 lane thresholds.
	/// </summary>
	public Vector2 armin_pos;
	public Vector3 Boomeran_pos;
	
//広域オブジェクト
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
	
	public GameObject Boomeran;//広域:ブーメラシ本体
	public GameObject Throw;//広域:
	
	//守備表示出し
	public GameObject[] Warning;
	
	//サウンド
	public AudioClip sound_jump;
	public AudioClip sound_fall;        
	public AudioClip sound_hand;
	public AudioClip sound_come;     
	
//広域がーむおーば-
	private bool GameOver = false;
	
//広域フラグ
	public bool FiverTime = false;            
	/// <summary>
	/// Set by Fiver_Start. The next attack_setup consumes it and loads a row of attacks_no instead
	/// of a normal pattern.
	/// </summary>
	public bool Support = false;
	public bool Support_Anime = false;
	
	public bool Ray_flg = false;
	public bool Clear_flg = false;
	public bool Clear_Anime = false;
	public bool Clear_Logo = false;
	public bool Bulet_gold = false;
	
	/// <summary>
	/// Row index (0–4) into attacks_no and attacks_clear. Actions record the pose they ended in: 0
	/// after Up or Punch_end, 1 after a landing or Jump_Down10, 2 after Jump_Down15 or the
	/// boomerang, 3 after Punch_Down or Down15, and 4 after Stay. The support or clear sequence
	/// then starts from a matching move.
	/// </summary>
	public int Foward_Support_Anime = 0;

    /// <summary>
    /// Counts ShotBtnPush calls; Bulet_gold turns on when the count reaches exactly 3.
    /// </summary>
    public int shotbtn_cnt = 0;

	//お約束セットが目的
	public int attack_number_first;
	/// <summary>
	/// Remembers the previous pattern index so attack_setup never picks the same pattern twice in a
	/// row. It starts at 0, so pattern 0 is never the first one chosen.
	/// </summary>
	public int attack_number_second;
	/// <summary>
	/// Names of methods to run in order; each entry must match a method on this class exactly,
	/// because attack_next calls it through Invoke.
	/// </summary>
	public ArrayList attack_set_array;
	/// <summary>
	/// Index of the next entry; attack_next advances it after scheduling an entry, and attack_setup
	/// resets it to 0.
	/// </summary>
	public int now_attack_point;
	
	
	//僕たちのビスマルク
	string[][] attacks0 = new string[][]{
	new string[]{"UpPlayer", "Jump", "Jump_Down5", "Jump_Second", "Jump_Down10", "UpPlayer", "Punch4", "Punch4", "Punch_Down", "Boomeran_Animetion", "Stay_wait05f"},
	new string[]{"UpPlayer", "Stay_wait05f", "Punch4", "Punch4", "Punch_Down", "Boomeran_Animetion", "UpPlayer", "Jump", "Jump_Down10", "UpPlayer", "Punch4", "Punch_Down"},
	new string[]{"UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down10", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump", "Jump_Down15", "Boomeran_Animetion"},
	new string[]{"UpPlayer", "Jump", "Jump_Down15", "Boomeran_Animetion", "Boomeran_Animetion", "Stay_wait05f", "Jump_Second", "Jump_Down5", "Jump_Second", "Jump_Down10", "UpPlayer", "Punch4", "Punch_Down", "Boomeran_Animetion"},
	new string[]{"UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "Boomeran_Animetion", "Boomeran_Animetion", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "Boomeran_Animetion", "Stay_wait05f"},
	};
	
	//サポート僕たち
	string[][] attacks_no = new string[][]{
		new string[] {"Down_Support", "Stay_wait5f"},
		new string[] {"Jump_Down_Support", "Stay_wait5f"},
		new string[] {"Stay_wait5f"},
		new string[] {"Stay_wait5f_Down"},
		new string[] {"Stay_wait05f_bug"},
	};
	
	//クリア動き
	string[][] attacks_clear = new string[][]{
		new string[] {"Down_Support", "Stay_wait01f"},
		new string[] {"Jump_Down_Support", "Stay_wait01f"},
		new string[] {"Stay_wait01f"},
		new string[] {"Stay_wait01f_Down"},
		new string[] {"Stay_wait01f_bug", "Stay_wait01f"},
	};

    private void setAni(Ani o) { this.ani = o; }
    private void setShadow(Shadow o) { this.shadow = o; }
    private void setAni_jump_efect(Ani_jump_efect o) { this.jumpefect = o; }

	void Start ()
	{
		// Resets the time scale to 1 in case an earlier scene left it paused or scaled; every
		// WaitForSeconds and tween here depends on it.
		Time.timeScale = 1;
		attack_set_array = new ArrayList();
		
		// The handlers must be registered before Start_Animation plays Run15, or that clip's frame
		// events (footsteps, Ray_Cast) would be lost.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent; //登録
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent; //登録
		
		//位置の保存
		Boomeran_pos = Boomeran.transform.position;
		
		Start_Animation();
	}
	
	//★顔グラ出現から戦闘開始までの動き　フラグなし
	void Start_Animation()
	{
		// Sequence: Run15 starts while GoRGBA255 brightens the sprite. One second later the
		// character tweens to z 15 over 2 s, and one second after arriving ani_attack starts the
		// queue, about 4 s in total.
		if (this.GameOver == false) {
			ani.AniSpriteAnimator.Play ("Run15");
			StartCoroutine (this.GoRGBA255 (this.ani.AniSprite, 2f, () => {	}));
			wait(1, () => {
				Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)).onComplete(theTween =>
					{
					wait(1, () => {
						ani_attack();
					});
				}));
			});
		}
	}
	//★顔グラ出現までの動き　フラグだけ帰る
	void FeverEnd_Animation()
	{
		// Same walk-in as Start_Animation, but it does not start the attack queue when it
		// finishes.
		if (this.GameOver == false) {
			ani.AniSpriteAnimator.Play ("Run15");
			wait(1, FeverEnd_Animation_Tween);
		}
	}
	//
	void FeverEnd_Animation_Tween (){
		Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)));
		StartCoroutine (this.GoRGBA255 (this.ani.AniSprite, 2f, () => {	}));
	}
	//クリア動き用動作開始
	void Clear_Animation()
	{
	// Disables hit colliders first, so nothing can hit during the retreat, then waits 1 s before
	// Clear_Animation_Tween.
	if (this.GameOver == false) {
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play ("Run15");
			wait(1, Clear_Animation_Tween);
		}
	}
	//クリア動き用フラグ操作
	void Clear_Animation_Tween(){
		// Retreats to z 43 over 2 s while GoRGBA40 darkens the sprite. The 2 s wait below makes
		// Clear_moji arrive as the retreat tween ends.
		Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43)));
		
		StartCoroutine (this.GoRGBA40 (this.ani.AniSprite, 2f, () => {	}));
		
		wait(2, () => {Manager.SendMessage("Clear_moji");});
	}
	
	
	//★攻撃開始
	void ani_attack()
	{
	// Starts a new pattern only if now_attack_point is still 0. In the support and clear branches,
	// attack_setup has already called attack_next, which moved the index to 1, so this check keeps
	// the first entry from running twice.
	if (this.GameOver == false) {
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}
	
	/// <summary>
	/// Refills the queue. Clear_flg takes precedence over Support, and both special branches start
	/// the queue themselves. The normal branch leaves starting to ani_attack.
	/// </summary>
	void attack_setup()
	{
	if (this.GameOver == false) {
			attack_set_array.Clear ();
			now_attack_point = 0;
			
			if (this.Clear_flg == false) {
				if (this.Support == false) {
					// Every level fills the list with a normal pattern; the level only changes timings.
					if (AnimeUp >= 0) {//フラッシュ対策
						// Random.Range with int bounds excludes the upper bound, so this yields
						// 0..attacks0.Length-1. The while loop rerolls until the result differs
						// from the previous pattern.
						attack_number_first = UnityEngine.Random.Range (0, attacks0.Length);

						while (attack_number_first == attack_number_second) {
							attack_number_first = UnityEngine.Random.Range (0, attacks0.Length);
						}
						attack_number_second = attack_number_first;
						string[] waza = attacks0 [attack_number_first];
			
						foreach (string waza_word in waza) {
							attack_set_array.Add (waza_word);
						}
					}
				} else {
					// Consumes the Support request. Support_Anime tells attack_next to send
					// Wire_Action instead of looping once this row finishes.
					this.Support = false;
					this.Support_Anime = true;
					
					// Foward_Support_Anime picks the row that starts from the pose the last action
					// left the character in.
					string[] waza = attacks_no [Foward_Support_Anime];
					foreach (string waza_word in waza) {
						attack_set_array.Add (waza_word);
					}
					attack_next ();
					return;
				}
			} else {
				// Consumes the Clear request; Clear_Anime makes the end of this row run
				// Clear_Animation.
				this.Clear_flg = false;
				this.Clear_Anime = true;
				
				string[] waza = attacks_clear [Foward_Support_Anime];
				foreach (string waza_word in waza) {
					attack_set_array.Add (waza_word);
				}
				attack_next ();
				return;
			}
		}
	}
	/// <summary>
	/// Dispatches the next queued action. If Clear_flg or Support became true partway through a
	/// pattern, the rest of that pattern is dropped and attack_setup loads the special row.
	/// </summary>
	void attack_next(){

	if (this.GameOver == false) {
			if (this.Clear_flg == false) {
				if (this.Support == false) {
					// End of the list. A normal pattern loops into ani_attack. A support row hands
					// off to Helper_Manager and stops the chain. A clear row starts
					// Clear_Animation.
					if (now_attack_point == attack_set_array.Count) {
						if (this.Clear_Anime == false) {
							if (Support_Anime == false) {
								ani_attack ();
							} else {
								this.Helper_Manager.SendMessage ("Wire_Action");
								Support_Anime = false;
							}
						} else {
							Clear_Animation ();
							Clear_Anime = false;
						}
					} else {
						// After scheduling an entry the index moves on. The invoked method must
						// lead to another attack_next call, directly or through a tween, wait or
						// frame event, or the loop stalls.
						string next_action = (string)attack_set_array [now_attack_point];
						Invoke (next_action, 0.0f);
						now_attack_point = now_attack_point + 1;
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
		// Turns off all six hit colliders. It runs 0.3 s after a jump landing and 0.25 s after the
		// boomerang impact.
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;
	}
	
	void Up(float upkyori){
	if (this.GameOver == false) {
			if (this.FiverTime == false) {
				// Divisor for the duration below; at 1.5 the rise takes two thirds of the base
				// time.
				speed_up = 1.5f;//ジャンプからの時間調整　ジャンプ減少時は 0.5に
				// Duration grows with the distance. Example: from z 15 to 2, 13 * 0.0230769 / 1.5
				// ≈ 0.2 s; from z 10, 8 * 0.0230769 / 1.5 ≈ 0.123 s.
				speed = (ani.transform.position.z - upkyori) * 0.0230769f / speed_up;
				Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori)).onComplete (theTween => {
					Foward_Support_Anime = 0;
					attack_next ();
				}));
			}
		}
	}
	
	/// <summary>
	/// Only chooses a clip; it never calls attack_next itself. The queue resumes when an Up_Start
	/// or Up_Start_Stay frame event from a Run clip reaches HandledAnimationEvent and calls Up.
	/// </summary>
	void UpPlayer(){
	if (this.GameOver == false) {
			if (FiverTime == false) {
				audio.clip = this.sound_come;
				audio.Play ();
				
				// Run_Up is used from z 15 or farther, and Run_Stay from closer positions.
				if (ani.transform.position.z >= 15f) {
					ani.AniSpriteAnimator.Play ("Run_Up");
				} else {
					ani.AniSpriteAnimator.Play ("Run_Stay");
				}
			}
		}
	}
	
	void Down(float  downPosition){
	if (this.GameOver == false) {
			// 0.0769231 is about 1/13 s per z unit. Example: retreating from z 2 to 15 takes 13 *
			// 0.0769231 ≈ 1.0 s.
			speed = (downPosition - ani.transform.position.z) * 0.0769231f;
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition)).onComplete (theTween => {
				// The exact float comparison works because callers pass the literals 15f or 10f.
				if (downPosition == 15f) {
					Foward_Support_Anime = 3;
				} else if (downPosition == 10f) {
					Foward_Support_Anime = 0;
				}
				attack_next ();
			}));
		}
	}
	void Down_Support(){
	if (this.GameOver == false) {
			// Retreats to z 15 at the same rate as Down; it is the first step of a support row.
			speed = (15f - ani.transform.position.z) * 0.0769231f;
			ani.AniSpriteAnimator.Play ("Run_Back");
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f)).onComplete (theTween => {
				attack_next ();
			}));
		}
	}
	

	void Down15(){
		if (this.GameOver == false) {
			// The tween starts first, then the clip is switched to Run_Back.
			Down(15.0f);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	void Down10(){
		if (this.GameOver == false) {
			Down(10.0f);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
	void Stay(float wait_num){
	if (this.GameOver == false) {
			// Exact comparison, so the Run15 clip plays only when the character sits exactly at z
			// 15, as after a completed tween to 15; any other z plays Run5.
			if (ani.transform.position.z == 15f) {
				ani.AniSpriteAnimator.Play ("Run15");
			} else {
				ani.AniSpriteAnimator.Play ("Run5");
			}
			
			// After the wait it records pose 4 and resumes the queue.
			wait(wait_num, () => {
				Foward_Support_Anime = 4;
				attack_next ();
			});
		}
	}
	void Stay_wait03f() {
		Stay (0.3f);
	}
	void Stay_wait05f() {
		Stay (0.5f);
	}
	void Stay_wait1f() {
		Stay (1f);
	}
	void Stay_wait2f() {
		Stay (2f);
	}
	
	//五秒考える場合
	void Stay_wait5f() {
		// Stay right after this picks Run15 or Run5 from the current z, so the clip that remains
		// depends on position.
		ani.AniSpriteAnimator.Play ("Run15");
		Stay (5f);
	}
	//上記関数（普通に待機と同じ)
	void Stay_wait5f_Down() {
		// Same 5 s hold without forcing Run15 first.
		Stay (5f);
	}
	
	//クリア画面に移行する前に待機を導入（実際はここに処理を入れる必要はない）
	void Stay_wait01f() {
		// Despite the name, this hold lasts 0.5 s.
		ani.AniSpriteAnimator.Play ("Run15");
		Stay (0.5f);
	}
		//上記関数（普通に待機と同じ)
	void Stay_wait01f_Down() {
		// 0.5 s hold without the Run15 call.
		Stay (0.5f);
	}
	
	//ブーメラン目指して移動 ブーメラン射出エラー　射出しない　攻撃もしない
	//一動きパターン分
	void Stay_wait01f_bug() {
		// Nudges to z 15.1 over 0.1 s, then resumes without changing Foward_Support_Anime.
		Go.to (ani.transform, 0.1f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f + 0.1f)));
		wait(0.1f, () => {
				attack_next();
		});
	}
	
	
	void Stay_wait05f_bug() {
		// Drifts to z 15.1 over 5 s, then records pose 2 and resumes.
		Go.to (ani.transform, 5, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15 + 0.1f)));
		wait(5f, () => {
			Foward_Support_Anime = 2;
			attack_next();
		});
	}
	
		

	
	//★攻撃項目
	void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
	// Receives every frame event from the character's animator. It branches first by clip name and
	// then by the frame's eventInfo string, so these strings must match the clip data exactly.
	if (this.GameOver == false) {
			//アップ移動と位置安定のみ	
			//普通バージョンと動きを変えてる人
			if (clip.name == "Run_Up" || //通常
			    clip.name == "Run_Back" || //ダウン
			    clip.name == "Run5" || //ダウン
			    clip.name == "Run15" ||
			    clip.name == "Run_Stay") //安定
			{
				// Run clips drive the rise toward the player, the light-ray effect, screen shake
				// and footstep sound.
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				if (frame.eventInfo == "Up_Start") {
					Up(2f);
				}
				if (frame.eventInfo == "Up_Start_Stay") {
					// Switches to Run5 before rising, so the approach from the Run_Stay clip plays
					// a different clip.
					ani.AniSpriteAnimator.Play ("Run5");
					Up(2f);
				}
				//スピードアップラシイ場合の光帯
				if (frame.eventInfo == "Ray_Cast") {
					// Ray_flg is armed by Speed_Up and consumed here, so the ray effect shows once
					// per speed increase.
					if (Ray_flg == true) {
						Efect_Ray.SendMessage("EfectRay_Enabled_True"); //フラグ
						Ray_flg = false;
					}
				}
				
				//地面揺れ音
				if (frame.eventInfo == "Shock_H0" ||
				    frame.eventInfo == "Shock_H1") {
					Manager.SendMessage("Back_shock_once");
				}
				if (frame.eventInfo == "Sound0" ){ /*SE_FOOT*/
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
			
			/*PUNCH*/
			// アニメーションパンチ　今はじゃんけんのみだが
			if (clip.name == "Punch" ||
			    clip.name == "Punch2" ||
			    clip.name == "Punch3" ||
			    clip.name == "Punch4" ||
			    clip.name == "Punch5 ") 
			{

				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				//プレイヤーからアーミンの位置を割り出し・・
				if (frame.eventInfo == "Punch_diverging") {		
					// Locks in the lane at wind-up time, so Armin can still dodge before
					// punch_change fires.
					armin_pos = (Vector2)Armin.transform.position;//(Ariminが入っている
					Warning [3].SendMessage ("OnSound");
					//強引はまあいいか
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
					
				// Hides the three lane warnings, plays the swing clip for the locked lane, enables
				// that lane's collider if allowed, and starts the ground effect. Punch_jimen turns
				// the colliders off again 0.25 s later.
				if (frame.eventInfo == "punch_change") {		
					Warning [3].SendMessage ("OffSound");
					
					//無理やり
					for (int off = 0; off <= 2; off++) {
						Warning [off].transform.renderer.enabled = false;
					}
					
					if (Attack_Pos == 0) {
						if (this.Camera_Pos == 0) { /*SE_PUNCH*/
							ani.AniSpriteAnimator.Play ("Punch_C");
						} else if (this.Camera_Pos == 1) {
							ani.AniSpriteAnimator.Play ("Punch_R");
						} else if (this.Camera_Pos == 2) {
							ani.AniSpriteAnimator.Play ("Punch_L");
						}
						//攻撃判定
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
			// Follow-through clips. The punch_end frame hands control back to the queue through
			// Punch_end.
			if (clip.name == "Punch_C" ||
			    clip.name == "Punch_L" ||
			    clip.name == "Punch_R" ||
			    clip.name == "Punch_Back") 
			{
			
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				if (frame.eventInfo == "Back_shock_once") {
					Manager.SendMessage ("Back_shock_once");
				}
				if (frame.eventInfo == "punch_back") {
					ani.AniSpriteAnimator.Play ("Punch_Back");
				}

				
				if (frame.eventInfo == "punch_end") {
					Punch_end();
				}
				
			}
			
			// The Go_Motion2 frame swaps to the throw loop and makes the boomerang visible.
			if (clip.name == "Boomeran_Motion1") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				if (frame.eventInfo == "Go_Motion2") {
					ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
					//ここからブーメラン
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}

			if (clip.name == "Boomeran_Motion2") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				// Each boopos frame pins the boomerang to a fixed hand position for that frame of
				// the loop.
				if (frame.eventInfo == "boopos0") {
					Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14.0f);
				}
				if (frame.eventInfo == "boopos1") {
					Boomeran.transform.position = new Vector3 (-1f, -1.25f, 14.0f);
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
				
				//投げリピートカウント処理 /*SE_BOOMERANG_THROW*/
				if (frame.eventInfo == "Loop_cnt") {
					// The loop plays until the third Loop_cnt event. Then it moves to Motion3 and
					// resets the boomerang to its throw pose, hidden, until Throw_Hidden.
					if (Boomeran_Cnt < 2) {
						Boomeran_Cnt++;
					} else {
						ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3 (0f, -2f, 14.0f);
						Boomeran.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 115.0f);
						Boomeran.transform.localScale = new Vector3 (1.5f, 1.5f, 1.0f);
					}
				}
			}
			
			if (clip.name == "Boomeran_Motion3") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				// Shows the separate throw sprite for the release frames.
				if (frame.eventInfo == "Throw_OnDisp") {
					Throw.transform.renderer.enabled = true;
				}
				//ブーメラン入手
				if (frame.eventInfo == "Throw_Hidden") {
					// On release, the throw sprite is swapped for the real boomerang. The two
					// coroutines below then run at the same time: one for the flight and impact,
					// one for the character's recoil.
					Boomeran.SendMessage("OnSound2");
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					StartCoroutine (this.Boomeran_Rotation ());
					StartCoroutine (this.Boomeran_AniBack ());
				}
			}
		}
	}
	
	
	/// <summary>
	/// Handles frame events from the jump-effect animator. On the Jump_Stand frame it replaces the
	/// character's current clip with Jump_Stand and tells JumpEfect to start fading.
	/// </summary>
	void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
	
		//戻り終わりのところでストップをかけて足を見せる
	if (this.GameOver == false) {
			if (clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				if (frame.eventInfo == "Jump_Stand") {

					ani.AniSpriteAnimator.Stop ();

					//起き上がってトランザムスタート
					ani.AniSpriteAnimator.Play ("Jump_Stand");

					JumpEfect.SendMessage ("Transparent_Start");
				}
			}
		}
	}
	
	void Jump(){
	if (this.GameOver == false) {
			// Runs as a coroutine because the jump is a timed series of tweens and waits.
			StartCoroutine (this.JumpStart ());
		}
	}
	
	//ジャンプスタートをまとめて処理バージョン
	IEnumerator JumpStart() {
	// Timeline: 0.2 s pause, a backstep of +6 z over 0.195 s, a crouch, a sink to y -4 over about
	// 0.0365 s, then a rise to y 20 over about 0.438 s. At the apex the lane is chosen and the
	// character is placed above it; 0.525 s later anim_fall runs.
	if (this.GameOver == false) {
			jump_yieldTime = 0.195f;
			
			yield return new WaitForSeconds (0.2f);
			Go.to (ani.transform, jump_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6))); //やりなおし(後ろまで歩く)
		
			yield return new WaitForSeconds (jump_yieldTime);

			audio.clip = this.sound_jump;
			audio.Play ();
		
			ani.AniSpriteAnimator.Play ("Jump_Before"); //座りだして
		
			jump_speed = 0.475f;
			// 0.475 / 26 * 2 ≈ 0.0365 s for the crouch; the rise gets the remaining 0.475 - 0.0365
			// ≈ 0.438 s, so crouch and rise together last 0.475 s.
			jump_change_speed = jump_speed / 26 * 2;
			jump_speed = jump_speed - jump_change_speed;
		
		
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, -4, ani.transform.position.z)).onComplete (theTween => { //キャラクターは消えててOK(これ超ベビーフェイス)
				ani.AniSpriteAnimator.Play ("Jump_Start"); //んでアップしながら腕直す
			}));
		
			yield return new WaitForSeconds (jump_change_speed);

			// Everything below runs at the apex, while the character is off screen above.
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20, ani.transform.position.z)).onComplete(theTween=>{
			
				//広域攻撃音処理
				audio.clip = this.sound_fall;
				audio.Play();
			
				armin_pos = (Vector2)Armin.transform.position;
	
				if(armin_pos.x < 1.25f && armin_pos.x > -1.25f)
				{  
					// Centre gives a random 3 or 4, because the int upper bound 5 is excluded.
					// Left of -1.25 gives 4 and right of 1.25 gives 3.
					Attack_Pos = UnityEngine.Random.Range(3,5);

				} else if (armin_pos.x < -1.25f)
				{
					Attack_Pos = 4;

				} else if (armin_pos.x > -1.25f)
				{
					Attack_Pos = 3;
				}
				
				
				shadow_speed = 0.495f;
				shadow.transform.renderer.enabled = true;
				// The shadow grows to 3.5 times its size over 0.495 s to signal the landing spot;
				// Jump_jimen hides it and tweens it back.
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);//ここの*はただの係数
				
							
				Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3)
				{
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1,shadow.transform.position.y, shadow.transform.position.z);
					// The character is placed directly at x ±1, y 15, z -1 over the chosen side,
					// ready for the straight drop in anim_fall.
					ani.transform.position = new Vector3(1,15,-1);
				
				} else if (Attack_Pos == 4)
				{
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1,shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(-1,15,-1);
				}
			
				//着地音調整フレーム
				jump_yieldTime = 0.525f;
				//
				wait(jump_yieldTime,() => {anim_fall(); }); //攻撃をとる下方向
			
			
			}));
			yield return 0;
		}
	}
	
	void Jump_Second(){
	if (this.GameOver == false) {
			// Same as Jump, but without the backstep.
			StartCoroutine (this.JumpStart_Second());
		}
	}

	//ジャンプスタートをまとめて処理二回目バージョン //
	IEnumerator JumpStart_Second() {
	// Shorter variant: a 0.1 s pause, then the same crouch, rise, lane choice and delayed fall as
	// JumpStart.
	if (this.GameOver == false) {
			
			jump_yieldTime = 0.1f;
			yield return new WaitForSeconds (jump_yieldTime);
			
			ani.AniSpriteAnimator.Play ("Jump_Before"); //座りだして
			
			jump_speed = 0.475f;
			jump_change_speed = jump_speed / 26 * 2;
			jump_speed = jump_speed - jump_change_speed;
			
			//広域攻撃音処理
			audio.clip = this.sound_jump;
			audio.Play();
			
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, -4, ani.transform.position.z)).onComplete (theTween => { //キャラクターは消えててOK(これ超ベビーフェイス)
				ani.AniSpriteAnimator.Play ("Jump_Start"); //んでアップしながら腕直す
			}));
			
			yield return new WaitForSeconds (jump_change_speed);
			
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20, ani.transform.position.z)).onComplete(theTween=>{
			
				//広域攻撃音処理
				audio.clip = this.sound_fall;
				audio.Play();
			
			armin_pos = (Vector2)Armin.transform.position;
			
			if(armin_pos.x < 1.25f && armin_pos.x > -1.25f)
			{
				Attack_Pos = UnityEngine.Random.Range(3,5);
				
			} else if (armin_pos.x < -1.25f)
			{
				Attack_Pos = 4;
				
			} else if (armin_pos.x > -1.25f)
			{
				Attack_Pos = 3;
			}
			
			
			shadow_speed = 0.495f;
			shadow.transform.renderer.enabled = true;
			shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);//ここの*はただの係数
			
			
			Warning[3].SendMessage("OnSound");
			if(Attack_Pos == 3)
			{
				Warning[1].transform.renderer.enabled = true;
				Warning[2].transform.renderer.enabled = true;
				shadow.transform.position = new Vector3(1,shadow.transform.position.y, shadow.transform.position.z);
				ani.transform.position = new Vector3(1,15,-1);
				
			} else if (Attack_Pos == 4)
			{
				Warning[0].transform.renderer.enabled = true;
				Warning[1].transform.renderer.enabled = true;
				shadow.transform.position = new Vector3(-1,shadow.transform.position.y, shadow.transform.position.z);
				ani.transform.position = new Vector3(-1,15,-1);
			}
				jump_yieldTime = 0.525f;
				
				wait(jump_yieldTime,() => {anim_fall(); }); //攻撃をとる下方向
			
			}));
			yield return 0;
		}
	}



	//下方向アニメーション(床タッチ中）
	void anim_fall() {
	// Hides the warnings, drops to y -6 in 0.2 s, plays the landing clip, and opens the lane
	// colliders.
	if (this.GameOver == false) {

			Warning [3].SendMessage ("OffSound");
			
			//無理やり
			for (int off = 0; off <= 2; off++) {
				Warning [off].transform.renderer.enabled = false;
			}
			
									
			
			ani.AniSpriteAnimator.Play ("Jump_Foot1"); //落下モーション
		
			Go.to (ani.transform, 0.2f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, -6, ani.transform.position.z)).onComplete (theTween => { 
				ani.AniSpriteAnimator.Play ("Jump_Foot2"); //ランディング
				//空白フレーム
				wait(0.05f,() => {Jump_jimen(); }); //地面状態をだす
			
				// Timing: Jump_jimen runs 0.05 s after touchdown and calls Collider_False 0.3 s
				// later, at 0.35 s. Colliders open at 0.245 s, so the hit window lasts about 0.105
				// s.
				wait(0.245f,() => {
					if (Attack_Pos == 3 && Collider_Flg == true) {/*SE_LAND*/
						Collider_C.transform.collider.enabled = true;
						Collider_R.transform.collider.enabled = true;
					}
					if (Attack_Pos == 4 && Collider_Flg == true) {/*SE_LAND*/
						Collider_C.transform.collider.enabled = true;
						Collider_L.transform.collider.enabled = true;
					}	
				});
			}));
		}
	}
	
	void Jump_jimen() {
	if (this.GameOver == false) {
			// Puts the mud and smoke back at ground level and resets the smoke's scale and colour
			// before replaying them for this lane.
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 0);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, -1);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			// Send_Pos takes 3 or 4 here, so receivers of Mud_Punishing, Scale_Bigger and the item
			// messages get the double-lane codes.
			Send_Pos = Attack_Pos;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			
			this.shadow.transform.renderer.enabled = false;
			// Shrinks the warning shadow back and hides it for the next jump.
			this.shadow.transform.scaleTo (1, 1); 
			
			Armin_Controller.SendMessage ("Jump_while");
			
			Camera.main.SendMessage ("GoUp");
			Manager.SendMessage ("Back_shock_H");
			
			JumpEfect.SendMessage ("Renderer_True");
			// At most one item per Item_Come. The gold variant is chosen by Bulet_gold from
			// ShotBtnPush.
			if (this.Item_flg == true) {
				if (this.Bulet_gold == false) {
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					this.Item_flg = false;
				} else {
					Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
					this.Item_flg = false;
				}
			}
			
				// Pose 1, the landed state, lets a support or clear row that interrupts here begin
				// with Jump_Down_Support.
				Foward_Support_Anime = 1;

			// The queue resumes at once, so the next action, usually a Jump_Down, starts while the
			// landing effects and hit window are still running.
			attack_next ();

			wait (0.3f, () => {
				Collider_False ();
			});
		}
	}
	void Jump_Down (float downPosition){
	if (this.GameOver == false) {
			// 0.075 s per z unit from the landing depth. Example: from z -1 to 15 takes 16 * 0.075
			// = 1.2 s, and to 10 takes 0.825 s. x is recentred to 0 during the move.
			speed = (downPosition - ani.transform.position.z) * 0.075f;
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (0, ani.transform.position.y, downPosition)).onComplete (c => {
				// Only 15 and 10 record a pose; a Jump_Down5 leaves Foward_Support_Anime as it
				// was.
				if (downPosition == 15f) {
					Foward_Support_Anime = 2;
				} else if (downPosition == 10f) {
					Foward_Support_Anime = 1;
				}
				attack_next ();
			}));
		}
	}
	void Jump_Down_Support(){
	if (this.GameOver == false) {
			// Same recentring retreat to z 15; the JumpEfect message is sent before the tween
			// starts.
			speed = (15f - ani.transform.position.z) * 0.075f;
			JumpEfect.SendMessage ("Up_Distance", 15f);
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (0, ani.transform.position.y, 15f)).onComplete (c => {
				attack_next ();
			}));
		}
	}

	void Jump_Down15(){
		if (this.GameOver == false) {
			Jump_Down (15f);
			// Tells the jump effect how far the character is retreating.
			JumpEfect.SendMessage ("Up_Distance", 15f);
		}
	}
	void Jump_Down10(){
		if (this.GameOver == false) {
			Jump_Down (10f);
			JumpEfect.SendMessage ("Up_Distance", 10f);
		}
	}

	//ジャンプアニメだけ
	void Jump_Down5(){
		if (this.GameOver == false) {
			Jump_Down (5f);
			JumpEfect.SendMessage ("Up_Distance", 5f);
		}
	}
	
	void Punch_Center() {
		// Only the centre-lane punch reads Camera_Pos, to pick its swing clip.
		Camera_Pos = 0;
	}
	void Punch_Left() {
		Camera_Pos = 1;
	}
	void Punch_Right() {
		Camera_Pos = 2;
	}
	//戦闘開始ラベル
	void Punch(){
		if (this.GameOver == false) {
			// Each PunchN starts a coroutine; the hit itself comes from the punch clip's frame
			// events, not from this call.
			StartCoroutine (this.PunchStart());
		}
	}
	void Punch2(){
		if (this.GameOver == false) {
			StartCoroutine (this.PunchStart2());
		}
	}
	void Punch3(){
		if (this.GameOver == false) {
			StartCoroutine (this.PunchStart3());
		}
	}
	void Punch4(){
		if (this.GameOver == false) {
			StartCoroutine (this.PunchStart4());
		}
	}
	void Punch5(){
		if (this.GameOver == false) {
			StartCoroutine (this.PunchStart5());
		}
	}
	//小突き	
	public IEnumerator PunchStart() {
		if (this.GameOver == false) {
			// Example: at level 0 the middle leg lasts 0.72 s and the last leg 0.12 s; at level 2
			// they last 0.62 s and 0.02 s.
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0.5f);
			ani.AniSpriteAnimator.Play ("Punch2");	
			
			// Three chained legs: a lunge to z 1 in 0.05 s, a drift to z 3, then a pull back to z
			// 8. The final depth sets where the next queue action starts.
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1)));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3)));		
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 8)));
			GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3); 
			chain.play ();
			
		}
	}
	//小一突き(早い）
	public IEnumerator PunchStart2() {
		if (this.GameOver == false) {
			// 0.6 s at level 0; the chain ends at z 6 after a 0.1 s last leg.
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0.2f);
			ani.AniSpriteAnimator.Play ("Punch2");	
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1)));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3)));		
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 6)));
			GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3); 
			chain.play ();
		}
	}
	//大振り
	public IEnumerator PunchStart3() {
		if (this.GameOver == false) {
			// No delay before Punch3; it ends at z 4.
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0f);
			ani.AniSpriteAnimator.Play ("Punch3");	
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1)));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3)));		
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4)));
			GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3); 
			chain.play ();
		}
	}
	
	//小一突き2回突くよ
	public IEnumerator PunchStart4() {
		if (this.GameOver == false) {
			// Used twice in a row in the patterns. At level 0 the legs last 0.05, 0.52 and 0.22 s
			// and end at z 4; at level 4 they last 0.05, 0.32 and 0.02 s.
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0f);
			ani.AniSpriteAnimator.Play ("Punch4");	
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1)));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 2)));		
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4)));
			GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3); 
			chain.play ();
		}
	}
	//小一突き2回突くよ
	public IEnumerator PunchStart5() {
		if (this.GameOver == false) {
			
			
			// Same timing and path as PunchStart4, but with the Punch5 clip.
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0f);
			ani.AniSpriteAnimator.Play ("Punch5");	
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1)));
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 2)));		
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4)));
			GoTweenChain chain = new GoTweenChain ().append (retreat1).append (retreat2).append (retreat3); 
			chain.play ();
		}
	}
	
	//ここ　パンチ攻撃地面エフェクト
	void Punch_jimen(int Attack_Pos) {
		if (this.GameOver == false) {
			/*SE_PUNCH*/
			audio.clip = this.sound_hand;
			audio.Play ();
		
			Send_Pos = Attack_Pos;
		
			// Resets the mud and smoke to ground level before replaying them, so each punch starts
			// the effect fresh.
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 1);
		
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
		
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, -0);
		
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
		
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			
			// 0.25 s after impact, the one-shot item spawn fires if Item_flg allows it, and the
			// lane colliders close. The bottom colliders are not touched here.
			wait (0.25f, () => {
				if (Item_flg == true) {
					if (this.Bulet_gold == false) {
						Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
						this.Item_flg = false;
					} else {
						Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
						this.Item_flg = false;
					}
				}
				this.Collider_C.transform.collider.enabled = false;
				this.Collider_L.transform.collider.enabled = false;
				this.Collider_R.transform.collider.enabled = false;
			});
		}
	}


	//パンチ終わりで改めて構えなおして攻撃に戻ってくる（元々はバック設定に詰まってて暫定処置だったがそのまま導入した経緯
	void Punch_end() {
		// Called from the punch_end frame event; it records pose 0 and advances the queue.
		if (this.GameOver == false) {
			Foward_Support_Anime = 0;
			attack_next ();
		}
	}
	
	//下層に下がる小技
	void Punch_Down() {
		if (this.GameOver == false) {
			ani.AniSpriteAnimator.Play ("Punch_Run_Back");
			// Retreat time is the last punch_yieldTime minus 0.2. Example: after Punch4 at level
			// 0, 0.52 - 0.2 = 0.32 s back to z 15.
			Go.to (ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15)).onComplete (theTween => {
				Foward_Support_Anime = 3;
				attack_next ();
			}));
		}
	}
	
	
	void Boomeran_Animetion() {
		if (this.GameOver == false) {
			// The 0.2 s delay in Boomeran_Start comes before the wind-up clip; the rest of the
			// throw is driven by frame events.
			StartCoroutine (this.Boomeran_Start());
		}
	}
	

	//上方向にアニメ突入ここ）
	public IEnumerator Boomeran_Start() {
		yield return new WaitForSeconds (0.2f);
		ani.AniSpriteAnimator.Play ("Boomeran_Motion1");
	}
	
	//ブーメラン回転で軸をつくり戻りモーションで位4置もどす
	public IEnumerator Boomeran_AniBack() {
		

		// Recoils to z 21 over 0.45 s, then returns to z 15 in 0.15 s with Run15.
		speed = 0.15f +0.3f;
		Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 21)));
		yield return new WaitForSeconds (speed);

		speed = 0.15f;
		ani.AniSpriteAnimator.Play ("Run15");
		Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15)));
	}
	
	//下方向フレーム 
	public IEnumerator Boomeran_Rotation() {
		// The boomerang covers all three lanes, so all three warnings light up.
		Warning [3].SendMessage ("OnSound");
		
		for (int i = 0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = true;
		}
		
		// 0.22 s at level 0 and 0.2 s at level 4.
		boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;//五連発しにくすぎ			
		
		// First leg: the boomerang swoops toward the player to z 7.5 while turning and growing.
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (0, -4, 7.5f)).rotation (new Vector3 (0.0f, 0.0f, 147.5f)).scale (new Vector3 (2.0f, 2.0f, 1)));//前から出すと格好悪いかも
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		// Second leg, to the ground at z 1. On completion it clears the warnings and, if allowed,
		// opens the three bottom colliders and plays Mud2 with code 5.
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (0, -6, 1)).rotation (new Vector3 (0.0f, 0.0f, 180.0f)).onComplete (c => {
			
			Warning [3].SendMessage ("OffSound");
				
			for (int i = 0; i <= 2; i++) {
				Warning [i].transform.renderer.enabled = false;
			}
			if (Collider_Flg == true) {
				
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				
				Send_Pos = 5;
				Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
				SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				Mud2.SendMessage ("Mud_Punishing2", Send_Pos);
				Smoke.SendMessage ("Scale_Bigger", Send_Pos);
				
				wait(0.25f, () => {
					Collider_False ();
					if (this.Item_flg == true) {
						armin_pos = (Vector2)Armin.transform.position;
					
						// The item lane is a random 1 or 2 when Armin is in the centre band,
						// because the upper bound 3 is excluded; otherwise it is 0.
						if (armin_pos.x < 1.25f && armin_pos.x > -1.25f) {
							Send_Pos = UnityEngine.Random.Range (1, 3);
						} else {
							Send_Pos = 0;
						}
						if (this.Bulet_gold == false) {
						Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
						this.Item_flg = false;
					} else {
						Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
						this.Item_flg = false;
					}
					}
				});
			}	
		}));
		// This wait matches the second leg, so the third leg starts as the impact tween ends.
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		// The last leg carries the boomerang past the camera to z -5.5. It then goes back to its
		// hidden hand pose, records pose 2 and resumes the queue.
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (0, -8, -5.5f)).onComplete (c => {
			/*SE_BOOMERANG_THROW*/
			Boomeran.SendMessage("OffSound");
			Boomeran.renderer.enabled = false;
			Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14f);
			Boomeran.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 70.0f);
			Boomeran.transform.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
			Foward_Support_Anime = 2;
			
			attack_next();
		}));
		
	}

	
	
	void Speed_Up() {
		
		// Raises the level by one up to a maximum of 4, arms the ray effect and tells the camera
		// the new level.
		if (AnimeUp <= 3) {
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}
	void Speed_Down() {
		// Lowers the level to a minimum of 0; no ray effect is armed.
		if(AnimeUp > 0)
		{
			AnimeUp--;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}
 
	

	void Clear() {
		// Takes effect at the next attack_next or attack_setup, which switches to an attacks_clear
		// row. Colliders stop at once.
		Clear_flg = true;
		Collider_Flg = false;
	}
	
	void Fiver_Start() {
		// The support row loads at the next queue step; colliders are off meanwhile.
		Support = true;
		Collider_Flg = false;

	}
	void Fiver_End() {
		// Restores colliders and, 3 s later, replays the walk-in, which ends in ani_attack and
		// restarts the pattern loop.
		FiverTime = false;
		Collider_Flg = true;
		wait(3, () => {Start_Animation();
		});
	}


	//シューター強化フラグ
	void ShotBtnPush() {
		shotbtn_cnt++;
		// Only the third press flips the flag; once set, Bulet_gold stays true.
		if (shotbtn_cnt == 3) {
			this.Bulet_gold = true;
		} 
	}

//ラベルの最後はコールチーン
	void Item_Come() {
		// Allows one more item spawn on the next landing, punch or boomerang impact.
		this.Item_flg = true;
	}

	//ユニティ説明書より
	private void wait(float sec, Action cb)
		{
			// Runs cb after sec seconds through a coroutine on this component, so a deactivated or
			// destroyed GameObject never fires the callback.
			StartCoroutine (myWaitForSeconds(sec, cb));
		}
		IEnumerator myWaitForSeconds(float sec, Action cb) 
		{
			yield return new WaitForSeconds(sec);
			// A null callback is allowed and simply skipped.
			if (null != cb)
					cb ();
		}

	//オープン前画像登場
		public IEnumerator GoRGBA255 (tk2dSprite sprite, float sec, Action cb){
  		// aTime grows by half of deltaTime per step. Steps with a ratio up to 0.4 do not yield, so
  		// the sprite jumps to about 40% grey on the first frame and then ramps to full over about
  		// 1.2 * sec seconds (2.4 s for sec = 2). Alpha is kept.
  		float aTime = 0;
		while(aTime < sec){
			aTime += Time.deltaTime/2;
			if(aTime/sec > 0.4){
				sprite.color = new Color(aTime/sec, aTime/sec, aTime/sec, sprite.color.a);
				yield return 0;
			}
		}
			
			if (null != cb)
				cb ();
		yield return 0;	
		}

	//クリア画像登場
	public IEnumerator GoRGBA40 (tk2dSprite sprite, float sec, Action cb){
		// Runs until aTime reaches 0.5, about 1 s because aTime grows at half real time, taking
		// RGB from 1 down to about 0.5. The sec argument does not change the length; alpha is
		// kept.
		float aTime = 0;

		while(aTime < 0.5f){
			aTime += Time.deltaTime/2;	
			sprite.color = new Color(1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);
			yield return 0;
		}
		if (null != cb)
			cb ();
		yield return 0;	
	}
}
