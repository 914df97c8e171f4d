/*
全720フレーム
全30秒
歩き1歩30F 1秒1歩

この動画のスピードに合わせて
動きをつける
移動は1段動くのに0.7秒で移動
ジャンプ攻撃前移動は0.3秒に変える
*/

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ani_Controller_15men : MonoBehaviour {


	private Ani ani;//移動するオブジェクトのTransform
	/// <summary>
	/// Speed level. Speed_Up and Speed_Down keep it between 0 and 4 once it starts there. Up, the
	/// jump and punch coroutines and Boomeran_Rotation subtract multiples of it from their
	/// durations, so 4 is the fastest setting.
	/// </summary>
	public int AnimeUp;
	/// <summary>
	/// Start reads ani, jumpefect and Flash, and later steps read shadow and human_efect, so each
	/// must be assigned through these setters before that point.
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
	    human_efect = o;
	}
	/// <summary>
	/// Scratch tween duration. Up, Down, Down_Support, Jump_Down, Jump_Down_Support and
	/// Boomeran_AniBack each overwrite it just before use, so no value carries from one step to the
	/// next.
	/// </summary>
	public float speed;
	public float speed_up;
	public float jump_speed;
	public float jump_yieldTime;
	public float punch_yieldTime;
	public float boomeran_yieldTime;

	/// <summary>
	/// Target lane of the current attack. For punches, 0 is centre, 1 is left (Armin x below -1.25)
	/// and 2 is right. For jump slams, 3 covers centre and right and 4 covers centre and left.
	/// </summary>
	private int Attack_Pos;
	private int Attack_Cnt;//攻撃に使う
	/// <summary>
	/// Position code passed to Mud, Smoke and Manager. Punches send 0 to 2, jumps 3 or 4, and the
	/// boomerang ground hit 5. For item drops after a boomerang or charge it is 0, or a random 1 or
	/// 2.
	/// </summary>
	public int Send_Pos;


	public GameObject Manager;
	public GameObject Helper_Manager;
	public GameObject Armin_Controller;
	public GameObject Armin;
	public Vector2	armin_pos;

	private int Attack_Num;
	/// <summary>
	/// Set to 0, 1 or 2 by the Punch_Center, Punch_Left and Punch_Right messages. It is read only
	/// when a punch hits the centre lane, where it picks the hit clip.
	/// </summary>
	private int Camera_Pos;



	//親を影にして位置情報指定しました
	private Shadow shadow;
	public float shadow_speed;
	public float jump_change_speed;
	
	//親を姿勢制御にして位置情報指定しました
	private Ani_jump_efect jumpefect;
	public GameObject JumpEfect;

	//ゲームオーバー
	private bool GameOver = false;



	//当たり判定
	public GameObject Collider_C;
	public GameObject Collider_L;
	public GameObject Collider_R;
	public GameObject Collider_C_Bottom;
	public GameObject Collider_L_Bottom;
	public GameObject Collider_R_Bottom;
	/// <summary>
	/// Checked before any hit collider is enabled, while disabling ignores it. Clear, Fiver_Start
	/// and Clear_Animation set it false, and Fiver_End sets it true again.
	/// </summary>
	public bool Collider_Flg = true;

	//フィーバー攻撃
	public bool FiverTime = false;
	public bool Support = false;//サポートを取ったときのフラグ

	//アイテム関連
	public GameObject Mud;
	public GameObject Mud2;
	public GameObject Smoke;
	public tk2dSprite SmokeSprite;
	public GameObject Shoot_Btn;
	public GameObject Efect_Ray;
	/// <summary>
	/// True while one item drop is pending. The first landing, punch, boomerang or charge hit that
	/// finds it set sends Bullet_Lift_Came, or Bullet_Lift_Came2 when Bulet_gold is set, then
	/// clears it. Item_Come sets it again.
	/// </summary>
	public bool Item_flg = true;
	
	//弾
	public bool Ray_flg = false;
	
	//ブーメランの位置とか用
	public GameObject Boomeran;//Boomeranマテリアル情報使う
	/// <summary>
	/// Counts the Loop_cnt frame events of Boomeran_Motion2. It passes at 0 and 1, and the third
	/// event switches to Boomeran_Motion3 and resets it to 0.
	/// </summary>
	public int Boomeran_Cnt;
	public Vector3 Boomeran_pos;

	//アイテムの照㍑
	public GameObject Throw;
	
	//危険信号
	public GameObject[] Warning;

	//チャージ攻撃アニさん
	private Charged_Flash Flash;
	public tk2dSprite Ani_Human;
	public GameObject Fook;
	public GameObject Ani_Human_Back;
	private Ani_Human_Efect  human_efect;

	
	//チャージ後の状態保持用
	public int Foward_Support_Anime = 0;

	//クリアフラグ
	public bool Clear_flg = false;

	
	//クリアシーンで使用するか
	public bool Support_Anime = false;
	public bool Clear_Anime = false;
	public bool Clear_Logo = false;
	


	//------効果音関連------
	//ジャンプ攻撃の音
	public AudioClip sound_jump;
	public AudioClip sound_fall;

	//デコピンでの音と走る音
	public AudioClip sound_hand;
	public AudioClip sound_come;

	//チャージ攻撃の音
	public AudioClip sound_attack;
	public AudioClip soundfook;
	public AudioClip soundflash;
	
	//公開中
	//通常弾発射ボタンを使用した回数
	//shotbtn_cntが3の時に、金の弾になります
	public int shotbtn_cnt;
	
	//出す弾
	public bool Bulet_gold;
	
	//配列データ
	public int attack_number_first;
	public int attack_number_second;
	/// <summary>
	/// Attack rows for normal play. Each string must name a parameterless method of this class,
	/// because attack_next calls it through Invoke, and every row's steps must end in attack_next
	/// or the loop halts. Rows 0 and 1 are the charge, 2 and 3 the single and double jump, 4 and 5
	/// the single and double punch, and 6 two boomerang throws.
	/// </summary>
	string[][] attacks0 = {
		new string[] { "Stay_wait05f", "Charged_Animetion", "Stay_wait1f" },
		new string[] { "Stay_wait05f", "Charged_Animetion", "Stay_wait1f" },
		new string[] { "UpPlayer" , "Jump", "Jump_Down15", "Stay_wait05f" },
		new string[] { "UpPlayer" , "Jump" , "Jump_Down10", "Jump_Second", "Jump_Down15", "Stay_wait05f" },
		new string[] { "UpPlayer" , "Punch", "Punch_Down", "Stay_wait05f" },
		new string[] { "UpPlayer" , "Punch2", "Punch3", "Punch_Down", "Stay_wait05f" },
		new string[] { "Boomeran_Animetion", "Stay_wait05f", "Boomeran_Animetion", "Stay_wait05f" },
		
	};

	/// <summary>
	/// Method names for the row in progress. attack_setup clears and refills it, and attack_next
	/// reads it at now_attack_point.
	/// </summary>
	public ArrayList attack_set_array;
	/// <summary>
	/// Rows run once after Fiver_Start, indexed by Foward_Support_Anime (0 to 4). Each finished
	/// step sets that index to record where ani stopped, and the matching row walks ani back from
	/// there.
	/// </summary>
	string[][] attacks_no = { 
		new string[] { "Down_Support", "Stay_wait5f"  }, 	//直線下
		new string[] { "Jump_Down_Support", "Stay_wait5f" }, 	//直線ジャンプ下
		new string[] { "Stay_wait5f" }, 	//左通常
		new string[] { "Stay_wait5f_Down" }, 	//右通常
		new string[] { "Stay_wait05f_bug" }, 	//右下までの歩き
	};
	/// <summary>
	/// Same five rows as attacks_no but with 0.5 s waits and a 0.1 s slide instead of the 5 s ones.
	/// Used once after Clear.
	/// </summary>
	string[][] attacks_clear = { 
		new string[] { "Down_Support", "Stay_wait01f"  }, 	//直線下
		new string[] { "Jump_Down_Support", "Stay_wait01f" }, 	//直線ジャンプ下
		new string[] { "Stay_wait01f" }, 	//左通常
		new string[] { "Stay_wait01f_Down" }, 	//右通常
		new string[] { "Stay_wait01f_bug" }, 	//右下までの歩き

	};
	/// <summary>
	/// Index of the next step. attack_next advances it right after dispatching a step, and
	/// attack_setup resets it to 0.
	/// </summary>
	public int now_attack_point = 0;



	// Use this for initialization
	void Start () {

	    //--------------------
	    //画面横スクロール開始
	    //--------------------
		//ポーズ終わり時に
		Time.timeScale = 1;
	    // Created before Start_Animation can reach attack_setup, which clears and refills it.
	    attack_set_array = new ArrayList();

	    //アニメーションイベント取ってくる
	    ani.AniSpriteAnimator.AnimationEventTriggered  = HandledAnimationEvent;
	    // Frame events stored in each clip's eventInfo arrive at these handlers. That is how
	    // clip-driven steps such as UpPlayer, the punches and the boomerang move the row forward.
	    jumpefect.jumpEfectAnimator.AnimationEventTriggered  = EfectAnimationEvent;
	    Flash.FlashAnimator.AnimationEventTriggered  = FlashAnimationEvent;

	    Boomeran_pos = Boomeran.transform.position;


	    Start_Animation ();

	}

	//開始アニメーション
	void Start_Animation(){
		// Entry into the attack loop. It plays Run15 and brightens the sprite with GoRGBA255.
		// After 1 s it tweens ani to z 15 over 2 s, and 1 s after arrival ani_attack picks the
		// first attack, about 4 s after this call.
		if (!GameOver) {

			ani.AniSpriteAnimator.Play ("Run15");
		
			StartCoroutine (GoRGBA255 (ani.AniSprite, 2f, () => {
			}));

			wait (1f, () => {
				Go.to (ani.transform, 2f, new GoTweenConfig ()
	      		.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15F)).onComplete((theTween) => {
					wait(1f,() => {ani_attack();});
				}));
			});
		}
	}

	//フィーバー後の復活動作用
	void FeverEnd_Animation(){
		// Plays Run15 and, after 1 s, tweens ani to z 43 over 2 s while GoRGBA40 darkens it. It
		// does not call attack_next, so no attack follows from it.
		if (!GameOver) {
			ani.AniSpriteAnimator.Play ("Run15");
			wait (1f, () => {
			Go.to (ani.transform, 2f, new GoTweenConfig ()
	      	.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43F)));
			StartCoroutine (GoRGBA40 (ani.AniSprite, 2f, () => {
				}));
			});
		}
	}

	//クリア時の復活動作用
	void Clear_Animation(){
		// Runs when the clear row ends. With colliders gated off, ani retreats to z 43 while
		// darkening. Manager gets Clear_moji 2 s after the retreat starts, 3 s after this call,
		// and nothing here restarts the attack loop.
		if (!GameOver) {

			Collider_Flg = false;

			ani.AniSpriteAnimator.Play ("Run15");

			wait (1f, () => {
			Go.to (ani.transform, 2f, new GoTweenConfig ()
	     	 .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43F)));

			StartCoroutine (GoRGBA40 (ani.AniSprite, 2f, () => {
				}));
		
			wait (2f, () => {
				Manager.SendMessage("Clear_moji");
			});
		});
		}
		

	}

	//攻撃を決められた回数し続ける
	void ani_attack () {
		// For a normal row attack_setup leaves now_attack_point at 0, so this dispatches the first
		// step. On the Support and Clear paths the first step has already gone out.
		if (!GameOver) {

			attack_setup();
			if (now_attack_point == 0) attack_next();

		}
	}

	//攻撃に必要な設定
	void attack_setup () {
		if (!GameOver) {

		// Clear_flg wins when both flags are set. Each flag is reset here so it acts once, and the
		// matching Support_Anime or Clear_Anime flag tells attack_next what to do when the short
		// row ends.
		attack_set_array.Clear ();
		now_attack_point = 0;
		if (!Clear_flg) {
			if (!Support) {
				// Every speed level draws from the same table, so attack_next always finds steps
				// to run here.
				{
					//攻撃のタイプをランダムで
					attack_number_first = Random.Range (0, attacks0.Length);

					//同じ攻撃が3回連続は嫌なのでやり直し
					while (attack_number_first == attack_number_second) {
						attack_number_first = Random.Range (0, attacks0.Length);
					}

					// Random.Range with ints excludes its upper bound, so indexes run 0 to 6. The
					// redraw loop above only rejects the previous row's index, and rows 0 and 1
					// hold the same steps.
					attack_number_second = attack_number_first;

					string[] attack_push_array = attacks0 [attack_number_first];
					foreach (string attack in attack_push_array) {
						attack_set_array.Add (attack);
					}
				}
			} else {
				// Foward_Support_Anime, left by the last finished step, picks the attacks_no row
				// that brings ani back from where it stopped. The rest of the interrupted row is
				// dropped.
				Support = false;//次に繰り返すときは元に戻す
				Support_Anime = true;
				Debug.Log(Foward_Support_Anime);

				//クリアの案内用
				string[] attack_push_array = attacks_no [Foward_Support_Anime];
				foreach (string attack in attack_push_array) {
					attack_set_array.Add (attack);
				}
	
				// This call starts the first step; ani_attack sees it started and does not call
				// attack_next again.
				attack_next ();
				return;
			}
		} else {
			// Same selection from attacks_clear. When that row ends, attack_next sees Clear_Anime
			// and runs Clear_Animation instead of starting a new attack.
			Clear_flg = false;
			Clear_Anime = true;

			//クリアの案内用
			string[] attack_push_array = attacks_clear [Foward_Support_Anime];
			Debug.Log(attack_push_array);
			foreach (string attack in attack_push_array) {
					attack_set_array.Add (attack);
			}

			attack_next ();
			return;
		}
	}
	}

	//リストから呼び出して設定数が行くと終了
	void attack_next () {
		// Called at the end of every step. A pending Clear_flg or Support makes it rebuild the
		// queue at once, so a step that finishes mid-attack hands over to the guide row.
		if (!GameOver) {

			if (!Clear_flg) {
				if (!Support) {
					// When the row is used up, a normal row loops into ani_attack. A support row
					// sends Wire_Action to Helper_Manager and stops, and Fiver_End later restarts
					// through Start_Animation. A clear row runs Clear_Animation.
					if (now_attack_point == attack_set_array.Count) {
						if (!Clear_Anime) {
							if (!Support_Anime) {ani_attack();}
						else {
							//始まるはやさを変える効果が消える
							Helper_Manager.SendMessage ("Wire_Action");
							Support_Anime = false;
						}
						} 
						//CLEARの案内
						else {
							Clear_Animation ();
							Clear_Anime = false;
						}
						return;
					} 

					// Dispatch is by name, so a misspelt table entry is not caught at compile
					// time. The index moves on here, so when the step later calls attack_next it
					// already points at the following entry.
					string method_name = (string)attack_set_array [now_attack_point];
					Invoke (method_name, 0f);
					now_attack_point ++;
				} else { attack_setup(); }
			} else { attack_setup(); }
		}
	}

	/// <summary>
	/// Turns off all six hit colliders whatever Collider_Flg says. The jump landing and the
	/// boomerang hit call it on a timer to end their hit window.
	/// </summary>
	void Collider_False(){
		Collider_C_Bottom.collider.enabled= false;
		Collider_L_Bottom.collider.enabled= false;
		Collider_R_Bottom.collider.enabled= false;
		Collider_C.collider.enabled= false;
		Collider_L.collider.enabled= false;
		Collider_R.collider.enabled= false;
	}


