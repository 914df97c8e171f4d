/*
 * Drives an enemy character through a repeating attack cycle made of named steps, moving its
 * sprite along z with Go tweens and advancing on tk2d animation frame events. attack_setup fills
 * attack_set_array with method names from one of three tables, and attack_next runs them one at a
 * time. Each step ends by calling attack_next again, from a wait, a tween's onComplete or, for
 * boomeran throws, from the last leg of the flight coroutine, which is reached through animation
 * events. When the queue runs out the cycle restarts; if incoming messages raised the Support or
 * Clear flags, a retreat or clear row runs instead and ends in a message to another object.
 * Boomeran landings pick a lane from Armin's x position, briefly enable that lane's collider, play
 * mud and smoke, and may request an item from Manager, while AnimeUp shortens several timings.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_25men : MonoBehaviour
{
	//変数管理
    Ani ani;//アニメ
    Shadow shadow;//影
    Ani_jump_efect jumpefect;//ジャンプ専用エフェクト
    Charged_Flash Flash;//自機　central光
    Ani_Human_Efect human_efect;//残像エフェクト
   
    /// <summary>
    /// Lane hit by the current boomeran: 0 centre, 1 left, 2 right. Boomeran_Rotation_L/R choose it
    /// from Armin's x and copy it into Send_Pos for the mud, smoke and item messages.
    /// </summary>
    int Attack_Pos;//攻撃3レーン情報
    int PunchAtPos;	//パンチ攻撃チャージレーン確認用変数
    /// <summary>
    /// 0 selects the left throw sprites and Boomeran_Rotation_L; any other value selects the right
    /// ones. DoubleBoomeran_Start2 flips it, so repeated calls to it alternate hands.
    /// </summary>
    int BoomeranAtPos;//ブーメラン攻撃チャージレーン確認用変数
	/// <summary>
	/// x target of the flight: -1.5 or 1.5 for the side lanes, and 0.55 or -0.55 for the centre
	/// depending on the throwing hand.
	/// </summary>
	float BoomeranPos;//ブーメラン発射レーン確認用変数
	
	int Send_Pos;//攻撃後、泥・エフェクトにレーン情報を送る変数
	/// <summary>
	/// Speed level from 0 to 4. Up, PunchStart and the boomeran flights subtract or divide by it to
	/// shorten their durations.
	/// </summary>
	int AnimeUp;//アニメスピードアップ
	int Attack_Num;//特殊攻撃正直6回

	int Camera_Pos;
	int Boomeran_Cnt;
	private bool GameOver;//ゲームオーバー時update終了
	private bool FiverTime;//フィーバー時7秒間アタック禁止
	
	/// <summary>
	/// Raised by Fiver_Start. The next attack_next diverts into attack_setup, which clears it and
	/// queues an attacks_no row with Support_Anime set, so that row ends in Wire_Action instead of
	/// a new cycle.
	/// </summary>
	private bool Support;//とりあえず下がる
	private bool Support_Anime;//とりあえず下がるの速度管理（歩く->待機）
	
	/// <summary>
	/// Armed by each Speed_Up so that the next Ray_Cast frame event shows the cross-ray effect
	/// once.
	/// </summary>
	private bool Ray_flg;//クロスレイ1回のみ判定
	/// <summary>
	/// Clear_flg is the pending request. Clear_Anime marks that the queued row is the clear row,
	/// whose end leads to Clear_Animation.
	/// </summary>
	private bool Clear_flg;//クリアフラッグ
	private bool Clear_Anime;//クリア時Animation
	private bool Clear_Logo;//クリアロゴ
	private bool Bulet_gold;//金バレットに関すること
	/// <summary>
	/// Row index into attacks_no and attacks_clear, 0 to 4. The last finished step sets it: 0 after
	/// Up, Down10 or Punch_end, 2 after a boomeran flight, 3 after Down15 or Punch_Down, and 4
	/// after Stay. For example, with the value 2 a retreat queues only Stay_wait5f.
	/// </summary>
	private int Foward_Support_Anime;//とりあえず、Anime権
	/// <summary>
	/// Counts ShotBtnPush calls. Clear is requested on exactly the third.
	/// </summary>
	private int shotbtn_cnt;//ショットボタン回数
	int attack_number_first;
	int attack_number_second;

	float speed;//通常速度
    float speed_up;//アニメスピードアップ変化速度
    float jump_speed;
    float jump_yieldTime;//ジャンプ時ジ間
    float punch_yieldTime;//パンチ攻撃時間
    float boomeran_yieldTime;//ブーメラン攻撃時間
    float shadow_speed;//影速度
    float jump_change_speed;//ジャンプアニメスピード

    Vector2 armin_pos;
    Vector3 Boomeran_pos;
   
    //オブジェクトより取得用オブジェクト管理
    public GameObject Manager;//メインコントローラー
    public GameObject Helper_Manager;
    public GameObject Armin_Controller;
    public GameObject Armin;//アーミン
    public GameObject JumpEfect;//ジャンプ専用エフェクト
    public GameObject Collider_C;//センターコライダー
    public GameObject Collider_L;//レフトコライダー
    public GameObject Collider_R;//ライトコライダー
    public GameObject Collider_C_Bottom;//センターコライダー(下段)
    public GameObject Collider_L_Bottom;//レフトコライダー(下段)
    public GameObject Collider_R_Bottom;//ライトコライダー(下段)
    public GameObject Mud;//泥
    public GameObject Mud2;//泥2
    public GameObject Smoke;//煙
    public tk2dSprite SmokeSprite;//煙スプライト
    public GameObject Shoot_Btn;//ショットボタン
    public GameObject Efect_Ray;//クロスレイエフェクト
    public GameObject Boomeran;//ブーメラン0
    public GameObject Boomeran_R;//ブーメラン1
    public GameObject Throw;//ブーメラン1回目
    public GameObject Throw_R;//ブーメラン2回目
    public GameObject[] Warning;//警告を表すマーク
    public tk2dSprite Ani_Human;//残像用スプライト
    public GameObject Fook;//Fook
    public GameObject Ani_Human_Back;//残像用周りのバック
    public AudioClip sound_jump;//ジャンプ音
    public AudioClip sound_fall;
    public AudioClip sound_hand;//叩く音
    public AudioClip sound_come;//素早い動き音
    public AudioClip sound_attack;//当たった音
    public AudioClip soundfook;//フック効果音
    public AudioClip soundflash;//app
    
	/// <summary>
	/// While this is false (after Clear, Fiver_Start or Clear_Animation), a landing boomeran
	/// enables no lane collider, but the mud, smoke and item request still run.
	/// </summary>
	bool Collider_Flg = true;//コライダー
	/// <summary>
	/// Allows one item request per landing. It is cleared once Bullet_Lift_Came or
	/// Bullet_Lift_Came2 has been sent, and set again only by Item_Come.
	/// </summary>
	bool Item_flg = true;	//アイテム出現判定
	
	//変数定義
	//(3連続攻撃)
    string[][] attacks0 = { new string[] { "Stay_wait05f", "DoubleBoomeran","Stay_wait05f", "DoubleBoomeran"},                          
    };

	//(とりあえず待機)
    string[][] attacks_no = { new string[] { "Down_Support","Stay_wait5f"},
    						  new string[] { "Jump_Down_Support","Stay_wait5f"},
                              new string[] { "Stay_wait5f" },
							  new string[] { "Stay_wait5f_Down" },
							  new string[] { "Stay_wait01f_bug" },
	};
	//(クリア時用動き)
	string[][] attacks_clear = { new string[] { "Down_Support","Stay_wait01f"},
                                 new string[] { "Jump_Down_Support","Stay_wait01f" },
                                 new string[] { "Stay_wait01f"},
                                 new string[] { "Stay_wait01f_Down"},
                                 new string[] { "Stay_wait01f_bug"}
	};
	
	
	/// <summary>
	/// Queue of method names for the running sequence. It is filled from attacks0 (normal cycle:
	/// wait 0.5 s, throw, wait, throw), attacks_no (retreat) or attacks_clear (clear) and consumed
	/// by attack_next. Each name must match a parameterless method here, because Invoke looks the
	/// method up by name. now_attack_point is the index of the next entry to run.
	/// </summary>
	public System.Collections.ArrayList attack_set_array;
    public int now_attack_point;

    //各コンポーネントの受け取り
    void setAni(Ani o) { ani = o; }
    /// <summary>
    /// Start dereferences ani and jumpefect, so these setters must have run before Start.
    /// </summary>
    void setShadow(Shadow o) { shadow = o; }
    void setAni_jump_efect(Ani_jump_efect o) { jumpefect = o; }
    void setCharged_Flash(Charged_Flash o) { Flash = o; }
    void setAni_Human_Efect(Ani_Human_Efect o) { human_efect = o; }

    void Start()
    {	
        // WaitForSeconds scales with Time.timeScale, so every wait delay below depends on this
        // reset.
        Time.timeScale = 1.0f;//タイムスケールを戻す
        attack_set_array = new System.Collections.ArrayList();//攻撃処理フラグ作成
        // Both handlers must be in place before Start_Animation, because the boomeran steps only
        // move on through frame events.
        ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;//キャラアニメにイベントを登録
        jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;//ジャンプ専用エフェクトアニメに、ジャンプ時点滅フラグを登録
        Boomeran_pos = Boomeran.transform.position;//ブーメランの初期座標を取得
        Start_Animation();
    }

//始まるアニメーション
    void Start_Animation()
    {
        if (!GameOver)
        {
            // Fades the sprite in with GoRGBA255. In parallel, after 1 s a 2 s tween moves the
            // character to z 15, and 1 s after that the first cycle starts, about 4 s after the
            // call.
            ani.AniSpriteAnimator.Play("Run15");
            StartCoroutine(GoRGBA255(ani.AniSprite, 2f, () =>
            {

            }));
            wait(1.0f, () =>
            {
                Go.to(ani.transform, 2.0f, new GoTweenConfig()
                    .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
                    .onComplete(theTween =>
                {
                    wait(1.0f, () =>
                    {
                        ani_attack();
                    });
                }));
            });
        }

    }
//フィーバーTime終了時にアンメーション
    void FeverEnd_Animation()
    {
        if (!GameOver)
        {
            // Same retreat to z 43 and darkening as Clear_Animation, but no cycle or message
            // follows it here.
            ani.AniSpriteAnimator.Play("Run15");
            wait(1.0f, () =>
            {
                Go.to(ani.transform, 2.0f, new GoTweenConfig()
                      .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));

                    StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () =>
                    {

                    }));
            });
        }
    }
//クリア時アニメーション
    void Clear_Animation()
    {
        if (!GameOver)
        {
            // Lane colliders stay off for the clear run. Clear_moji reaches Manager 3 s after this
            // call (a 1 s wait, then 2 s more).
            Collider_Flg = false;
            ani.AniSpriteAnimator.Play("Run15");
            wait(1.0f, () =>
            {
                Go.to(ani.transform, 2.0f, new GoTweenConfig()
                      .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));

                StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () =>
                {

                }));
                wait(2.0f, () =>
                {
                    this.Manager.SendMessage("Clear_moji");
                });
            });
        }
    }
    
    void ani_attack()
    {
        if (!GameOver) {
            // The flags are read before attack_setup because its Support and Clear branches clear
            // them and already call attack_next. Calling attack_next again here would start a
            // second queued step at once.
            bool stepped = Clear_flg || Support;
            attack_setup();
            if (!stepped) attack_next();
        }
    }

    void attack_setup()
    {
        if (!GameOver)
        {
            attack_set_array.Clear();//攻撃処理フラグクリア
            now_attack_point = 0;//攻撃処理権初期化
            if (Clear_flg == false) {//クリアフラグが立っていなければ
                if (Support == false) {
                    // The cycle is queued at every AnimeUp; the speed only changes the timings.
                    if (AnimeUp >= 0)
                    {//アニメアップ状態に関わらず
                     //すぐやる攻撃を作る配列からランダムでとってきて攻撃処理フラグに入れる
                        string[] shuffled_action_array = attacks0[Random.Range(0, attacks0.Length)]; 
                        // attacks0 has a single row, so Random.Range(0, 1) always picks it. The
                        // queue becomes Stay_wait05f, DoubleBoomeran, Stay_wait05f,
                        // DoubleBoomeran.
                        foreach (string act in shuffled_action_array)
                        {
                            attack_set_array.Add(act);
                        }
                    }
                }
                else
                {
                    //とりあえず処理であればそのまま処理を始める
                    Support = false;
                    // Marks the queued row as a retreat. When the row runs out, attack_next sends
                    // Wire_Action to Helper_Manager instead of starting a new cycle.
                    Support_Anime = true;
                    // Foward_Support_Anime must be between 0 and 4 here; for example, 3 queues
                    // Stay_wait5f_Down.
                    string[] shuffled_action_array = attacks_no[Foward_Support_Anime];
                    foreach (string act in shuffled_action_array)
                    {
                        attack_set_array.Add(act);
                    }
                    // Starts the row directly, because ani_attack skips its own attack_next call
                    // after this branch.
                    attack_next();
                    return;
                }
            }
            else
            {
                //クリアフラグが立っていれば
                //クリアよう攻撃フラグ
                Clear_flg = false;
                // Makes the end of this row go to Clear_Animation rather than to a new cycle.
                Clear_Anime = true;
                // Uses the same index as the retreat table; for example, 0 queues Down_Support and
                // then Stay_wait01f.
                string[] shuffled_action_array = attacks_clear[Foward_Support_Anime];
                foreach (string act in shuffled_action_array)
                {
                    attack_set_array.Add(act);
                }
                attack_next();
                return;
            }
        }
    }
    
    /// <summary>
    /// Advances the queue one step. A pending clear comes first, then a pending Support, then
    /// either the next queued entry or the end-of-queue handling.
    /// </summary>
    void attack_next(){
        if (!GameOver)
        {
            if (Clear_flg == false)
            {//クリアフラグが立っていなければ
                if (Support == false)
                {
                    // An exact match works because the index only grows by one per step, and
                    // attack_setup resets it to 0 whenever it rebuilds the list.
                    if (now_attack_point == attack_set_array.Count)
                    {//攻撃フラグカウントが現在処理権を超えているか？
                        if (Clear_Anime == false)
                        {
                            if (Support_Anime == false)
                            {
                                // Plain cycle end: builds another attacks0 cycle, so the enemy
                                // keeps looping until a flag or GameOver stops it.
                                ani_attack();
                            }
                            else
                            {
                                //とりあえず攻撃フラグ権をおくる
                                Helper_Manager.SendMessage("Wire_Action");
                                Support_Anime = false;
                            }
                        }
                        else
                        {
                            //クリアようアニメ処理に回す
                            Clear_Animation();
                            // Reset after Clear_Animation starts, so the flag applies only to that
                            // one row.
                            Clear_Anime = false;
                        }
                    }
                    else
                    {
                        string act = (string)attack_set_array[now_attack_point];
                        // Invoke calls the queued method by name. now_attack_point then points at
                        // the next entry, which runs when that method later calls attack_next.
                        Invoke(act, 0);
                        now_attack_point++;
                    }
                }
                else {
                    attack_setup();
                }
            }
            else
            {
                //クリアフラグが立っている場合はクリアフラグ時用フラグ作成へ回す
                attack_setup();
            }
        }
    }

	//コライダー
	void Collider_False ()
	{
		// Turns off all six lane colliders, upper and bottom, which closes the hit window the
		// flight coroutines open 0.25 s earlier.
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
		Collider_C.transform.collider.enabled = false;
        Collider_L.transform.collider.enabled = false;
        Collider_R.transform.collider.enabled = false;
	}

	//上で待機
    void Up(float upkyori)
    {
        //一番前のレーンに
        if (!GameOver && !FiverTime)
        {
            // With AnimeUp 0, speed_up is 1.5, so a move from z 15 to upkyori 2 takes 13 *
            // 0.023076924 / 1.5 ≈ 0.2 s. At AnimeUp 4, speed_up is 2.5 and the same move takes
            // about 0.12 s.
            speed_up = (float)AnimeUp * 0.25f + 1.5f;
            speed = ((ani.transform.position.z - upkyori) * 0.023076924f) / speed_up;
            Go.to(ani.transform, speed, new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false)
                .onComplete(theTween =>
                            {
                                // Row 0 is used for any retreat or clear that starts next.
                                Foward_Support_Anime = 0;
                                attack_next();
                            }));
        }
    }
	//UP専用音再生
	void UpPlayer()
	{
	    if(!GameOver && !FiverTime){
			audio.clip = sound_come;
 		    audio.Play();

		    // Plays Run_Up when at or behind z 15, otherwise Run_Stay. The basic-run branch of
		    // HandledAnimationEvent listens to both clips.
		    if(ani.transform.position.z >= 15f)
		    {
        	    ani.AniSpriteAnimator.Play("Run_Up");
        	}
        	else
        	{
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
		}
	}
	//下で待機
    void Down(float downPosition)
    {
        if (!GameOver)
        {
            // The duration grows with distance: from z 2 to 15 it is 13 / 0.13 * 0.01 = 1.0 s, and
            // from z 2 to 10 about 0.62 s.
            speed = (downPosition - (ani.transform.position.z)) / 0.13f * 0.01f;
            Go.to(ani.transform, speed, new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition), false)
                .onComplete(theTween => 
                            {
                                // Only the targets 15 and 10 set a row index; any other target
                                // leaves Foward_Support_Anime as it was.
                                if (downPosition == 15) {
                                    Foward_Support_Anime = 3;
                                }
                                else if (downPosition == 10) {
                                    Foward_Support_Anime = 0;
                                }
                                attack_next();
                            }));
        }
    }
	//クリア時アニメーション送る
	void Down_Support()
	{
		if(!GameOver)
        {
            // Same distance-based duration as Down with a fixed target of z 15, so starting from z
            // 15 itself gives a duration of 0.
            speed = (15 - (ani.transform.position.z)) / 0.13f * 0.01f;
			ani.AniSpriteAnimator.Play("Run_Back");
            Go.to(ani.transform, speed, new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
                .onComplete(theTween => { attack_next(); }));
        }
	}
	//一番手前で待機
    void Down15()
    {
        if (!GameOver)
        {
            // Down starts the tween first; the clip is chosen afterwards.
            Down(15);
            ani.AniSpriteAnimator.Play("Run_Back");
		}
    }
	//一番奥で待機
    void Down10()
    {
        if (!GameOver)
        {
            Down(10);
            ani.AniSpriteAnimator.Play("Run5");
        }
    }
	
    void Stay(float wait_num)
    {
        if (!GameOver)
        {
			// Exact float comparison: only a position of exactly 15 plays Run15, and anything else
			// plays Run5.
			if(ani.transform.position.z == 15f) 
			{
	        	ani.AniSpriteAnimator.Play("Run15");
	        }
	        else
	        {
	        	ani.AniSpriteAnimator.Play("Run5");
	        }
            wait(wait_num, () =>
                              {
                                  // Row 4 is used for a retreat or clear that starts once a wait
                                  // has finished.
                                  Foward_Support_Anime = 4;
                                  attack_next();
                              });
        }
    }



//ランダムでくる量変化
    void Stay_wait03f(){ Stay(0.3f); }
    void Stay_wait05f(){ Stay(0.5f); }
    void Stay_wait1f() { Stay(1f); }
    void Stay_wait2f() { Stay(2f); }
    /// <summary>
    /// The 5f and 01f versions play Run15 first, but Stay then picks its clip again from z. The
    /// _Down versions leave the choice to Stay alone.
    /// </summary>
    void Stay_wait5f() { ani.AniSpriteAnimator.Play("Run15");Stay(5f); }
    void Stay_wait5f_Down() { Stay(5f); }
    /// <summary>
    /// Waits 0.5 s, the same as Stay_wait05f.
    /// </summary>
    void Stay_wait01f() { ani.AniSpriteAnimator.Play("Run15");Stay(0.5f); }
    void Stay_wait01f_Down() { Stay(0.5f); }
    void Stay_wait01f_bug() {
        // Nudges z to 15.1 over 0.1 s and moves on after the same 0.1 s, without touching
        // Foward_Support_Anime.
        Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
		wait(0.1f, () => {
			attack_next();
		});
    }

	//キャラアニメーションイベント	
	void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) 
	{
		// The tk2d animator calls this on frames that carry event info. Each clip group reads the
		// current frame's eventInfo and then plays the next clip, poses the held boomeran or
		// starts the throw. The boomeran attack is therefore a chain of M1, then M2, then M3,
		// driven entirely by these events.
		if(!GameOver)
		{
////基本アニメ////		
			if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
			{ 
	        	tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);//キャラフレーム取得
	       		if (frame.eventInfo == "Up_Start")  {
	            	// Up_Start moves the character to the front lane at z 2. Up_Start_Stay
	            	// switches to Run5 first.
	            	Up(2);
	        	}
	       		if (frame.eventInfo == "Up_Start_Stay") {
		            ani.AniSpriteAnimator.Play("Run5");
		            Up(2);
	        	}
		    	// Consumes Ray_flg, so repeated Ray_Cast frames show the effect only once per
		    	// Speed_Up.
		    	if (frame.eventInfo == "Ray_Cast" && Ray_flg == true)  { //キャストエフェクトフラグオン
		            Efect_Ray.SendMessage("EfectRay_Enabled_True");
		            Ray_flg = false;
		    	}
		    	if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1") {
		    		Manager.SendMessage("Back_shock_once");
		    	}
				if (frame.eventInfo == "Sound0") {	//足着音再生
					Manager.SendMessage("Sound_PlayAshi");
				}

			}
			
////ダブルブーメランアニメ////
        	if (clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1")
	        {
	        	tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
	         	// The M1 clips hand over to M2 and show the held boomeran. Both sides send OnSound
	         	// to Boomeran.
	         	if (frame.eventInfo == "Go_MotionL2") {	//左スローイング動作開始
	        		ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M2");
					Boomeran.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}

	         	if (frame.eventInfo == "Go_MotionR2") {//右スローイング動作開始
	        		
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2");
					Boomeran_R.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
         	}

            if (clip.name == "DoubleBoomeran_L-M2")
            {
	        	tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
		        // Each boopos event pins the held boomeran to a fixed pose for that frame of the
		        // M2 clip. The right side mirrors these x values.
		        if (frame.eventInfo == "boopos0") {
		         	Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
				}
				if (frame.eventInfo == "boopos1") {
					Boomeran.transform.position = new Vector3(-1f,-1.25f,14);
				}
				if (frame.eventInfo == "boopos2") {
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14);
				}
				if (frame.eventInfo == "boopos3") {
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14);
				}
				if (frame.eventInfo == "boopos4") {
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14);
				}
				if (frame.eventInfo == "boopos5") {
					Boomeran.transform.position = new Vector3(-1.05f,-1.3f,14);
				}
				if (frame.eventInfo == "Go_MotionL3") {//左ブーメラン発射アニメ開始
		        	ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3");
    		        // Hides the held boomeran and sets the launch pose: x 0, z 14, rotation 115,
    		        // scale 1.5. Throw_OnDisp in M3 shows the separate Throw sprite in the
    		        // meantime.
    		        Boomeran.renderer.enabled = false;
    		        Boomeran.transform.position = new Vector3(0, -2, 14);
    		        Boomeran.transform.rotation = Quaternion.Euler(0, 0, 115);
		            Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
				}
		        	
			}

            if (clip.name == "DoubleBoomeran_R-M2")
         	{
	        	tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "boopos0") {
		         	Boomeran_R.transform.position = new Vector3(1.05f,-0.19f,14);
				}
				if (frame.eventInfo == "boopos1") {
					Boomeran_R.transform.position = new Vector3(1f,-1.25f,14);
				}
				if (frame.eventInfo == "boopos2") {
					Boomeran_R.transform.position = new Vector3(1.05f,-1.25f,14);
				}
				if (frame.eventInfo == "boopos3") {
					Boomeran_R.transform.position = new Vector3(1.05f,-0.85f,14);
				}
				if (frame.eventInfo == "boopos4") {
					Boomeran_R.transform.position = new Vector3(1.05f,-1.35f,14);
				}
				if (frame.eventInfo == "boopos5") {
					Boomeran_R.transform.position = new Vector3(1.05f,-1.3f,14);
				}
				if (frame.eventInfo == "Go_MotionR3") {//右ブーメラン発射アニメ開始
		        	ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3");
    		        // Mirror of the left launch pose, with rotation 255.
    		        Boomeran_R.renderer.enabled = false;
    		        Boomeran_R.transform.position = new Vector3(0, -2, 14);
    		        Boomeran_R.transform.rotation = Quaternion.Euler(0, 0, 255);
		    		Boomeran_R.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
				}
			}
			
        	if (clip.name == "DoubleBoomeran_R-M3" || clip.name == "DoubleBoomeran_L-M3")
        	{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
		        if (frame.eventInfo == "Throw_OnDisp")
		        {
		            // Only BoomeranAtPos decides the side here, not the clip name, so it must
		            // still hold the value set when the throw began.
		            if (BoomeranAtPos == 0)
		            {
		                Throw.transform.renderer.enabled = true;
		            }
		            else
		            {
		                Throw_R.transform.renderer.enabled = true;
		            }
		        }
		 		
		        //ブーメラン投げる動き用の画像を非表示にする
		        if (frame.eventInfo == "Throw_Hidden")
		        {
                    Boomeran.SendMessage("OnSound2");
		            // Swaps the throw sprite for the flying boomeran and starts its flight.
		            // Boomeran_AniBack runs alongside it. The flight's last tween calls
		            // attack_next, which is how a DoubleBoomeran step ends.
		            if (BoomeranAtPos == 0)
		            {
		                Throw.transform.renderer.enabled = false;
		                Boomeran.transform.renderer.enabled = true;
		                StartCoroutine(Boomeran_Rotation_L());
		            }
		            else
		            {
		                Throw_R.transform.renderer.enabled = false;
		                Boomeran_R.transform.renderer.enabled = true;
		                StartCoroutine(Boomeran_Rotation_R());

		            }
		            StartCoroutine(Boomeran_AniBack());
		        }
		 	}
	    }
	}
//ジャンプ専用エフェクトアニメーションイベント 
    void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!GameOver)
        {
            if (clip.name == "Jump_Efect")
            {
                tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
                // The Jump_Stand frame of the jump effect restarts the character on the Jump_Stand
                // clip and tells JumpEfect to start fading.
                if (frame.eventInfo == "Jump_Stand")
                {
                    ani.AniSpriteAnimator.Stop();
                    ani.AniSpriteAnimator.Play("Jump_Stand");
                    JumpEfect.SendMessage("Transparent_Start");
                }
             }
        }
    }

//センターレーンチャージ
    void Punch_Center() { Camera_Pos = 0;}

//左レーンチャージ
    void Punch_Left() {Camera_Pos = 1;}

//右レーンチャージ
    void Punch_Right() {Camera_Pos = 2; }

//パンチ攻撃開始
    void Punch() { if(!GameOver){StartCoroutine(PunchStart()); }}

//パンチ攻撃開始
    public IEnumerator PunchStart()
    {
        if (!GameOver)
        {
            // At AnimeUp 2 the second leg takes 0.85 s and the third 0.25 s; at AnimeUp 4 they
            // take 0.75 s and 0.15 s. Punch_Down reuses this value minus 0.2.
            punch_yieldTime = 0.95f - AnimeUp * 0.05f;
            // The 1 s wind-up is fixed and does not scale with AnimeUp.
            yield return new WaitForSeconds(1.00f);
            ani.AniSpriteAnimator.Play("Punch");
            GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
            
            GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3.0f), false));
            
            GoTween retreat3 = Go.to (ani.transform, (punch_yieldTime - 0.6f), new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 10.0f), false));
        
            // The chain plays the moves in order: a 0.05 s lunge to z 1, a pullback to z 3, then a
            // shorter move to z 10. Nothing here calls attack_next; Punch_end does that.
            GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
        	chain.play();
        }
    }
//泥・エフェクト発生　3レーンに分けた
    void Punch_jimen(int Attack_Pos)
	{
		if(!GameOver)
		{	
			audio.clip = sound_hand;
			audio.Play();
	        	// The Attack_Pos parameter hides the field of the same name, so the lane passed in
	        	// goes straight to Send_Pos.
	        	Send_Pos = Attack_Pos;
	        
	        	// Mud and smoke are reset to their start pose (y -7, smoke at scale 0.15 and full
	        	// white) before being shown, so each hit plays the effect from the beginning.
	        	Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 1f);
	        	Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
				SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
				Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, 0f);
	        
	        	Mud.transform.renderer.enabled = true;
	        	Smoke.transform.renderer.enabled = true;
	        
	        	Mud.SendMessage("Mud_Punishing", Send_Pos);
	        	Smoke.SendMessage("Scale_Bigger", Send_Pos);
	 
	        	//アイテムを出現でき次の瞬間
		        wait(0.25f, () => {
	                if (Item_flg) {
	                    Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
	                    Item_flg = false;
	                }
	                // Only the upper three colliders are switched off here, unlike Collider_False,
	                // which also covers the bottom ones.
	                Collider_C.transform.collider.enabled = false;
	                Collider_L.transform.collider.enabled = false;
	                Collider_R.transform.collider.enabled = false;
	        	});
	}
}

//パンチ攻撃終了
    void Punch_end()
    {
        if (!GameOver)
        {
            Foward_Support_Anime = 0;
            attack_next();
        }
    }

//謎の下待機
    void Punch_Down()
    {
        if (!GameOver)
        {
            ani.AniSpriteAnimator.Play("Punch_Run_Back");
            // The duration reuses punch_yieldTime from the last PunchStart, minus 0.2; for
            // example, 0.65 s at AnimeUp 2.
            Go.to(ani.transform, (punch_yieldTime - 0.2f), new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
                .onComplete(theTween => 
                            {
                                Foward_Support_Anime = 3;
                                attack_next();
                            }));
        }
    }

//ブーメラン待機
    public IEnumerator Boomeran_AniBack()
    {
        // Retreats to z 21 in 0.45 s while the boomeran flies, then returns to z 15 in 0.15 s. It
        // neither reads AnimeUp nor calls attack_next.
        speed = 0.5f - (0.05f);
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21), false));
        yield return new WaitForSeconds(speed);
        speed = 0.15f;
        ani.AniSpriteAnimator.Play("Run15");
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false));
    }
//ダブルブーメラン攻撃起動
    void DoubleBoomeran() { if(!GameOver){StartCoroutine(DoubleBoomeran_Start());}}
    void DoubleBoomeran2() { if (!GameOver) { StartCoroutine(DoubleBoomeran_Start2()); } }
//ダブルブーメラン発動
    public IEnumerator DoubleBoomeran_Start()
    {
        BoomeranAtPos = Random.Range(0, 2);
        BoomeranAtPos = 1;
        if (BoomeranAtPos == 0)
        {
            ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
        }
        else
        {
            ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
        }
        // The 0.2 s wait only delays the end of the coroutine; the throw carries on through
        // animation events.
        yield return new WaitForSeconds(0.2f);
    }
    //ダブルブーメラン発動
    public IEnumerator DoubleBoomeran_Start2()
    {
        // Flips BoomeranAtPos and plays the other hand's M1 clip, so repeated calls alternate
        // sides.
        if (BoomeranAtPos == 0)
        {
            BoomeranAtPos = 1;
            ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
        }
        else
        {
            BoomeranAtPos = 0;
            ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
        }
        yield return new WaitForSeconds(0.2f);
    }
//ブーメラン物理演算
    public IEnumerator Boomeran_Rotation_L()
    {
        // Warning[3] carries the alarm sound. Warning[0], [1] and [2] are the lane marks for left,
        // centre and right, while Attack_Pos numbers the lanes centre 0, left 1, right 2.
        Warning[3].SendMessage("OnSound");
		armin_pos = Armin.transform.position;
		// Armin at x 2.0 fails the first two tests and gets lane 2, aimed at x 1.5. At x exactly
		// 1.25 it also gets lane 2. At x exactly -1.25 no branch matches, so Attack_Pos and
		// BoomeranPos keep their previous values.
		if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
			Attack_Pos = 0;
			BoomeranPos = 0.55f;
            Warning[1].transform.renderer.enabled=true;
        }
        else if (armin_pos.x < -1.25)
        {
            Attack_Pos = 1;
            BoomeranPos = -1.5f;
            Warning[0].transform.renderer.enabled=true;
        }
        else if (armin_pos.x > -1.25) {
            Attack_Pos = 2;
            BoomeranPos = 1.5f;
            Warning[2].transform.renderer.enabled = true;
        }

        // Each leg takes 0.25 s at AnimeUp 0 and 0.23 s at AnimeUp 4. The impact therefore comes
        // about two legs, roughly 0.5 s, after launch.
        boomeran_yieldTime = 0.25f - (AnimeUp * 0.005f);

        // First leg: the boomeran grows to scale 2 and turns while it travels to z 7.5.
        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
               .position(new Vector3(BoomeranPos, -4, 7.5f), false)
               .rotation(new Vector3(0, 0, 105), false)
               .scale(new Vector3(2f, 2f, 1f), false));

        // Waiting exactly as long as the tween makes each leg start as the previous one ends.
        yield return new WaitForSeconds(boomeran_yieldTime);

        // Impact leg. On reaching z 1 the warnings stop, the lane's collider opens if Collider_Flg
        // allows it, and mud and smoke fire in that lane.
        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
               .position(new Vector3(BoomeranPos, -4, 1.0f), false)
               .onComplete(c =>
               {
                   Warning[3].SendMessage("OffSound");
                   for (int c_cnt = 0; c_cnt <= 2; c_cnt++)
                   {
                       Warning[c_cnt].transform.renderer.enabled = false;
                   }

                   if (Attack_Pos == 0 && Collider_Flg == true) {
                       Collider_C.transform.collider.enabled = true;
                   }
                   else if (Attack_Pos == 1 && Collider_Flg == true) {
                       Collider_L.transform.collider.enabled = true;
                   }
                   else if (Attack_Pos == 2 && Collider_Flg == true) {
                       Collider_R.transform.collider.enabled = true;
                   }
                   
                   Send_Pos = Attack_Pos;
                   
                   Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 1f);
                   Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
                   SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
                   Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, 0f);
                   
                   Mud.transform.renderer.enabled=true;
                   Smoke.transform.renderer.enabled = true;
                   
                   Mud.SendMessage("Mud_Punishing",Send_Pos);
                   Smoke.SendMessage("Scale_Bigger",Send_Pos);
		        
		        // The hit window lasts 0.25 s. Bulet_gold then picks which item message Manager
		        // receives.
		        wait(0.25f, () => {
	                Collider_False();
	                if (Item_flg) {
	                    if (!Bulet_gold)
	                    {
	                        Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
	                        Item_flg = false;
	                    }
	                    else
	                    {
	                        Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
	                        Item_flg = false;
	                    }
	                }
		        });
		       }));
        yield return new WaitForSeconds(boomeran_yieldTime);

        // The final leg carries the boomeran on to z -5.5. It is then hidden and restored to its
        // held pose for the next throw. Setting row 2 and calling attack_next here is what moves
        // the queue on.
        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
               .position(new Vector3(BoomeranPos, -4, (-5.5f)), false)
               .onComplete(c =>
                           {
                               Boomeran.SendMessage("OffSound");
                               Boomeran.renderer.enabled=false;
                               Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14);
                               Boomeran.transform.rotation = Quaternion.Euler(0, 0, 70);
                                Boomeran.transform.localScale = new Vector3(1f, 1f, 1f);
                               Foward_Support_Anime = 2;
                               attack_next();                
                           }));
    }
//ブーメラン物理演算
    public IEnumerator Boomeran_Rotation_R()
    {
        // Mirror of Boomeran_Rotation_L for Boomeran_R. The centre lane aims at x -0.55 instead of
        // 0.55, and the rotations use 245 and 290.
        Warning[3].SendMessage("OnSound");
		armin_pos = Armin.transform.position;
		if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
			Attack_Pos = 0;
			BoomeranPos = -0.55f;
            Warning[1].transform.renderer.enabled=true;
        }
        else if (armin_pos.x < -1.25)
        {
            Attack_Pos = 1;
            BoomeranPos = -1.5f;
            Warning[0].transform.renderer.enabled=true;
        }
        else if (armin_pos.x > -1.25) {
            Attack_Pos = 2;
            BoomeranPos = 1.5f;
            Warning[2].transform.renderer.enabled = true;
        }

        boomeran_yieldTime = 0.25f - (AnimeUp * 0.005f);//攻撃速さを変える

        Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
               .position(new Vector3(BoomeranPos, -4, 7.5f), false)
               .rotation(new Vector3(0, 0, 245), false)
               .scale(new Vector3(2f, 2f, 1f), false));

        yield return new WaitForSeconds(boomeran_yieldTime);

        Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
               .position(new Vector3(BoomeranPos, -4, 1.0f), false)
               .onComplete(c =>
               {
                   Warning[3].SendMessage("OffSound");
                   for (int c_cnt = 0; c_cnt <= 2; c_cnt++)
                   {
                       Warning[c_cnt].transform.renderer.enabled = false;
                   }

                   if (Attack_Pos == 0 && Collider_Flg == true) {
                       Collider_C.transform.collider.enabled = true;
                   }
                   else if (Attack_Pos == 1 && Collider_Flg == true) {
                       Collider_L.transform.collider.enabled = true;
                   }
                   else if (Attack_Pos == 2 && Collider_Flg == true) {
                       Collider_R.transform.collider.enabled = true;
                   }

                   Send_Pos = Attack_Pos;
                   
                   Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 1f);
                   Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
                   SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                   Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, 0f);
                   
                   Mud.transform.renderer.enabled = true;
                   Smoke.transform.renderer.enabled = true;
                   
                   Mud.SendMessage("Mud_Punishing",Send_Pos);
                   Smoke.SendMessage("Scale_Bigger",Send_Pos);
		        
		        wait (0.25f, () => {
		        	Collider_False();
	                if (Item_flg) {
	                    if (!Bulet_gold)
	                    {
	                        Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
	                        Item_flg = false;
	                    }
	                    else
	                    {
	                        Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
	                        Item_flg = false;
	                    }
	                }
		         });
               }));
		        
        yield return new WaitForSeconds(boomeran_yieldTime);

        Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
               .position(new Vector3(BoomeranPos, -4, (-5.5f)), false)
               .onComplete(c =>
                           {
                               Boomeran.SendMessage("OffSound");
                               Boomeran_R.renderer.enabled = false;
                               Boomeran_R.transform.position = new Vector3(-1.05f, -0.19f, 14);
                               Boomeran_R.transform.rotation = Quaternion.Euler(0, 0, 290);
                               Boomeran_R.transform.localScale = new Vector3(1f, 1f, 1f);
                               Foward_Support_Anime = 2;
                               attack_next();
                           }));
    }

    //アニメスピードアップ
    void Speed_Up()
    {
        // Allows levels 0 to 4: at 3 the test passes and AnimeUp becomes 4, and after that further
        // calls do nothing. The camera receives every new level.
        if (AnimeUp <= 3) {
            AnimeUp++;
            Ray_flg = true;
            Camera.main.SendMessage("AnimeSpeed",AnimeUp);

        }
    }
    //アニメスピードダウン
    void Speed_Down()
    {
        // Stops at 0.
        if (AnimeUp > 0){
            AnimeUp--;
            Camera.main.SendMessage("AnimeSpeed",AnimeUp);
        }
    }

    //クリアフラグ
    void Clear()
    {
        // Clear_flg is acted on at the next attack_next, so the current step finishes first.
        Clear_flg = true;
        Collider_Flg = false;
    }
    //フィーバーフラグ途中
    void Fiver_Start() {
        // Like Clear, this only takes effect at the next attack_next. Colliders stay off until
        // Fiver_End turns them back on.
        Support = true;
        Collider_Flg = false;
    }
    //フィーバーフラグ終了
	void Fiver_End() {
        FiverTime = false;
        Collider_Flg = true;
        // After 3 s the whole intro runs again, which queues a fresh attacks0 cycle through
        // ani_attack.
        wait(3, () =>
              {
                  Start_Animation();
              });
    }
    //ショットボタン
    void ShotBtnPush()
    {
        shotbtn_cnt++;
        // Because of the equality test, only the third press triggers Clear; later presses do
        // nothing.
        if (shotbtn_cnt == 3) {
            Clear();
        }
    }
    //アイテムをとったらアイテムを出現できるように
    void Item_Come() {
        Item_flg = true;
    }

    //コルーチンで秒数　経ったらメソッド実行
    private void wait(float sec, System.Action cb)
    {
        // The callback runs on a coroutine of this component, so it stops if the GameObject is
        // deactivated or the component is destroyed before the delay ends.
        StartCoroutine(myWaitForSeconds(sec, cb));
    }

    private IEnumerator myWaitForSeconds(float sec, System.Action cb)
    {
        yield return new WaitForSeconds(sec);
        if (cb != null)
        {
            cb();
        }
    }
    //クリア時明るく
    public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            // aTime rises at half the real rate, so reaching sec = 2 takes about 4 s. While the
            // ratio is 0.4 or less, the loop neither yields nor recolours, so it runs within the
            // first frame until the ratio passes 0.4. The visible change from 0.4 to full white
            // then takes about 2.4 s, and alpha is kept throughout.
            aTime += Time.deltaTime / 2;
            if (aTime / sec > 0.4f)
            {
                sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
                yield return 0;
            }
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }

    //クリア時暗く
    public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        // aTime also rises at half the real rate, so over about 1 s the RGB values fall from 1 to
        // roughly 0.5, and alpha is kept.
        while (aTime < 0.5f)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }
}
