/*
 * Drives an enemy sprite's attack loop as a queue of method names: ani_attack and attack_setup
 * fill attack_set_array from one of the string tables, and attack_next calls each name in turn
 * through Invoke. Each step hands control back to attack_next when it ends. That happens through a
 * Go tween's onComplete, a wait callback, or a tk2d frame event caught in HandledAnimationEvent,
 * so the sequence advances only as animations and tweens complete. Flags such as Support,
 * Clear_flg and GameOver, set by messages, change which table is used or stop every step. Punch
 * events read Armin's x position to choose a lane, show a warning, enable a collider and raise mud
 * and smoke.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_19men : MonoBehaviour {

	/// <summary>
	/// Set through setAni, setShadow and setAni_jump_efect; Start dereferences ani and jumpefect,
	/// so those two must be assigned before Start runs.
	/// </summary>
	Ani ani;
	Shadow shadow;
	Ani_jump_efect jumpefect;

	void setAni(Ani o){ani = o;}
	void setShadow(Shadow o){shadow = o;}
	void setAni_jump_efect(Ani_jump_efect o){jumpefect = o;}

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
	/// Indices 0 to 2 are shown and hidden through their renderers, index 3 receives OnSound and
	/// OffSound.
	/// </summary>
	public GameObject[] Warning;//左、Center、右、キリンサウンド

	int Attack_Pos;
	int PunchAtPos;
	int Send_Pos;
	/// <summary>
	/// Kept within 0..4 by Speed_Up and Speed_Down; Up uses it to shorten the rise tween.
	/// </summary>
	int AnimeUp = 0;//プレイヤーの目線数。　いちばん下０
	int Attack_Num = 0;
	int Camera_Pos = 0;//カメラの向き
	int Boomeran_Cnt = 0;
	float speed;
	float speed_up;
	float jump_speed;
	float jump_yieldTime;
	float punch_yieldTime;
	float boomeran_yieldTime;
	float shadow_speed;
	float jump_change_speed;
	Vector2 armin_pos;

	Vector3 Boomeran_pos;

	bool GameOver = false;//ゲームオーバー状態
	bool FiverTime = false;//２倍速タイム中
	bool Collider_Flg = true;
	public bool Item_flg = true;
	bool Support = false;//フィーバータイム用変数
	bool Support_Anime = false;//下がったアニメーション再生用変数
	bool Ray_flg = false;//レイを出す
	bool Clear_flg = false; //プレイヤー戦・サポーター戦女性勝利フラグ
	bool Clear_Anime = false; //プレイヤー戦・サポーター戦女性勝利アニメフラグ
	bool Clear_Logo = false; //ニーアのアニメ再生用フラグ

	/// <summary>
	/// Row index for attacks_no (clamped to its last row) and attacks_clear; steps set it to 0, 3
	/// or 4 as they finish, so it records which step ran last when a support or clear table is
	/// picked.
	/// </summary>
	int Foward_Support_Anime;//サポーター戦キャラの目線アニメーション再生用変数
	public int shotbtn_cnt = 0; //射撃ボタンを押した数

	/// <summary>
	/// Each entry must be the name of a parameterless method of this class, because attack_next
	/// calls it through Invoke.
	/// </summary>
	public ArrayList attack_set_array; //動作を順番に代入
	/// <summary>
	/// Index of the next name to run; equals attack_set_array.Count once every step has been
	/// started.
	/// </summary>
	public int now_attack_point;

	public AudioClip sound_jump;
	public AudioClip sound_fall;
	public AudioClip sound_hand;
	public AudioClip sound_come;

	//攻撃アニメーション群
	
	string[][] attacks0 = new string[][]{
		new string[] { "UpPlayer", "DoublePunch", "DoublePunch2", "DoublePunch_Down", "Stay_wait1f" }, //プレイヤー戦通常
	};

	/// <summary>
	/// Used while Support is set. For example, a Foward_Support_Anime of 3 or 4 both land on the
	/// last row, a bare five-second wait.
	/// </summary>
	string[][] attacks_no = new string[][]{
		new string[] {"Down_Support", "Stay_wait5f"}, //アーミンを下に下げる
		new string[] {"Jump_Down_Support", "Stay_wait5f"}, //ジャンプしたところからアーミンを下に下げる
		new string[] {"Stay_wait5f"}, //退場
		new string[] {"Stay_wait5f_Down"}, //スタートアニメーション終了からアニメーション待機時間５秒
	};

	/// <summary>
	/// Used once Clear_flg is set and indexed without clamping; the only values this class gives
	/// Foward_Support_Anime are 0, 3 and 4, all inside its five rows.
	/// </summary>
	string[][] attacks_clear = new string[][]{
		new string[] {"Down_Support", "Stay_wait01f"}, 
		new string[] {"Jump_Down_Support", "Stay_wait01f"},
		new string[] {"Stay_wait01f"}, 
		new string[] {"Stay_wait01f_Down"},
		new string[] {"Stay_wait01f_bug"},//とりあえず０．１づつずらす
	};

	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;

		attack_set_array = new ArrayList();

		// Routes tk2d frame events of the main sprite and the jump effect into this class; the
		// rise and punch steps only advance through these handlers.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;

		Boomeran_pos = Boomeran.transform.position;

 		Start_Animation();
	}
	/// <summary>
	/// The brightness fade starts at once; after 1 s the sprite tweens to z = 15 over 2 s, and 1 s
	/// after that ani_attack starts the first sequence, about 4 s in all. Fiver_End runs it again.
	/// </summary>
	void Start_Animation(){

		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			StartCoroutine(GoRGBA255(ani.AniSprite,2,()=>{}));
			wait(1,()=>{
				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15), false).onComplete((theTween) => 
				{
					wait(1,()=>{ani_attack();});
				}));
			});
		}
	}

	/// <summary>
	/// Sends the sprite back to z = 43 over 2 s and dims it with GoRGBA40, without starting another
	/// attack sequence.
	/// </summary>
	void FeverEnd_Animation(){ //フィーバータイムの演出
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1,()=>{
				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43), false));
				StartCoroutine(GoRGBA40(ani.AniSprite,2,()=>{}));
			});
		}
	}



	/// <summary>
	/// Reached from attack_next when a clear table finishes. Clearing Collider_Flg stops later
	/// punches from enabling a hit collider; Manager gets Clear_moji 3 s after the call, 1 s after
	/// the 2 s retreat ends.
	/// </summary>
	void Clear_Animation(){ //クリアアニメーション
		if(!GameOver){
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1,()=>{
				Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43), false));
				StartCoroutine(GoRGBA40(ani.AniSprite,2,()=>{}));
				wait(2,()=>{
					Manager.SendMessage("Clear_moji");
				});
			});
		}
	}

	/// <summary>
	/// attack_setup starts the support and clear tables itself, which leaves now_attack_point at 1;
	/// this check therefore starts only the normal table, whose setup leaves the index at 0.
	/// </summary>
	void ani_attack(){ //攻撃のアニメーションの部品を結合
		if(!GameOver){
			attack_setup();
			if (now_attack_point == 0) attack_next();
			//攻撃の候補からランダムで決める
		}
	}

	void attack_setup(){
		if(!GameOver){
			attack_set_array.Clear();
			now_attack_point = 0;
			
			//クリアしたら
			if(!Clear_flg){ //クリアフラグが立ってなければ
				if(!Support){ //「おねがいだー」中じゃなければ
					// AnimeUp never drops below 0, so this branch always runs and uses attacks0's
					// single row.
					if(AnimeUp >= 0){ //目線数に関わらず（男戦）同じ攻撃を使う
						string[] set = attacks0[UnityEngine.Random.Range(0, attacks0.Length)];
						foreach(string name9 in set)
						{
							attack_set_array.Add(name9);
						}
					}
				}
				else{ //「おねがいだー」中なら
					// Support is consumed here so the next rebuild returns to attacks0, while
					// Support_Anime makes attack_next send Wire_Action instead of restarting when
					// this short table ends.
					Support = false;
					Support_Anime = true;
					string[] set = attacks_no[Mathf.Min(Foward_Support_Anime, attacks_no.Length - 1)];
					foreach(string name9 in set)
					{
						attack_set_array.Add(name9);
					}
					attack_next();
					return;
				}
			}
			else{ //クリアフラグが立っていたら
				// Clear_flg is consumed and Clear_Anime set, so the end of this table runs
				// Clear_Animation rather than a new cycle.
				Clear_flg = false;
				Clear_Anime = true;
				string[] set = attacks_clear[Foward_Support_Anime];
				foreach(string name9 in set)
				{
					attack_set_array.Add(name9);
				}
				attack_next();
				return;
			}
		}
	}

	/// <summary>
	/// Called once by each step as it ends. If Support or Clear_flg was raised mid-sequence, the
	/// remaining steps are dropped and attack_setup rebuilds from the matching table.
	/// </summary>
	void attack_next(){
		if(!GameOver){
			if(!Clear_flg){ //クリアフラグが立ってなければ
				if(!Support){ //「おねがいだー」中じゃなければ
					if(now_attack_point == attack_set_array.Count){ //前から数えた数と攻撃パターンの数が一緒だったら（順番に攻撃メソッドに行く途中でnow_attack_pointの数値が変わる）
						if(!Clear_Anime){
							if(!Support_Anime){ //アーミンが下げる動作中じゃなければ
								ani_attack(); //攻撃アニメーションカードを5枚準備するメソッドに戻る
							}
							else{ //アーミンが下がる動作中なら
								// In this class only Fiver_End, through Start_Animation, begins a
								// new cycle after this point.
								Helper_Manager.SendMessage("Wire_Action"); //Wire_Actionをする
								Support_Anime = false;
							}
						}
						else{ //クリアフラグが立っていたら
							Clear_Animation();
							Clear_Anime = false;
						}
					}
					else{ //順番に攻撃メソッドに行く途中なら
						string set = (string)attack_set_array[now_attack_point]; // 次のメソッド名を取得
						// The index is advanced after Invoke so the next attack_next reads the
						// following name.
						Invoke(set ,0); //メソッドを呼び出す
						now_attack_point++; //次のメソッド名を取得する値をプラス
					}
				}
				else{
					attack_setup(); //攻撃アニメーションカードの中身を更新する
					return;
				}
			}
			else{
				attack_setup(); //攻撃アニメーションカードを作成する設計図を再更新
				return;
			}
		}
		
	}

	/// <summary>
	/// Turns off all six hit colliders, upper and bottom.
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
	/// Tween duration is the distance times 0.023076924, divided by speed_up. Rising from z = 15 to
	/// 2 with AnimeUp 0: 13 × 0.023076924 = 0.3, / 1.5 = 0.2 s; at AnimeUp 4, speed_up is 2.5 and
	/// it takes 0.12 s. During FiverTime nothing runs, so the sequence waits.
	/// </summary>
	void Up(float upkyori){
		if(!GameOver && !FiverTime){
			speed_up = AnimeUp*0.25f + 1.5f; //目線によって早さを変える
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;

			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,upkyori), false).onComplete((theTween) => 
			{
				Foward_Support_Anime = 0; //アーミンを下げた時にバックでいくかどうかの変数
				attack_next();
			}));
		}

	}

	/// <summary>
	/// Does not call attack_next itself: the sequence advances only when the played clip raises
	/// Up_Start or Up_Start_Stay, whose handler calls Up.
	/// </summary>
	void UpPlayer(){
		if(!GameOver && !FiverTime){
			audio.clip = sound_come; //プレイヤー出現着地音
			audio.Play();
			if(ani.transform.position.z >= 15f){ //アーミンが下がっていたら
				ani.AniSpriteAnimator.Play("Run_Up"); //プレイヤー出現と攻撃モーションのアニメーション再生
			}
			else{ //アーミンが下がってなかったら
				ani.AniSpriteAnimator.Play("Run_Stay"); //プレイヤー出現アニメーションのみ再生
			}
		}
	}

	/// <summary>
	/// Duration is the distance × 0.07692308, so the 13-unit move from 2 to 15 takes 1 s. Reaching
	/// 15 sets Foward_Support_Anime to 3 and reaching 10 sets it to 0 before the next step.
	/// </summary>
	void Down(float downPosition){
		if(!GameOver){
			speed = (downPosition - ani.transform.position.z ) * 0.07692308f;
		
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,downPosition), false).onComplete((theTween) => 
			{
				if(downPosition == 15f){
					Foward_Support_Anime = 3;
				}
				else if(downPosition == 10f){
					Foward_Support_Anime = 0;
				}
				attack_next(); 
			}));
		}
	}

	/// <summary>
	/// Same 1 s per 13 units as Down, always to z = 15; first step of the first two support and
	/// clear rows.
	/// </summary>
	void Down_Support(){
		if(!GameOver){
			speed = (15 - ani.transform.position.z ) * 0.07692308f;
		
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15f), false).onComplete((theTween) => 
			{
				attack_next(); 
			}));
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
	/// The z == 15 test is exact, so the 15.1 left by Stay_wait01f_bug plays Run5. After the wait,
	/// Foward_Support_Anime becomes 4, selecting the last attacks_no row or the Stay_wait01f_bug
	/// row of attacks_clear on a rebuild.
	/// </summary>
	void Stay(float wait_num){

		if(!GameOver){
			if(ani.transform.position.z == 15){ //アーミンが下がり切っていたら
				ani.AniSpriteAnimator.Play("Run15"); //下がり切ったモーション
			}
			else{ //下がっていなかったら
				ani.AniSpriteAnimator.Play("Run5"); //下がっていない時のモーション
			}
			wait(wait_num, () =>{ Foward_Support_Anime = 4; attack_next();}); //コールバックでwait_num秒経ったら次のメソッドへ
		}
	}

	void Stay_wait03f(){
		Stay(0.3f);
	}

	void Stay_wait05f(){
		Stay(0.5f);
	}

	void Stay_wait1f(){
		Stay(1.0f);
	}

	void Stay_wait2f(){
		Stay(2.0f);
	}

	/// <summary>
	/// Plays Run15 first; Stay then picks Run15 or Run5 from the position.
	/// </summary>
	void Stay_wait5f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5.0f);
	}

	void Stay_wait5f_Down(){
		Stay(5.0f);
	}

	/// <summary>
	/// Waits 0.5 s, the same as Stay_wait05f.
	/// </summary>
	void Stay_wait01f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}

	void Stay_wait01f_Down(){
		Stay(0.5f);
	}

	/// <summary>
	/// Nudges z from 15 to 15.1 over 0.1 s and advances after the same 0.1 s, playing no clip.
	/// </summary>
	void Stay_wait01f_bug(){
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f), false));
		wait(0.1f,()=>{
			attack_next();
		});

	}

	/// <summary>
	/// Frame-event hub for the main sprite. Rise clips trigger Up and sound or shake messages. The
	/// first punch clips choose a lane and swap to a lane clip, and the lane clips trigger the
	/// return clip and then Punch_end, which advances the sequence.
	/// </summary>
	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if(!GameOver){
			if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Up_Start"){ //Run5フレーム６の状態からでアーミンが上がる
					Up (2.0f);
				}
				
				if(frame.eventInfo == "Up_Start_Stay"){ //Run5フレーム６の状態からでアーミンが上がる
					ani.AniSpriteAnimator.Play("Run5");
					Up (2.0f);
				}

				// Ray_flg is set by Speed_Up, so the ray effect fires once per step up.
				if(frame.eventInfo == "Ray_Cast" && Ray_flg){
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg = false;
				}
				if(frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1"){ 
					Manager.SendMessage("Back_shock_once");
				}


				if(frame.eventInfo == "Sound0"){ 
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
			if(clip.name == "Double_RPunch" || clip.name == "Double_LPunch"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Punch_diverging"){ 
					armin_pos = Armin.transform.position; //アーミンの位置を取得する
					Warning[3].SendMessage("OnSound"); //キリン語をだす
					// Lane from Armin's x: inside (-1.25, 1.25) is 0, below -1.25 is 1, otherwise
					// 2. An x of exactly -1.25 matches none, leaving Attack_Pos and the warnings
					// as they were.
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = 0; //アーミンが真ん中にいる時
						Warning[1].transform.renderer.enabled = true; //センター警告を出現させる
					}
					else if(armin_pos.x < -1.25){ //アーミンが左にいる時
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}
					else if(armin_pos.x > -1.25){ //アーミンが右にいる時
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
					
				}
				// Hides warnings 0 to 2 and stops Warning[3]'s sound before the lane clip starts.
				if(frame.eventInfo == "punch_change"){ 
					Warning[3].SendMessage("OffSound"); //キリン語をきる
					for(var i = 0; i <= 2; i++){ //警告を消す
						Warning[i].transform.renderer.enabled = false;
					}
					if(clip.name == "Double_RPunch"){ //右パンチだったら
						if(Attack_Pos == 0){ //アーミンが真ん中にいる時
							// With Armin in the centre, the clip follows Camera_Pos: a left camera
							// plays the _R clip and a right camera the _L clip.
							if(Camera_Pos == 0){ //敵の位置が真ん中だったら
								ani.AniSpriteAnimator.Play("Double_RPunch_C");
							}
							else if(Camera_Pos == 1){ //敵の位置が左だったら
								ani.AniSpriteAnimator.Play("Double_RPunch_R");
							}
							else if(Camera_Pos == 2){ //敵の位置が右だったら
								ani.AniSpriteAnimator.Play("Double_RPunch_L");
							}
							// Collider_Flg is false after Clear or Fiver_Start, so those punches
							// still animate and raise mud but enable no hit collider.
							if(Collider_Flg){
								Collider_C.transform.collider.enabled = true;
							}
							Punch_jimen(0);
						}
						else if(Attack_Pos == 1){ //狙うのが左のだったら
							ani.AniSpriteAnimator.Play("Double_RPunch_L");
							if(Collider_Flg){
								Collider_L.transform.collider.enabled = true;
							}
							Punch_jimen(1);
						}
						else if(Attack_Pos == 2){ //狙うのが右のだったら
							ani.AniSpriteAnimator.Play("Double_RPunch_R");
							if(Collider_Flg){
								Collider_R.transform.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
					if(clip.name == "Double_LPunch"){ //左パンチだったら
						if(Attack_Pos == 0){ //アーミンが真ん中にいる時
							if(Camera_Pos == 0){ //敵の位置が真ん中だったら
								ani.AniSpriteAnimator.Play("Double_LPunch_C");
							}
							else if(Camera_Pos == 1){ //敵の位置が左だったら
								ani.AniSpriteAnimator.Play("Double_LPunch_R");
							}
							else if(Camera_Pos == 2){ //敵の位置が右だったら
								ani.AniSpriteAnimator.Play("Double_LPunch_L");
							}
							if(Collider_Flg){
								Collider_C.transform.collider.enabled = true;
							}
							Punch_jimen(0);
						}
						else if(Attack_Pos == 1){ //狙うのが左のだったら
							ani.AniSpriteAnimator.Play("Double_LPunch_L");
							if(Collider_Flg){
								Collider_L.transform.collider.enabled = true;
							}
							Punch_jimen(1);
						}
						else if(Attack_Pos == 2){ //狙うのが右のだったら
							ani.AniSpriteAnimator.Play("Double_LPunch_R");
							if(Collider_Flg){
								Collider_R.transform.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
				}
			}
			if(
				clip.name == "Double_RPunch_C" || 
				clip.name == "Double_RPunch_L" || 
				clip.name == "Double_RPunch_R" || 
				clip.name == "DoublePunch_R_Back" ||
				clip.name == "Double_LPunch_C" || 
				clip.name == "Double_LPunch_L" || 
				clip.name == "Double_LPunch_R" || 
				clip.name == "DoublePunch_L_Back" 
			){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Back_shock_once"){ //背景を揺らす
					Manager.SendMessage("Back_shock_once");
				}
				// The three Double_LPunch lane clips return through DoublePunch_L_Back; the others
				// go through DoublePunch_R_Back.
				if(frame.eventInfo == "punch_back"){ 
					if(clip.name == "Double_LPunch_C" ||
					clip.name == "Double_LPunch_L" ||
					clip.name == "Double_LPunch_R"){
						ani.AniSpriteAnimator.Play("DoublePunch_L_Back"); //左パンチして帰ってくる
					}
					else{
						ani.AniSpriteAnimator.Play("DoublePunch_R_Back"); //右パンチして帰ってくる
					}
				}
				// DoublePunch and DoublePunch2 advance the sequence only through this event.
				if(frame.eventInfo == "punch_end"){ 
					Punch_end();
				}
			}
			
		}
	}

	/// <summary>
	/// At the effect's Jump_Stand frame, switches the main sprite to Jump_Stand and starts the
	/// effect's fade.
	/// </summary>
	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if(!GameOver){
			if(clip.name == "Jump_Efect"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Jump_Stand"){ 
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}

	/// <summary>
	/// Camera_Pos is read only when Armin is in the centre lane.
	/// </summary>
	void Punch_Center(){ //カメラが真ん中
		Camera_Pos = 0;
	}

	void Punch_Left(){ //カメラが左
		Camera_Pos = 1;
	}

	void Punch_Right(){ //カメラが右
		Camera_Pos = 2;
	}

	void DoublePunch(){
		if(!GameOver){
			StartCoroutine(DoublePunchStart());
		}
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so PunchAtPos is 0 or 1, with 0 meaning a
	/// right punch first. The chain lunges to z = 1 in 0.05 s, then drifts back to z = 3 over 0.74
	/// s.
	/// </summary>
	IEnumerator DoublePunchStart(){
		if(!GameOver){
			punch_yieldTime = 0.6f;
			yield return new WaitForSeconds(0.3f);
			
			PunchAtPos = Random.Range(0, 2);
			if(PunchAtPos == 0){
				ani.AniSpriteAnimator.Play("Double_RPunch"); //右斜め上から振り下ろしながらパンチ
			}
			else{
				ani.AniSpriteAnimator.Play("Double_LPunch"); //左斜め上から振り下ろしながらパンチ
			}
			
			var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1), false)) ; //前に進む
			var retreat2 = Go.to(ani.transform, punch_yieldTime+0.14f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,3), false)); //下がる
			var chain = new GoTweenChain().append(retreat1).append(retreat2); //順番に行う
			chain.play();
		}
	}

	/// <summary>
	/// Reuses PunchAtPos from DoublePunchStart, so the second punch comes from the other side.
	/// </summary>
	void DoublePunch2(){
		if(!GameOver){
			punch_yieldTime = 0.6f;
			if(PunchAtPos == 1){ //最初と反対側のパンチを送る
				ani.AniSpriteAnimator.Play("Double_RPunch");
			}
			else{
				ani.AniSpriteAnimator.Play("Double_LPunch");
			}
			var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1), false)) ; //前に進む
			var retreat2 = Go.to(ani.transform, punch_yieldTime+0.14f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,3), false)); //下がる
			var chain = new GoTweenChain().append(retreat1).append(retreat2); //順番に行う
			chain.play();
		}
	}

	/// <summary>
	/// The parameter hides the Attack_Pos field. Mud and smoke are reset at y = -7 with full
	/// opacity, then told the lane; 0.25 s later the three upper colliders close, so a hit window
	/// lasts a quarter second.
	/// </summary>
	void Punch_jimen(int Attack_Pos){ //パンチ時に顔を出すメソッド
		if(!GameOver){
			audio.clip = sound_hand; //出現音
			audio.Play();
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7.0f, 1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f,1f,1f,1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7.0f, -1);

			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
		

			wait(0.25f,()=>{ 
				// Item_flg lets only one Bullet_Lift_Came through until Item_Come sets it again.
				if(Item_flg){
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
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
	/// Retreats to z = 15 in punch_yieldTime - 0.2 = 0.4 s; the 3 set on arrival selects the last
	/// attacks_no row if Support was raised.
	/// </summary>
	void DoublePunch_Down(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			Go.to(ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15), false).onComplete((theTween) => 
			{
				Foward_Support_Anime = 3; //アーミンを下げた時にバックでいくかどうかの変数
				attack_next();
			}));
		}
	}

	/// <summary>
	/// The check passes at 3, so AnimeUp tops out at 4.
	/// </summary>
	void Speed_Up(){ //目線数を増やす
		if(AnimeUp <= 3){
			AnimeUp ++;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed", AnimeUp);
		}
	}

	void Speed_Down(){ //目線数を減らす
		if(AnimeUp > 0){
			AnimeUp --;
			Camera.main.SendMessage("AnimeSpeed", AnimeUp);
		}
	}

	/// <summary>
	/// Takes effect at the next attack_next or attack_setup, cutting the running sequence short.
	/// </summary>
	void Clear(){ //プレイヤー戦クリアフラグがONになる
		Clear_flg = true;
		Collider_Flg = false; //当たり判定を出さないようにする
	}

	/// <summary>
	/// Also takes effect at the next attack_next, which rebuilds from attacks_no.
	/// </summary>
	void Fiver_Start(){ //おねがいだー時の開始処理
		Support = true;
		Collider_Flg = false; //当たり判定を出さないようにする
	}
	/// <summary>
	/// Turns hit colliders back on and restarts the entry animation 3 s later.
	/// </summary>
	void Fiver_End(){ //おねがいだー時の終了処理

		FiverTime = false;
		Collider_Flg = true;
		wait(3.0f, () =>{ //3秒後アニメーションスタート
			Start_Animation();
		});
	}
	/// <summary>
	/// Clear fires only on the third press; later presses pass 3 and trigger nothing.
	/// </summary>
	void ShotBtnPush(){ //射撃ボタンをおした時に撃った回数を数える
		shotbtn_cnt += 1;
		if(shotbtn_cnt == 3){ //３回撃ったら
			Clear(); //クリアに移行
		}
	}

	void Item_Come(){

		Item_flg = true;
	}


	/// <summary>
	/// Runs on this MonoBehaviour's coroutines, so pending callbacks stop if the GameObject is
	/// deactivated or destroyed.
	/// </summary>
	void wait(float sec, System.Action cb){
		StartCoroutine(myWaitForSeconds(sec,cb));
	}

	private IEnumerator myWaitForSeconds(float sec, System.Action cb){
		yield return new WaitForSeconds(sec);
		if(cb != null) cb();
	}

	/// <summary>
	/// aTime grows by half of deltaTime per pass. While aTime/sec is at most 0.4 the loop does not
	/// yield, so that part finishes within one frame and the visible brighten runs from 0.4 to 1.
	/// With sec = 2 that takes about (2 - 0.8) × 2 = 2.4 s, and alpha is kept.
	/// </summary>
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb){
		float aTime = 0;
		
		while (aTime < sec) {
			aTime +=  Time.deltaTime / 2;

			if(aTime/ sec > 0.4f){
				sprite.color = new Color(aTime/sec,aTime/sec,aTime/sec,sprite.color.a);
				yield return 0;
			}
		}
		
		if(cb != null) cb();
		yield return 0;
	}

	/// <summary>
	/// Ignores sec: aTime reaches 0.5 after about 1 s, dimming RGB from 1 to about 0.5 while alpha
	/// is kept.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb){
		float aTime = 0;
		while (aTime < 0.5f) {
			aTime +=  Time.deltaTime / 2;
			sprite.color = new Color(1f - aTime,1f - aTime,1f - aTime,sprite.color.a);
			yield return 0;
		}
		
		if(cb != null) cb();
		yield return 0;
	}
}