//直線通常攻撃=================

	void Up(float upkyori){
		// Reached from the Up_Start and Up_Start_Stay frame events. The duration is distance ×
		// 0.3/13 ÷ (1.5 + 0.25 × AnimeUp). From z 15 to 2 that gives 13 × 0.0230769 = 0.3, which
		// is 0.2 s at level 0 and 0.12 s at level 4. On arrival it records guide index 0.
		if (!GameOver && !FiverTime) {

		//スピードを変えると手前に来る感覚短く
		speed_up = (AnimeUp * 0.25f) + 1.5f ;

		speed =(ani.transform.position.z - upkyori) * 0.0230769231f / speed_up;

		Go.to (ani.transform,speed , new GoTweenConfig ()
	      		.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori)).onComplete((theTween) => {
					//中央に持ってくる

					Foward_Support_Anime = 0;
					attack_next ();

				}));
		}
	}


	/// <summary>
	/// Does not call attack_next itself. The Run_Up or Run_Stay clip's frame event calls Up(2),
	/// whose tween completion moves the row on. Run_Up is chosen when ani is at or beyond z 15.
	/// </summary>
	void UpPlayer(){
		if (!GameOver && !FiverTime) {

			audio.clip = sound_come;
			audio.Play();

			if (ani.transform.position.z >= 15f) {
				ani.AniSpriteAnimator.Play ("Run_Up");
			} else {
				ani.AniSpriteAnimator.Play ("Run_Stay");
			}
		}
	}

	void Down(float downPosition){
		if (!GameOver) {

		// The retreat runs at a fixed 1/13 s per unit of z: z 2 to 15 takes 1 s, and z 2 to 10
		// about 0.62 s. Arriving at 15 records guide index 3 and at 10 index 0; other targets
		// leave it unchanged.
		speed = (downPosition - ani.transform.position.z) * 0.0769230769f;
		Go.to (ani.transform,speed , new GoTweenConfig ()
	      		.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition)).onComplete((theTween) => {
 
					//案内人の位置によって変更する
					if (downPosition == 15f) { Foward_Support_Anime = 3;}
					else if (downPosition == 10f) { Foward_Support_Anime = 0;}

					attack_next ();

				}));
		}
	}

	void Down_Support(){
		if (!GameOver) {


		// Same 1/13 s per unit as Down, always to z 15, and it leaves Foward_Support_Anime
		// untouched.
		speed = (15f - ani.transform.position.z) * 0.0769230769f;
		ani.AniSpriteAnimator.Play("Run_Back");
		Go.to (ani.transform,speed , new GoTweenConfig ()
	      		.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15F)).onComplete((theTween) => {
					//中央に持ってくる

					attack_next ();
				
				}));
		}
	}

	void Down15 () {
		if (!GameOver) {
			Down(15f);
			ani.AniSpriteAnimator.Play("Run_Back");
		}

	}
	void Down10 () {
		if (!GameOver) {
			Down(10f);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}


	/// <summary>
	/// Holds for wait_num seconds on a run clip, then records guide index 4 and continues. Run15 is
	/// chosen only when z is exactly 15, otherwise Run5.
	/// </summary>
	void Stay(float wait_num){
		if (!GameOver) {

			if (ani.transform.position.z == 15f) {
				ani.AniSpriteAnimator.Play ("Run15");
			} else { ani.AniSpriteAnimator.Play ("Run5"); }

			wait (wait_num, () => {
				//中央に持ってくる
				Foward_Support_Anime = 4;
				attack_next ();				
			});
		}
	}

	void Stay_wait03f () {Stay(0.3f);}
	void Stay_wait05f () {Stay(0.5f);}
	void Stay_wait1f () {Stay(1f);}
	void Stay_wait2f () {Stay(2f);}

	/// <summary>
	/// Stay then replaces this Run15 with Run5 whenever z is not exactly 15.
	/// </summary>
	void Stay_wait5f () {
		ani.AniSpriteAnimator.Play("Run15"); //短い時には壊れるからいいか
		Stay (5f);
	}

	void Stay_wait5f_Down () {
		Stay (5f);
	}

	void Stay_wait01f () {ani.AniSpriteAnimator.Play("Run15"); Stay(0.5f);}
	void Stay_wait01f_Down () {Stay(0.5f);}


	/// <summary>
	/// Slides ani to z 15.1 in 0.1 s, then records guide index 2 and continues. Stay_wait05f_bug
	/// does the same over 5 s.
	/// </summary>
	void Stay_wait01f_bug (){
		Go.to (ani.transform, 0.1f, new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f)));
		wait (0.1f, () => {
			Foward_Support_Anime = 2;
			attack_next ();				
		});
	}

	void Stay_wait05f_bug (){
		Go.to (ani.transform, 5f, new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f)));
		wait (5f, () => {
			Foward_Support_Anime = 2;
			attack_next ();				
		});
	}

