/*
 * Runs an enemy's attack loop as a script of method names. attack_setup fills attack_set_array
 * from one of three string tables, attack_next invokes the entry at now_attack_point, and each
 * step calls attack_next again when its tween, timer or tk2d animation event finishes. Normal play
 * picks a random attacks0 row that differs from the previous one. Setting Support or Clear_flg
 * makes the next attack_next rebuild the list from attacks_no or attacks_clear, at the row in
 * Foward_Support_Anime, which most finished steps rewrite to match where the sprite stopped.
 * Animation events choose punch and jump lanes from the Armin object's x, show Warning markers,
 * open hit colliders for short windows and trigger effects and item drops through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System;

public class Ani_Controller_9men : MonoBehaviour {
	
	/// <summary>
	/// Sprite whose animator and transform every step drives; it is assigned only through setAni,
	/// and Start reads ani and jumpefect, so setAni and setAni_jump_efect must have run before
	/// Start.
	/// </summary>
	private Ani ani;
	void setAni(Ani o) {
		ani = o;
	}
	/// <summary>
	/// Ground shadow, shown and grown while a jump hangs before its fall, then hidden and rescaled
	/// by Jump_jimen on landing.
	/// </summary>
	private Shadow shadow;
	void setShadow(Shadow o) {
		shadow = o;
	}
	private Ani_jump_efect jumpefect;
	void setAni_jump_efect(Ani_jump_efect o) {
		jumpefect = o;
	}

	//-------------移動用の制御変数----------------
	
	public float speed = 0f;		//進む速さ
	/// <summary>
	/// Divisor used in Up, computed as AnimeUp * 0.25 + 1.5: 1.5 at AnimeUp 0 and 2.5 at AnimeUp 4.
	/// speed holds the last tween duration and is overwritten by each movement step.
	/// </summary>
	public float speed_up = 0f;		//進む速さ

	/// <summary>
	/// Lane of the current hit: 0 centre, 1 left and 2 right for punches; 3 and 4 for jumps, where
	/// 3 lands at x 1 with the centre and right colliders and 4 lands at x -1 with the centre and
	/// left colliders.
	/// </summary>
	private int Attack_Pos = 0;		//攻撃方法
	private int Attack_Cnt = 0;		//何カウント目かを数えるための変数
	/// <summary>
	/// Lane sent with SendMessage to Mud, Smoke and Manager; the boomerang sets it to 5 for its
	/// effects and to 0, 1 or 2 for its item drop.
	/// </summary>
	public int Send_Pos = 0;		//Managerに送る攻撃方法
	/// <summary>
	/// Speed level, kept between 0 and 4 by Speed_Up and Speed_Down; most steps subtract a multiple
	/// of it from a base duration, so higher values make the attacks faster.
	/// </summary>
	public int AnimeUp = 0;			//初期ジャンプの位置
	private int Attack_Num = 0;		//攻撃方法番号
	/// <summary>
	/// Picks the clip for a centre strike in punch_change: 0 gives Punch_C, 1 gives Punch_R and 2
	/// gives Punch_L. It is written only by Punch_Center, Punch_Left and Punch_Right.
	/// </summary>
	private int Camera_Pos = 0;		//カメラ移動の位置

	/// <summary>
	/// Checked before any hit collider is enabled. Clear, Fiver_Start and Clear_Animation clear it
	/// and Fiver_End sets it again; for the boomerang it also gates the impact effects and the item
	/// drop.
	/// </summary>
	public bool Collider_Flg = true;// 攻撃判定のオンオフフラグ
	/// <summary>
	/// Arms a single item drop. The next punch, jump landing or boomerang hit that finds it true
	/// sends Bullet_Lift_Came or Bullet_Lift_Came2 to Manager and clears it; Item_Come arms it
	/// again.
	/// </summary>
	public bool Item_flg = true;	// アイテムのオンオフフラグ
	private bool GameOver = false;	// ゲームオーバー判定フラグ

	public float jump_speed = 0f;		//ジャンプの速度
	public float jump_yieldTime = 0f;	//ジャンプの静止時間
	public float punch_yieldTime = 0f;	//パンチの静止時間
	public float boomeran_yieldTime = 0f;	//ブーメランの静止時間
	public float shadow_speed = 0f;		// 影の速度
	public float jump_change_speed = 0f;	// ジャンプ移動速度変化?

	public Vector2 armin_pos = new Vector2();	// ガード位置判定

	public Vector3 Boomeran_pos;	// ブーメランの初期位置

	/// <summary>
	/// While true, Up and UpPlayer do nothing; Fiver_End sets it to false.
	/// </summary>
	public bool FiverTime = false;	// フィバータイム判定フラグ
	/// <summary>
	/// Set by Fiver_Start. The next attack_next call sees it, drops the rest of the current list
	/// and lets attack_setup load the attacks_no row.
	/// </summary>
	public bool Support = false;	//応援モードのオンオフフラグ

	/// <summary>
	/// Row index 0 to 4 into attacks_no and attacks_clear, which both have five rows. Steps write
	/// it as they finish (for example Down(15) and Punch_Down write 3, Stay writes 4), so a support
	/// or clear list begins with a follow-up that suits where the sprite stopped.
	/// </summary>
	public int Foward_Support_Anime = 0;		// 次動く応援モードのフラグ	
	/// <summary>
	/// Marks that the running list came from attacks_no; when that list ends, attack_next sends
	/// Wire_Action instead of starting a new random attack.
	/// </summary>
	public bool Support_Anime = false;			// 応援モードのアニメーション用のフラグ

	/// <summary>
	/// Counts Loop_cnt events in Boomeran_Motion2 from 0 to 2; the third event switches to
	/// Boomeran_Motion3 and resets the count to 0.
	/// </summary>
	public int Boomeran_Cnt = 0;		// ブーメランのループ打数

	/// <summary>
	/// Set by Speed_Up, so the next Ray_Cast animation event enables Efect_Ray once and then clears
	/// it.
	/// </summary>
	public bool Ray_flg = false;	// エフェクトレイを打つためのフラグ

	/// <summary>
	/// Counts ShotBtnPush calls. The third call sets Bulet_gold, and nothing here clears that flag,
	/// so every later drop sends Bullet_Lift_Came2.
	/// </summary>
	public int shotbtn_cnt = 0;		// ブレットアタックを押した回数のカウント
	public bool Bulet_gold = false;	// ゴールド弾を打つためのフラグ

	/// <summary>
	/// Set by Clear. The next attack_next rebuilds the list from attacks_clear, and attack_setup
	/// clears this flag again.
	/// </summary>
	public bool Clear_flg = false;	// ゲームクリアの判定フラグ
	/// <summary>
	/// Marks that the running list came from attacks_clear; when that list ends, attack_next runs
	/// Clear_Animation.
	/// </summary>
	public bool Clear_Anime = false;// クリアアニメーション打つためのフラグ

	public bool Clear_Logo = false;	// クリアしたときのフラグ

	
	// カメラと攻撃パターン
	private string[][] attacks0 = new string[][]
	{
		new string[]{"UpPlayer","Jump", "Jump_Down15", "Stay_wait05f"}, // ジャンプ攻撃
		new string[]{"UpPlayer","Jump","Jump_Down10","Jump_Second","Jump_Down15","Stay_wait05f"}, // ダブルジャンプ攻撃
		new string[]{"UpPlayer","Punch","Punch_Down","Stay_wait05f"}, //パンチ1
		new string[]{"UpPlayer","Punch2","Punch3","Punch_Down","Stay_wait05f"}, //パンチ2
		new string[]{"Boomeran_Animetion", "Stay_wait05f","Boomeran_Animetion", "Stay_wait05f"}, // ブーメラン
	};

	// 時間差攻撃を行う攻撃パターン
	private string[][] attacks_no = new string[][]
	{
		new string[]{"Down_Support","Stay_wait5f"}, // パンチ２から。上：1だけ打つ。下：2から下へ行き4秒止める。パンチ３
		new string[]{"Jump_Down_Support","Stay_wait5f"}, // ジャンプ１から。上：1だけ打つ。下：2から下へ行き4秒止める。パンチ３
		new string[]{"Stay_wait5f"}, // 通常の時間差
		new string[]{"Stay_wait5f_Down"}, // 通常の時間差2
		new string[]{"Stay_wait05f_bug"}, // 通常の時間差3
	};

	// クリアモードのときの時間差攻撃を行う攻撃パターン
	private string[][] attacks_clear = new string[][]
	{
		new string[]{"Down_Support","Stay_wait01f"}, // 通常の時間差
		new string[]{"Jump_Down_Support","Stay_wait01f"}, // 通常の時間差2
		new string[]{"Stay_wait01f"}, // 通常の時間差
		new string[]{"Stay_wait01f_Down"}, // 通常の時間差2
		new string[]{"Stay_wait01f_bug"}, // 通常の時間差3
	};

	/// <summary>
	/// Method names of the current attack, taken one at a time from now_attack_point by
	/// attack_next. The list is created in Start, so no step can run before Start.
	/// </summary>
	public ArrayList attack_set_array;				// attackの配列を入れるArrayList
	public int now_attack_point = 0;				// 攻撃位置

	public int attack_number_first = 0;		// 攻撃パターンのランダム化
	/// <summary>
	/// Holds the previous pattern so the reroll loop in attack_setup never repeats it. It starts at
	/// 0, so the first random pattern is never row 0, the jump attack.
	/// </summary>
	public int attack_number_second = 0;	// 攻撃パターンのランダム化

	//-------------GameObjectたち----------------
	
		public GameObject Manager; // BGリソース
		public GameObject Helper_Manager; // 画像リソース
		
		public GameObject Armin_Controller; // アーミン

		public GameObject Armin;

		public GameObject JumpEfect;

		public GameObject Collider_C; //当たり判定

		public GameObject Collider_L; //当たり判定

		public GameObject Collider_R; //当たり判定

		public GameObject Collider_C_Bottom; //ブーメラン等の当たり判定

		public GameObject Collider_L_Bottom; //ブーメラン等の当たり判定

		public GameObject Collider_R_Bottom; //ブーメラン等の当たり判定

		public GameObject Mud; //エフェクト

		public GameObject Mud2; //エフェクト

		public GameObject Smoke; //エフェクト

		public tk2dSprite SmokeSprite; //エフェクト

		public GameObject Shoot_Btn; //エフェクト

		public GameObject Efect_Ray; //エフェクト

		public GameObject Boomeran;	//ブーメラン

		public GameObject Throw;	//ブーメラン前に出るエフェクト

		/// <summary>
		/// Entries 0, 1 and 2 are the left, centre and right markers whose renderers are toggled,
		/// and entry 3 receives OnSound and OffSound, so the array needs at least four entries.
		/// </summary>
		public GameObject[] Warning;	//危険に表示されるマーク

		//audiosource列-----------------------------
		
		public AudioClip sound_jump;
		
		public AudioClip sound_fall;
		
		public AudioClip sound_hand;
		
		public AudioClip sound_come;

	//------MonoBehaviourから継承しているクラス
	
	// Use this for initialization
	void Start () {
	
		// Resets the time scale so the WaitForSeconds delays and the deltaTime-based fades below
		// run at normal speed.
		Time.timeScale = 1.0f;

		// The list must exist before the Start_Animation chain reaches attack_setup, which clears
		// and refills it.
		attack_set_array = new ArrayList ();

		// Routes the frame events of the sprite's clips and of the jump effect to the two
		// handlers; the up-move, punch and boomerang steps only advance through these events.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;

		Boomeran_pos = Boomeran.transform.position;
		Start_Animation ();
	}


	/// <summary>
	/// Entry sequence: plays Run15 and fades the sprite in, tweens it to z 15 over 2 s after 1 s,
	/// and starts the first attack 1 s after that, about 4 s in total. Fiver_End also calls it to
	/// restart play.
	/// </summary>
	private void Start_Animation () {
		if (!GameOver) {
			ani.AniSpriteAnimator.Play ("Run15");
			StartCoroutine (GoRGBA255 (ani.AniSprite, 2.0f, delegate() { }));
			wait (1.0f, delegate() {
				Go.to (ani.transform, 2.0f, new GoTweenConfig ()
					 .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
					 .onComplete (delegate(AbstractGoTween theTween) {
						wait (1.0f, delegate() {
							ani_attack ();
						});
					}));
			});
		}
	}

	/// <summary>
	/// After 1 s, retreats to z 43 over 2 s while GoRGBA40 darkens the sprite; it does not start
	/// another attack.
	/// </summary>
	private void FeverEnd_Animation () {
		if (!GameOver) {
			ani.AniSpriteAnimator.Play ("Run15");
			wait (1.0f, delegate() {
				Go.to (ani.transform, 2.0f, new GoTweenConfig ()
				     .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43.0f)));
				StartCoroutine (GoRGBA40 (ani.AniSprite, 2.0f, delegate() {
				}));
			});
		}
	}

	/// <summary>
	/// Turns off hits, then makes the same retreat and darkening as FeverEnd_Animation, and sends
	/// Clear_moji to Manager 2 s after the tween starts.
	/// </summary>
	private void Clear_Animation () {
		if (!GameOver) {
			this.Collider_Flg = false;
			ani.AniSpriteAnimator.Play ("Run15");
			wait (1.0f, delegate() {
				Go.to (ani.transform, 2.0f, new GoTweenConfig ()
				     .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43.0f)));
				StartCoroutine (GoRGBA40 (ani.AniSprite, 2.0f, delegate() {
				}));
				wait (2.0f, delegate() {
					Manager.SendMessage ("Clear_moji");
				});
			});
		}
	}

	// 攻撃アニメーションを呼び出す
	// D15をぬかす
	private void ani_attack () {
		// attack_setup leaves now_attack_point at 0 only on the random path. The support and clear
		// paths already call attack_next, which moves it to 1, so this check keeps their first
		// step from running twice.
		if (!GameOver) {
			attack_setup ();	// 攻撃指定
			if (now_attack_point == 0) attack_next ();		// 攻撃実行
		}
	}

	// 攻撃パターンをランダムのに入れる
	private void attack_setup () {
		if (!GameOver) {
			attack_set_array.Clear ();	// 配列のクリア
			now_attack_point = 0;		// 攻撃位置の戻し
			// Clear_flg is checked first, so a clear request takes precedence over a pending
			// Support.
			if (!Clear_flg) {
				if (!Support) {	// クリアでないとき
					// A new random attack is built on this path for every AnimeUp value.
					{


						// 2回同じのが続かない用処理
						attack_number_first = UnityEngine.Random.Range (0, attacks0.Length);	// first randomize

						// Rerolls until the index differs from the previous pattern; with five
						// rows each draw succeeds with probability 4/5.
						while (attack_number_first == attack_number_second) {
							// second check
							attack_number_first = UnityEngine.Random.Range (0, attacks0.Length);	// first randomize
						}
						attack_number_second = attack_number_first;
						// 測定完了
						string[] attack = attacks0 [attack_number_first];
						foreach (String _attack in attack) {
							attack_set_array.Add (_attack);
						}
					}
				} else {				// 応援モードの処理
					// Support is cleared before attack_next runs. If it were still set,
					// attack_next would call attack_setup again, which would call attack_next,
					// without end.
					Support = false;
					Support_Anime = true;
					Debug.Log (Foward_Support_Anime);
					// Uses the row left by the last finished step; rows 0 and 1 first move back to
					// z 15, and the other rows only wait.
					string[] attack = attacks_no [Foward_Support_Anime];
					
					foreach (String _attack in attack) {
						attack_set_array.Add (_attack);
					}
					attack_next ();
					return;
				}
			} else {				// クリアのときに代入される
				// Clearing the flag before attack_next stops the rebuild from repeating, as in the
				// support branch. Clear_Anime makes the end of this short list run
				// Clear_Animation.
				Clear_flg = false;
				Clear_Anime = true;
				string[] attack = attacks_clear [Foward_Support_Anime];
				Debug.Log (attack);
				foreach (String _attack in attack) {
					attack_set_array.Add (_attack);
				}
				attack_next ();
				return;
			}
		}
	}

	// 攻撃をする
	private void attack_next () {
		if (!GameOver) {

			if (!Clear_flg) {
				if (!Support) {
					// End of list: a random pattern goes straight into another random pattern, a
					// support list hands control to Helper_Manager, and a clear list plays the
					// exit.
					if (now_attack_point == attack_set_array.Count) {
						if (!Clear_Anime) {	
							if (!Support_Anime) { 		// クリアされているどうかの判定
								ani_attack ();
							} else {
								// No further attack_next is scheduled on this path, so the loop
								// stays idle until Start_Animation or another caller restarts it.
								Helper_Manager.SendMessage ("Wire_Action");		// 応援モードのフラグが立っているならワイヤー
								Support_Anime = false;
							}
						} else {								// クリアだったら
							Clear_Animation ();
							Clear_Anime = false;
						}
						return;
					}
					
					string attack = (string)attack_set_array [now_attack_point];
					// Invoke looks the method up by name on this behaviour, so each string in the
					// three tables must match a parameterless method in this class. The invoked
					// step is responsible for calling attack_next when it finishes.
					base.Invoke (attack, 0f);	// 汎用性の高い関数を呼び出す
					now_attack_point++;
				} else {
					// A Support or Clear_flg request set between steps drops the rest of the
					// current list here, and attack_setup starts the replacement list itself.
					attack_setup ();
					return;
				}				
			} else {
				attack_setup ();
				return;
			}
		}
	}

	/// <summary>
	/// Turns off all six hit colliders; it closes the hit window a fixed time after a jump landing
	/// or a boomerang impact.
	/// </summary>
	private void Collider_False () {
		this.Collider_C_Bottom.transform.collider.enabled = false;
		this.Collider_L_Bottom.transform.collider.enabled = false;
		this.Collider_R_Bottom.transform.collider.enabled = false;

		this.Collider_C.transform.collider.enabled = false;
		this.Collider_L.transform.collider.enabled = false;
		this.Collider_R.transform.collider.enabled = false;
	}

	#region 上下の攻撃関数
	
	// D15　設定した位置に移動
	private void Up (float upkyori) {

		if (!GameOver && !FiverTime) {
			
			// Duration scales with distance and AnimeUp. From z 15 to 2, the distance of 13 gives
			// 13 * 0.023076924 = 0.3; divided by speed_up, that is 0.2 s at AnimeUp 0 and 0.12 s
			// at AnimeUp 4.
			speed_up = (float)AnimeUp * 0.25f + 1.5f;

			// ロボが前に出る距離から進む距離を計算
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
		
			Go.to (ani.transform,speed, new GoTweenConfig()
					.position( new Vector3( ani.transform.position.x, ani.transform.position.y,upkyori))
					.onComplete( delegate( AbstractGoTween theTween ) {
						// Sets row 0 before continuing, so a support or clear list that starts
						// right after an up-move uses row 0.
						Foward_Support_Anime = 0;
						attack_next();
					}) );
		
		}
		
	}
	
	// E0 スタート地点に移動
	void UpPlayer () {
		// Plays the approach sound and a run clip chosen by depth. It never calls attack_next; an
		// Up_Start or Up_Start_Stay frame event in HandledAnimationEvent calls Up(2), and the
		// completion of that tween continues the list.
		if (!GameOver && !FiverTime) {
			audio.clip = sound_come;
			audio.Play();
			if(ani.transform.position.z >= 15){
				ani.AniSpriteAnimator.Play( "Run_Up" );
			}
			else{
				ani.AniSpriteAnimator.Play( "Run_Stay" );
			}
		}
	}

	
	// Df 指定位置まで後ろに下がる
	private void Down (float downPosition) {
		if (!GameOver) {
			// Backs away at 1/13 s per unit of depth: from z 2 to z 15 that is 13 * 0.07692308 = 1
			// s.
			speed = ( downPosition - ani.transform.position.z ) * 0.07692308f;
			
			Go.to (ani.transform, speed, new GoTweenConfig ()
				     .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition))
				     .onComplete (delegate(AbstractGoTween theTween) {
						// Row 3 after reaching 15 and row 0 after reaching 10; other targets leave
						// the row unchanged.
						if (downPosition == 15.0f){
							Foward_Support_Anime = 3;
						}
						else if (downPosition == 10.0f){
							Foward_Support_Anime = 0;
						}
						attack_next ();
					}));
		}
	}

	private void Down_Support () {
		if (!GameOver) {
			// Same timing as Down(15), but it does not write Foward_Support_Anime, so the row
			// chosen when the support list started stays in place.
			speed = ( 15.0f - ani.transform.position.z ) * 0.07692308f;
			ani.AniSpriteAnimator.Play( "Run_Back" );
			Go.to (ani.transform, speed, new GoTweenConfig ()
				     .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.0f))
				     .onComplete (delegate(AbstractGoTween theTween) {
						attack_next ();
					}));
		}
	}
	
	// D15 1.3秒で15まで後ろに下がる
	private void Down15 () {
		if (!GameOver) {
			Down (15);	// 座標を引数にして進む距離の計算
			ani.AniSpriteAnimator.Play( "Run_Back" );
		}
	}
	
	// D10 1.3秒で10まで後ろに下がる
	private void Down10 () {
		if (!GameOver) {
			Down (10);	// 座標を引数にして進む距離の計算
			ani.AniSpriteAnimator.Play( "Run5" );
		}
	}
	
	// Fd water 指定秒数止まる
	private void Stay (float wait_num) {
		if (!GameOver) {
			// The comparison is exact: only a depth of exactly 15 plays Run15, and any other
			// depth, such as 15.1 after the _bug steps, plays Run5.
			if( ani.transform.position.z == 15 ){
			ani.AniSpriteAnimator.Play( "Run15" );
			} else {
				ani.AniSpriteAnimator.Play( "Run5" );
			}
			// Every wait ends with row 4, so a support or clear list that starts after a pause
			// uses Stay_wait05f_bug or Stay_wait01f_bug.
			wait (wait_num, delegate() {
				Foward_Support_Anime = 4;
				attack_next ();
			});
		}
	}
	
	// Fd water 0.3秒止まる
	private void Stay_wait03f () {
		Stay (0.3f);
	}
	
	// Fd water 0.5秒止まる
	private void Stay_wait05f () {
		Stay (0.5f);
	}
	// Fd water 1秒止まる
	private void Stay_wait1f () {
		Stay (1.0f);
	}
	// Fd water 2秒止まる
	private void Stay_wait2f () {
		Stay (2.0f);
	}
	// Fd water 5秒止まる
	private void Stay_wait5f () {
		// Stay plays Run15 or Run5 again by depth, so away from z 15 the clip that remains is
		// Run5.
		ani.AniSpriteAnimator.Play( "Run15" );
		Stay (5.0f);
	}
	
	private void Stay_wait5f_Down () {
		Stay (5.0f);
	}

	
	/// <summary>
	/// Plays Run15 and then waits 0.5 s through Stay.
	/// </summary>
	private void Stay_wait01f () {
		ani.AniSpriteAnimator.Play( "Run15" );
		Stay (0.5f);
	}
	
	private void Stay_wait01f_Down () {
		Stay (0.5f);
	}

	private void Stay_wait01f_bug () {
		// Tweens to z 15.1 and continues with row 2 after 0.1 s; it skips Stay, so the current run
		// clip is kept.
		Go.to (ani.transform, 0.1f, new GoTweenConfig ()
				.position( new Vector3(ani.transform.position.x,
				                       ani.transform.position.y,
				                       15.1f)));
		wait (0.1f, delegate() {
			Foward_Support_Anime = 2;
			attack_next ();
		});
	}
	private void Stay_wait05f_bug () {
		// The tween and the wait both last 5 s, so attack_next fires about when the sprite reaches
		// z 15.1.
		Go.to (ani.transform, 5.0f, new GoTweenConfig ()
				.position( new Vector3(ani.transform.position.x,
				                       ani.transform.position.y,
				                       15.1f)));
		wait (5.0f, delegate() {
			Foward_Support_Anime = 2;
			attack_next ();
		});
	}
	#endregion

	#region 攻撃関数（カメラを止める系)
	
	// animation
	void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		// Dispatches tk2d frame events by clip name and by the eventInfo string of the frame.
		// Up_Start, punch_end, Loop_cnt and Throw_Hidden must be authored on their clips, because
		// the attack list only advances through them.
		if (!GameOver) {
			//上下攻撃と耐久攻撃のアニメーションイベント
			if ( clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" ||clip.name == "Run15" || clip.name == "Run_Stay"){
				//frameが現在進行しているアニメーションのフレーム数、getがeventinfoを受け取っている
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				// Up_Start continues an UpPlayer step by moving to z 2; Up_Start_Stay does the
				// same after switching to Run5.
				if ( frame.eventInfo == "Up_Start" ){
					//進む距離（ワイ字の値・座標が出る）
					Up(2);
				}
				if ( frame.eventInfo == "Up_Start_Stay" ){
					//進む距離（ワイ字の値・座標が出る）
					ani.AniSpriteAnimator.Play( "Run5" );
					Up(2);
				}
				// Fires the ray effect on the first Ray_Cast after a Speed_Up only, because the
				// flag is cleared here.
				if(frame.eventInfo == "Ray_Cast" && Ray_flg) {
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg = false;
				}
				if ( frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1") {
					Manager.SendMessage( "Back_shock_once" );
				}
				if ( frame.eventInfo == "Sound0" ) {
					Manager.SendMessage( "Sound_PlayAshi" );
				}
			}
			
			//左右パンチ攻撃のアニメーションイベント
			if ( clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3" ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				// Locks the punch lane from the Armin object's x at this frame: inside (-1.25,
				// 1.25) centre (lane 0, marker 1), below -1.25 left (lane 1, marker 0), at 1.25 or
				// more right (lane 2, marker 2). For example, x = 2 gives lane 2.
				if ( frame.eventInfo == "Punch_diverging" ) {
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");		// 左右のガード時の警告音
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25) {
						Attack_Pos = 0;	//要注意
						Warning [1].transform.renderer.enabled = true;
					} else if(armin_pos.x < -1.25) {
						Attack_Pos = 1;	//要注意
						Warning [0].transform.renderer.enabled = true;
					} else if(armin_pos.x > -1.25) {
						Attack_Pos = 2;	//要注意
						Warning [2].transform.renderer.enabled = true;
					}
				}
				// At the strike, hides the markers and plays the clip for the locked lane. It
				// enables that lane's collider only when Collider_Flg is set, and always runs
				// Punch_jimen.
				if (frame.eventInfo == "punch_change") {
					Warning[3].SendMessage("OffSound");	// 左右のガード時の警告音OFF
					for(int i = 0;i<=2;i++){
						Warning [i].transform.renderer.enabled = false;
					}
					// For a centre strike the clip follows Camera_Pos, so the same lane can play
					// Punch_C, Punch_R or Punch_L.
					if( Attack_Pos == 0 ){	// 真ん中
						if(Camera_Pos == 0) {
							ani.AniSpriteAnimator.Play( "Punch_C" );	// CenterからCenter
						} else if(Camera_Pos == 1) {
							ani.AniSpriteAnimator.Play( "Punch_R" );	// RightからCenter
						} else if(Camera_Pos == 2) {
							ani.AniSpriteAnimator.Play( "Punch_L" );	// LeftからCenter
						}
						if(Collider_Flg)
							this.Collider_C.transform.collider.enabled = true;
						Punch_jimen (0);
					} else if ( Attack_Pos == 1 ){
						// Leftからパンチのアニメーション
						ani.AniSpriteAnimator.Play( "Punch_L" );
						if(Collider_Flg)
							this.Collider_L.transform.collider.enabled = true;
						Punch_jimen (1);
					} else if ( Attack_Pos == 2 ){
						// rightからパンチのアニメーション
						ani.AniSpriteAnimator.Play( "Punch_R" );
						if(Collider_Flg)
							this.Collider_R.transform.collider.enabled = true;
						Punch_jimen (2);
					}
				}
			}
			
			//左右パンチ攻撃のアニメーションイベント
			if ( clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back" ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if ( frame.eventInfo == "Back_shock_once" ){
					Manager.SendMessage( "Back_shock_once" );
				}
				if ( frame.eventInfo == "punch_back" ){
					ani.AniSpriteAnimator.Play( "Punch_Back" );		// Punch_backの状態
				}
				// Punch, Punch2 and Punch3 steps advance the list only through this event.
				if ( frame.eventInfo == "punch_end" ){
					Punch_end ();
				}
			}
			// ブーメランのアニメーションイベント
			
			if ( clip.name == "Boomeran_Motion1" ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				// Switches from the wind-up clip to the looping spin and shows the boomerang with
				// its sound.
				if ( frame.eventInfo == "Go_Motion2" ){	// 次にアニメーション移動
					ani.AniSpriteAnimator.Play( "Boomeran_Motion2" );
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			
			if ( clip.name == "Boomeran_Motion2" ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				// Each boopos event places the boomerang at a fixed point in hand for that frame
				// of the spin.
				if ( frame.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3( -1.05f,-0.19f,14.0f );
				}
				if ( frame.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3( -1.00f,-1.25f,14.0f );						
				}
				if ( frame.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.25f,14.0f );						
				}
				if ( frame.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3( -1.05f,-0.85f,14.0f );						
				}
				if ( frame.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.35f,14.0f );						
				}
				if ( frame.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3( -1.05f,-1.30f,14.0f );						
				}
				// After the third Loop_cnt event, switches to the throw clip and hides the
				// boomerang in its launch pose: at (0, -2, 14), rotated 115 degrees, at scale 1.5.
				if ( frame.eventInfo == "Loop_cnt" ){
					if(Boomeran_Cnt < 2)
						Boomeran_Cnt++;
					else{
						ani.AniSpriteAnimator.Play( "Boomeran_Motion3" );
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3(0.0f,-2.0f,14.0f);
						Boomeran.transform.rotation = Quaternion.Euler (0f, 0f, 115f);
						Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1.0f);
					}
				}
			}
			
			if ( clip.name == "Boomeran_Motion3" ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
				if ( frame.eventInfo == "Throw_OnDisp"){
					Throw.transform.renderer.enabled = true;
				}
				// Releases the boomerang. Its flight and the sprite's recoil run as two coroutines
				// at the same time.
				if ( frame.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					StartCoroutine(Boomeran_Rotation());
					StartCoroutine(Boomeran_AniBack());
				}
			}
		}
	}
	
	// animation
	void EfectAnimationEvent (tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip, int frameNo) {
		if (!GameOver) {
			//ジャンプ攻撃の一回目のエフェクトアニメーションイベント
			if(clip.name == "Jump_Efect"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );

				if ( frame.eventInfo == "Jump_Stand" ){
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}

	#endregion



	#region 攻撃関数(カメラを止めないもの)
	
	// J0 - J1 - J15 - Jump
	private void Jump () {
		if (!GameOver) {
			StartCoroutine( JumpStart () );
		}
	}
	
	private IEnumerator JumpStart () {
		if (!GameOver) {

			// Length of the forward lunge of 6 depth units: 0.2 s at AnimeUp 0 and 0 s at AnimeUp
			// 4.
			jump_yieldTime = 0.2f - (float)AnimeUp * 0.05f;

			yield return new WaitForSeconds(0.5f);

			Go.to (ani.transform, jump_yieldTime, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6.0f)));

			yield return new WaitForSeconds (jump_yieldTime);
			
			ani.AniSpriteAnimator.Play( "Jump_Before" );
			
			// Splits the jump time into a crouch and a rise. At AnimeUp 0, jump_speed is 0.5: the
			// crouch to y -4 takes 0.5 / 13 ≈ 0.038 s and the rise to y 20 takes the remaining ≈
			// 0.462 s, so the total stays 0.5 s.
			jump_speed = 0.5f - (float)AnimeUp * 0.025f;
			
			jump_change_speed = jump_speed / 26f * 2f;
			
			jump_speed = jump_speed - jump_change_speed;
			
			audio.clip = sound_jump;
			
			audio.Play();
			
			
			
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ()
				     .position (new Vector3 (ani.transform.position.x, -4.0f, ani.transform.position.z))
				     .onComplete (delegate(AbstractGoTween theTween) {
						
						ani.AniSpriteAnimator.Play( "Jump_Start" );
					}));
			
			
			
			yield return new WaitForSeconds (jump_change_speed);
			
			// When the rise ends, the landing lane is chosen and the sprite is placed above it.
			// The fall starts jump_yieldTime later: 0.6 s at AnimeUp 0 and 0.3 s at AnimeUp 4.
			Go.to (ani.transform, jump_speed, new GoTweenConfig ()						// 準備
				     .position (new Vector3 (ani.transform.position.x, 20f, ani.transform.position.z))
				     .onComplete (delegate(AbstractGoTween theTween) {
				audio.clip = sound_fall;
				audio.Play();
				
				armin_pos = Armin.transform.position;
				// Range(3, 5) excludes 5, so inside (-1.25, 1.25) the lane is 3 or 4 at random;
				// below -1.25 it is 4, and at 1.25 or more it is 3.
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25) {
					Attack_Pos = UnityEngine.Random.Range( 3 , 5);	//要注意
				} else if(armin_pos.x < -1.25) {
					Attack_Pos = 4;	//要注意
				} else if(armin_pos.x > -1.25) {
					Attack_Pos = 3;	//要注意
				}
				
				// The shadow grows 3.5 times over 0.5 s at AnimeUp 0 (0.3 s at AnimeUp 4) as
				// markers 1 and 2 (lane 3) or 0 and 1 (lane 4) appear.
				shadow_speed  = 0.5f - (float)AnimeUp * 0.05f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo (shadow_speed, shadow.transform.lossyScale * 3.5f);
				Warning[3].SendMessage("OnSound");	// ジャンプミス時の警告ならし
				if ( Attack_Pos == 3 ){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
					// Only lanes 3 and 4 set a position, and z becomes -1, so the following
					// Jump_Down15 covers 16 units.
					ani.transform.position = new Vector3(1f,15f,-1f);
					
					
				} else if ( Attack_Pos == 4 ){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f);
				}
				
				jump_yieldTime = 0.6f - ((float)AnimeUp * 0.075f);
				wait (jump_yieldTime, delegate() {
					anim_fall ();
				});
			}));
			yield return 0;
		}
	}

	// J0 - J1 - J15 - Jump
	private void Jump_Second () {
		if (!GameOver) {
			StartCoroutine( JumpStart_Second () );
		}
	}
	
	private IEnumerator JumpStart_Second () {
		if (!GameOver) {


			// Second jump: a fixed 0.2 s lead-in with no lunge and a 0.6 s base. At AnimeUp 0 the
			// crouch takes 0.6 / 13 ≈ 0.046 s and the rise ≈ 0.554 s; the landing part repeats
			// JumpStart.
			jump_yieldTime = 0.2f;
			
			yield return new WaitForSeconds(0.2f);
			
			jump_speed = 0.6f - (float)AnimeUp * 0.025f;
			
			jump_change_speed = jump_speed / 26f * 2f;
			
			jump_speed = jump_speed - jump_change_speed;
			
			audio.clip = sound_jump;
			
			audio.Play();
			
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig ()
				     .position (new Vector3 (ani.transform.position.x, -4.0f, ani.transform.position.z))
				     .onComplete (delegate(AbstractGoTween theTween) {
					
					ani.AniSpriteAnimator.Play( "Jump_Start" );
				}));
			
			
			
			yield return new WaitForSeconds (jump_change_speed);
			
			Go.to (ani.transform, jump_speed, new GoTweenConfig ()						// 準備
				     .position (new Vector3 (ani.transform.position.x, 20f, ani.transform.position.z))
				     .onComplete (delegate(AbstractGoTween theTween) {
				audio.clip = sound_fall;
				audio.Play();
				
				
				armin_pos = Armin.transform.position;
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25) {
					Attack_Pos = UnityEngine.Random.Range( 3 , 5);	//要注意
				} else if(armin_pos.x < -1.25) {
					Attack_Pos = 4;	//要注意
				} else if(armin_pos.x > -1.25) {
					Attack_Pos = 3;	//要注意
				}
				
				shadow_speed  = 0.5f - (float)AnimeUp * 0.05f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo (shadow_speed, shadow.transform.lossyScale * 3.5f);
				Warning[3].SendMessage("OnSound");// ジャンプミス時の警告ならし
				if ( Attack_Pos == 3 ){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(1f,15f,-1f);
					
					
				} else if ( Attack_Pos == 4 ){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f);
				}
				
				jump_yieldTime = 0.6f - ((float)AnimeUp * 0.075f);
				wait (jump_yieldTime, delegate() {
					anim_fall ();
				});
			}));
			yield return 0;
		}
	}
	
	/// <summary>
	/// Clears the warnings and drops to y -6 in 0.2 s. Then Jump_jimen runs 0.05 s later, and the
	/// colliders of the chosen lane open 0.245 s later.
	/// </summary>
	private void anim_fall () {
		if (!GameOver) {

			Warning [3].SendMessage("OffSound");		// ジャンプミス時の警告止める

			for(int i = 0;i<=2;i++){
				Warning [i].transform.renderer.enabled = false;
			}
			ani.AniSpriteAnimator.Play( "Jump_Foot1" );
			Go.to (ani.transform, 0.2f, new GoTweenConfig ()
				     .position (new Vector3 (ani.transform.position.x, -6.0f, ani.transform.position.z))
				     .onComplete (delegate(AbstractGoTween theTween) {
						ani.AniSpriteAnimator.Play( "Jump_Foot2" );	// 右左、足生える
						wait ( 0.05f, delegate() {
							Jump_jimen ();
						});

						// Jump_jimen schedules Collider_False 0.3 s after it runs, 0.35 s after
						// touchdown, so these colliders stay on for about 0.105 s.
						wait ( 0.245f, delegate() {
							if (Attack_Pos == 3 && Collider_Flg){
								this.Collider_C.transform.collider.enabled = true;
								this.Collider_R.transform.collider.enabled = true;
							}
							if (Attack_Pos == 4 && Collider_Flg){
								this.Collider_C.transform.collider.enabled = true;
								this.Collider_L.transform.collider.enabled = true;
							}
						});
					}));
		}
	}

	
	//エフェクトを出す場所を今の位置から出す
	private void Jump_jimen () {
		// Mud and smoke are reset to full size and opacity before they receive the lane. The
		// shadow is hidden and reset, and the Armin controller, the camera and Manager get their
		// impact messages.
		if (!GameOver) {
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7.0f, 0);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7f, -1f);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Send_Pos = Attack_Pos;
			
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo (1f, 1f);
			
			Armin_Controller.SendMessage ("Jump_while");
			Camera.main.SendMessage ("GoUp");
			Manager.SendMessage ("Back_shock_H");	// 赤くなるやつ
			JumpEfect.SendMessage ("Renderer_True");
			
			// Same single-drop rule as for punches, but the drop is sent at touchdown rather than
			// 0.25 s later.
			if (Item_flg) {
				if (!Bulet_gold) {
					Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
					Item_flg = false;
				}
			}
			// The list advances at touchdown, so the next step (Jump_Down15 or Jump_Down10) starts
			// while the hit window is still open.
			Foward_Support_Anime = 1;
			attack_next ();
			
			wait( 0.3f, delegate() {
				Collider_False();
			});
		}
	}

	private void Jump_Down ( float downPosition ) {
		if (!GameOver) {
			// Returns to x 0 and to downPosition at 0.085 s per unit: from the jump's z -1 to z
			// 15, that is 16 * 0.085 = 1.36 s.
			speed = ( downPosition - ani.transform.position.z ) * 0.085f;
			
			Go.to (ani.transform, speed, new GoTweenConfig ()
				     .position (new Vector3 (0f, ani.transform.position.y, downPosition))
				     .onComplete (delegate(AbstractGoTween c) {
				// Row 2 after returning to 15 and row 1 after returning to 10.
				if( downPosition == 15 ){
					Foward_Support_Anime = 2;
					
				} else if(downPosition == 10 ){
					Foward_Support_Anime = 1;
				}
				attack_next ();
				
				
			}));
		}
	}

	private void Jump_Down_Support () {
		if (!GameOver) {
			// Support variant of Jump_Down15 at 0.075 s per unit (1.2 s from z -1); it leaves
			// Foward_Support_Anime untouched.
			speed = ( 15.0f - ani.transform.position.z ) * 0.075f;
			
			JumpEfect.SendMessage("Up_Distance",15.0f);
			
			Go.to (ani.transform, speed, new GoTweenConfig ()
				     .position (new Vector3 (0f, ani.transform.position.y,15f))
				     .onComplete (delegate(AbstractGoTween c) {
				attack_next ();
			}));
		}
	}
	
	// J15 - ？ = ジャンプ
	private void Jump_Down15 () {
		if (!GameOver) {
			Jump_Down (15);	// 座標を引数にして進む距離の計算
			JumpEfect.SendMessage("Up_Distance",15.0f);
		}	
	}

	// J10 - ？ = ジャンプ
	private void Jump_Down10 () {
		if (!GameOver) {
			Jump_Down (10);	// 座標を引数にして進む距離の計算
			JumpEfect.SendMessage("Up_Distance",10.0f);
		}
	}
	
	
	// P_C
	private void Punch_Center () {
		// These three only set Camera_Pos for the next centre strike; they do not call
		// attack_next.
		Camera_Pos = 0;
	}
	
	// P_L
	private void Punch_Left () {
		Camera_Pos = 1;
	}
				
	// P_R
	private void Punch_Right () {
		Camera_Pos = 2;
	}
	
	//パンチ１
	private void Punch () {
		if (!GameOver) {
			StartCoroutine( PunchStart () );
		}
	}
	
	//パンチ２
	private void Punch2 () {
		if (!GameOver) {
			StartCoroutine( PunchStart2 () );
		}
	}
	
	//パンチ３
	private void Punch3 () {
		if (!GameOver) {
			StartCoroutine( PunchStart3 () );
		}
	}
	
	// パンチ１
	public IEnumerator PunchStart () {
		if ( !GameOver ){

		// The sprite jumps to z 1 in 0.05 s, eases to z 3 over punch_yieldTime (0.72 s at AnimeUp
		// 0), then moves to z 8 over punch_yieldTime - 0.6 (0.12 s at AnimeUp 0).
		punch_yieldTime = 0.72f - (float)AnimeUp * 0.05f;
		yield return new WaitForSeconds(0.5f);
				
		ani.AniSpriteAnimator.Play( "Punch2" );
				
		GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               1)  // 一番奥に行く距離
		                                 )
		                        );
		
		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               3)  // 一番奥に行く距離
		                                 )
		                        );
		
		GoTween retreat3 = Go.to( ani.transform, (punch_yieldTime - 0.6f), new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               8)  // 一番奥に行く距離
		                                 )
		                        );
		
		// The chain plays the three tweens one after another, in the order they were appended.
		GoTweenChain chain = new GoTweenChain();

		chain.append(retreat1).append(retreat2).append(retreat3);
		
		chain.play();
		}
	}
	
	// パンチ２
	public IEnumerator PunchStart2 () {
		if ( !GameOver ){
		// Punch2 and Punch3 use a 0.6 s base (0.4 s at AnimeUp 4) and stop at z 6 and z 4 instead
		// of z 8; Punch3 starts without a lead-in wait.
		punch_yieldTime = 0.6f - (float)AnimeUp * 0.05f;
		yield return new WaitForSeconds(0.2f);
				
		ani.AniSpriteAnimator.Play( "Punch2" );
				
		GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               1)  // 一番奥に行く距離
		                                 )
		                        );
		
		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               3)  // 一番奥に行く距離
		                                 )
		                        );
		
		GoTween retreat3 = Go.to( ani.transform, (punch_yieldTime - 0.5f), new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               6)  // 止まる位置
		                                 )
		                        );
				
		GoTweenChain chain = new GoTweenChain();
		
		chain.append(retreat1).append(retreat2).append(retreat3);
		
		chain.play();
		}
	}
	
	// パンチ３
	public IEnumerator PunchStart3 () {
		if ( !GameOver ){

		punch_yieldTime = 0.6f - (float)AnimeUp * 0.05f;
		yield return new WaitForSeconds(0f);
				
		ani.AniSpriteAnimator.Play( "Punch3" );
				
		GoTween retreat1 = Go.to( ani.transform, 0.05f, new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               1)  // 一番奥に行く距離
		                                 )
		                        );
		
		GoTween retreat2 = Go.to( ani.transform, punch_yieldTime, new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               3)  // 一番奥に行く距離
		                                 )
		                        );
		
		GoTween retreat3 = Go.to( ani.transform, (punch_yieldTime - 0.5f), new GoTweenConfig()
		                        .position( new Vector3(ani.transform.position.x,
		                                               ani.transform.position.y,
		                                               4)  // 止まる位置
		                                 )
		                        );
		
		GoTweenChain chain = new GoTweenChain();
		
		chain.append(retreat1).append(retreat2).append(retreat3);
			
		chain.play();
		}
	}
	
	//地面にパンチのエフェクトと影
	private void Punch_jimen ( int Attack_Pos ) {
		// The parameter hides the field of the same name, so Send_Pos takes the lane passed from
		// punch_change.
		if (!GameOver) {
			audio.clip = sound_hand;
			
			audio.Play();
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3 (Mud.transform.position.x, -7.0f, 1);
			Smoke.transform.localScale = new Vector3 (0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			Smoke.transform.position = new Vector3 (Smoke.transform.position.x, -7f, 0f);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			
			// Closes all three upper colliders 0.25 s after impact, which is the whole hit window
			// of a punch, and makes any pending item drop at that moment.
			wait (0.25f, delegate() {
				if (Item_flg) {
					if (!Bulet_gold) {
						Manager.SendMessage ("Bullet_Lift_Came", Send_Pos);
						Item_flg = false;
					} else {
						Manager.SendMessage ("Bullet_Lift_Came2", Send_Pos);
						Item_flg = false;
					}
				}
				this.Collider_C.transform.collider.enabled = false;
				this.Collider_L.transform.collider.enabled = false;
				this.Collider_R.transform.collider.enabled = false;
			});
		}
	}
	
	private void Punch_end () {
		if (!GameOver) {
			// A finished strike leaves row 0.
			Foward_Support_Anime = 0;
			attack_next ();
		}
	}
	
	private void Punch_Down () {
		if (!GameOver) {
			ani.AniSpriteAnimator.Play( "Punch_Run_Back" );
			// The retreat to z 15 takes punch_yieldTime - 0.2, using the value left by the last
			// PunchStart coroutine: 0.52 s after Punch at AnimeUp 0, and 0.4 s after Punch3.
			Go.to (ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig ()
				     .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f))
				     .onComplete (delegate(AbstractGoTween theTween) {
				Foward_Support_Anime = 3;
				attack_next ();
			}));
		}
	}
	
	private void Boomeran_Animetion () {
		if (!GameOver) {
			StartCoroutine (Boomeran_Start ());
		}
	}
	
	/// <summary>
	/// Only starts the wind-up clip. The Go_Motion2, Loop_cnt and Throw_Hidden events drive the
	/// rest of the throw, and Boomeran_Rotation finally calls attack_next.
	/// </summary>
	public IEnumerator Boomeran_Start () {
		yield return new WaitForSeconds(0.2f);
		ani.AniSpriteAnimator.Play( "Boomeran_Motion1" );
	}
	
	/// <summary>
	/// Recoil after the throw: back to z 21 in 0.45 s, then Run15 and forward to z 15 in 0.15 s. It
	/// does not advance the list.
	/// </summary>
	public IEnumerator Boomeran_AniBack () {
		

		speed = 0.45f;
		
		Go.to (ani.transform, speed, new GoTweenConfig ()
			     .position (new Vector3( ani.transform.position.x,
					                	ani.transform.position.y,
					                	21.0f )));
		
		yield return new WaitForSeconds(speed);
		
		
		speed = 0.15f;
		
		ani.AniSpriteAnimator.Play("Run15");
		
		Go.to (ani.transform, speed, new GoTweenConfig ()
			     .position (new Vector3( ani.transform.position.x,
					                	ani.transform.position.y,
					                	15.0f )));
	}
	
	//ブーメランの動き
	public IEnumerator Boomeran_Rotation () {
		
		Warning[3].SendMessage("OnSound");			// ブーメラン攻撃の警告音ならし
		
		for(int i = 0;i<=2;i++){
			Warning[i].transform.renderer.enabled = true;
		}
		
		// Length of each of the three flight legs: 0.22 s at AnimeUp 0 and 0.2 s at AnimeUp 4.
		boomeran_yieldTime = 0.22f - (float)AnimeUp * 0.005f;
		
		Go.to (Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
				.position( new Vector3( 0.0f, -4.0f, 7.5f ) )
				.rotation( new Vector3( 0.0f, 0.0f, 147.5f ))
				.scale( new Vector3( 2.0f, 2.0f, 1.0f ) )
				);
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		// The impact happens when this leg completes. The third leg starts boomeran_yieldTime
		// after this leg starts, about when it completes.
		Go.to (Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
				.position( new Vector3( 0.0f, -6.0f, 1.0f ) )
				.rotation( new Vector3( 0.0f, 0.0f, 180.0f ))
				.onComplete( delegate(AbstractGoTween c) {
			
			Warning[3].SendMessage("OffSound");			// ブーメラン攻撃の警告止める
			
			for(int i = 0;i<=2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			
			// The bottom colliders, the Mud2 and smoke effects with Send_Pos 5, and the item drop
			// are all skipped when Collider_Flg is false.
			if (Collider_Flg) {
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				
				Send_Pos = 5;				
				
				Smoke.transform.localScale = new Vector3( 0.15f, 0.15f, 1f );
				SmokeSprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
				
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				
				Mud2.SendMessage ("Mud_Punishing2",Send_Pos);
				Smoke.SendMessage ("Scale_Bigger",Send_Pos);
				
				// Hit window of 0.25 s for the bottom colliders, closed by Collider_False.
				wait( 0.25f, delegate () {
					
					Collider_False();
					
					if ( Item_flg ) {
					
						armin_pos = Armin.transform.position;
						// Range(1, 3) excludes 3, so inside (-1.25, 1.25) the drop lane is 1 or 2
						// at random; otherwise it is 0.
						if(armin_pos.x < 1.25 && armin_pos.x > -1.25) {
							Send_Pos = UnityEngine.Random.Range( 1 , 3);	//要注意
						} else{
							Send_Pos = 0;	//要注意
						}
						if(!Bulet_gold) {
							Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
							Item_flg = false;
						} else {
							Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
							Item_flg = false;
						}
					}
				});
			}
		}));
		yield return new WaitForSeconds(boomeran_yieldTime);
		// The last leg flies past. On completion it hides the boomerang, restores its in-hand pose
		// for the next throw, sets row 2 and continues the list.
		Go.to (Boomeran.transform,boomeran_yieldTime,new GoTweenConfig()
				.position( new Vector3(0.0f,-8.0f,-5.5f) )
				.onComplete( delegate(AbstractGoTween c) {
					
					Boomeran.SendMessage("OffSound");
					
					Boomeran.renderer.enabled = false;
					
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14.0f);
					Boomeran.transform.rotation = Quaternion.Euler (0f, 0f, 70f);
					Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1.0f);
					
					Foward_Support_Anime = 2;
					
					attack_next();
				})
				);
	}


	#endregion
	#region アイテム・ゲーム管理用の関数

	// アニメタイムUP
	private void Speed_Up () {
		// The increment runs only from 0 to 3, so AnimeUp never exceeds 4. Each raise also arms
		// the ray effect and tells the main camera the new level.
		if (AnimeUp <= 3) {
			AnimeUp++;
			
			Ray_flg = true;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}
	// アニメタイムDown
	private void Speed_Down () {
		// Lowers AnimeUp, but never below 0.
		if (AnimeUp > 0) {
			AnimeUp--;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

	// クリアフラグ
	private void Clear () {
		// Takes effect at the next attack_next call, which switches the list to the attacks_clear
		// row.
		Clear_flg = true;
		Collider_Flg = false;
	}


	// フィーバーモードスタート
	private void Fiver_Start () {
		// Does not set FiverTime; like Clear, it only changes the list at the next attack_next
		// call.
		Support = true;
		Collider_Flg = false;
	}
	
	// フィーバーモード終了
	private void Fiver_End () {
		// Turns hits back on and, 3 s later, replays Start_Animation, whose ani_attack clears the
		// list and starts a new random pattern.
		FiverTime = false;
		Collider_Flg = true;
		wait (3.0f, delegate() {
			Start_Animation();
		});
	}


	// ボタン押した数
	private void ShotBtnPush () {
		shotbtn_cnt++;
		if (shotbtn_cnt == 3){
			Bulet_gold = true;
		}
	}

	// アイテム移動
	private void Item_Come () {
		Item_flg = true;
	}

	#endregion

	#region 使う関数

	// 引数second に時間を入れるとその時間の後にcbが実行される。
	private void wait (float sec, Action cb) {
		// Runs cb after sec seconds of scaled time, in a coroutine started on this behaviour.
		StartCoroutine (myWaitForSeconds (sec, cb));
	}
	
	private IEnumerator myWaitForSeconds (float sec, Action cb) {
		yield return new WaitForSeconds(sec);
		if (cb != null)
			cb ();
	}


	// 引数１（tk2dSprite）に255t-0 アニメーションをいれる
	// 引数２（sec）時間の変更
	// 引数３（cd）アニメーション終了時に行う動作
	public IEnumerator GoRGBA255 (tk2dSprite sprite , float sec , Action cb )
	{ 
		// The counter gains half of each frame's time, so a fade with sec 2 takes about 4 s. The
		// loop does not yield while aTime / sec is at most 0.4, so the first frame adds its
		// deltaTime repeatedly until past 0.4, and the visible ramp runs from about 0.4 to full
		// brightness. Alpha is kept.
		float aTime = 0f;
		while ( aTime < sec ){
			aTime += Time.deltaTime / 2f;	// 2ｆ
			if ( aTime / sec > 0.4f ) {
				sprite.color = new Color ( aTime / sec , aTime / sec , aTime / sec , sprite.color.a );


				yield return 0;
			}
		} 
		
		if (cb != null)
			cb ();
		yield return 0;
	}	
	
	// 引数１（tk2dSprite）の0.5f 0をいれる
	 
	public IEnumerator GoRGBA40 (tk2dSprite sprite , float sec , Action cb )
	{ 
		// Darkens RGB from 1 toward 0.5 in about 1 s, because the counter gains half of each
		// frame's time until it reaches 0.5. Alpha is kept.
		float aTime = 0f;
		while ( aTime < 0.5f ){
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color ( 1f - aTime , 1f - aTime , 1f - aTime , sprite.color.a );
			yield return 0;
		} 
		
		if (cb != null)
			cb ();
		yield return 0;
	}
	#endregion
}
