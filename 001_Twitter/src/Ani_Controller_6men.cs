/*
 * Drives one enemy sprite (ani) through a looping script of moves. A queue of method names is
 * built from the string tables, and attack_next invokes the entries by name one at a time. Each
 * step calls attack_next again when it is done: from a Go tween's onComplete, from a wait
 * callback, or from tk2d frame events handled in HandledAnimationEvent. When the queue runs out,
 * attack_next loops through ani_attack, hands off to Helper_Manager after a support sequence, or
 * plays the clear exit. Support and Clear_flg, set by Fiver_Start and Clear, make the next
 * attack_next rebuild the queue from attacks_no or attacks_clear, using the row recorded in
 * Foward_Support_Anime.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_6men : MonoBehaviour
{
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	
	// アタック先の決定３種,向き
	private int Attack_Pos;
	private int Attack_Cnt;	// パンチ見えない時からカウント
	
	//パンチ先メッセージ送り 0;Up,1;L,2:R 
	public int Send_Pos;
	
	// 現在のアニメーションNo	
	public int AnimeUp;
	
	//所定のアタック回数
	private int Attack_Num;
	
	//OutCameraの位置(0中央、1右、2左)を探索
	private int Camera_Pos;

	// ブーメランカウント
	public int Boomeran_Cnt;

	/// <summary>
	/// Holds the last tween duration in seconds computed by Up or Down, not a velocity.
	/// </summary>
	public float speed;
	public float speed_up; // もうちょっとどーにかならなかったのかな…

	public float jump_speed;
	public float jump_yieldTime;
	public float punch_yieldTime;
	public float boomeran_yieldTime;
	public float shadow_speed;
	public float jump_change_speed;
	public Vector2 armin_pos;	//アームィンの位置
	public Vector3 Boomeran_pos;
	
	public GameObject Manager;
	public GameObject Helper_Manager;
	public GameObject Armin_Controller;	//アームィンのコントローラー
	public GameObject Armin;	//アームィンの本体
	public GameObject JumpEfect;	// 着地時のエフェクト
	

	public GameObject Collider_C;
	public GameObject Collider_L;
	public GameObject Collider_R;
	public GameObject Collider_C_Bottom;
	public GameObject Collider_L_Bottom;
	public GameObject Collider_R_Bottom;
	public GameObject Mud;	// 泥エフェクト
	public GameObject Mud2;	//泥エフェクト、はしご使うとき用
	public GameObject Smoke;	//煙エフェクト
	public tk2dSprite SmokeSprite;	// 煙の色を変えるため
	public GameObject Shoot_Btn;	// ショットボタンを消すため
	public GameObject Efect_Ray;	// 光線エフェクト
	public GameObject Boomeran;		// ブーメランオブジェクト
	public GameObject Throw;		 //  ブーメラン投げエフェクト

	public bool Collider_Flg = true;
	public bool Item_flg = true;	// アイテム来たよフラグ
	public GameObject[] Warning;	//攻撃予告表示
	
	public AudioClip sound_jump;
	public AudioClip sound_fall;
	public AudioClip sound_hand;
	public AudioClip sound_come;
	
	private bool GameOver = false;	// ゲームオーバー時の動き停止
	public bool FiverTime;
	public bool Support;	//後ろからの支援フラグ
	public bool Support_Anime;	//後ろからの支援フラグ(後ろから手を伸ばす)
	private string[][] attacks0 = new string[][] {
		new string[] {"UpPlayer", "Punch", "Punch_Down", "Stay_wait05f"},
	};
	/// <summary>
	/// The row is chosen by Foward_Support_Anime, clamped to 3, so values 3 and 4 both use the last
	/// row.
	/// </summary>
	private string[][] attacks_no = new string[][] {
		new string[] {"Down_Support", "Stay_wait5f"},//支援が終わって手が戻る
		new string[] {"Jump_Down_Support", "Stay_wait5f"},
		new string[] {"Stay_wait5f"},	// アームィがカメラ上にいることがあるのでその対応
		new string[] {"Stay_wait5f_Down"},	// アームィがカメラ上にいることがあるのでその対応
	};
	public bool Ray_flg;	//特殊能力（レーザーの生成回数制限する為
	/// <summary>
	/// The row is indexed directly by Foward_Support_Anime, so that value must stay within 0 to 4
	/// when a clear sequence is built.
	/// </summary>
	private string[][] attacks_clear = new string[][] {
		new string[] {"Down_Support", "Stay_wait01f"},//支援が終わって手が戻る
		new string[] {"Jump_Down_Support", "Stay_wait01f"},
		new string[] {"Stay_wait01f"},	// アームィがカメラ上にいることがあるのでその対応
		new string[] {"Stay_wait01f_Down"},
		new string[] {"Stay_wait01f_bug"},
	};
	public bool Clear_flg;
	public bool Clear_Anime;//クリアに手を戻すアニメーションをさせるか否か
	public bool Clear_Logo;

	/// <summary>
	/// Within this class, 0 is written after Up, Down(10) and Punch_end, 3 after Down(15) and
	/// Punch_Down, and 4 after every Stay.
	/// </summary>
	public int Foward_Support_Anime;	//どのアニメーションから来たか0:なし、1:おろす、2:昇る後におろす	bugfix用に3:ブーメパンチ直後のおろす、4:待機で追加

	public int shotbtn_cnt;			// ショットボタンPush回数,クリアの制御用

	public ArrayList attack_set_array;
	/// <summary>
	/// Index of the next queue entry to invoke; it equals attack_set_array.Count once every entry
	/// has been started.
	/// </summary>
	public int now_attack_point;

	// Animation更新用
	private void setAni(Ani o){
		// Start dereferences ani and jumpefect, so setAni and setAni_jump_efect must already have
		// run by then.
		ani = o;
	}

	private void setShadow(Shadow o){
		shadow = o;
	}
	
	private void setAni_jump_efect(Ani_jump_efect o){
		jumpefect = o;
	}
	
	void Start ()
	{
		// WaitForSeconds and the Time.deltaTime fades below both run on scaled time.
		Time.timeScale = 1f;
		attack_set_array = new ArrayList();

		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		
		// スタート時にアニメーション
		Start_Animation();
	}

	void Start_Animation()
	{
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");						// アニメーションスピードゆっくり

			// ダイヤが最初フェードインするよう
			StartCoroutine(GoRGBA255 (ani.AniSprite, 2f, () => {
			}));

			wait(1f, () => {
				// Timeline: the fade begins at once, the move to z 15 runs from 1s to 3s, and the
				// first attack queue starts at about 4s.
				Go.to (ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f)).onComplete((theTween) =>
				{				
					wait(1f, () => {
						ani_attack();
					});
				}));	// 奥まで移動して終了
			});
		}
	}

	//fever終了後に出現
	void FeverEnd_Animation(){
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");						// アニメーションスピードゆっくり
			wait(1f, () => {		// 1秒待機後にアニメーション
				Go.to (ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f)));	// 奥まで移動して終了（暗くする）
				
				StartCoroutine(GoRGBA40 (ani.AniSprite, 2f, () => {
				}));
			});
		}
	}

	//クリア時に出現
	void Clear_Animation(){
		if(!GameOver){
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");						// アニメーションスピードゆっくり

			wait(1f, () => {
				Go.to (ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f)));	// 奥まで移動して終了（暗くする）
				StartCoroutine(GoRGBA40 (ani.AniSprite, 2f, () => {	// 暗くしてからクリア表示
				}));

				// This wait starts inside the 1s callback, so Clear_moji is sent about 3s after
				// the call, as the move to z 43 ends.
				wait(2f, () => {
					Manager.SendMessage ("Clear_moji"); // :GetMessage("aaaaaa")(送りたいコンポーネントの名前："メソッド")
				});
			});
		}
	}

	void ani_attack()
	{
		if(!GameOver){
			attack_setup ();	// アタックポイントをリセット
			// The support and clear branches of attack_setup already call attack_next, which moves
			// now_attack_point past 0; only the normal branch needs this call.
			if (now_attack_point == 0) attack_next ();		// 次の攻撃のアニメーション
		}
	}

	/// <summary>
	/// Rebuilds the queue from index 0. Clear takes priority over support. In both of those
	/// branches the flag is consumed, and the matching *_Anime flag marks that attack_next should
	/// hand off once this short queue has finished. Foward_Support_Anime picks the row: 0 to 4
	/// for attacks_clear, and for attacks_no any value above 3 uses its last row.
	/// </summary>
	private void attack_setup()
	{
		if(!GameOver ){
			attack_set_array.Clear ();	// リセット
			now_attack_point = 0;		// リセット
			
			if(!Clear_flg) {
				// 支援なしの移動
				if(!Support){
					// A normal pattern is queued at every speed level. PunchStart shortens its
					// timing as AnimeUp rises.
					{
						// attacks0 holds a single row, so this always queues UpPlayer, Punch,
						// Punch_Down, Stay_wait05f.
						string[] attacks = attacks0[Random.Range(0, attacks0.Length)];
						
						foreach (string attack in attacks) {			// キャラクターの行動を登録
							attack_set_array.Add(attack);
						}
					}
				}
				else {
					// The flag must be cleared before attack_next runs, because attack_next goes
					// back to attack_setup whenever Support is still set.
					Support = false;
					Support_Anime = true;	//支援アニメスタート

					// 支援がきた場合のアニメーション
					string[] attacks = attacks_no[Mathf.Min(Foward_Support_Anime, attacks_no.Length - 1)];
					
					foreach (string attack in attacks) {			// キャラクターの行動を登録
						attack_set_array.Add(attack);
					}
					attack_next ();
					return;
				}
			} else {//クリア用
				// Cleared for the same reason: attack_next returns to attack_setup while Clear_flg
				// is true.
				Clear_flg = false;
				Clear_Anime = true;	//クリアアニメスタート

				// 支援がきた場合のアニメーション
				string[] attacks = attacks_clear[Foward_Support_Anime];
				
				foreach (string attack in attacks) {			// キャラクターの行動を登録
					attack_set_array.Add(attack);
				}
				attack_next ();
				return;
			}
		}
	}

	private void attack_next()
	{
		if(!GameOver ) {
			if(!Clear_flg){

				if(!Support){
					// The queue is spent. Clear_Anime is checked before Support_Anime, so a clear
					// exit wins if both are set.
					if(now_attack_point == attack_set_array.Count) {//現在の登録したアニメーションをアニメさせた数＝登録したアニメーションの配列の数になった時行って
						if(!Clear_Anime){
							if(!Support_Anime){
								ani_attack ();
							} else {
								// After a support sequence the loop stops here instead of
								// rebuilding; ani_attack is not called again from this branch.
								Helper_Manager.SendMessage ("Wire_Action");
								Support_Anime = false;
							}
						} else {
							//クリアです
							Clear_Animation();
							Clear_Anime = false;
						}
					} else { //攻め立てる（ループ）、登録したアニメーションを開始する
						
						string attack = (string)attack_set_array[now_attack_point];
						// Invoke finds the method by name, so each queued string must match a
						// method of this class. The index moves on now, and the named step calls
						// attack_next later.
						Invoke (attack, 0f);
						now_attack_point++;
					}
				}
				else {
					// A Support flag raised mid-queue drops the remaining entries and rebuilds
					// from the support row.
					attack_setup ();//支援がきたらショットボタンを消して);アタックのセットアップに戻る
					return;
				}
			} else { //クリア
				attack_setup ();//支援がきたらショットボタンを消して);アタックのセットアップに戻る
				return;
			}
		}
	}

	private void Collider_False()	// コライダー消す簡易化用
	{
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;
	}

	private void Up(float upkyori)
	{
		if(!GameOver && !FiverTime) {					// 渡された距離まで移動
			// スピード変える
			speed_up = (AnimeUp * 0.25f + 1.5f);
			// Example: from z 15 to 2, 13 × 0.023076924 is about 0.3, so the move takes 0.2s at
			// AnimeUp 0 and 0.12s at AnimeUp 4.
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;

			Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori)).onComplete((theTween) =>
			{
				Foward_Support_Anime = 0;
				attack_next();
			}));	// istweenじゃないですGO.toです。文法がちがいます。
		}
	}

	private void UpPlayer()
	{
		// While FiverTime is set, neither this nor Up starts anything, so no step calls
		// attack_next and the queue waits.
		if(!GameOver && !FiverTime) {

			audio.clip = sound_come;//SE再生
			audio.Play();//SEの再生

			// The actual move starts when the Up_Start or Up_Start_Stay frame event of these clips
			// calls Up(2).
			if(ani.transform.position.z >= 15) {
				ani.AniSpriteAnimator.Play ("Run_Up");		// 今アレンジ中
			}
			else {
				ani.AniSpriteAnimator.Play ("Run_Stay");	// 待機はこの距離ごとにして、攻撃でもつかいたいからついでに
			}
		}
	}

	private void Down(float downPosition)
	{
		if(!GameOver) {
			// Example: Down(15) from z 2 gives 13 × 0.07692308, or about 1.0s.
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;

			Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition)).onComplete((theTween) =>
			{
				// Only exact targets of 15 and 10 update Foward_Support_Anime; any other target
				// leaves it as it was.
				if (downPosition == 15f) {
					Foward_Support_Anime = 3;
				}
				else if (downPosition == 10f) {
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}

	private void Down_Support()
	{
		if(!GameOver) {
			speed = (15 - ani.transform.position.z) * 0.07692308f;
			ani.AniSpriteAnimator.Play ("Run_Back");
			
			Go.to (ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f)).onComplete((theTween) =>
			{				
				attack_next();
			}));
		}
	}

	private void Down15()
	{
		if(!GameOver) {
			Down(15f);
			ani.AniSpriteAnimator.Play ("Run_Back");
		}
	}

	private void Down10()
	{
		if(!GameOver) {
			Down(10f);
			ani.AniSpriteAnimator.Play ("Run5");
		}
	}

	//待機
	private void Stay(float wait_num)
	{
		if(!GameOver) {
			// Exact comparison: after Stay_wait01f_bug moves to z 15.1, this picks Run5.
			if(ani.transform.position.z == 15f) {	// 15:15
				ani.AniSpriteAnimator.Play ("Run15");	
			}
			else {	// 15.10
				ani.AniSpriteAnimator.Play ("Run5");	
			}
			
			wait(wait_num, () => {	// 待機
				Foward_Support_Anime = 4;
				attack_next();
			});
		}
	}
	
	//0.3秒
	private void Stay_wait03f()
	{
		Stay (0.3f);
	}
	
	//0.5秒
	private void Stay_wait05f()
	{
		Stay (0.5f);
	}
	
	//１秒待機
	private void Stay_wait1f()
	{
		Stay (1.0f);
	}

	//２秒待機
	private void Stay_wait2f()
	{
		Stay (2.0f);
	}

	//５秒待機
	private void Stay_wait5f()
	{
		ani.AniSpriteAnimator.Play ("Run15");						// ここだけ、下げたのち戻る動作が入っているのでリセットした
		
		Stay (5f);
	}

	//５秒待機
	private void Stay_wait5f_Down()
	{
		Stay (5f);
	}

	//0.5秒待機
	private void Stay_wait01f()
	{
		ani.AniSpriteAnimator.Play ("Run15");						// ここだけ、下げたのち戻る動作が入っているのでリセットした
		
		Stay (0.5f);
	}

	//0.5秒待機
	private void Stay_wait01f_Down()
	{
		Stay (0.5f);
	}

	//細かくアブないからこの位動かそう
	private void Stay_wait01f_bug()
	{
		// The 0.1s wait matches the 0.1s tween, so the next step starts as the move ends.
		Go.to (ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f)));
		wait(0.1f, () => {
			attack_next();
		});
	}

	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver){
			if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Up_Start") {
					Up (2f);
				}
				if (frame.eventInfo == "Up_Start_Stay") {
					ani.AniSpriteAnimator.Play ("Run5");						// アニメーションスピードゆっくり
					Up (2f);
				}
				//通常時にこの距離レーザーを出す
				if (frame.eventInfo == "Ray_Cast" && Ray_flg) {
					Efect_Ray.SendMessage ("EfectRay_Enabled_True");
					Ray_flg = false;
				}

				// ↓の足踏みに合わせて揺れ
				if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1") {// 位置確認
					Manager.SendMessage ("Back_shock_once");
				}

				// ↓足踏み音
				if (frame.eventInfo == "Sound0") {// 位置確認
					Manager.SendMessage ("Sound_PlayAshi");
				}
			}

			if(clip.name == "Punch2") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if (frame.eventInfo == "Punch_diverging") {
					armin_pos = Armin.transform.position;  // アームィの場所を取得
					Warning[3].SendMessage("OnSound");
					// An x of exactly 1.25 falls to the right branch; exactly -1.25 matches no
					// branch and leaves Attack_Pos and the warnings as they were.
					if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {// 位置確認、中央
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					} else if (armin_pos.x < -1.25) {	// 位置確認、左
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					} else if (armin_pos.x > -1.25) {	// 位置確認、右
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				}
				
				if (frame.eventInfo == "punch_change") {
					Warning[3].SendMessage("OffSound");
					// Warning[3] only carries the sound; indices 0 to 2 are the left, center and
					// right sprites.
					for(int i = 0; i <= 2; ++i){	// Warning全スプライトOFF
						Warning[i].transform.renderer.enabled = false;
					}
					
					// For a center attack, Camera_Pos 1 (set by Punch_Left) plays Punch_R, and 2
					// (set by Punch_Right) plays Punch_L.
					if(Attack_Pos == 0) {
						if(Camera_Pos == 0) {
							ani.AniSpriteAnimator.Play ("Punch_C");	// アニメーション、中央
						}
						else if(Camera_Pos == 1) {
							ani.AniSpriteAnimator.Play ("Punch_R");
						}
						else if(Camera_Pos == 2) {
							ani.AniSpriteAnimator.Play ("Punch_L");
						}
						
						// When Collider_Flg is off, the animation and mud still play but no hit
						// collider is enabled.
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;	// 判定あり
						}
						
						Punch_jimen(0);	// 泥エフェクト
					}
					else if(Attack_Pos == 1) {
						ani.AniSpriteAnimator.Play ("Punch_L");	// アニメーション、左
						if(Collider_Flg){
							Collider_L.transform.collider.enabled = true;	// 判定あり
						}
						
						Punch_jimen(1);	// 泥エフェクト
					}
					else if(Attack_Pos == 2) {
						ani.AniSpriteAnimator.Play ("Punch_R");	// アニメーション、右
						if(Collider_Flg){
							Collider_R.transform.collider.enabled = true;			// 判定あり
						}
						
						Punch_jimen(2);	// 泥エフェクト
					}					
				}
			}
			
			if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if (frame.eventInfo == "Back_shock_once") {
					Manager.SendMessage ("Back_shock_once"); // :GetMessage("aaaaaa")(送りたいコンポーネントの名前："メソッド")
				}
				
				if (frame.eventInfo == "punch_back") {
					ani.AniSpriteAnimator.Play ("Punch_Back");	// アニメーション、下
				}
				
				// This event ends the Punch step; PunchStart itself never calls attack_next.
				if (frame.eventInfo == "punch_end") {
					Punch_end();
				}
			}
		}
	}

	// ジャンプ時のイベント
	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver){
			if(clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "Jump_Stand") {
					ani.AniSpriteAnimator.Stop();	// アニメーションの待機
					ani.AniSpriteAnimator.Play("Jump_Stand");//Stayにするとタッチ時に止まる
					JumpEfect.SendMessage ("Transparent_Start");	// エフェクト消えていく
				}
			}	
		}
	}
	

	// ★アタック位置の決定
	// 中央
	private void Punch_Center() {
		Camera_Pos = 0;
	}
	
	// 右
	private void Punch_Left() {
		Camera_Pos = 1;
	}
	
	// 左
	private void Punch_Right() {
		Camera_Pos = 2;
	}

	private void Punch()
	{
		if(!GameOver) {
			StartCoroutine(PunchStart());
		}
	}

    public IEnumerator PunchStart(){
		if(!GameOver) {
			// Example: AnimeUp 0 gives 0.72s, and AnimeUp 4 gives 0.52s.
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.5f);	// ワーニング見せる時間
			
			ani.AniSpriteAnimator.Play ("Punch2");						// 予告前のアニメーション
			
			GoTween retreat1 = Go.to (ani.transform, 0.02f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f)));	// 一瞬後ろ
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3f)));	// シュー
			// At AnimeUp 4 the three legs last 0.02s, 0.52s and 0.22s.
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 10f)));	// 泥エフェクト時移動
			
			GoTweenChain chain = new GoTweenChain().append (retreat1).append (retreat2).append (retreat3);
			
			chain.play();
		}
	}
	
	//コライダー取得
	private void Punch_jimen(int Attack_Pos) {
		if(!GameOver) {
			
			audio.clip = sound_hand;//SE再生
			audio.Play();//SEの再生
			
			// Send_Pos is shared with the delayed callback below, which reads it when it fires
			// 0.25s later.
			Send_Pos = Attack_Pos;								// 位置をメッセージに送る
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7.0f, 1f);
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7.0f, 0f);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			//痛い目に会う位置に到達後０．２５秒後に相殺判定消す
			// ※コライダーは確認できませんが、if文によって１回のアニメーションにひとつのコライダーしか生成されないようになっております。
			wait(0.25f, delegate() {
				// One Bullet_Lift_Came per Item_Come, since the flag is cleared here and set again
				// only by Item_Come.
				if(Item_flg){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);	// Itemカメラ側をタッチ更新
					Item_flg = false;
				}
				
				// Only the top colliders are turned off here; the bottom colliders are touched
				// only by Collider_False.
				Collider_C.transform.collider.enabled = false;
				Collider_L.transform.collider.enabled = false;
				Collider_R.transform.collider.enabled = false;
			});
		}
	}

	// ★パンチ終了
	void Punch_end() {
		if(!GameOver) {
			
			Foward_Support_Anime = 0;
			attack_next ();		// 次以降
		}
	}

	// 手にめりこんだ後勢いよく戻るあれ
	private void Punch_Down()	// アタック立ち位置終了
	{
		if(!GameOver) {
			ani.AniSpriteAnimator.Play ("Punch_Run_Back");				// 下がる

			// Example: 0.72 − 0.2 gives 0.52s at AnimeUp 0. The value is the one PunchStart last
			// computed.
			Go.to (ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f)).onComplete((theTween) =>
			{
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}

	// ★★スピードアップ
	private void Speed_Up() {
		// AnimeUp therefore stays within 0 to 4 when it starts in that range.
		if(AnimeUp <= 3){
			AnimeUp ++;
			//オブジェクトが巻き起こす画面効果も変える
			Ray_flg = true;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp); 
		}
	}
	
	// ★★スピードダウン
	void Speed_Down() {
		if(AnimeUp > 0){
			AnimeUp --;
			//オブジェクトが巻き起こす画面効果も変える
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp); 	
		}
	}
	
	// ★★クリア時のアニメーション
	void Clear() {
		Clear_flg = true;
		Collider_Flg = false;
	}
	
	void Fiver_Start() {
		// This sets Support, not FiverTime; only Fiver_End writes FiverTime.
		Support = true;
		Collider_Flg = false;
	}
	
	void Fiver_End() {
		FiverTime = false;
		Collider_Flg = true;
		wait(3f, () => {
			Start_Animation ();
		});
	}
	
	// ★ショットボタンのタッチ判定
	void ShotBtnPush() {
		shotbtn_cnt++;		// ショットボタンPush回数
		
		// The == test makes only the third push trigger Clear; later pushes do nothing.
		if(shotbtn_cnt == 3) {
			Clear();		// 必要回数達成でクリア
		}
	}
	
	// ★アイテム来たよ
	void Item_Come() {
		Item_flg = true;
	}
	
	//wait関数
	void wait(float sec, System.Action cb) {
		StartCoroutine(myWaitForSeconds(sec, cb));
	}
	
	IEnumerator myWaitForSeconds(float sec, System.Action cb) {
		yield return new WaitForSeconds(sec);
		if (cb != null) cb();
	}

	// Alpha更新
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb) {
		float aTime = 0;
		while(aTime < sec) {
			// Halving deltaTime doubles the real time. Example: sec 2 needs aTime to climb from
			// 0.8 to 2, about 2.4s.
			aTime += Time.deltaTime / 2.0f; // アニメーション速度（倍速なら2で割る）
			// Below 0.4 the loop doesn't yield, so the first frame runs straight to about 40%
			// brightness, then brightens each frame.
			if(aTime / sec > 0.4f){
				sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
				yield return 0;
			}
		}
		if (cb != null) cb();
		yield return 0;
	}

	// Alpha更新
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb) {
		float aTime = 0;
		// The length comes from the fixed 0.5 limit, not from sec. Brightness falls from 1 to
		// about 0.5 over roughly 1s of scaled time, and alpha is kept.
		while(aTime < 0.5f) {
			aTime += Time.deltaTime / 2.0f; // アニメーション速度（倍速なら2で割る）
			sprite.color = new Color(1f - aTime, 1f - aTime, 1f - aTime, sprite.color.a);
			yield return 0;
		}
		if (cb != null) cb();
		yield return 0;
	}
}