//アニメーションイベント=================
	void HandledAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip, int frameNo)
	{
		// Sorts frame events of ani's own clips first by clip name, then by the frame's eventInfo
		// string. Clips not named here are ignored.
		if (!GameOver) {


		//デコピン
		if (((clip.name == "Run_Up") || (clip.name == "Run_Back") || ((clip.name == "Run5") || (clip.name == "Run15")) || (clip.name == "Run_Stay"))) {
			tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
			switch (frame.eventInfo) {
	
			case "Up_Start":
				Up (2f);
				break;
	
			case "Up_Start_Stay":
				ani.AniSpriteAnimator.Play ("Run5");
				Up (2f);
				break;
			// Speed_Up sets Ray_flg and this frame clears it, so each speed increase fires
			// EfectRay_Enabled_True once, on the next run clip that carries a Ray_Cast frame.
			case "Ray_Cast":
				if (Ray_flg) {
					Efect_Ray.SendMessage ("EfectRay_Enabled_True");
					Ray_flg = false;		
				}
				break;
			case "Shock_H0":
			case "Shock_H1":
				Manager.SendMessage ("Back_shock_once");
				break;

			case "Sound0":
				Manager.SendMessage ("Sound_PlayAshi");
				break;
			}
		}






//パンチ
		if (((clip.name == "Punch") || (clip.name == "Punch2") || (clip.name == "Punch3"))) {

				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				switch (frame.eventInfo) {
				
				//パンチの位置判定と赤信号
				case "Punch_diverging":

					// Armin's x is read once, at this frame, to pick the lane and show its
					// warning. The hit at punch_change strikes that lane even if Armin has moved
					// since.
					armin_pos = Armin.transform.position;

					Warning[3].SendMessage("OnSound");

					// The lane split is at ±1.25. Between them is centre (0), below -1.25 is left
					// (1), and anything else is right (2). An x of exactly -1.25 matches no branch
					// and keeps the previous Attack_Pos.
					if ((armin_pos.x < 1.25) && (armin_pos.x > -1.25)) {
					
						Attack_Pos = 0;				
						Warning [1].transform.renderer.enabled = true;
				
					} else if (armin_pos.x < -1.25) {
					
						Attack_Pos = 1;
						Warning [0].transform.renderer.enabled = true;
				
					} else if (armin_pos.x > -1.25) {
					
						Attack_Pos = 2;
						Warning [2].transform.renderer.enabled = true;
				
					}

						break;

				

				//今まで動いていて
				case "punch_change":

					// Hides the warnings and their sound, switches to the hit clip, opens the
					// chosen lane's collider when Collider_Flg allows, and starts the ground
					// effect. Punch_jimen closes the colliders 0.25 s later.
					Warning[3].SendMessage("OffSound");
					for (int i = 0; i <= 2; i++) {
						Warning [i].transform.renderer.enabled = false;
					}

					if (Attack_Pos == 0) {
					
			 			// Camera_Pos 0 plays Punch_C, 1 plays Punch_R and 2 plays Punch_L.
			 			if (Camera_Pos == 0) {
							ani.AniSpriteAnimator.Play ("Punch_C");
						} else if (Camera_Pos == 1) {
							ani.AniSpriteAnimator.Play ("Punch_R");
						} else if (Camera_Pos == 2) {
							ani.AniSpriteAnimator.Play ("Punch_L");
						}

						if (Collider_Flg) {Collider_C.collider.enabled = true;}
					
						Punch_jimen (Attack_Pos);
					
					} else if (Attack_Pos == 1) {
					
						ani.AniSpriteAnimator.Play ("Punch_L");

						if (Collider_Flg) {Collider_L.collider.enabled = true;}
					
						Punch_jimen (Attack_Pos);
					} else if (Attack_Pos == 2) {
					
						ani.AniSpriteAnimator.Play ("Punch_R");

						if (Collider_Flg) {Collider_R.collider.enabled = true;}
					
						Punch_jimen (Attack_Pos);
					}
			
					break;

				}
	}


		//パンチ動作






	if (((clip.name == "Punch_C") || (clip.name == "Punch_L") || (clip.name == "Punch_R") || (clip.name == "Punch_Back"))) {
		tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);

		switch (frame.eventInfo) {
		
				//岩に当たった
		case "Back_shock_once":
			Manager.SendMessage ("Back_shock_once");
			break;

		case "punch_back":
		


			ani.AniSpriteAnimator.Play ("Punch_Back");
			
			break;

				//後退初期化
		case "punch_end":
			Punch_end ();
			break;
		}

		}
		






		// Go_Motion2 changes clips, shows the boomerang and starts its sound. The boopos frame
		// events of Boomeran_Motion2 then place it frame by frame.
		if (clip.name == "Boomeran_Motion1") {
			tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
			switch (frame.eventInfo) {

			case "Go_Motion2":
				ani.AniSpriteAnimator.Play ("Boomeran_Motion2");
				Boomeran.transform.renderer.enabled =(true);

				Boomeran.SendMessage("OnSound");
				break;
			}
		
		}

		if (clip.name == "Boomeran_Motion2") {
			tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
			switch (frame.eventInfo) {
			case "boopos0":
				Boomeran.transform.position =( new Vector3( -1.05f,-0.19f,  14f));
				break;
			case "boopos1":
				Boomeran.transform.position =( new Vector3( -1f,-1.25f,  14f));
				break;
			case "boopos2":
				Boomeran.transform.position =( new Vector3( -1.05f,-1.25f,  14f));
				break;
			case "boopos3":
				Boomeran.transform.position =( new Vector3( -1.05f,-0.85f,  14f));
				break;
			case "boopos4":
				Boomeran.transform.position =( new Vector3( -1.05f,-1.35f,  14f));
				break;
			case "boopos5":
				Boomeran.transform.position =( new Vector3( -1.05f,-1.3f,  14f));
				break;

			case "Loop_cnt":
					// Once the count reaches 2, the next Loop_cnt event starts Motion3 and parks
					// the hidden boomerang at (0,-2,14), rotated 115° and scaled 1.5, as its throw
					// pose.
					if (Boomeran_Cnt < 2) {
						Boomeran_Cnt++;
					} else { 
					ani.AniSpriteAnimator.Play ("Boomeran_Motion3");
					Boomeran_Cnt = 0;
					Boomeran.transform.renderer.enabled =(false);

					

					Boomeran.transform.position =( new Vector3( 0f ,-2, 14f));
					Boomeran.transform.rotation= Quaternion.Euler(0, 0, 115);
					Boomeran.transform.localScale = new Vector3( 1.5f ,1.5f, 1f);
					}
				break;

			}
		
		}

		if (clip.name == "Boomeran_Motion3") {
			tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
			switch (frame.eventInfo) {

			case "Throw_OnDisp":
				 Throw.transform.renderer.enabled =(true);
				break;
			



			case "Throw_Hidden":
				

				
				Boomeran.SendMessage("OnSound2");

				 Throw.transform.renderer.enabled =(false);
				// Swaps the held Throw sprite for the flying boomerang and starts the flight and
				// ani's recoil together. The flight's last tween is the one that calls
				// attack_next.
				Boomeran.transform.renderer.enabled =(true);

				StartCoroutine(Boomeran_Rotation());
				StartCoroutine(Boomeran_AniBack());
				break;
			}
		
		}

	}
	}






	

	//エフェクトのイベント=================
	void EfectAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip, int frameNo)
	{
		if (!GameOver) {

		// Jump_Stand from the jump effect clip cuts off ani's current clip and starts the effect's
		// Transparent_Start.
		if (clip.name == "Jump_Efect") {
			//エフェクトきてる
			tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
			switch (frame.eventInfo) {



			

			case "Jump_Stand":
				ani.AniSpriteAnimator.Stop ();
				ani.AniSpriteAnimator.Play ("Jump_Stand");
				JumpEfect.SendMessage ("Transparent_Start");

				break;
			}
		}
		}
	}
