/*
 * Runs an opponent character through scripted attack sequences and reacts to the animation frame
 * events those sequences trigger. ani_attack and attack_setup fill attack_set_array with the
 * method names of one sequence, and attack_next invokes them one at a time by name. Each step
 * calls attack_next again only when its tween, timer or animation event finishes, so the sequence
 * advances one step at a time. Frame events from the tk2d animators drive punch aiming, colliders,
 * the boomerang throw and the landing effects, and they share Attack_Pos, Send_Pos and
 * Foward_Support_Anime with the steps. Other objects steer it through SendMessage targets such as
 * Speed_Up, Clear, Fiver_Start and Item_Come, which set flags that attack_next and attack_setup
 * read at the next step boundary.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The component plays sounds through the GameObject's AudioSource via audio. Warning needs at
/// least four entries: indices 0 to 2 are renderers switched on for the threatened lanes, and index
/// 3 receives the OnSound and OffSound messages.
/// </summary>
public class Ani_Controller_12men : MonoBehaviour {

	public bool Collider_Flg = true;					//当たり判定をリセットされてしまうのを防ぐ
	/// <summary>
	/// True while an item may be released. Whichever of Jump_jimen, Punch_jimen or the boomerang
	/// impact sends Bullet_Lift_Came or Bullet_Lift_Came2 first sets it false, and only Item_Come
	/// sets it true again, so no second item message goes out until Item_Come arrives.
	/// </summary>
	public bool Item_flg = true;
	
	Ani ani;
	Shadow shadow;
	Ani_jump_efect jumpefect;
	/// <summary>
	/// Lane chosen for the current hit: 0, 1 or 2 from the punch branch in HandledAnimationEvent,
	/// or 3 or 4 from a jump landing. It is copied into Send_Pos for the mud, smoke and item
	/// messages.
	/// </summary>
	int Attack_Pos;
	int Attack_Cnt;
	/// <summary>
	/// Besides 0 to 2, jump landings store 3 or 4 here and the boomerang impact stores 5, then
	/// reuses the field for the item lane.
	/// </summary>
	public int Send_Pos;				//Mud・Smoke・Lift_Itemを呼び出すために使う 0・・・左 1・・・中央 2・・・右
	public int AnimeUp;					//Upボタンが押された回数
	int Attack_Num;						//攻撃した回数
	int Camera_Pos;						//主人公がどの位置にいるかを取得する Center,Left,Right
	/// <summary>
	/// Counts Loop_cnt events in Boomeran_Motion2; the third event finds it at 2, switches to
	/// Boomeran_Motion3 and resets it to 0.
	/// </summary>
	public int Boomeran_Cnt;
	/// <summary>
	/// Scratch tween duration in seconds. Up, Down, Down_Support, Jump_Down and Jump_Down_Support
	/// recompute it from the current z distance, and Boomeran_AniBack sets it directly, so only its
	/// latest value matters.
	/// </summary>
	public float speed;
	/// <summary>
	/// Divisor in Up's duration; Up sets it to 1.5 on every call, so any inspector value is
	/// overwritten.
	/// </summary>
	public float speed_up;
	/// <summary>
	/// Recomputed on every jump: JumpStart and JumpStart_Second set it, then subtract
	/// jump_change_speed, leaving the duration of the rise to y 20.
	/// </summary>
	public float jump_speed;
	public float jump_yieldTime;			//ジャンプ停止させるのに使うキー
	public float punch_yieldTime;			//パンチ停止させるのに使うキー
	public float boomeran_yieldTime;
	public float shadow_speed;				//シャドーが地面に落ちながら小さくなっていくアニメのスピード表現
	public float jump_change_speed;			//ジャンプ着地する際に持ち上げるスピード
	/// <summary>
	/// Snapshot of Armin's position taken at each aiming decision; only x is compared against
	/// ±1.25.
	/// </summary>
	public Vector2 armin_pos;
	public Vector3 Boomeran_pos;

	//GameObject	--------------------------------------------
	public GameObject Manager;				//Manager
	public GameObject Helper_Manager;				//Manager
	public GameObject Armin_Controller;		//Armin_Controller
	public GameObject Armin;				//Left			Anime_Textureの停止位置Y =-0.55
	public GameObject JumpEfect;
	public GameObject Collider_C;			//Center
	public GameObject Collider_L;			//x -0.95 -0.26 0.45
	public GameObject Collider_R;
	public GameObject Collider_C_Bottom;	//Box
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
	public bool Ray_flg = false;			//1.真になっている間はレイを打っておけるフラグ 2.速さが変わると偽になり、ShootButtonが押されると真になり表示される
	public GameObject[] Warning;
	/// <summary>
	/// While true, Up and UpPlayer do nothing, so a sequence waiting on them stalls; Fiver_End
	/// clears it.
	/// </summary>
	public bool FiverTime = false;
	public bool Support = false;			//オートバトルを有効にするかどうか
	public bool Support_Anime = false;		//オートバトル時の動作を有効にするかどうか
	/// <summary>
	/// Row index into attacks_no and attacks_clear. Every assignment in this class uses 0 to 4,
	/// matching the five rows, and each finishing step records the row meant for the position it
	/// leaves ani in.
	/// </summary>
	public int Foward_Support_Anime;		//オートバトル時の動作を表示する
	public int shotbtn_cnt = 0;				//オートバトル時に回復アイテムを使った回数を記録する
	public AudioClip sound_jump;			//ジャンプ時のSE
	public AudioClip sound_fall;			//落下時のSE
	public AudioClip sound_hand;			//手の攻撃時のSE
	public AudioClip sound_come;			//キャラクターの出現時に行うSE
	public int attack_number_first;			//対戦者の攻撃セット番号（現在使っている値）
	public int attack_number_second;		//対戦者の攻撃セット番号（次に打って良い値）
	/// <summary>
	/// Method names of the sequence being played; now_attack_point indexes the next one to invoke.
	/// </summary>
	public ArrayList attack_set_array;
	/// <summary>
	/// Seven normal sequences. Each string must name a parameterless method of this class, since
	/// attack_next runs it with Invoke. Every set begins with UpPlayer, whose run clip calls Up
	/// when its Up_Start event fires.
	/// </summary>
	string[][] attacks0 = {
		new string[] { 	"UpPlayer", 			"Jump", "Jump_Down5", "Jump_Second", "Jump_Down5", "Jump_Second",  "Jump_Down10",	"UpPlayer", "Punch4", "Punch_Down",			"Boomeran_Animetion","Stay_wait05f"},
		new string[] { 	"UpPlayer", 			"Jump", "Jump_Down5", "Jump_Second", "Jump_Down10",			"UpPlayer", "Punch4", "Punch4",	"Punch_Down",			"Boomeran_Animetion","Stay_wait05f"},
		new string[] { 	"UpPlayer", 			"Stay_wait05f", "Punch4", "Punch4", "Punch_Down",				"Boomeran_Animetion","UpPlayer", "Jump",		"Jump_Down10",	"UpPlayer", "Punch4", "Punch_Down"			},
		new string[] { 	"UpPlayer", 			"Punch4", "Punch_Down", "Jump_Second", "Jump_Down5", "Jump_Second",  "Jump_Down10",	"UpPlayer", "Punch4", "Punch4", "Punch4",	"Punch_Down",	"Jump",   "Jump_Down15",	"Boomeran_Animetion" },
		new string[] { 	"UpPlayer", 			"Punch4", "Punch_Down", "Jump_Second", "Jump_Down10",			"UpPlayer", "Punch4", "Punch4",	"Punch4", 	"Punch4",	"Punch_Down",	"Jump",   "Jump_Down15",	"Boomeran_Animetion" },
		new string[] { 	"UpPlayer", 			"Jump", "Jump_Down15", "Boomeran_Animetion", "Boomeran_Animetion", 	"Stay_wait05f", "Jump_Second", "Jump_Down5", "Jump_Second",  "Jump_Down10",	"UpPlayer", "Punch4", "Punch_Down",			"Boomeran_Animetion" },
		new string[] { 	"UpPlayer", 			"Punch4", "Punch_Down", "Jump_Second", "Jump_Down15",			"Boomeran_Animetion", "Boomeran_Animetion", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4",	"Punch_Down", "Jump_Second", "Jump_Down15",	"Boomeran_Animetion", "Stay_wait05f" }
};
	//			PostionUp	攻撃が終わったらPositionDownへ

	string[][] attacks_no = {
		new string[] {"Down_Support", "Stay_wait5f" 		},
		new string[] {"Jump_Down_Support", "Stay_wait5f"	},	//撃たない（画面が覆われている時に撃たない）
		new string[] {"Stay_wait5f"},			//撃たない（画面が覆われている時に撃たない）
		new string[] {"Stay_wait5f_Down"},		//撃たない（画面が覆われている時に撃たない）
		new string[] {"Stay_wait05f_bug"}		//撃たない（画面が覆われている時に撃たない）
};
	
	/// <summary>
	/// Same row layout as attacks_no and also indexed by Foward_Support_Anime, but loaded when
	/// Clear_flg is set and with shorter waits. When its last step ends, attack_next runs
	/// Clear_Animation instead of another sequence.
	/// </summary>
	string[][] attacks_clear = {
		new string[] {"Down_Support", "Stay_wait01f" 		},
		new string[] {"Jump_Down_Support", "Stay_wait01f"	},	//撃たない（画面が覆われている時に撃たない）
		new string[] {"Stay_wait01f"},			//撃たない（画面が覆われている時に撃たない）
		new string[] {"Stay_wait01f_Down"},		//撃たない（画面が覆われている時に撃たない）
		new string[] {"Stay_wait01f_bug", "Stay_wait01f"}		//撃たない（画面が覆われている時に撃たない）
};
	/// <summary>
	/// Index of the next entry in attack_set_array; attack_next increments it after each Invoke,
	/// and reaching Count ends the sequence.
	/// </summary>
	public int now_attack_point;
	/// <summary>
	/// Checked at the top of most steps and event handlers; while it is true they return without
	/// calling attack_next, so the chain stops at the current step.
	/// </summary>
	bool GameOver = false;
	public bool Clear_flg = false;			//ハイスコアを越えたら（13回ループしたら）Clear_flgが発動
	public bool Clear_Anime = false;		//Clear_flgが発動したら後ろに戻りクリア画面になる
	public bool Clear_Logo = false;			//Clear_flg の発動履歴
	/// <summary>
	/// Chooses Bullet_Lift_Came2 over Bullet_Lift_Came at each item release; ShotBtnPush sets it on
	/// its third call, and nothing in this class clears it.
	/// </summary>
	public bool Bulet_gold = false;

	/// <summary>
	/// ani, shadow and jumpefect are assigned only by these setters; Start dereferences ani and
	/// jumpefect, so both must be set before Start runs.
	/// </summary>
	void setAni(Ani o) { ani = o; }
	void setShadow(Shadow o) { shadow = o; }
	void setAni_jump_efect(Ani_jump_efect o) { jumpefect = o; }

	/// <summary>
	/// Hooks both animators' frame events to this component, so every event on the character or
	/// jump-effect clips reaches HandledAnimationEvent or EfectAnimationEvent, then starts the
	/// entrance.
	/// </summary>
	void  Start (){
		// Resets the global time scale to normal speed; every WaitForSeconds and Time.deltaTime
		// fade in this class runs on scaled time.
		Time.timeScale = 1f;
		attack_set_array = new ArrayList();
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;		//指定したアニメーションのフレーム番号のイベントを起こす
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;	//指定したアニメーションのフレーム番号のイベントを起こす
		Boomeran_pos = Boomeran.transform.position;
		Start_Animation();
	}

	/// <summary>
	/// Entrance sequence. The sprite fades in while running in place; after 1 s ani tweens to z 15
	/// over 2 s, and 1 s after arriving ani_attack starts the first sequence, about 4 s after the
	/// call. Fiver_End calls this again to restart the loop.
	/// </summary>
	void Start_Animation()
	{
		if (!GameOver)
		{
			ani.AniSpriteAnimator.Play ("Run15");
			// The callback is empty because nothing waits on the fade; attack timing comes from
			// the wait chain below.
			StartCoroutine(GoRGBA255(ani.AniSprite, 2.0f, ()=>{}));

			wait(1.0f, ()=>{
				Go.to (ani.transform, 2.0f, new GoTweenConfig ()
				       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
				       .onComplete (theTween => {
					wait (1.0f, () => {
						ani_attack ();
					});
				}));
			});

		}
	}

	/// <summary>
	/// Retreat: after 1 s ani tweens to z 43 over 2 s while GoRGBA40 darkens it. No attack_next is
	/// called, so no sequence continues from here.
	/// </summary>
	void FeverEnd_Animation()
	{
		if (!GameOver)
		{
			ani.AniSpriteAnimator.Play ("Run15");
			wait (1.0f, 
			      () => { Go.to (ani.transform, 2.0f, new GoTweenConfig ()
				               				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43.0f)));
						  StartCoroutine (GoRGBA40 (ani.AniSprite, 2.0f, () => {
						}));
			});
		}
	}

	/// <summary>
	/// Run by attack_next after the clear sequence ends. Collider_Flg is cleared first so no later
	/// event can enable a hitbox. ani retreats to z 43 and darkens, and Clear_moji goes to Manager
	/// 3 s after the call, as the 2 s retreat tween ends.
	/// </summary>
	void Clear_Animation()
	{
		if (!GameOver)
		{
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play ("Run15");
			wait(1.0f, 
			     () => { Go.to (ani.transform, 2.0f, new GoTweenConfig ()
			               				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43.0f)));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, ()=>{}));
				wait(2.0f, ()=>{
					this.Manager.SendMessage ("Clear_moji");
				});
			});
		}
	}

	/// <summary>
	/// When attack_setup takes the Support or Clear branch, it already calls attack_next, which
	/// moves now_attack_point to 1. The check below therefore starts the sequence only for the
	/// normal branch and never invokes the first step twice.
	/// </summary>
	void ani_attack (){
		if (!GameOver)
		{
			attack_setup ();
			if (now_attack_point == 0) attack_next ();
		}
	}

	/// <summary>
	/// Priority order: a pending Clear_flg wins over Support, which wins over a normal random pick.
	/// Both flags are one-shot: each is cleared here and turned into Clear_Anime or Support_Anime,
	/// which attack_next checks when the inserted sequence ends.
	/// </summary>
	void attack_setup(){
		if (!GameOver)
		{
			//ここでランダムで使う攻撃のパターンを決定する
			attack_set_array.Clear ();
			now_attack_point = 0;
			if (!Clear_flg)
			{
				if (!Support)
				{
					if (AnimeUp >= 0)
					{
						// Random.Range with int bounds excludes the upper bound, so the index is 0
						// to 6. The loop redraws until it differs from the last sequence played;
						// with attack_number_second at its default of 0, the first pick is never
						// set 0.
						attack_number_first = Random.Range (0, attacks0.Length);
				
						while (attack_number_first == attack_number_second)
						{
							attack_number_first = Random.Range (0, attacks0.Length);
						}
				
						attack_number_second = attack_number_first;
						foreach (string s in attacks0 [attack_number_first]) {
							attack_set_array.Add (s);
						}
					}
				} else{
					// Support is cleared before loading; otherwise attack_next below would see it
					// and loop straight back into attack_setup.
					Support = false;
					Support_Anime = true;
					// The row follows Foward_Support_Anime, the position recorded by the last
					// finished step.
					foreach (string s in attacks_no[Foward_Support_Anime]) {
						attack_set_array.Add(s);
					}
					// attack_next is called here rather than left to ani_attack, because
					// attack_next also reaches attack_setup directly when Support or Clear_flg is
					// set mid-sequence.
					attack_next();
					return;
				}
			} else{
				// Clearing Clear_flg here keeps attack_next from bouncing back into attack_setup.
				Clear_flg = false;
				Clear_Anime = true;
				foreach (string s in attacks_clear[Foward_Support_Anime]) {
					attack_set_array.Add(s);
				}
				attack_next();
				return;
			}
		}
	}

	/// <summary>
	/// Called at the end of every step. If Clear_flg or Support was set since the last step, the
	/// current sequence is dropped and attack_setup loads the inserted one. Otherwise it invokes
	/// the next name, or at the end of the list picks the follow-up: a new random sequence, the
	/// Wire_Action handover after a support sequence, or Clear_Animation after a clear sequence.
	/// </summary>
	void attack_next(){
		if (!GameOver)
		{
			if (!Clear_flg)
			{
				if (!Support)
				{
					if (now_attack_point == attack_set_array.Count) {
						if (!Clear_Anime)
						{
							if (!Support_Anime)
							{
								ani_attack ();
							} else {
								// After a support sequence no new sequence starts here; the loop
								// resumes only when something calls Start_Animation or ani_attack
								// again, such as Fiver_End.
								Helper_Manager.SendMessage ("Wire_Action");
								Support_Anime = false;
							}
						} else {
							Clear_Animation ();
							Clear_Anime = false;
						}
					} else {
						string a = (string)attack_set_array [now_attack_point];
						// Invoke with a 0 delay does not run the method inside this call, so the
						// increment below has already happened when the step begins.
						Invoke (a, 0);
						now_attack_point++;
					}
				}else{
					attack_setup();
				}
			}else{
				attack_setup();
			}
		}
	}

	/// <summary>
	/// Turns off all six hitboxes whatever Collider_Flg says; ends the jump-landing and boomerang
	/// hit windows.
	/// </summary>
	void Collider_False()		//当たり判定すべて偽
	{
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;
	}

	/// <summary>
	/// Moves ani along z to upkyori. Duration is (z - upkyori) × 0.6 / 26 / 1.5; from z 15 to 2
	/// that is 13 × 0.6 / 26 / 1.5 = 0.2 s. On arrival it records row 0 and calls attack_next.
	/// </summary>
	void Up(float upkyori){		//プレイヤーが上に上がっていくメソッド Animeの位置もPositionに記録してあるのでそのまま角度と座標の変化で自動でアニメが行われる。Animeの停止座標もAnimeに記録してある
		if (!GameOver && !FiverTime)
		{
			speed_up = 1.5f;
			speed = (ani.transform.position.z - upkyori) * 0.6f / 26f/ speed_up;	//ここで調整できるのでdurationに2以上入れるとTweenChainがおかしくなるので使わない
			Go.to (ani.transform, speed,
			       new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori))
			       .onComplete (theTween => {
				Foward_Support_Anime = 0;		//オートバトルのアニメーションを直立に設定
				attack_next ();
			}));
		}
	}

	/// <summary>
	/// Does not call attack_next itself. It plays sound_come and then Run_Up at z 15 or more, or
	/// Run_Stay closer in; the Up_Start or Up_Start_Stay frame event in that clip calls Up(2),
	/// whose completion advances the sequence.
	/// </summary>
	void UpPlayer(){
		if (!GameOver && !FiverTime)
		{
			audio.clip = sound_come;
			audio.Play ();
			if (ani.transform.position.z >= 15.0f)
			{
				ani.AniSpriteAnimator.Play ("Run_Up");
			} else {
				ani.AniSpriteAnimator.Play ("Run_Stay");
			}
		}
	}

	/// <summary>
	/// Duration is (downPosition - z) × 2 / 26; from z 2 to 15 that is 13 × 2 / 26 = 1 s. Only
	/// targets 15 and 10 update Foward_Support_Anime, to rows 3 and 0; any other target keeps the
	/// previous row.
	/// </summary>
	void Down(float downPosition)		//プレイヤーを引数の位置に下げる
	{
		if (!GameOver)
		{
			speed = (downPosition - ani.transform.position.z) * 2f / 26f;		//プレイヤーを15や10に下げる速度
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition))
			       .onComplete (theTween => {
				if (downPosition == 15.0f) {
					Foward_Support_Anime = 3;		//オートバトルのアニメーションを自動で下げるアニメに設定
				} else if (downPosition == 10.0f)
				{
					Foward_Support_Anime = 0;
				}
				attack_next ();
			}));
		}
	}

	/// <summary>
	/// Row 0 of attacks_no and attacks_clear. It uses the same duration formula as Down, always
	/// targets z 15 with Run_Back, and leaves Foward_Support_Anime unchanged.
	/// </summary>
	void Down_Support()		//プレイヤーを15の位置に下げる
	{	
		if (!GameOver)
		{
			speed = (15.0f - ani.transform.position.z) * 2f / 26f;
			ani.AniSpriteAnimator.Play ("Run_Back");
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
			       .onComplete (theTween => {
				attack_next ();
			}));
		}
	}

	/// <summary>
	/// Down15 pairs Down(15) with Run_Back; Down10 below pairs Down(10) with Run5.
	/// </summary>
	void Down15()			//Downの15バージョン
	{
		if (!GameOver)
		{
			Down (15.0f);
			ani.AniSpriteAnimator.Play ("Run_Back");
		}
	}

	void Down10()			//Downの10バージョン
	{
		if (!GameOver)
		{
			Down (10.0f);
			ani.AniSpriteAnimator.Play ("Run5");
		}
	}

	/// <summary>
	/// Holds position for wait_num seconds, then records row 4 and advances. The clip choice
	/// compares z with exactly 15.0, so any other z, including the 15.1 left by the _bug steps,
	/// plays Run5.
	/// </summary>
	void Stay(float wait_num){			//パンチ後の後退を停止させる
		if (!GameOver)
		{
			if (ani.transform.position.z == 15.0f){
				ani.AniSpriteAnimator.Play ("Run15");
			} else {
				ani.AniSpriteAnimator.Play ("Run5");
			}

			wait(wait_num, () => {
				Foward_Support_Anime = 4;		//オートバトルのアニメーションを自動で下げるアニメに設定
				attack_next ();
			});
		}
	}

	void Stay_wait03f(){				//作ってあるSayメソッドのギリギリの順番
		Stay (0.3f);
	}
	void Stay_wait05f(){				//作ってあるSayメソッドのギリギリの順番
		Stay (0.5f);
	}
	void Stay_wait1f(){					//作ってあるSayメソッドのギリギリの順番
		Stay (1f);
	}
	void Stay_wait2f(){					//作ってあるSayメソッドのギリギリの順番
		Stay (2f);
	}
	/// <summary>
	/// Plays Run15 before Stay, which then plays Run15 or Run5 again by its own z test.
	/// </summary>
	void Stay_wait5f(){					//作ってあるSayメソッドのギリギリの順番
		ani.AniSpriteAnimator.Play ("Run15");
		Stay (5.0f);
	}
	void Stay_wait5f_Down(){			//作ってあるSayメソッドのギリギリの順番
		Stay (5.0f);
	}
	/// <summary>
	/// Waits 0.5 s, like Stay_wait05f, but first forces Run15 as Stay_wait5f does.
	/// </summary>
	void Stay_wait01f(){
		ani.AniSpriteAnimator.Play ("Run15");
		Stay (0.5f);
	}
	void Stay_wait01f_Down(){
		Stay (0.5f);
	}

	/// <summary>
	/// Nudges ani to z 15.1 over 0.1 s and advances after 0.1 s without touching
	/// Foward_Support_Anime.
	/// </summary>
	void Stay_wait01f_bug(){
		Go.to (ani.transform, 0.1f,
		       new GoTweenConfig ()
		       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f)));
		wait (0.1f, () => {
			attack_next ();
		});
	}

	/// <summary>
	/// Makes the same move over 5 s; finishing records row 2, so a support or clear sequence
	/// inserted next takes the plain Stay row.
	/// </summary>
	void Stay_wait05f_bug(){
		Go.to (ani.transform, 5f,
		       new GoTweenConfig ()
		       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f)));
		wait (5f, () => {
			Foward_Support_Anime = 2;
			attack_next ();
		});
	}

	/// <summary>
	/// Every frame event of the character animator arrives here; the clip name picks the group and
	/// eventInfo picks the action. Several groups play a new clip, which chains the motions: punch
	/// clips lead to Punch_C, Punch_L or Punch_R and then Punch_Back, and Boomeran_Motion1 leads
	/// through Motion2 to Motion3.
	/// </summary>
	void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if (!GameOver)
		{
			if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				if (frame.eventInfo == "Up_Start") {
					Up (2);
				}
				if (frame.eventInfo == "Up_Start_Stay")
				{
					ani.AniSpriteAnimator.Play ("Run5");
					Up (2);
				}
				// Speed_Up sets Ray_flg and this event clears it, so the ray effect fires once per
				// speed increase.
				if (frame.eventInfo == "Ray_Cast" && Ray_flg) {
					Efect_Ray.SendMessage ("EfectRay_Enabled_True");
					Ray_flg = false;
				}
				if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1")
				{
					Manager.SendMessage ("Back_shock_once");
				}
				if (frame.eventInfo == "Sound0")
				{
					Manager.SendMessage ("Sound_PlayAshi");
				}
			}

			// Continue when clip name is "Punch" or "Punch2"
			if (clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3" || clip.name == "Punch4" || clip.name == "Punch5") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);    		
				//所定のフレームで処理
				if (frame.eventInfo == "Punch_diverging") {
					armin_pos = Armin.transform.position;
					
					Warning [3].SendMessage ("OnSound");			//Warningをオンの時のみ鳴る音
					if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
						Attack_Pos = 0;								//ミンの位置データを取得して、ノーマル打ちモーションにて中央か左右で分岐
						Warning [1].transform.renderer.enabled = true;
					} else if (armin_pos.x < -1.25) {
						Attack_Pos = 1;
						Warning [0].transform.renderer.enabled = true;
					} else if (armin_pos.x > -1.25) {
						Attack_Pos = 2;
						Warning [2].transform.renderer.enabled = true;
					}
				}
				// Clears the three lane warnings, then plays the matching strike clip, enables
				// that lane's hitbox only when Collider_Flg allows, and starts the ground effect.
				// Punch_jimen switches the three upper hitboxes off again 0.25 s later.
				if(frame.eventInfo == "punch_change")
				{
					Warning [3].SendMessage ("OffSound");			//Warningをオンに切り替えて終了する音
					for(int i = 0;i <= 2;i++)
					{
						
						Warning [i].transform.renderer.enabled = false;		//Warningをオフの状態に切り替える
					}
					if(Attack_Pos == 0)									//位置データにて当たり判定をつける場所を変える
					{
						// For the centre lane the clip also depends on Camera_Pos from
						// Punch_Center, Punch_Left or Punch_Right: 0 plays Punch_C, 1 plays
						// Punch_R and 2 plays Punch_L.
						if (Camera_Pos == 0)
						{
							ani.AniSpriteAnimator.Play ("Punch_C");
						} else if (Camera_Pos == 1)
						{
							ani.AniSpriteAnimator.Play ("Punch_R");
						} else if (Camera_Pos == 2)
						{
							ani.AniSpriteAnimator.Play ("Punch_L");
						}
						if (Collider_Flg)
							Collider_C.transform.collider.enabled = true;
						
						Punch_jimen (0);
					} else if (Attack_Pos == 1) {
						ani.AniSpriteAnimator.Play ("Punch_L");
						if (Collider_Flg)
							Collider_L.transform.collider.enabled = true;
						
						Punch_jimen (1);
					} else if (Attack_Pos == 2) {
						ani.AniSpriteAnimator.Play ("Punch_R");
						if (Collider_Flg)
							Collider_R.transform.collider.enabled = true;
						
						Punch_jimen (2);				//登場キャラの中央位置でpunchがでる
					}
				}
			}

			if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);    
				if (frame.eventInfo == "Back_shock_once")
				{
					Manager.SendMessage ("Back_shock_once");
				}
				if (frame.eventInfo == "punch_back")
				{
					ani.AniSpriteAnimator.Play ("Punch_Back");
				}
				// A punch step finishes here: Punch_end records row 0 and calls attack_next.
				if (frame.eventInfo == "punch_end")
				{
					Punch_end ();
				}
			}

			if (clip.name == "Boomeran_Motion1")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);    
				// Go_Motion2 switches clips and shows the boomerang.
				if (frame.eventInfo == "Go_Motion2")
				{
					ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage ("OnSound");
				}
			}
			if (clip.name == "Boomeran_Motion2")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);    
				// Each boopos event pins the boomerang to a fixed point for that frame of the
				// swing.
				if (frame.eventInfo == "boopos0")
				{
					Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14);
				}
				if (frame.eventInfo == "boopos1")
				{
					Boomeran.transform.position = new Vector3 (-1.00f, -1.25f, 14);
				}
				if (frame.eventInfo == "boopos2")
				{
					Boomeran.transform.position = new Vector3 (-1.05f, -1.25f, 14);
				}
				if (frame.eventInfo == "boopos3")
				{
					Boomeran.transform.position = new Vector3 (-1.05f, -0.85f, 14);
				}
				if (frame.eventInfo == "boopos4")
				{
					Boomeran.transform.position = new Vector3 (-1.05f, -1.35f, 14);
				}
				if (frame.eventInfo == "boopos5")
				{
					Boomeran.transform.position = new Vector3 (-1.05f, -1.30f, 14);
				}
				// Loop_cnt lets Motion2 repeat. At counts 0 and 1 it only increments; the third
				// event hides the boomerang, resets it to its throw pose and moves on to Motion3.
				if (frame.eventInfo == "Loop_cnt")
				{
					if (Boomeran_Cnt < 2)
					{
						Boomeran_Cnt++;
					} else {
						ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3 (0, -2.0f, 14);
						Boomeran.transform.rotation = Quaternion.Euler (0, 0, 115);
						Boomeran.transform.localScale = new Vector3 (1.5f,1.5f,1.0f);
					}
				}
			}
			if (clip.name == "Boomeran_Motion3")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);    
				if (frame.eventInfo == "Throw_OnDisp")
				{
					Throw.transform.renderer.enabled = true;
				}
				// Swaps the throw sprite for the boomerang and starts two coroutines in parallel.
				// Boomeran_Rotation flies the boomerang and ends the step, and Boomeran_AniBack
				// pushes ani back and returns it to z 15.
				if (frame.eventInfo == "Throw_Hidden")
				{
					Boomeran.SendMessage ("OnSound2");
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					StartCoroutine (Boomeran_Rotation ());
					StartCoroutine (Boomeran_AniBack ());
				}
			}
		}
	}

	/// <summary>
	/// Receives the jump-effect animator's frame events; at Jump_Stand in Jump_Efect it interrupts
	/// the character clip with Jump_Stand and starts the effect's fade.
	/// </summary>
	void EfectAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if (!GameOver)
		{
			if (clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);    
				if (frame.eventInfo == "Jump_Stand")
				{
					ani.AniSpriteAnimator.Stop ();
					ani.AniSpriteAnimator.Play ("Jump_Stand");
					JumpEfect.SendMessage ("Transparent_Start");	//Jump_efectの暗転を開始する
				}
			}
		}
	}

	/// <summary>
	/// Jump and Jump_Second both end in anim_fall and Jump_jimen, which calls attack_next, so the
	/// step lasts the whole rise, fall and landing.
	/// </summary>
	void Jump(){				//プレイヤーのジャンプ
		if (!GameOver)
		{
			StartCoroutine (JumpStart ());
		}
	}

	/// <summary>
	/// After a 0.15 s pause, ani moves 6 further along z over 0.195 s. Then y dips to -4 over
	/// jump_change_speed = 0.45 / 26 × 2 ≈ 0.035 s and rises to 20 over the remaining 0.45 - 0.035
	/// ≈ 0.415 s. At the top the landing lane is chosen, ani is placed at x ±1, y 15, z -1 over its
	/// shadow, and anim_fall runs 0.4525 s later.
	/// </summary>
	IEnumerator JumpStart(){
		if (!GameOver)
		{
			jump_yieldTime = 0.195f;
			yield return new WaitForSeconds (0.15f);			//上に行くのと、キャラクターの移動距離を一緒にするのを合わせるためのタイムロス
			Go.to (ani.transform, jump_yieldTime, new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6.0f)));
			
			yield return new WaitForSeconds (jump_yieldTime);
			audio.clip = sound_jump;
			audio.Play ();
			ani.AniSpriteAnimator.Play ("Jump_Before");
			jump_speed = 0.45f;
			
			jump_change_speed = jump_speed / 26f * 2f;
			jump_speed = jump_speed - jump_change_speed;
			
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, -4f, ani.transform.position.z))
			       .onComplete (theTween => {
				ani.AniSpriteAnimator.Play ("Jump_Start");
			}));

			yield return new WaitForSeconds (jump_change_speed);
			Go.to (ani.transform, jump_speed, new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, 20, ani.transform.position.z))
			       .onComplete (theTween => {
				
				audio.clip = sound_fall;
				audio.Play ();
				armin_pos = Armin.transform.position;
				// In the centre, 3 or 4 is chosen at random (upper bound excluded); Armin below
				// -1.25 gives 4, and other values above -1.25 give 3. Lane 3 lights warnings 1 and
				// 2 and lands at x 1; lane 4 lights warnings 0 and 1 and lands at x -1.
				if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
					Attack_Pos = Random.Range (3, 5);
				} else if (armin_pos.x < -1.25) {
					Attack_Pos = 4;
				} else if (armin_pos.x > -1.25) {
					Attack_Pos = 3;
				}
				
				shadow_speed = 0.49f;
				shadow.transform.renderer.enabled = true;
				// The shadow grows to 3.5 times its world scale over 0.49 s while the warning
				// shows; Jump_jimen hides it and scales it back.
				shadow.transform.scaleTo (shadow_speed, shadow.transform.lossyScale * 3.5f, false);
				
				Warning [3].SendMessage ("OnSound");
				if (Attack_Pos == 3) {
					Warning [1].transform.renderer.enabled = true;
					Warning [2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3 (1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3 (1, 15, -1);
				} else if (Attack_Pos == 4) {
					Warning [0].transform.renderer.enabled = true;
					Warning [1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3 (-1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3 (-1, 15, -1);
				}
				
				jump_yieldTime = 0.4525f;		//着地時のアニメーション開始タイミングの微調整
				wait (jump_yieldTime, () => anim_fall ());
			}));
			// Ends the coroutine; the landing continues in the tween callback and its wait.
			yield return 0;
		}
	}

	void Jump_Second(){
		if (!GameOver)
		{
			StartCoroutine (JumpStart_Second ());
		}
	}

	/// <summary>
	/// The same jump without the z advance: a 0.095 s pause, a dip over 0.475 / 26 × 2 ≈ 0.037 s, a
	/// rise over ≈ 0.438 s, a shadow scaling over 0.495 s, and anim_fall 0.525 s after the top.
	/// </summary>
	IEnumerator JumpStart_Second(){
		if (!GameOver)
		{
			jump_yieldTime = 0.095f;
			yield return new WaitForSeconds (jump_yieldTime);
			ani.AniSpriteAnimator.Play ("Jump_Before");
			jump_speed = 0.475f;
			jump_change_speed = jump_speed / 26 * 2;
			jump_speed = jump_speed - jump_change_speed;
			audio.clip = sound_jump;
			audio.Play ();

			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, -4, ani.transform.position.z))
			       .onComplete (theTween => {
				ani.AniSpriteAnimator.Play ("Jump_Start");
			}));
			yield return new WaitForSeconds (jump_change_speed);
			Go.to (ani.transform, jump_speed, new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, 20, ani.transform.position.z))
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
				shadow_speed = 0.495f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo (shadow_speed, shadow.transform.lossyScale * 3.5f, false);
				
				Warning [3].SendMessage ("OnSound");
				if (Attack_Pos == 3) {
					Warning [1].transform.renderer.enabled = true;
					Warning [2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3 (1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3 (1.0f, 15, -1);
				} else if (Attack_Pos == 4) {
					Warning [0].transform.renderer.enabled = true;
					Warning [1].transform.renderer.enabled = true;

					shadow.transform.position = new Vector3 (-1.0f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3 (-1.0f, 15, -1);
				}
				
				jump_yieldTime = 0.525f;		//着地時のアニメーション開始タイミングの微調整
				wait (jump_yieldTime, () => anim_fall ());
			}));
			yield return 0;
		}
	}

	/// <summary>
	/// Drops ani to y -6 over 0.2 s. Counting from the end of that drop, Jump_jimen runs at 0.05 s
	/// and the lane's hitboxes (C plus R for lane 3, C plus L for lane 4) turn on at 0.245 s.
	/// Jump_jimen's Collider_False at 0.05 + 0.3 = 0.35 s turns them off, leaving about a 0.1 s hit
	/// window.
	/// </summary>
	void anim_fall()				//ジャンプ時の着地の殆どがここに書かれている
	{
		if (!GameOver)
		{
			Warning [3].SendMessage ("OffSound");
			for (int i = 0; i <= 2; i++) {
				Warning [i].transform.renderer.enabled = false;
			}
			ani.AniSpriteAnimator.Play ("Jump_Foot1");
			Go.to (ani.transform, 0.2f, new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, -6, ani.transform.position.z))
			       .onComplete (theTween => {
				ani.AniSpriteAnimator.Play ("Jump_Foot2");
				wait (0.05f, () => Jump_jimen ());
				wait (0.245f, () => {
					if (Attack_Pos == 3) {
						if (Collider_Flg)
						{
							Collider_C.transform.collider.enabled = true;
							Collider_R.transform.collider.enabled = true;
						}
					}
					if (Attack_Pos == 4) {
						if (Collider_Flg)
						{
							Collider_C.transform.collider.enabled = true;
							Collider_L.transform.collider.enabled = true;
						}
					}
				});
			}));
		}
	}

	/// <summary>
	/// Send_Pos gets 3 or 4 here, so Mud, Smoke and Manager receive lane values beyond the 0 to 2 a
	/// punch sends.
	/// </summary>
	void Jump_jimen(){			//ジャンプ時着地時に表示される煙
		if (!GameOver)
		{
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 0);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1);
			SmokeSprite.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, -1);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Send_Pos = Attack_Pos;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo (1.0f, 1.0f, false);
			Armin_Controller.SendMessage ("Jump_while");
			Camera.main.SendMessage ("GoUp");
			
			Manager.SendMessage ("Back_shock_H");
			JumpEfect.SendMessage ("Renderer_True");
			
			if (Item_flg)
			{
				if (Bulet_gold == false)
				{
					Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}
			
			Foward_Support_Anime = 1;		//オートバトルのアニメーションを自動で上げるアニメに設定
			// attack_next runs at landing, so the following Jump_Down step starts while the hit
			// window above is still pending.
			attack_next ();
			wait (0.3f, () => {
				Collider_False ();
			});
		}
	}

	/// <summary>
	/// Slides ani back to x 0 at the target z. After a landing z is -1, so Jump_Down5 takes 6 ×
	/// 0.075 = 0.45 s, Jump_Down10 takes 0.825 s and Jump_Down15 takes 1.2 s. Only targets 15 and
	/// 10 set Foward_Support_Anime, to 2 and 1.
	/// </summary>
	void Jump_Down(float downPosition){		//プレイヤーをジャンプを使って引数の位置に下げる	
		if (!GameOver)
		{
			speed = (downPosition - ani.transform.position.z) * 0.075f;
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (0, ani.transform.position.y, downPosition))
			       .onComplete (c => {
				if (downPosition == 15.0f) {
					Foward_Support_Anime = 2;
				} else if (downPosition == 10.0f)
				{
					Foward_Support_Anime = 1;
				}
				attack_next ();
			}));
		}
	}

	/// <summary>
	/// Row 1 of attacks_no and attacks_clear: behaves like Jump_Down(15) but records no row.
	/// </summary>
	void Jump_Down_Support(){		//jump＋ダウン
		if (!GameOver)
		{
			speed = (15.0f - ani.transform.position.z) * 0.075f;
			JumpEfect.SendMessage ("Up_Distance", 15.0f);
			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (0, ani.transform.position.y, 15.0f))
			       .onComplete (c => {
				attack_next ();
			}));
		}
	}

	void Jump_Down15()
	{
		if (!GameOver)
		{
			Jump_Down (15.0f);
			JumpEfect.SendMessage ("Up_Distance", 15.0f);
		}
	}

	void Jump_Down10()
	{
		if (!GameOver)
		{
			Jump_Down (10.0f);
			JumpEfect.SendMessage ("Up_Distance", 10.0f);
		}
	}

	void Jump_Down5()
	{
		if (!GameOver)
		{
			Jump_Down (5.0f);
			JumpEfect.SendMessage ("Up_Distance", 5.0f);
		}
	}

	/// <summary>
	/// Punch_Center, Punch_Left and Punch_Right are message targets that only set Camera_Pos for
	/// the next centre-lane strike.
	/// </summary>
	void Punch_Center()				//locationを元にpunchアニメーションを使うか決める位置取り
	{
		Camera_Pos = 0;
	}

	void Punch_Left()
	{
		Camera_Pos = 1;
	}

	void Punch_Right()
	{
		Camera_Pos = 2;
	}

	/// <summary>
	/// Punch through Punch5 each start a coroutine that tweens z while a punch clip plays. Punch3,
	/// Punch4 and Punch5 play clips of the same name, while Punch and Punch2 both play Punch2; the
	/// step ends through the punch_end frame event.
	/// </summary>
	void Punch()		//プレイヤーの攻撃アニメーション
	{
		if (!GameOver)
		{
			StartCoroutine (PunchStart ());
		}
	}

	void Punch2()
	{
		if (!GameOver)
		{
			StartCoroutine (PunchStart2 ());
		}
	}
	void Punch3()
	{
		if (!GameOver)
		{
			StartCoroutine (PunchStart3 ());
		}
	}

	void Punch4()
	{
		if (!GameOver)		//攻撃を喰らってないとき
		{
			StartCoroutine (PunchStart4 ());
		}
	}

	void Punch5()
	{
		if (!GameOver)		//攻撃を喰らってないとき
		{
			StartCoroutine (PunchStart5 ());
		}
	}


	/// <summary>
	/// punch_yieldTime shrinks by 0.05 per AnimeUp level. At level 0 it is 0.72, after a 0.5 s
	/// delay, so the legs are 0.05 s to z 1, 0.72 s to z 3 and 0.12 s to z 8.
	/// </summary>
	public IEnumerator PunchStart(){
		if (!GameOver)
		{
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.5f);
			ani.AniSpriteAnimator.Play ("Punch2");

			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ()
			                         .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));

			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f)));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 8.0f)));
			
			GoTweenChain chain = new GoTweenChain ()
				                                             .append (retreat1)
				                                             .append (retreat2)
				                                             .append (retreat3);
			chain.play ();

		}
	}

	/// <summary>
	/// Uses a 0.2 s delay and a base of 0.6; at level 0 the legs are 0.05, 0.6 and 0.1 s to z 1, 3
	/// and 6.
	/// </summary>
	public IEnumerator PunchStart2(){
		if (!GameOver)
		{
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.2f);
			ani.AniSpriteAnimator.Play ("Punch2");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
			
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f)));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 6.0f)));
			
			GoTweenChain chain = new GoTweenChain ()
				                                             .append (retreat1)
				                                             .append (retreat2)
				                                             .append (retreat3);
			chain.play ();
		}
	}

	/// <summary>
	/// No delay, the same durations as PunchStart2, but the last leg ends at z 4.
	/// </summary>
	public IEnumerator PunchStart3(){
		if (!GameOver)
		{
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.0f);
			ani.AniSpriteAnimator.Play ("Punch3");

			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
			
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3.0f)));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4.0f)));
			
			GoTweenChain chain = new GoTweenChain ()
				                                             .append (retreat1)
				                                             .append (retreat2)
				                                             .append (retreat3);
			chain.play ();

		}
	}

	/// <summary>
	/// Base 0.52. At level 0 the legs are 0.05, 0.52 and 0.22 s to z 1, 2 and 4; at the top level 4
	/// they are 0.05, 0.32 and 0.02 s.
	/// </summary>
	public IEnumerator PunchStart4(){
		if (!GameOver)
		{
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.0f);
			ani.AniSpriteAnimator.Play ("Punch4");

			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
			
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 2f)));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4.0f)));
			
			GoTweenChain chain = new GoTweenChain ()
				                                             .append (retreat1)
				                                             .append (retreat2)
				                                             .append (retreat3);
			chain.play ();

		}
	}

	/// <summary>
	/// Identical to PunchStart4 except for the Punch5 clip.
	/// </summary>
	public IEnumerator PunchStart5(){
		if (!GameOver)
		{
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.0f);
			ani.AniSpriteAnimator.Play ("Punch5");

			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1.0f)));
			
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 2f)));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig ()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4.0f)));
			
			GoTweenChain chain = new GoTweenChain ()
				                                             .append (retreat1)
				                                             .append (retreat2)
				                                             .append (retreat3);
			chain.play ();
		}
	}

	/// <summary>
	/// The parameter hides the Attack_Pos field, so the value passed in (0, 1 or 2) goes to
	/// Send_Pos without changing the field. After 0.25 s it releases an item if Item_flg allows and
	/// switches the three upper hitboxes off regardless of Collider_Flg.
	/// </summary>
	void Punch_jimen(int Attack_Pos)			//プレイヤー攻撃時着地時に表示される煙(Armin_Controllerで呼び出してる)
	{
		if (!GameOver)
		{
			audio.clip = sound_hand;
			audio.Play ();
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7, 1);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1);
			SmokeSprite.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7, 0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			wait (0.25f, () => {
						if (Item_flg) {
							if (Bulet_gold == false) {
								Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
								Item_flg = false;
							} else {
								Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
								Item_flg = false;
							}
						}
						Collider_C.transform.collider.enabled = false;
						Collider_L.transform.collider.enabled = false;
						Collider_R.transform.collider.enabled = false;
					});
		}
	}

	void Punch_end()
	{
		if (!GameOver)
		{
			Foward_Support_Anime = 0;		//オートバトルのアニメーションを直立に設定
			attack_next ();
		}
	}

	/// <summary>
	/// Uses the punch_yieldTime left by the last punch coroutine; after PunchStart4 at level 0, the
	/// return to z 15 takes 0.52 - 0.2 = 0.32 s. Records row 3 on arrival.
	/// </summary>
	void Punch_Down()
	{
		if (!GameOver)
		{
			ani.AniSpriteAnimator.Play ("Punch_Run_Back");
			Go.to (ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
			       .onComplete (theTween => {
				Foward_Support_Anime = 3;		//オートバトルのアニメーションを自動で下げるアニメに設定
				attack_next ();
			}));
		}
	}

	void Boomeran_Animetion()
	{
		if (!GameOver)
		{
			StartCoroutine (Boomeran_Start ());
		}
	}

	/// <summary>
	/// The 0.2 s delay comes before Boomeran_Motion1; the rest of the throw is driven by that
	/// clip's frame events.
	/// </summary>
	public IEnumerator Boomeran_Start(){
		yield return new WaitForSeconds (0.2f);
		ani.AniSpriteAnimator.Play ("Boomeran_Motion1");
	}
	
	/// <summary>
	/// Pushes ani to z 21 over 0.45 s, then returns it to z 15 over 0.15 s with Run15. It does not
	/// advance the sequence; Boomeran_Rotation does.
	/// </summary>
	public IEnumerator Boomeran_AniBack(){
		speed = 0.45f;			//アニメのスピードを元に戻す
		Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 21f)));			//	ぶっとばす
		yield return new WaitForSeconds (speed);
		
		speed = 0.15f;
		ani.AniSpriteAnimator.Play ("Run15");
		Go.to (ani.transform, speed, 
		       new GoTweenConfig()								//アニメのスピードを元に戻す
		       .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f)));
	}
	
	/// <summary>
	/// Runs three tweens of boomeran_yieldTime each, 0.22 s less 0.005 per AnimeUp level (0.2 s at
	/// level 4): fly in while all warnings show, strike the ground, then drop away. The strike's
	/// completion enables the three bottom hitboxes and ground effects only when Collider_Flg
	/// allows. The final tween resets the boomerang to its starting pose, records row 2 and calls
	/// attack_next.
	/// </summary>
	public IEnumerator Boomeran_Rotation()
	{
		Warning[3].SendMessage ("OnSound");					//Warningをオンにしたら鳴る音
		for(int i=0; i<=2; i++)
		{
			
			Warning[i].transform.renderer.enabled = true;		//Warningをオンにする
		}
		
		boomeran_yieldTime = (0.22f) - AnimeUp * 0.005f;		// Anime Up　が増える毎にスピード変更
		Go.to (Boomeran.transform, boomeran_yieldTime, 
		       new GoTweenConfig().position(new Vector3(0.0f, -4.0f, 7.5f))
		       .rotation(new Vector3(0, 0, 147.5f))
		       .scale(new Vector3(2.0f, 2.0f, 1.0f)));
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		
		Go.to (Boomeran.transform, boomeran_yieldTime, 				//boomeranが地面に刺さるイメージ
		       new GoTweenConfig().position(new Vector3(0.0f, -6.0f, 1.0f))
		       .rotation(new Vector3(0, 0, 180.0f))
		       .onComplete(c => {

			Warning[3].SendMessage ("OffSound");					//Warningをオフにしたら鳴る音
			for(int i=0; i<=2; i++)
			{
				
				Warning[i].transform.renderer.enabled = false;		//Warningをオフにする
			}
			
			if (Collider_Flg)
			{
				Collider_C_Bottom.collider.enabled = true;					//当たり判定をオンにする
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				
				// Send_Pos 5 marks the boomerang impact for Mud2 and Smoke, apart from lanes 0 to
				// 4.
				Send_Pos = 5;										//盛り上がる地面と煙のアニメの設定
				Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1);
				SmokeSprite.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				
				Mud2.transform.renderer.enabled = true;							//盛り上がる地面と煙のアニメの演出
				Smoke.transform.renderer.enabled = true;
				Mud2.SendMessage ("Mud_Punishing2", Send_Pos);
				Smoke.SendMessage ("Scale_Bigger", Send_Pos);
				
				// 0.25 s later the bottom hitboxes go off. The item lane is then 1 or 2 at random
				// when Armin is within ±1.25, otherwise 0.
				wait (0.25f, () => {									//盛り上がる地面と煙のアニメが完全に終わる前に攻撃判定を消す
					Collider_False ();	//当たり判定偽
					
					if (Item_flg)
					{
						armin_pos = Armin.transform.position;
						if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
							Send_Pos = Random.Range (1, 3);		//アイテムの出現位置をランダムで変える
						} else {
							Send_Pos = 0;
						}
						
						if (Bulet_gold == false)				//金色アイテムを出現させるかどうか
						{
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
		
		// This wait runs alongside the strike tween started above, so the drop begins as the
		// strike ends.
		yield return new WaitForSeconds (boomeran_yieldTime);
		Go.to (Boomeran.transform, boomeran_yieldTime, 										//boomeranをフェードアウトさせるのに調度いい位置設定をする
		       new GoTweenConfig().position(new Vector3(0.0f, -8.0f, -5.5f))
		       .onComplete(c => {
			
			Boomeran.SendMessage ("OffSound");			//boomeranをオフにしたら鳴る音
			Boomeran.renderer.enabled = false;			//boomeranを非表示にする
			
			Boomeran.transform.position = new Vector3 (-1.05f, -0.19f, 14);				//Boomeranのアニメを整理
			Boomeran.transform.rotation = Quaternion.Euler (0, 0, 70);
			Boomeran.transform.localScale = new Vector3 (1.2f,1.2f,1.0f);
			
			Foward_Support_Anime = 2;						//オートバトルのアニメーションを自動で下げるアニメに設定
			attack_next ();
		}));
	}

	/// <summary>
	/// AnimeUp rises only while it is 3 or less, so it tops out at 4. Each rise re-arms Ray_flg and
	/// sends the new level to the main camera.
	/// </summary>
	void Speed_Up()
	{
		if (AnimeUp <= 3)
		{
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

	/// <summary>
	/// Floors AnimeUp at 0; the camera receives the new level, but Ray_flg is left alone.
	/// </summary>
	void Speed_Down()
	{
		if (AnimeUp > 0)
		{
			AnimeUp--;	
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

	void Clear()		//High_Score越えの通知がManagerから届いてから次の敵は通常と違うアニメでリターンして帰ってくる。そのフラグを立てるメソッド
	{
		// Collider_Flg is cleared as well, so no hitbox turns on during the remaining steps or the
		// clear sequence.
		Clear_flg = true;
		Collider_Flg = false;
	}

	/// <summary>
	/// Only sets Support, which attack_next turns into a support sequence at the next step
	/// boundary; hitboxes stay off until Fiver_End.
	/// </summary>
	void Fiver_Start()
	{
		Support = true;
		Collider_Flg = false;
	}

	/// <summary>
	/// Restores hitboxes and restarts the entrance and attack loop after 3 s; this is one path by
	/// which the loop resumes after a support sequence ends with Wire_Action.
	/// </summary>
	void Fiver_End()
	{
		FiverTime = false;
		Collider_Flg = true;
		wait (3f, () => {Start_Animation ();});
	}

	/// <summary>
	/// Bulet_gold turns on exactly at the third call; later calls keep counting without further
	/// effect.
	/// </summary>
	void ShotBtnPush() //オートバトル時の回復アイテムが殺されたら金色のアイテムにしたいのでそのフラグを立てる
	{
		shotbtn_cnt++;
		if (shotbtn_cnt == 3)
		{
			Bulet_gold = true;
		}
	}

	void Item_Come()		//アイテムが帰ってきた通知を受け取る
	{
		// Re-arms the next item release by Jump_jimen, Punch_jimen or the boomerang impact.
		Item_flg = true;
	}

	/// <summary>
	/// Each call starts its own coroutine, so several waits run at once and fire in order of their
	/// delays, not of their calls.
	/// </summary>
	void wait (float sec, System.Action cb) {		//停止させたい秒数とその時間終わったら実行したい行動を入れてメソッドを起動すると、behaviourが動いてくれる便利なメソッド。起こしたいイベントの記入順番のタイムロス軽減。
		StartCoroutine(myWaitForSeconds (sec, cb));
	}
	
	IEnumerator myWaitForSeconds (float sec, System.Action cb) {		//Waitメソッドで使われるメソッド
		yield return new WaitForSeconds (sec);
		// The null check lets callers pass no callback.
		if (null != cb) cb ();
	}
	
	/// <summary>
	/// aTime grows by half of deltaTime per pass. Passes with aTime/sec at or below 0.4 do not
	/// yield, so that part is covered within the first frame. With sec 2 the visible ramp runs from
	/// about 0.4 to 1 in roughly 1.2 / 0.5 = 2.4 s; only RGB changes and alpha is kept.
	/// </summary>
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb){		//本体の色を明るくしていき、最大の明るさになったらイベントを起こすメソッド。
		float aTime = 0f;
		while(aTime < sec){
			aTime += Time.deltaTime / 2f;
			if (aTime / sec > 0.4f)
			{
				sprite.color = new Color (aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
				yield return 0;
			}
		}
		if (null != cb) cb ();
		yield return 0;
	}

	/// <summary>
	/// The length is fixed by the 0.5 limit: at half of deltaTime per frame this takes about 1 s,
	/// taking RGB from 1 down to about 0.5 while alpha is kept.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb){		//本体の色を暗くしていき、最大暗くなったらイベントを起こすメソッド。
		float aTime = 0f;
		while(aTime < 0.5f){
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);
			yield return 0;
		}
		if (null != cb) cb ();
		yield return 0;

	}

}
