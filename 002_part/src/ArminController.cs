/*
 * Moves the player between three lanes at x = -1.5, 0 and 1.5 in response to single-finger swipes.
 * Update reads touch 0 and turns a swipe of more than 30 pixels into a jump, a left move or a
 * right move. It then slides the player object at Move_Speed until it reaches or passes the target
 * lane and snaps it there. Get_flg and TapFlg gate input so each finger contact gives at most one
 * action, reopening only after the slide ends and the finger lifts. Other objects switch modes
 * through the public methods: CatchTime, CatchFlgTrue and Relese bracket a catch phase that pins
 * the height and pulls the player to the centre lane, Input_Touch_false starts a return to centre,
 * and Damage_Anime stops swipe handling.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArminController : MonoBehaviour
{
		/// <summary>
		/// While false, Update skips all swipe reading and lane sliding, but the catch pinning and
		/// the Fiver_Flg re-centring still run.
		/// </summary>
		bool Controller_flg = true;			//移動可能化フラグ
		/// <summary>
		/// Set false when a swipe fires and set true again only when the resulting slide, wall case
		/// or jump delay finishes; a new swipe is read only while it is true.
		/// </summary>
		bool Get_flg = true ;				//移動、ジャンプ許可フラグ
		/// <summary>
		/// Stays false from the handled swipe (or a swipe-less release) until a frame with no
		/// touches, so holding one finger down never fires a second action.
		/// </summary>
		bool TapFlg = true;					//スワイプ移動解除フラグ
		/// <summary>
		/// Set when an upward swipe starts a jump and cleared once the player's y is at or below
		/// -7, so a second swipe jump cannot start in the air.
		/// </summary>
		bool Jump_flg = false;				//ジャンプしてるかの判定
		bool Fall_flg = false;				//落下してるかの判定
		public bool Jump_turn = false ;		//ジャンプするかの判定
		public bool Left_turn = false ;		//左に移動するかの判定
		public bool Right_turn = false ;		//←
		/// <summary>
		/// Slide states: Left_Middle moves 0 to -1.5, Left_Over moves 1.5 to 0, Right_Middle moves
		/// 0 to 1.5, Right_Over moves -1.5 to 0, and Controller_Over marks a swipe toward the wall
		/// the player already touches, which moves nothing and only waits for release.
		/// </summary>
		bool Left_Middle = false;			//←
		bool Left_Over = false;				//←
		bool Right_Over = false;				//←
		bool Right_Middle = false;			//←
		bool Controller_Over = false;		//←
		bool Jump_while_flg = false;		//←
		/// <summary>
		/// Set by Input_Touch_false to make Update slide the player back to x = 0 from the side
		/// recorded in MyPos; cleared on arrival or when MyPos is already 0.
		/// </summary>
		bool Fiver_Flg = false;				//←
		/// <summary>
		/// Set by Damage_Anime; stops the re-centring and swipe blocks in Update, but not the catch
		/// pinning or the Jump_turn request.
		/// </summary>
		bool GameOver = false;
		public AudioClip move_sound;				//左右移動するときの効果音
		public AudioClip jump_sound;				//ジャンプするときの効果音
		/// <summary>
		/// Units per second; at 60 frames per second one step is 15 × 0.0167 ≈ 0.25, so a 1.5 lane
		/// change takes about six frames before the final snap.
		/// </summary>
		float Move_Speed ;					//スライドするときの移動速度
		/// <summary>
		/// Compared exactly with -1.5, 0 and 1.5; exact matches work because every slide ends by
		/// assigning the lane value directly rather than stepping onto it.
		/// </summary>
		float MyPos ;						//プレイヤーの位置情報
		public GameObject Player;			//プレイヤー本体のオブジェクト
		public tk2dSpriteAnimator Player_A;	//プレイヤー本体のアニメーション
		public GameObject GussEfect;		//銃発射時の煙のオブジェクト
		public tk2dSpriteAnimator GussEfect_A;//銃発射時の煙のオブジェクトのアニメーション
		public GameObject GussHamon;		//銃発射時の波紋のオブジェクト
		public tk2dSpriteAnimator GussHamon_A;//銃発射時の波紋のオブジェクトのアニメーション
		/// <summary>
		/// Start and latest positions of touch 0 in screen pixels, reset to (0,0) after each
		/// handled action.
		/// </summary>
		Vector2 touch0;						//スワイプ解除処理に使う変数
		Vector2 touch1;						//スワイプ解除処理に使う変数
		
		bool tutoflg = false;				//チュートリアル用メッセージ
		
		public GameObject Tuto;				//チュートリアル用メッセージ
		
		bool	catch_flg = false;				//キャッチしてるかどうかの判定
		public GameObject Rrepeated_Btn;
		

	public void Start ()
	{
		Move_Speed = 15.0f;			//スライド速度を15.0fに設定
		// If the player is not placed exactly on a lane, a later turn request matches no lane case
		// in Update until x is snapped to one.
		MyPos = Player.transform.position.x;//自身の座標を取得
	}

	/// <summary>
	/// Waits 0.17 s after starting the shot animation before showing the smoke and ripple, and
	/// calls Stop before Play on both animators so each shot starts those clips again.
	/// </summary>
	public IEnumerator  GussShot (){					//銃発射と同時に煙と波紋の再生を行う
		Player_A.Play("Armin_Endan_S");		//銃を撃つ動作に移行する
		yield return new WaitForSeconds(0.17f);//一定時間後に
		GussEfect.transform.renderer.enabled = true;//煙のMeshを読み込ませ
		GussHamon.transform.renderer.enabled = true;//波紋のMeshを読み込ませ
		GussEfect_A.Stop ();				//煙のアニメーションを終わらせ
		GussHamon_A.Stop ();				//波紋のアニメーションを終わらせ
		GussEfect_A.Play ("SmokeBullet");	//煙のアニメーションを開始する
		GussHamon_A.Play ("Efect_hamon");	//波紋のアニメーションを開始する
	}

	/// <summary>
	/// While tutoflg is set, Jump_Action and the lane cases in Update send "Jump", "Left", "Right"
	/// or "Center" to Tuto.
	/// </summary>
	public void Tutoreal ()					//チュートリアルのフラグ変数
	{
		tutoflg = true ;				//チュートリアルを許可するフラグ
	}
	
	public void Tutoreal_end (){
		tutoflg = false ;				//チュートリアルを閉じるフラグ
	}

	/// <summary>
	/// After zeroing, a Moved event that comes without a fresh Began is measured against the screen
	/// origin.
	/// </summary>
	public void Touch_Initialization ()		//スワイプ解除処理用
	{
		touch0 = new Vector2 (0 , 0) ;	//スワイプ解除処理用
		touch1 = new Vector2 (0 , 0) ;	//スワイプ解除処理用
	}
	
	public void Input_Touch_false ()			//プレイヤーの操作をオフにする
	{
		Controller_flg = false ;		//操作を許可するフラグをfalseに
		// MyPos keeps the side of the current x so the Fiver_Flg re-centring in Update knows which
		// side lane to return from, also while a swipe is between lanes.
		float x = Player.transform.position.x;//プレイヤーの最新座標を取得
		// Example: x = -0.7 partway through a swipe gives MyPos = -1.5, so Update slides the
		// player right to 0; an x of exactly 0 gives 0, and Update just clears Fiver_Flg.
		MyPos = x < 0 ? -1.5f : (x > 0 ? 1.5f : 0f);
		Fiver_Flg = true ;
	}
	
	/// <summary>
	/// Unlike Input_Touch_false, this leaves MyPos and Fiver_Flg untouched, so the player stops
	/// being controllable without moving.
	/// </summary>
	public void TouchFalse ()
	{
		Controller_flg = false ;		//操作を許可するフラグをfalseに
	}
	public void Input_Touch_true ()			//プレイヤーの操作をオンにする
	{
		Controller_flg = true ;		//操作を許可するフラグをtrueに
	}
	
	/// <summary>
	/// pos is not read; clearing the turn flags and touch points drops a swipe that is already
	/// queued, so it does not fire when control returns.
	/// </summary>
	public void CatchTime(int pos)			//キャッチタイムを行う
	{
		Controller_flg = false ;				//操作を不許可に
		Left_turn = false ;						//←
		Right_turn = false ;					//←
		Touch_Initialization ();				//座標処理を初期化
	}
	
	public void CatchFlgTrue ()
	{
		// The MyPos recorded here selects the catch-mode slide in Update: -1.5 or 1.5 slides to
		// the centre, and any other value leaves x where it is.
		MyPos = Player.transform.position.x;	//プレイヤーの最新座標を取得
		Camera.main.SendMessage ("GoCenter");	//カメラの位置調整メソッドを送り
		Rrepeated_Btn.SendMessage("OnDisplay_Catch");
		catch_flg = true ;						//キャッチフラグを発動状態に
	}
	
	public void Relese ()								//キャッチ後鉄球を離す
	{
		// Ends the catch branch in Update and reopens swiping; MyPos is 0 by then if the catch
		// slide reached the centre.
		Controller_flg = true ;					//移動を許可に
		catch_flg = false ;						//キャッチフラグを解除状態に
	}
	
	public void Armin_A_SpeedUp ()
	{
		Player_A.Play("Armin_A_SpeedUp");
	}
	
	public void Damage_Anime (){
		// Once GameOver is set, Update no longer reads swipes or re-centres the player.
		Debug.Log("GameOver--------------------");
		GameOver = true;
		Player_A.Play("Damage");
	}

	/// <summary>
	/// Reached from an upward swipe and from Jump_turn; sets a fixed upward velocity of 5.5 and
	/// reopens Get_flg after 0.2 s, so sideways swipes work while still airborne.
	/// </summary>
	public IEnumerator  Jump_Action (){				//ジャンプ処理
		if (tutoflg == true) {					//チュートリアルフラグが有効だったら
			Tuto.SendMessage ("Jump");			//ジャンプボタンを出す
		}
		audio.clip = jump_sound;				//ジャンプする効果音を設定
		audio.Play ();							//その効果音を再生
		Player.transform.rigidbody.velocity = new Vector3 (0, 5.5f, 0);//上方向の速度を与える
		yield return new WaitForSeconds(0.2f);
		Get_flg = true ;		//左右移動許可フラグを再度発動させる
	}

	public IEnumerator Jump_while ()
	{
		// The body runs only while Jump_flg is false and then sets it, so later calls do nothing
		// until a landing clears the flag; the clips take about 0.55 s in total.
		if(!Jump_flg){			//着地アニメーションの再生が可能だったら
		Player.transform.rigidbody.velocity = new Vector3 (0, 3f, 0);			//早めに着地するように上昇速度を高める
		Player_A.Play("Armin_J1");			//着地アニメーションを再生
		yield return new WaitForSeconds(0.5f);		//フレーム数を進める
		Player_A.Play("Armin_J2");			//着地アニメーションを再生を継続する
		yield return new WaitForSeconds(0.05f);
		Player_A.Play("Armin_A");				//着地アニメーションを終了する。
		Jump_flg = true ;						//着地アニメーションの再生を一度のみ行うためのフラグ
		}
	}
	
	public void Update ()
	{
		// Jump_turn is set from outside; clearing it right after starting the coroutine makes each
		// request jump once, and this path sets neither Jump_flg nor Get_flg.
		if(Jump_turn == true){			//ジャンプする判定が取れたら
			StartCoroutine(Jump_Action());		//ジャンプ処理を再生
			Jump_turn = false ;					//ジャンプの処理が行われないように武便にする
		}
		
		//左右移動
		if (catch_flg == false) {				//キャッチタイム中よりも動ける
			// Flooring y at -7 leaves a landed player at exactly -7, which the landing check
			// further down relies on.
			if (Player.transform.position.y <= -7) {			//プレイヤーが画面下に落ちないように範囲を決める
				Player.transform.position = new Vector3 (Player.transform.position.x, -7, Player.transform.position.z);		//上限を決める
			}
		} else {						//キャッチタイム中
			// During a catch y is held at -6.5, and a player recorded on a side lane slides toward
			// x = 0; on reaching or passing 0 it is snapped to 0, MyPos becomes 0 and the rest of
			// Update is skipped for that frame.
			Player.transform.position = new Vector3 (Player.transform.position.x, -6.5f, Player.transform.position.z);	//移動可能域を狭める
			if(MyPos == -1.5f){
			if (Player.transform.position.x < 0) {			//プレイヤーの最大移動域を指定
					Player.transform.position += new Vector3 (Move_Speed * Time.deltaTime, 0, 0);	//その場所まで移動できる
					} else {														//移動できなくなったら
			Player.transform.position = new Vector3 (0, Player.transform.position.y, Player.transform.position.z);				//最大値をプレイヤーに代入(指定のサイズ分移動できない可能性を防ぐ)
			MyPos = Player.transform.position.x ;			//プレイヤーの最新座標を再入力
			Fiver_Flg = false ;								//キャッチタイム後のカメラ調整用フラグ
			return; 										//上のifの後に処理を行わないように返す
			}
			}
			if(MyPos == 1.5f){				//以下上記に同じ
			if (Player.transform.position.x > 0) {
					Player.transform.position -= new Vector3 (Move_Speed * Time.deltaTime, 0, 0);
					} else {
			Player.transform.position = new Vector3 (0, Player.transform.position.y, Player.transform.position.z);
			MyPos = Player.transform.position.x ;
			Fiver_Flg = false ;
			return;
			}
			}
		}
		if (GameOver == false) {			//ゲームオーバーの処理を受け付ける
			// This is the same slide to the centre as in the catch branch, driven by the side
			// stored by Input_Touch_false, and it runs even while Controller_flg is false.
			if (Fiver_Flg == true) {                                      //キャッチタイム後の微調整用
				if (MyPos == 0) {				//キャッチタイム後のプレイヤーが中央に戻れなかった時の保険
					Fiver_Flg = false ;
					return;
				} 
				if (MyPos == -1.5f) {						//微調整用の座標と一致するか？
					if (Player.transform.position.x < 0) {			//最大値は越えていないか
						Player.transform.position += new Vector3 (Move_Speed * Time.deltaTime, 0, 0);	//微調整できていない場合は移動させる
					} else {													//越えていた場合はオーバーした分を減算してもどす
						Player.transform.position = new Vector3 (0, Player.transform.position.y, Player.transform.position.z);				//以下左右詳細上記に同じext・・・
						MyPos = Player.transform.position.x ;
						Fiver_Flg = false ;
						return;
					}
				}
				if (MyPos == 1.5f) {

					if (Player.transform.position.x > 0) {
						Player.transform.position -= new Vector3 (Move_Speed * Time.deltaTime, 0, 0);

					} else {
						Player.transform.position = new Vector3 (0, Player.transform.position.y, Player.transform.position.z);
						MyPos = Player.transform.position.x ;

						Fiver_Flg = false ;
						return;
					}
				}
			}
		}

		if (GameOver == false) {							//ゲームオーバー以外なら
			if (Controller_flg == true) {					//操作可能状態だったら
				if (TapFlg == true) {						//移動スワイプ解除機能はまだ使っていなかったら
					if (Get_flg == true) {					//ジャンプ、左右移動可能な状態だったら
						if (Input.touchCount > 0) {			//タッチ数を取る
							if (Input.GetTouch (0).phase == TouchPhase.Began) {	//タッチした瞬間に
							touch0 = Input.GetTouch (0).position;				//処理を行わないようにする
							}
							// Example: touch0 = (100,200) and touch1 = (60,210) give no rise above
							// 30, and 100 > 60 + 30, so this is a left swipe; the upward test
							// comes first, so a diagonal swipe rising more than 30 pixels jumps.
							if (Input.GetTouch (0).phase == TouchPhase.Moved) {		//タッチしてスライドし始めたときに
								touch1 = Input.GetTouch (0).position;  				//ベクトルを取る
								if (touch0.y < (touch1.y - 30) && Jump_flg == false) {	//最初のタッチ座標よりジャンプができているかつジャンプ中じゃないとき
									Get_flg = false;			//ジャンプを離れるまで不可能にする
									TapFlg = false;				//一度こちらの処理が行われたらこちらの処理のみ停止
																//（が左右移動できなくなる可能性をなくす）
									Jump_flg = true;			//上記の理由よりジャンプフラグもここで発動
									Player_A.Stop ();			//ジャンプアニメーション再生中の画像の不具合を防ぐアニメーションの初期化
									Player_A.Play ("Armin_A");	//ていうかすべてのアニメーション再生の不具合を防ぐために毎回初期化を行う
									StartCoroutine (Jump_Action ());	//ジャンプさせる
									Touch_Initialization ();			//ジャンプ以外の処理が行われているとき
																		//いらない処理なはずだが不具合が発生し気味悪いので残しておく
									return;
								}
								else if(touch0.x > (touch1.x + 30)){ //ベクトルが深い時なので左に移動する
									audio.clip = move_sound;			//左移動の効果音を鳴らす
									audio.Play ();
									Left_turn = true ;					//左に移動できるフラグ
									Get_flg = false;						//然る後左の処理が完了されるまで他の処理を不可能にする
									TapFlg = false ;					//然る後左の処理が完了すチまでこちらの処理を行わないようにする
									Player_A.Stop ();
									Player_A.Play ("Armin_A");
									Touch_Initialization ();
									return;
								}
								else if(touch0.x < (touch1.x - 30)){ //以下右に移動同じ
									audio.clip = move_sound;
									audio.Play ();
									Right_turn = true;
									Get_flg = false;
									TapFlg = false ;
									Player_A.Stop ();
									Player_A.Play ("Armin_A");
									Touch_Initialization ();
									return;
								}
							}
							// A release with no pending turn also uses up the contact; TapFlg
							// returns to true on the first following frame with no touches.
							if (Input.GetTouch (0).phase == TouchPhase.Ended && Right_turn == false && Left_turn == false) {
																	//指を離した位置が離さないときと大きく開けていないとき
								Touch_Initialization ();			//座標処理を初期化する
								TapFlg = false ;					//移動する可能性が無くなったのでこちらの処理を行わないようにする
							}
						}		
					}
				} else {                                    //移動スワイプ解除が済んでいたら
						if (Input.touchCount == 0){				//タッチ数がゼロだったら
					TapFlg = true;							//移動スワイプを再び行えるようにする
					}
				}

				if (Jump_flg == true ){						//ジャンプフラグが発動していたら
					// Because of the -7 floor at the top of Update, a player back on the ground
					// sits at exactly -7, which clears Jump_flg here; during a catch y is -6.5, so
					// it stays set.
					if (Player.transform.position.y > -7) {		//プレイヤーが画面下に入れられないように再度制御
						
					} else {
						Jump_flg = false ;						//再度発動させない対策		
					}
				}

				if (Left_turn == true) {						//左移動が取れていたら
					// If x is not exactly one of the three lanes, no case below matches and
					// Left_turn stays set, so it is tried again each frame; from -1.5 the swipe
					// hits the wall and only Controller_Over is set.
					MyPos = Player.transform.position.x;		//プレイヤー座標の更新
					if (MyPos == 0) {							//プレイヤーがセンターにいたら
						Left_Middle = true;						//左移動処理を再生
						Camera.main.SendMessage ("GoLeft");		//カメラの位置調整メソッドを右に移動できる処理に更新
						if (tutoflg == true) {					//チュートリアルフラグが発動していたら
							Tuto.SendMessage ("Left");			//右ボタンを表示させる
						}
						Left_turn = false ;							//左移動処理が行われないようにする
						Right_turn = false ;						//右移動処理が行われないようにする
					}
					if (MyPos == 1.5f) {							//プレイヤーが右にいたら
						Camera.main.SendMessage ("GoCenter");		//カメラの位置調整メソッドを右にいるときでも動ける処理に更新
						if (tutoflg == true) {						//チュートリアルフラグが発動していたら
							Tuto.SendMessage ("Center");			//両ボタンを表示させる
						}
						Left_Over = true ;							//右にいる状態からの左移動処理を再生
						Left_turn = false ;							//左移動処理が行われないようにする
						Right_turn = false ;						//右移動処理が行われないようにする
					}
					if (MyPos == -1.5f) {							//左に行けない場合は
						Controller_Over = true ;					//そもそも移動処理がうまくいかないので
						Left_turn = false ;							//左移動処理を行わないようにして
						Right_turn = false ;						//右移動処理を行わないようにする
					}
				}

				// Mirror of the left case: from 0 the player slides to 1.5 with GoRight, from -1.5
				// it slides back to 0 with GoCenter, and 1.5 is the wall.
				if (Right_turn == true) {
					MyPos = Player.transform.position.x;
					if (MyPos == 0) {
						Right_Middle = true ;
						Camera.main.SendMessage ("GoRight");
						if(tutoflg == true){
							Tuto.SendMessage ("Right");
						}
						Right_turn = false ;
						Left_turn = false ;
					}
					if (MyPos == -1.5f) {
						Camera.main.SendMessage ("GoCenter");
						if(tutoflg == true){
							Tuto.SendMessage ("Center");
						}
						Right_Over = true ;
						Right_turn = false ;
						Left_turn = false ;
					}
					if (MyPos == 1.5f) {
						Controller_Over = true ;
						Right_turn = false ;
						Left_turn = false ;
					}
				}
				// Each slide block below moves until it reaches or passes its target, snaps x to
				// the exact lane, and keeps Get_flg false until touch 0 ends or no finger is down;
				// while a finger stays held, the block re-snaps every frame.
				if (Left_Middle == true) {							//左移動処理が発動していたら
					if (Player.transform.position.x > -1.5f) {			//中心から左に行く処理
						Player.transform.position -= new Vector3 (Move_Speed * Time.deltaTime, 0, 0);
					} else {
						Player.transform.position = new Vector3 (-1.5f, Player.transform.position.y, Player.transform.position.z);
						MyPos = Player.transform.position.x ;
						if (Input.touchCount > 0) {							//タッチ中に左移動しきった場合左移動フラグがオフになってしまうので
							if (Input.GetTouch (0).phase == TouchPhase.Ended) {	//タッチが終了したと取った時に
								Get_flg = true ;							//左移動フラグを自動で再使用可能に
								Left_Middle = false ;						//左移動中だとフラグが発動しないように再度無くす
								Touch_Initialization ();					//座標処理を再初期化
							}
						} else {											//左移動しきった時にタッチ操作が行われていなかったらそのまま左移動フラグを再度可能に
							Get_flg = true ;
							Left_Middle = false ;			//左移動フラグを再度無くし
							Touch_Initialization ();		//座標処理を再初期化
						}
					}
				}
				if (Left_Over == true) {								//左移動のために中心に移動している場合
					if (Player.transform.position.x > 0) {					//以下左に同じ

						Player.transform.position -= new Vector3 (Move_Speed * Time.deltaTime, 0, 0);
					} else {

						Player.transform.position = new Vector3 (0, Player.transform.position.y, Player.transform.position.z);
						MyPos = Player.transform.position.x ;
						if (Input.touchCount > 0) {
							if (Input.GetTouch (0).phase == TouchPhase.Ended) {
								Get_flg = true ;
								Left_Over = false ;
								Touch_Initialization ();
							}
						} else {
							Get_flg = true ;
							Left_Over = false ;
							Touch_Initialization ();
						}
					}
				}

				if (Right_Middle == true) {
					if (Player.transform.position.x < 1.5f) {
						Player.transform.position += new Vector3 (Move_Speed * Time.deltaTime, 0, 0);
					} else {
						Player.transform.position = new Vector3 (1.5f, Player.transform.position.y, Player.transform.position.z);
						MyPos = Player.transform.position.x ;
						if (Input.touchCount > 0) {
							if (Input.GetTouch (0).phase == TouchPhase.Ended) {
								Get_flg = true ;
								Right_Middle = false ;
								Touch_Initialization ();
							}
						} else {
							Get_flg = true ;
							Right_Middle = false ;
							Touch_Initialization ();
						}
					}
				}
				if (Right_Over == true) {

					if (Player.transform.position.x < 0) {
						Player.transform.position += new Vector3 (Move_Speed * Time.deltaTime, 0, 0);
					} else {
						Player.transform.position = new Vector3 (0, Player.transform.position.y, Player.transform.position.z);
						MyPos = Player.transform.position.x ;
						if (Input.touchCount > 0) {
							if (Input.GetTouch (0).phase == TouchPhase.Ended) {
								Get_flg = true ;
								Right_Over = false ;
								Touch_Initialization ();
							}
						} else {
							Get_flg = true ;
							Right_Over = false ;
							Touch_Initialization ();
						}
					}
				}
				// Nothing moves here; MyPos is re-read and input reopens on the same release rule
				// as the slides.
				if (Controller_Over == true ) {
					Touch_Initialization ();
					MyPos = Player.transform.position.x;
					if (Input.touchCount > 0) {
						if (Input.GetTouch (0).phase == TouchPhase.Ended) {
							Get_flg = true ;
							Controller_Over = false ;
							Touch_Initialization ();
						}
					} else {
						Get_flg = true ;
						Controller_Over = false ;
						Touch_Initialization ();
					}
				}
			}	
		}	
	}
}//end