//ジャンプ攻撃=================


	void Jump(){
		if (!GameOver) {
			StartCoroutine (JumpStart ());
		}
	}

	private IEnumerator JumpStart () {

		if (!GameOver) {


		// After 0.5 s, z grows by 6 over 0.2 - 0.05 × AnimeUp seconds: 0.2 s at level 0 and 0 s at
		// level 4. The coroutine then waits that long before the takeoff clip.
		jump_yieldTime = 0.2F - AnimeUp*0.05f;

		//0.5秒まつ
		yield return new WaitForSeconds (0.5f);


		Go.to (ani.transform,jump_yieldTime , new GoTweenConfig ()
	      		.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6f)));

		
		// 縮んでる時間待たせる
		yield return new WaitForSeconds (jump_yieldTime);


		ani.AniSpriteAnimator.Play ("Jump_Before");


		//ジャンプスピード
		jump_speed = 0.5f - AnimeUp*0.025f;

		//数秒後に飛びはじめ
		jump_change_speed = jump_speed / 26F * 2F;
		// At AnimeUp 0, jump_speed 0.5 gives jump_change_speed 0.5/26 × 2 ≈ 0.038 s for the squat
		// to y -4, leaving ≈ 0.462 s for the rise to y 20.
		jump_speed = jump_speed - jump_change_speed;
	
		
		//縮んでる時間待たせる

		audio.clip = sound_jump;
		audio.Play();

			Go.to (ani.transform,jump_change_speed , new GoTweenConfig ()
		      		.position (new Vector3 (ani.transform.position.x, -4, ani.transform.position.z)).onComplete((theTween) => {
				//縮んでる時間待たせる
				ani.AniSpriteAnimator.Play ("Jump_Start");
		       }));
			
			
		//ジャンプまでの時間待たせる
		yield return new WaitForSeconds(jump_change_speed);
		// At the top of the rise it chooses the landing side from Armin's x, shows two warnings,
		// and moves ani to x ±1, y 15, z -1 above the shadow. It then schedules anim_fall after
		// 0.6 - 0.075 × AnimeUp seconds: 0.6 s at level 0 and 0.3 s at level 4.
		Go.to (ani.transform, jump_speed, new GoTweenConfig ()
			      		.position (new Vector3 (ani.transform.position.x,20, ani.transform.position.z)).onComplete ((theTween) => {

				audio.clip = sound_fall;
				audio.Play();
			
			//影の変更
				
				armin_pos = Armin.transform.position;
				// The centre band picks 3 or 4 at random. x below -1.25 forces 4, x from 1.25 up
				// forces 3, and exactly -1.25 keeps the previous value.
				if ((armin_pos.x < 1.25) && (armin_pos.x > -1.25)) {
				
					Attack_Pos = Random.Range (3, 5);//3か4で
				
				} else if (armin_pos.x < -1.25) {
				
					Attack_Pos = 4;//下左が攻撃
				
				} else if (armin_pos.x > -1.25) {
				
					Attack_Pos = 3;
				
				}

			//影の大きさ変更
			//影の大きさ変更する スケール３倍はオーケー
			shadow_speed = 0.5f - AnimeUp*0.05f;
			// The shadow grows to 3.5 times its current world scale over 0.5 - 0.05 × AnimeUp
			// seconds. Jump_jimen hides it and scales it back on landing.
			shadow.transform.renderer.enabled = true;
			shadow.transform.scaleTo (shadow_speed,shadow.transform.lossyScale * 3.5f);
	
			Warning[3].SendMessage("OnSound");

			    //攻撃する場所二つを赤信号で見せる

				if (Attack_Pos == 3) {

					Warning [1].transform.renderer.enabled = true;
					Warning [2].transform.renderer.enabled = true;

					//影管理
					shadow.transform.position = new Vector3(1, shadow.transform.position.y,  shadow.transform.position.z);
					//アニメーションの位置も変える
					ani.transform.position =( new Vector3( 1f ,15, -1F));
					

				} else if (Attack_Pos == 4) {

					Warning [0].transform.renderer.enabled = true;
					Warning [1].transform.renderer.enabled = true;

					//影管理
					shadow.transform.position = new Vector3(-1, shadow.transform.position.y,  shadow.transform.position.z);
					//アニメーションの位置も変える
					ani.transform.position =( new Vector3( -1f ,15, -1F));
					
				}
				
				//ちょうどのタイミングで下に下りてきます
				jump_yieldTime = 0.6F - AnimeUp*0.075f;
				wait(jump_yieldTime, () => {anim_fall();});




				}));
		//何もしない他の関数がある限りコルーチンがループしてしまうので
		yield return 0;
		}
		}

//２回ジャンプ=================
	void Jump_Second(){
		if (!GameOver) {
			StartCoroutine (JumpStart_Second ());
		}
	}

	private IEnumerator JumpStart_Second(){
		if (!GameOver) {
		// Second jump of the double-jump row. It has a 0.2 s pause, no crouch move, and a base
		// time of 0.6, giving ≈ 0.046 s of squat and ≈ 0.554 s of rise at AnimeUp 0. The rest
		// matches JumpStart.
		jump_yieldTime = 0.2F ;

		//0.5秒まつ
		yield return new WaitForSeconds (0.2f);

		//数秒後に飛びはじめ
		jump_speed = 0.6f - AnimeUp*0.025f;
		jump_change_speed = jump_speed / 26F * 2F;
		jump_speed = jump_speed - jump_change_speed;

		audio.clip = sound_jump;
		audio.Play();

		Go.to (ani.transform,jump_change_speed , new GoTweenConfig ()
		       .position (new Vector3 (ani.transform.position.x, -4, ani.transform.position.z)).onComplete((theTween) => {
				//縮んでる時間待たせる
				ani.AniSpriteAnimator.Play ("Jump_Start");
				}));

		//ジャンプまでの時間待たせる
		yield return new WaitForSeconds(jump_change_speed);
		Go.to (ani.transform, jump_speed, new GoTweenConfig ()
			       .position (new Vector3 (ani.transform.position.x, 20, ani.transform.position.z)).onComplete ((theTween) => {
					audio.clip = sound_fall;
					audio.Play();

					armin_pos = Armin.transform.position;
					if ((armin_pos.x < 1.25) && (armin_pos.x > -1.25)) {
						
						Attack_Pos = Random.Range (3, 5);//3か4で
						
					} else if (armin_pos.x < -1.25) {
						
						Attack_Pos = 4;//下左が攻撃
						
					} else if (armin_pos.x > -1.25) {
						
						Attack_Pos = 3;
						
					}
					//影の大きさ変更する スケール３倍はオーケー
					shadow_speed = 0.5f - AnimeUp*0.05f;
					shadow.transform.renderer.enabled = true;
					shadow.transform.scaleTo (shadow_speed,shadow.transform.lossyScale * 3.5f);
					
					Warning[3].SendMessage("OnSound");
					//攻撃する場所二つを赤信号で見せる
					if (Attack_Pos == 3) {
						
						Warning [1].transform.renderer.enabled = true;
						Warning [2].transform.renderer.enabled = true;
						
						//影管理
						shadow.transform.position = new Vector3(1, shadow.transform.position.y,  shadow.transform.position.z);
						//アニメーションの位置も変える
						ani.transform.position =( new Vector3( 1f ,15, -1F));
						
						
					} else if (Attack_Pos == 4) {
						
						Warning [0].transform.renderer.enabled = true;
						Warning [1].transform.renderer.enabled = true;
						
						//影管理
						shadow.transform.position = new Vector3(-1, shadow.transform.position.y,  shadow.transform.position.z);
						//アニメーションの位置も変える
						ani.transform.position =( new Vector3( -1f ,15, -1F));
						
					}
					
					//ちょうどのタイミングで下に下りてきます
					jump_yieldTime = 0.6F - AnimeUp*0.075f;
					wait(jump_yieldTime, () => {anim_fall();});

					

				}));

		//何もしない他の関数がある限りコルーチンがループしてしまうので
		yield return 0;


	}
	}

//ジャンプからの下りてくる
	void anim_fall(){
		if (!GameOver) {

		// Turns off the warnings and drops ani to y -6 in 0.2 s. Jump_jimen runs 0.05 s after
		// touchdown, and the two lane colliders open 0.245 s after touchdown.
		Warning[3].SendMessage("OffSound");

		for (int i = 0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = false;
		}
		
		ani.AniSpriteAnimator.Play("Jump_Foot1");
				
		Go.to (ani.transform,0.2f , new GoTweenConfig ()
		       .position (new Vector3 (ani.transform.position.x, -6f, ani.transform.position.z)).onComplete((theTween) => {
					ani.AniSpriteAnimator.Play("Jump_Foot2");
					
					//エフェクトが先だと効かないので
					wait(0.05f, () => {Jump_jimen();});

					// Jump_jimen closes all colliders 0.3 s after it runs, 0.35 s after touchdown,
					// so the hit window lasts about 0.105 s. If Collider_Flg goes false first,
					// they do not open.
					wait(0.245f, () => { 
						if (Collider_Flg) {
						if (Attack_Pos == 3&& Collider_Flg) {Collider_C.collider.enabled= true; Collider_R.collider.enabled= true;} //13.45で,-22で10.72
						if (Attack_Pos == 4&& Collider_Flg) {Collider_C.collider.enabled= true; Collider_L.collider.enabled= true;} //13.45で,-22で10.72
						}
					});
				}));
		}
	}
	
	
	void Jump_jimen(){

		if (!GameOver) {

		// Resets Smoke to a small, opaque white sprite, places Mud and Smoke at y -7, and passes
		// Attack_Pos (3 or 4) to both through Send_Pos. It also signals the camera, Manager,
		// Armin_Controller and the jump effect.
		Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 0f);
		
		//アイテムが出るときに煙も一緒に出てくるのでてめえ
		Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
		SmokeSprite.color = new Color(1f,1f,1f,1f);
		Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, -1f);

		Mud.transform.renderer.enabled =(true);
		Smoke.transform.renderer.enabled =(true);
		
		//影側で用意してるものを大きくしたりしていく
		Send_Pos = Attack_Pos;
		Mud.SendMessage("Mud_Punishing",Send_Pos);
		Smoke.SendMessage("Scale_Bigger",Send_Pos);
		
		shadow.transform.renderer.enabled = false;
		//影の大きさ戻す
		shadow.transform.scaleTo (1f,1f);
		Armin_Controller.SendMessage("Jump_while");
			
//岩出す処理 ===

			Camera.main.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			//エフェクトが表示されるようにする
			JumpEfect.SendMessage("Renderer_True");
			
			//攻撃を受け止めたアイテムを見せる
			if (Item_flg) {

				if (!Bulet_gold) {
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
			}
			// attack_next runs before the 0.3 s collider shutoff below. The next step, Jump_Down15
			// or Jump_Down10, therefore starts moving while the landing hit window is still open.
			Foward_Support_Anime = 1;
			attack_next ();

				//岩が動くのが終わる(0.35秒) の動き終わりに消える
			wait(0.3f,() => { Collider_False();});
		}
	}

	//ジャンプしてきたときの下に戻る
	void Jump_Down(float downPosition){
		if (!GameOver) {

		// After a slam ani sits at z -1. It returns to downPosition at 0.085 s per unit of z and
		// snaps x back to 0: to 15 takes 16 × 0.085 = 1.36 s, and to 10 takes 0.935 s. On arrival
		// the guide index becomes 2 at 15 and 1 at 10.
		speed = (downPosition - ani.transform.position.z) * 0.085f ;
		Go.to (ani.transform, speed  , new GoTweenConfig ()
		       .position (new Vector3 (0, ani.transform.position.y, downPosition)).onComplete ((theTween) => {

					//案内人の位置によって変更する
					if (downPosition == 15f) { Foward_Support_Anime = 2;}
					else if (downPosition == 10f) {Foward_Support_Anime = 1;}

					attack_next ();
					       }));
		}
	}

	void Jump_Down_Support(){
		if (!GameOver) {
		// Same return at 0.075 s per unit, 1.2 s from z -1. It does not set the guide index.
		speed = (15f - ani.transform.position.z) * 0.075f ;
		
		JumpEfect.SendMessage ("Up_Distance", 15f);

		Go.to (ani.transform, speed  , new GoTweenConfig ()
		       .position (new Vector3 (0, ani.transform.position.y, 15f)).onComplete ((theTween) => {
					//中央に持ってくる
				
					attack_next ();
					       }));
		}
	}
	void Jump_Down15 () {
		if (!GameOver) {
		Jump_Down (15f);
		JumpEfect.SendMessage ("Up_Distance", 15f);
		}
	}

	void Jump_Down10 () {
		if (!GameOver) {
		Jump_Down (10f);
		JumpEfect.SendMessage ("Up_Distance", 10f);
		}
	}

//パンチ攻撃=================
	void Punch_Center(){
		// These only record which centre-punch clip punch_change should use.
		Camera_Pos = 0;
	}
	void Punch_Left(){
		Camera_Pos = 1;
	}
	void Punch_Right(){
		Camera_Pos = 2;
	}



	void Punch(){
		if (!GameOver) {

			StartCoroutine (PunchStart ());
		}
	}

	void Punch2(){
		if (!GameOver) {

			StartCoroutine (PunchStart2 ());
		}
	}
	void Punch3(){
		if (!GameOver) {

			StartCoroutine (PunchStart3 ());
		}
	}


	public IEnumerator PunchStart () {
		if (!GameOver) {

		// After 0.5 s, plays the Punch2 clip and builds three tweens: z 1 in 0.05 s, z 3 in
		// punch_yieldTime (0.72 s at level 0), and z 8 in punch_yieldTime - 0.6 (0.12 s at level
		// 0). The row is moved on by the punch_end frame event, not by this coroutine.
		punch_yieldTime = 0.72f  - AnimeUp*0.05f;
				
			//0.5秒まつ
			yield return new WaitForSeconds (0.5f);

			ani.AniSpriteAnimator.Play ("Punch2");

			GoTween retreat1 = Go.to (ani.transform,0.05f , new GoTweenConfig ()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f)));

			GoTween retreat2 = Go.to (ani.transform,punch_yieldTime , new GoTweenConfig () //0.65
				      .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f)));

			GoTween retreat3 = Go.to (ani.transform,punch_yieldTime - 0.6f , new GoTweenConfig () //0.65
				      .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 8f)));



			//3つのトゥウィーンを順番に実行する
			GoTweenChain chain = new GoTweenChain();
			chain.append( retreat1)
				.append( retreat2)
				.append( retreat3);
			chain.play();

		}
	}

	public IEnumerator PunchStart2 () {
		if (!GameOver) {
		// Like PunchStart, with a 0.2 s pause, punch_yieldTime 0.6 - 0.05 × AnimeUp, and a last
		// tween to z 6 taking punch_yieldTime - 0.5 (0.1 s at level 0).
		punch_yieldTime = 0.6F - AnimeUp*0.05f;

		//0.5秒まつ
		yield return new WaitForSeconds (0.2f);


		ani.AniSpriteAnimator.Play ("Punch2");


		GoTween retreat1 = Go.to (ani.transform,0.05f , new GoTweenConfig ()
			.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f)));

		GoTween retreat2 = Go.to (ani.transform,punch_yieldTime , new GoTweenConfig () //0.65
			      .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f)));

		GoTween retreat3 = Go.to (ani.transform,punch_yieldTime - 0.5f , new GoTweenConfig () //0.65
			      .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 6f)));



		//3つのトゥウィーンを順番に実行する
		GoTweenChain chain = new GoTweenChain();
		chain.append( retreat1)
			.append( retreat2)
			.append( retreat3);
		chain.play();
		
		}
	}

	public IEnumerator PunchStart3 () {
		if (!GameOver) {
		// No pause, the Punch3 clip, and the last tween stops at z 4.
		punch_yieldTime = 0.6f - AnimeUp*0.05f;

		//0.5秒まつ
		yield return new WaitForSeconds (0f);

		ani.AniSpriteAnimator.Play ("Punch3");


		GoTween retreat1 = Go.to (ani.transform,0.05f , new GoTweenConfig ()
			.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f)));

		GoTween retreat2 = Go.to (ani.transform,punch_yieldTime , new GoTweenConfig () //0.65
			      .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f)));
		
		GoTween retreat3 = Go.to (ani.transform,punch_yieldTime - 0.5f , new GoTweenConfig () //0.65
			      .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4f)));

		

		//3つのトゥウィーンを順番に実行する
		GoTweenChain chain = new GoTweenChain();
		chain.append( retreat1)
			.append( retreat2)
			.append( retreat3);
		chain.play();
		
		}
	}

	/// <summary>
	/// The parameter shadows the Attack_Pos field. Mud goes to z 1 and Smoke to z 0, one unit
	/// deeper than after a jump. After 0.25 s any pending item is sent and the three upper
	/// colliders close, while the Bottom ones are left as they are.
	/// </summary>
	void Punch_jimen(int Attack_Pos){
		if (!GameOver) {

		audio.clip = sound_hand;
		audio.Play();

		Send_Pos = Attack_Pos;

		Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 1f);


		//アイテムが出るときに煙も一緒に出てくるのでてめえ
		Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
		SmokeSprite.color = new Color(1f,1f,1f,1f);

		Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, 0f);



		Mud.transform.renderer.enabled =(true);
		Smoke.transform.renderer.enabled =(true);

		Mud.SendMessage("Mud_Punishing",Send_Pos);
		Smoke.SendMessage("Scale_Bigger",Send_Pos);

			// Send_Pos is read when the wait ends, so it gives the value at that moment.
			wait(0.25f, () => {
			if (Item_flg) {
				if (!Bulet_gold) {
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				} else {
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
	/// Reached from the punch_end frame event. It records guide index 0 and continues the row.
	/// </summary>
	void Punch_end (){
		if (!GameOver) {
		Foward_Support_Anime = 0;
		attack_next ();}
	}

	void Punch_Down () {
		if (!GameOver) {
		ani.AniSpriteAnimator.Play("Punch_Run_Back");

		// Reuses punch_yieldTime from the last punch coroutine. After PunchStart at level 0 the
		// run back to z 15 takes 0.72 - 0.2 = 0.52 s, and after PunchStart3 it takes 0.4 s. Guide
		// index 3 is set on arrival.
		Go.to (ani.transform, punch_yieldTime - 0.2f  , new GoTweenConfig ()
			   .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f)).onComplete((theTween) => {
						Foward_Support_Anime = 3;
						attack_next();
					}));
		}
	}










//ブーメラン攻撃=====================
void Boomeran_Animetion(){
		// Starts only the wind-up. The throw goes on through the Boomeran_Motion1 to Motion3 frame
		// events and ends in Boomeran_Rotation.
		if (!GameOver) {StartCoroutine(Boomeran_Start());}
	}







//ブーメラン出す=================

	public IEnumerator Boomeran_Start () {
		yield return new WaitForSeconds (0.2F);
			ani.AniSpriteAnimator.Play ("Boomeran_Motion1");
	}




//戻るアニメーション
	public IEnumerator Boomeran_AniBack () {
		//、3投げた時にアニメーションの戻り
		speed = 0.45f;

		// Ani recoils to z 21 in 0.45 s, then returns to z 15 in 0.15 s, 0.6 s in all, alongside
		// Boomeran_Rotation.
		Go.to (ani.transform,speed, new GoTweenConfig ()
			   .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 21F)));
		

		//止まる時間
		yield return new WaitForSeconds (speed);

		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to (ani.transform,speed, new GoTweenConfig ()
			   .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15F)));

	}


	public IEnumerator Boomeran_Rotation () {
		//2回転できるように小さくしました
		Warning[3].SendMessage("OnSound");
		
		for (int i = 0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = true;
		}

		// Each flight leg takes 0.22 - 0.005 × AnimeUp seconds, 0.22 s at level 0 and 0.20 s at
		// level 4. The three legs carry the boomerang to (0,-4,7.5), down to (0,-6,1), then out to
		// (0,-8,-5.5).
		boomeran_yieldTime = 0.22F - AnimeUp*0.005f;

		Go.to (Boomeran.transform,boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 (0, -4f, 7.5f))
		       .rotation (new Vector3 (0, 0, 147.5f)).scale (new Vector3 (2f, 2f, 1f)));

		yield return new WaitForSeconds (boomeran_yieldTime);


		Go.to (Boomeran.transform,boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 ( 0f, -6, 1F))
		       .rotation (new Vector3 (0, 0, 180f)).onComplete((theTween) => {


			Warning[3].SendMessage("OffSound");
			
			for (int i = 0; i <= 2; i++) {
					Warning [i].transform.renderer.enabled = false;
				}


			// The ground hit happens only when Collider_Flg is set. All three Bottom colliders
			// open, and Mud2 and Smoke play with code 5. After 0.25 s Collider_False closes them
			// and any pending item is sent.
			if (Collider_Flg) {
			Collider_C_Bottom.collider.enabled = true;
			Collider_L_Bottom.collider.enabled = true;
			Collider_R_Bottom.collider.enabled = true;
	
		
				  Send_Pos = 5;
				  Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
				  SmokeSprite.color = new Color(1f,1f,1f,1f);

				  Mud2.transform.renderer.enabled =(true);
				  Smoke.transform.renderer.enabled =(true);
		
				  Mud2.SendMessage("Mud_Punishing2",5);
				  Smoke.SendMessage("Scale_Bigger",5);


			wait(0.25f, () => {Collider_False(); if (Item_flg) {

					//強制に真ん中か左右だけに
					armin_pos = Armin.transform.position;
						// Item lane for boomerang and charge drops: Armin in the centre band gets
						// a random 1 or 2, and anywhere else gets 0.
						if ((armin_pos.x < 1.25) && (armin_pos.x > -1.25)) {
							
							Send_Pos = Random.Range (1, 3);
							
						} else { Send_Pos = 0; }

					if (!Bulet_gold) {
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


		yield return new WaitForSeconds (boomeran_yieldTime);

		// The preceding wait starts when the ground leg starts, and both last boomeran_yieldTime.
		// On completion the boomerang is reset to its wind-up pose (-1.05,-0.19,14), 70°, scale
		// 1.2, before attack_next, so the row's second throw starts from the same state.
		Go.to (Boomeran.transform,boomeran_yieldTime, new GoTweenConfig ().position (new Vector3 ( 0f, -8, -5.5F)).onComplete((theTween) => {

			Boomeran.SendMessage("OffSound");

			Boomeran.transform.renderer.enabled =(false);
			
			
			//場所初期化
			Boomeran.transform.position =( new Vector3( -1.05f ,-0.19f, 14f));
			Boomeran.transform.rotation= Quaternion.Euler(0, 0, 70);
			Boomeran.transform.localScale = new Vector3( 1.2f ,1.2f, 1f);

			Foward_Support_Anime = 2;
			attack_next ();
		}));
			

	}

	/// <summary>
	/// The Flash_Big frame of Charged_Flash ends the charge step by starting Charged_End.
	/// </summary>
	void FlashAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip, int frameNo)
   {
		if (!GameOver) {

		if (clip.name == "Charged_Flash") {
			//エフェクトきてる
			tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
			switch (frame.eventInfo) {
			case "Flash_Big":
				StartCoroutine (Charged_End ());
				break;
			}
		}
		}
   }



//チャージ攻撃=================-
	void Charged_Animetion(){
		if (!GameOver) {StartCoroutine(Charged_Start());}
	}


	/// <summary>
	/// Charge attack with about 4.1 s of waits. Ani steps to z 11 and then slides sideways to x ±9
	/// at z 2. The hook shoots to the centre and is pulled back out while a Bottom collider sweeps
	/// the three lanes, then the flash clip plays and its event continues the row.
	/// </summary>
	IEnumerator Charged_Start () {
		audio.clip = sound_come;
		audio.Play();

		ani.AniSpriteAnimator.Play ("Jump_Before");

		//どっち側からくるのか 2種類のアニメーションを用意してある
		int charged_attackdirection = Random.Range(0,2);

		//前に移動する
		Go.to (ani.transform,0.1f , new GoTweenConfig ()
		      .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 11f)).onComplete((theTween) => {
				if (charged_attackdirection == 0) {
					ani.AniSpriteAnimator.Play ("Charged_Fead");
				} else {
					ani.AniSpriteAnimator.Play ("Charged_Fead_left");
				}
			}));



		//代入方法
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;

		// Direction 0 puts the hook and Ani_Human unrotated on the +x side and slides ani to x 9.
		// Direction 1 mirrors them with a 180° y rotation and x -9, and both end on the side
		// opposite their start.
		if (charged_attackdirection == 0) {
			Fook.transform.rotation = Quaternion.Euler(0,0,0);
			Ani_Human.transform.rotation = Quaternion.Euler(0,0,0);

			Fook.transform.localPosition = new Vector3(1.2f, -0.6f, 1.5f);
		    Ani_Human.transform.localPosition = new Vector3(1f, -0.45f, 1.25f);

			charged_attack = 9;
			charged_attacknum = 0;

			charged_attack_human = -1;
			charged_attack_fook = -2;
		} else {
			Fook.transform.rotation = Quaternion.Euler(0,180f,0);
			Ani_Human.transform.rotation = Quaternion.Euler(0,180f,0);

			Fook.transform.localPosition = new Vector3(-1.2f, -0.6f, 1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1f, -0.45f, 1.25f);

			charged_attack = -9;
			charged_attacknum = 1;

			charged_attack_human = 1;
			charged_attack_fook = 2;
		}


		//写真が
		yield return new WaitForSeconds (0.1f);
			// The slide starts 0.1 s after the z 11 step, which itself takes 0.1 s, so the two do
			// not overlap.
			Go.to (ani.transform,0.3f , new GoTweenConfig ()
				.position (new Vector3 (charged_attack, ani.transform.position.y, 2F)));
		yield return new WaitForSeconds (0.4f);



		//カメラの位置に合わせる
		ani.transform.rotation = Quaternion.Euler(0,0,0);



		Warning[3].SendMessage("OnSound");
		for (int i = 0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = true;
		}



		yield return new WaitForSeconds (0.3f);

		//フックをだす//
		Go.to (Fook.transform,0.3f , new GoTweenConfig ()
		      .localPosition (new Vector3 (0, -0.6f, 1.5f)));

		
		Warning[3].SendMessage("OffSound");
		audio.clip = soundfook;
		audio.Play();

		yield return new WaitForSeconds (0.4f);


		for (int i = 0; i <= 2; i++) {
			Warning [i].transform.renderer.enabled = false;
		}




		//アニス、起きる
		Go.to (Ani_Human.transform,0.6f , new GoTweenConfig ()
		      .localPosition (new Vector3 (charged_attack_human, -0.45f, 1.25F)));

		yield return new WaitForSeconds (0.1f);

		//フックを引く
		Go.to (Fook.transform,0.6f , new GoTweenConfig ()
		      .localPosition (new Vector3 (charged_attack_fook, -0.6f, 1.5F)));



		//スモーク出す
		if (charged_attacknum == 0) {
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1f,1f,1f,1f);

			yield return new WaitForSeconds (0.1f);


			// Direction 0 sweeps right, centre, then left Bottom colliders, 0.1 s each, and
			// direction 1 below sweeps left, centre, then right. Only enabling checks
			// Collider_Flg, and every disable runs.
			if (Collider_Flg) {
				Collider_R_Bottom.collider.enabled = true;        }//攻撃する


			//効果音入れる
			audio.clip = sound_attack;
			audio.Play();


			yield return new WaitForSeconds (0.1f);

			Collider_R_Bottom.collider.enabled = false;//攻撃する
			if (Collider_Flg) {
				Collider_C_Bottom.collider.enabled = true;//真ん中
			}


			//攻撃出す
			Smoke.transform.renderer.enabled =(true);
			// Send_Pos is not set in this coroutine, so Smoke receives whatever code the previous
			// attack left.
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			//上半身を斬る
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler(0,0,0);
			human_efect.transform.localPosition = new Vector3(0f, -0.06F, 0.1F);
			human_efect.transform.renderer.enabled =(true);
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
		


			//真ん中からはずれる
			yield return new WaitForSeconds (0.1f);
			Collider_C_Bottom.collider.enabled = false;//真ん中
			if (Collider_Flg) {
				Collider_L_Bottom.collider.enabled = true;//真ん中
			}

			yield return new WaitForSeconds (0.1f);

			Collider_L_Bottom.collider.enabled = false;

			// Ani_Human_Back goes to x -5 for direction 0, and to 5 in the other branch. It is
			// later tweened to (0,-4,15) over 1.5 s.
			Ani_Human_Back.transform.position =( new Vector3( -5 ,0, 0F));
		} else {
			
			yield return new WaitForSeconds (0.1f);
			if (Collider_Flg) {
				Collider_L_Bottom.collider.enabled = true;        }//攻撃する


			//効果音入れる
			audio.clip = sound_attack;
			audio.Play();


			yield return new WaitForSeconds (0.1f);

			Collider_L_Bottom.collider.enabled = false;//攻撃する
			if (Collider_Flg) {
			Collider_C_Bottom.collider.enabled = true;//真ん中
		}

			//攻撃出す
			Smoke.transform.renderer.enabled =(true);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			//上半身を斬る
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation = Quaternion.Euler(0,180f,0);
			human_efect.transform.localPosition = new Vector3(0f, 0, 0.1F);
			human_efect.transform.renderer.enabled =(true);
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");

		


			//真ん中からはずれる
			yield return new WaitForSeconds (0.1f);
			Collider_C_Bottom.collider.enabled = false;//真ん中
			if (Collider_Flg) {
			Collider_R_Bottom.collider.enabled = true;//真ん中
		}

			yield return new WaitForSeconds (0.1f);

			//攻撃終わり
			Collider_R_Bottom.collider.enabled = false;

			Ani_Human_Back.transform.position =( new Vector3( 5 ,0, 0F));

			
		}

		yield return new WaitForSeconds (1f);


		//ブツだす
		if (Item_flg) {

			//強制に真ん中か左右だけに
			armin_pos = Armin.transform.position;
			if ((armin_pos.x < 1.25) && (armin_pos.x > -1.25)) {

				Send_Pos = Random.Range (1, 3);

			} else { Send_Pos = 0; }


			if (Item_flg) {
				if (!Bulet_gold) {
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				} else {
					Manager.SendMessage("Bullet_Lift_Came2",Send_Pos);
					Item_flg = false;
				}
			}		
		}


		Go.to (Ani_Human_Back.transform, 1.5f , new GoTweenConfig ()
		      .position (new Vector3 (0, -4, 15F)));



		//光られている間に飛ばす

		//flasher
		yield return new WaitForSeconds (1.4f);
		
		//フラッシャー出る
		Flash.transform.renderer.enabled =(true);
		// Starts 1.4 s after the Ani_Human_Back tween begins. Its Flash_Big frame triggers
		// Charged_End.
		Flash.FlashAnimator.Play("Charged_Flash");
		
		audio.clip = soundflash;
		audio.Play();
		
	}

	//最後のシーンは呼ばれない
	IEnumerator Charged_End () {

		//人を戻す
		Ani_Human.SetSprite("アニ斬り1");
		// Restores the first sprite, hides the effect, and widens the flash to x scale 2 over 0.2
		// s. It then hides the flash, puts ani back at (0,-6,15) on Run15, and continues the row
		// with guide index 2.
		human_efect.transform.renderer.enabled =(false);
		
		Ani_Human_Back.transform.position =( new Vector3( 5 ,0, 0F));
		
		//フラッシュデカくする
		Go.to (Flash.transform,0.2f , new GoTweenConfig ()
		      .scale (new Vector3 (2f, 1, 1F)));

		yield return new WaitForSeconds (0.2f);
		Flash.transform.renderer.enabled =(false);
		Flash.transform.scaleTo(1f,1);

		// A direct set, not a tween, so ani jumps from its charge position back to the centre
		// line.
		ani.transform.position =( new Vector3( 0 ,-6, 15F));
		ani.AniSpriteAnimator.Play("Run15");



		//サポート用
		Foward_Support_Anime = 2;
		
		attack_next ();
		
	}





//速くする攻撃
	void Speed_Up(){
		// The check allows levels 0 to 3 before incrementing, so 4 is the highest. Each increase
		// arms one ray shot and sends the new level to the main camera.
		if (AnimeUp <= 3) {
			AnimeUp ++;

			//弾発射の1発が出来たら処理する
			Ray_flg = true;
			
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

	void Speed_Down(){
		// Stops at 0. The camera gets the new level.
		if (AnimeUp > 0) {
			AnimeUp --;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

	void Clear(){
		// Acts at the next attack_next call, which drops the rest of the current row in favour of
		// an attacks_clear row.
		Clear_flg = true;
		Collider_Flg = false;
	}

	void Fiver_Start(){
		// Like Clear, it acts at the next attack_next call. The support row ends with Wire_Action
		// and no new attack until Fiver_End.
		Support = true;
		Collider_Flg = false;
	}
	void Fiver_End(){

		// Turns colliders back on and, 3 s later, restarts the loop through Start_Animation's
		// fade-in and approach.
		FiverTime = false;
		Collider_Flg = true;
	
		wait(3f, () => {
				Start_Animation ();
		});
	}

	void ShotBtnPush(){
		// Bulet_gold turns on exactly at the third press, and nothing here turns it off.
		shotbtn_cnt ++;
		if (shotbtn_cnt == 3)  {Bulet_gold = true;}
	}

	void Item_Come(){
		Item_flg = true;
	}




//演出用====
	void wait(float sec, System.Action cb) {
		// Runs cb after sec seconds through a coroutine on this component. Many step transitions
		// depend on it, and since WaitForSeconds follows Time.timeScale, Start sets timeScale to
		// 1.
		StartCoroutine(myWaitForSeconds(sec, cb));
	}
	
	IEnumerator myWaitForSeconds(float sec, System.Action cb) {
		yield return new WaitForSeconds(sec);
		if (cb != null) {cb();}
	}
	
	public IEnumerator GoRGBA255( tk2dSprite sprite, float sec, System.Action cb) {
		// t advances at half of deltaTime. RGB is written as t/sec only once that passes 0.4, and
		// alpha is kept. With sec 2, brightness climbs from 0.4 to 1 over about 2.4 s.
		float t = 0;
		while (t < (sec)) {
			t += Time.deltaTime/2;//0.5でいこう
			float i = t/sec;
			if (i > 0.4f) {
				sprite.color = new Color(i, i, i, sprite.color.a);
				yield return 0;
			}
		}
		
		if (cb != null) {cb();}
		yield return 0;
	}
	
	public IEnumerator GoRGBA40( tk2dSprite sprite, float sec, System.Action cb) {
		// Loops until t reaches 0.5 whatever sec is, with t growing at half of deltaTime, so it
		// lasts about 1 s and dims RGB from 1 to 0.5. After 0.5 s, t is 0.25 and the colour is
		// 0.75.
		float t = 0;
		while (t < (0.5f)) {
			t+= Time.deltaTime/2;//0.5でいこう
			
			//アニーとの差に応じて変化させていく
			float i = t;
			
			//少しずつ黒くなっていく
			sprite.color = new Color(1-i,1-i,1-i,sprite.color.a);
			
			yield return 0;
		}
		
		if (cb != null) {cb();}
		yield return 0;
	}
}
