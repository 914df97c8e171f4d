/*
 * Drives one character through a repeating scripted routine: a boomerang throw, waits, and forward
 * and back runs along the z axis. attack_setup loads one row of method names into
 * attack_set_array, and attack_next calls the next name through Invoke. Each step calls
 * attack_next again when its tween, wait or animation event finishes, so the routine is a chain of
 * callbacks rather than a loop. The Support and Clear_flg flags, set by Fiver_Start and Clear,
 * swap the next row for a support or clear row, and Support_Anime or Clear_Anime then decide what
 * runs when that row ends. tk2d frame events and Go tweens do the timing, and other objects are
 * reached only through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ani_Controller_3men : MonoBehaviour
{
    //------コンポーネント
    private Ani ani;
    private Shadow shadow;
    private Ani_jump_efect jumpefect;
    //------オブジェクトの要素
    private string[][] attacks0 = new string[][]{
			new string[]{   "Boomeran_Animetion",
							"Stay_wait2f"
						} };
    //---------------------Support
    private string[][] attacks_no = new string[][]{
		new string[]{	 	"Down_Support",
							"Stay_wait5f"
						},
        new string[]{       "Jump_Down_Support",
							"Stay_wait5f"
                        },
        new string[]{       "Stay_wait5f"},
		new string[]{		"Stay_wait5f_Down"}
		};

    //---------------------Clear
    private string[][] attacks_clear = new string[][]{
		new string[]{		"Down_Support",
							"Stay_wait01f"
						},
        new string[]{       "Jump_Down_Support",
							"Stay_wait01f"
                        },
        new string[]{		"Stay_wait01f"},
		new string[]{		"Stay_wait01f_Down"},
		new string[]{		"Stay_wait01f_bug"}
        };
    private int Attack_Pos;
    private int Attack_Cnt;
    /// <summary>
    /// Argument sent with SendMessage to the impact effects and to Manager. It is 5 at the
    /// boomerang impact, then 0, 1 or 2 for Bullet_Lift_Came.
    /// </summary>
    public int Send_Pos;
    /// <summary>
    /// Speed level kept in 0..4 by Speed_Up and Speed_Down. Higher values shorten the Up run and
    /// the boomerang flight.
    /// </summary>
    public int AnimeUp;
    /// <summary>
    /// While false, the boomerang impact enables no colliders and spawns no mud, smoke or item.
    /// Clear and Fiver_Start clear it; Fiver_End sets it again.
    /// </summary>
    public bool Collider_Flg = true;
    private int Attack_Num;
    private int Camera_Pos;
    /// <summary>
    /// Counts Loop_cnt events in Boomeran_Motion2. The fourth event switches to Boomeran_Motion3
    /// and resets it to 0.
    /// </summary>
    public int Boomeran_Cnt;
    public float speed;
    public float speed_up;
    public float jump_speed;
    public float jump_yieldTime;
    public float punch_yieldTime;
    public float boomeran_yieldTime;
    public float shadow_speed;
    public float jump_change_speed;
    public Vector2 armin_pos;
    public Vector3 Boomeran_pos;
    //------オブジェクト参照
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
    /// Entries 0 to 2 are shown and hidden around the boomerang flight, and entry 3 only receives
    /// the sound messages, so the array needs at least four elements.
    /// </summary>
    public GameObject[] Warning;
    public AudioClip sound_jump;
    public AudioClip sound_fall;
    public AudioClip sound_hand;
    public AudioClip sound_come;

    //ゲームオーバー判定
    bool GameOver;
    //フィーバータイム中
    public bool FiverTime;
    //Supportカード
    public bool Support;
    //アニメーション中
    public bool Support_Anime;
    //ビームのポジションチェンジ
    public bool Ray_flg;
    //クリアー確定
    public bool Clear_flg;
    //クリアーアニメーション中
    public bool Clear_Anime;
    //クリアーロゴアニメーション中
    public bool Clear_Logo;
    public bool Item_flg;
    public int Foward_Support_Anime;
    //攻撃ボタンを3回押したかどうか
    public int shotbtn_cnt;
    /// <summary>
    /// Queue of method names for the current row, and now_attack_point is the index of the next one
    /// to invoke.
    /// </summary>
    public ArrayList attack_set_array;
    public int now_attack_point;

    /// <summary>
    /// Start dereferences ani and jumpefect, so these setters must have run before Start.
    /// </summary>
    private void setAni(Ani o) { ani = o; }
    private void setShadow(Shadow o) { shadow = o; }
    private void setAni_jump_efect(Ani_jump_efect o) { jumpefect = o; }
    void Start()
    {
        //時間の速さを通常
        Time.timeScale = 1f;
        attack_set_array = new ArrayList();
        // Plain assignment rather than +=, so this handler replaces any handler already set on the
        // animator.
        ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
        jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
        //Boomeranのポジションの初期化
        Boomeran_pos = Boomeran.transform.position;
        Start_Animation();
    }
    /// <summary>
    /// Timeline from the start: run clip and fade-in at once, a tween to z 15 after 1 s that takes
    /// 2 s, then the first attack cycle 1 s after the tween ends, about 4 s in all.
    /// </summary>
    void Start_Animation()
    {
        if (!GameOver)
        {
            //走るアニメーション
            ani.AniSpriteAnimator.Play("Run15");
            // The callback is empty, so nothing waits on the fade; the movement below is timed
            // independently.
            StartCoroutine(GoRGBA255(ani.AniSprite, 2f,()=>
            {
            }));
            wait(1f, ()=>{
                Go.to(ani.transform, 2f, new GoTweenConfig()
                    .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false)
                                        .onComplete(theTween =>
                {
                    wait(1f, () =>
                    {
                        //画面のアタックスタート
                        ani_attack();
                    });
                })
                    );
            });
        }
        
    }
    /// <summary>
    /// Runs the character back to z 43 and darkens it. It schedules no attack, so the routine stays
    /// idle until something else restarts it.
    /// </summary>
    void FeverEnd_Animation()
    {
        if (!GameOver)
        {
            //走るアニメーション
            ani.AniSpriteAnimator.Play("Run15");
            wait(1f, () =>
            {
                Go.to(ani.transform, 2f, new GoTweenConfig()
                    .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f), false));
                StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () =>
                {

                }));
            }
                    );
        }
    }
    //クリアアニメーション
    void Clear_Animation()
    {
        // Reached from attack_next once the clear row has finished. It ends the routine: the
        // character runs to z 43, dims, and 2 s later Manager gets Clear_moji.
        if (!GameOver)
        {
            // Keeps a boomerang still in flight from enabling colliders during the exit.
            Collider_Flg = false;
            //走るアニメーション
            ani.AniSpriteAnimator.Play("Run15");
            wait(1f, () =>
            {
                Go.to(ani.transform, 2f, new GoTweenConfig()
                    .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f), false));
                StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () =>
                {
                }));
                wait(2f, () =>
                {
                    Manager.SendMessage("Clear_moji");

                });
            }
                    );
        }
    }
    //攻撃アニメーション
    void ani_attack()
    {
        // In the support and clear branches, attack_setup already calls attack_next, which moves
        // now_attack_point to 1. The check then skips, so the first step is not started twice.
        if (!GameOver)
        {
            attack_setup();
            if (now_attack_point == 0) attack_next();
        }
    }
    /// <summary>
    /// Rebuilds the queue from scratch each time. Clear_flg takes priority over Support, and either
    /// flag is consumed here, so its row plays only once.
    /// </summary>
    void attack_setup()
    {
        if (!GameOver)
        {
            attack_set_array.Clear();
            now_attack_point = 0;
            if (!Clear_flg)
            {
                if (!Support)
                {
                    // Every AnimeUp level loads an attack from attacks0.
                    if (AnimeUp >= 0)
                    {
                        // Appending a whole row queues, for example, Boomeran_Animetion then
                        // Stay_wait2f, so Count becomes 2.
                        string[] attack_dates = attacks0[Random.Range(0, attacks0.Length)];
                        foreach (string date in attack_dates)
                        {
                            attack_set_array.Add(date);
                        }
                    }
                }
                else
                {
                    // Clearing Support before attack_next matters, because attack_next reroutes to
                    // attack_setup while Support is still true.
                    Support = false;
                    Support_Anime = true;
                    // Foward_Support_Anime selects the row. Up and Down set it to 0 or 3,
                    // Boomeran_Rotation sets it to 2 and Stay sets it to 4. attacks_no has rows 0
                    // to 3, so Stay's 4 takes its last row; attacks_clear has rows 0 to 4.
                    string[] attack_dates = attacks_no[Mathf.Min(Foward_Support_Anime, attacks_no.Length - 1)];
                    foreach (string date in attack_dates)
                    {
                        attack_set_array.Add(date);
                    }
                    attack_next();
                    return;
                }
            }
            else
            {
                // Clear_flg is cleared for the same reason. Clear_Anime stays set until the clear
                // row ends and attack_next runs Clear_Animation.
                Clear_flg = false;
                Clear_Anime = true;
                string[] attack_dates = attacks_clear[Foward_Support_Anime];
                foreach (string date in attack_dates)
                {
                    attack_set_array.Add(date);
                }
                attack_next();
                return;
            }
        }
    }
    /// <summary>
    /// Called once at the start of a row and then once by each step when it finishes. A pending
    /// Clear_flg or Support abandons the rest of the current row and loads the special row instead.
    /// </summary>
    void attack_next()
    {
        if (!GameOver)
        {
            if (!Clear_flg)
            {
                if (!Support)
                {
                    // Row finished. For example, with Count 2, after Boomeran_Animetion and
                    // Stay_wait2f have both called back, the pointer is 2 and a normal cycle
                    // starts over through ani_attack.
                    if (now_attack_point == attack_set_array.Count)
                    {
                        if (!Clear_Anime)
                        {
                            if (!Support_Anime)
                            {
                                ani_attack();
                            }
                            else
                            {
                                // End of a support row: control passes to Helper_Manager, and
                                // nothing here schedules another attack, so the chain stops until
                                // Fiver_End calls Start_Animation.
                                Helper_Manager.SendMessage("Wire_Action");
                                Support_Anime = false;
                            }
                        }
                        else
                        {
                            Clear_Animation();
                            Clear_Anime = false;
                        }
                    }
                    else
                    {
                        string attack_data = ((string)attack_set_array[now_attack_point]);
                        // Invoke calls by name with no arguments, which is why every entry in the
                        // tables is a parameterless wrapper.
                        Invoke(attack_data, 0f);
                        // The pointer moves past this entry so that the step's own callback to
                        // attack_next reads the following entry.
                        now_attack_point++;
                    }
                }
                else
                {
                    attack_setup();
                    return;
                }
            }
            else
            {
                attack_setup();
                return;
            }
        }
    }
    //---------Animation 
    //Collider判定を外す
    void Collider_False()
    {
        // Turns off all six hit colliders, both the bottom ones that the boomerang impact enables
        // and the others.
        Collider_C_Bottom.transform.collider.enabled = false;
        Collider_L_Bottom.transform.collider.enabled = false;
        Collider_R_Bottom.transform.collider.enabled = false;
        Collider_C.transform.collider.enabled = false;
        Collider_L.transform.collider.enabled = false;
        Collider_R.transform.collider.enabled = false;
    }
    //Up
    //横mapのアップのアニメーション
    void Up(float upkyori)
    {
        if (!GameOver)
        {
            if (FiverTime == false)
            {
                // Example: with AnimeUp 0, speed_up is 1.5; moving from z 15 to 2 gives 13 ×
                // 0.023076924 ≈ 0.3, divided by 1.5 = 0.2 s. With AnimeUp 4, speed_up is 2.5 and
                // the tween takes 0.12 s.
                speed_up = 1.5f + AnimeUp * 0.25f;
                speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
                Go.to(ani.transform, speed, new GoTweenConfig()
                    .position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false)
                    .onComplete(theTween =>
                {
                    // Finishing at the front sets row 0 as the next support or clear row, then the
                    // chain continues.
                    Foward_Support_Anime = 0;
                    attack_next();
                })
                    );
            }
        }
    }
    //プレイヤーのスタートポジション配置
    void UpPlayer()
    {
        if (!GameOver)
        {
            if (FiverTime == false)
            {
                audio.clip = sound_come;
                audio.Play();
                // Chooses the clip whose frame events trigger the move forward. Run_Up is used
                // from z 15 or farther and Run_Stay from nearer positions.
                if (ani.transform.position.z >= 15f)
                {
                    ani.AniSpriteAnimator.Play("Run_Up");
                }
                else
                {
                    ani.AniSpriteAnimator.Play("Run_Stay");
                }
            }
        }
    }

    //Down
    //横mapのダウンのアニメーション
    void Down(float downPosition) {
        if (!GameOver)
        {
            // Duration is 1/13 s per unit: from z 2 to 15 it is 13 × 0.07692308 ≈ 1 s, and from 2
            // to 10 it is about 0.62 s.
            speed = (downPosition - ani.transform.position.z) * 0.07692308f;
            Go.to(ani.transform, speed, new GoTweenConfig()
                    .position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition), false)
                                        .onComplete(theTween =>
                                {
                                    // Exact float comparison against the target passed in. Any
                                    // target other than 15 or 10 leaves Foward_Support_Anime
                                    // unchanged.
                                    if (downPosition == 15f)
                                    {
                                        Foward_Support_Anime = 3;
                                    }
                                    else if (downPosition == 10f)
                                    {
                                        Foward_Support_Anime = 0;
                                    }
                                    attack_next();
                                })
                                            );
        }
    }
    void Down_Support() {
        if (!GameOver)
        {
            //Down_Support
            speed = (15f - ani.transform.position.z) * 0.07692308f;
            ani.AniSpriteAnimator.Play("Run_Back");
            Go.to(ani.transform, speed, new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false)
                                    .onComplete(theTween =>
                                {
                                    attack_next();
                                })
                                        );
        }
    }
    //pos15のダウンのアニメーション
    void Down15()
    {
        if (!GameOver)
        {
            // Down starts the tween first. The clip set right after replaces the clip playing
            // during the move.
            Down(15f);
            ani.AniSpriteAnimator.Play("Run_Back");
        }
    }
    //pos10のダウンのアニメーション
    void Down10()
    {
        if (!GameOver)
        {
            Down(10f);
            ani.AniSpriteAnimator.Play("Run5");
        }
    }
    //Stay
    void Stay(float wait_num)
    {
        if (!GameOver)
        {
            // Exact comparison: a z of 15.1, which Stay_wait01f_bug leaves behind, plays Run5.
            if (ani.transform.position.z == 15)
            {
                ani.AniSpriteAnimator.Play("Run15");
            }
            else
            {
                ani.AniSpriteAnimator.Play("Run5");
            }
            wait(wait_num, () =>
            {
                // Any stay marks row 4 as the next support or clear row. In attacks_no this is
                // clamped to row 3.
                Foward_Support_Anime = 4;
                attack_next();
            });
        }
    }
    //------------Wait_time_module------------
    //Stayを使った待機
    void Stay_wait03f() {
        Stay(0.3f);
    }
    void Stay_wait05f()
    {
        Stay(0.5f);
    }
    void Stay_wait1f()
    {
        Stay(1f);
    }
    void Stay_wait2f()
    {
        Stay(2f);
    }
    void Stay_wait5f()
    {
        // The clip set here is overridden at once when Stay picks Run15 or Run5 by position.
        ani.AniSpriteAnimator.Play("Run15");
        Stay(5f);
    }
    void Stay_wait5f_Down()
    {
        Stay(5f);
    }
    /// <summary>
    /// Waits 0.5 s, the same as Stay_wait05f, but forces Run15 first.
    /// </summary>
    void Stay_wait01f()
    {
        ani.AniSpriteAnimator.Play("Run15");
        Stay(0.5f);
    }
    void Stay_wait01f_Down()
    {
        Stay(0.5f);
    }
    void Stay_wait01f_bug()
    {
        // Moves z to 15.1 and continues after the same 0.1 s, without touching
        // Foward_Support_Anime.
        Go.to(ani.transform, 0.1f, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
        wait(0.1f, () =>
        {
            attack_next();
        });
    }
    //------------Wait_time_module------------
    ////AnimationEvent
    void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!GameOver)
        {
            //--前後移動用アニメーションイベント
            if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
            {
                var hitFrame = clip.GetFrame(frameNo);
                // Up_Start and Up_Start_Stay both start the run to z 2, whose completion continues
                // the attack chain.
                if (hitFrame.eventInfo == "Up_Start")
                {
                    //上がる演出/指定のマップ分、距離を見て速さを決める
                    Up(2f);
                }
                if (hitFrame.eventInfo == "Up_Start_Stay")
                {
                    //RunAni変更
                    ani.AniSpriteAnimator.Play("Run5");
                    Up(2f);
                }
                // Ray_flg is set by Speed_Up, so the ray effect is enabled once per speed
                // increase, on the next Ray_Cast frame.
                if (hitFrame.eventInfo == "Ray_Cast")
                {
                    if (Ray_flg)
                    {
                        Efect_Ray.SendMessage("EfectRay_Enabled_True");
                        Ray_flg = false;
                    }
                }
                //ビームを打った時に背景をシェイク
                if (hitFrame.eventInfo == "Shock_H0" || hitFrame.eventInfo == "Shock_H1")
                {
                    Manager.SendMessage("Back_shock_once");

                }
                if (hitFrame.eventInfo == "Sound0")
                {
                    Manager.SendMessage("Sound_PlayAshi");
                }
            }
            #region ブーメランアニメーション
            // Boomerang sequence: Motion1 hands off to Motion2, Motion2 loops until Loop_cnt has
            // fired four times, and Motion3 launches the thrown boomerang.
            if (clip.name == "Boomeran_Motion1")
            {
                //---Boomeranアニメーション
                var hitFrame = clip.GetFrame(frameNo);
                if (hitFrame.eventInfo == "Go_Motion2")
                {
                    ani.AniSpriteAnimator.Play("Boomeran_Motion2");
                    Boomeran.transform.renderer.enabled = true;
                    Boomeran.SendMessage("OnSound");
                }
            }
            if (clip.name == "Boomeran_Motion2")
            {
                //----------ブーメランのポジション変更
                var hitFrame = clip.GetFrame(frameNo);
                // Each boopos event places the in-hand boomerang at a fixed point at z 14 for that
                // frame.
                if (hitFrame.eventInfo == "boopos0")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
                }
                if (hitFrame.eventInfo == "boopos1")
                {
                    Boomeran.transform.position = new Vector3(-1.00f, -1.25f, 14f);
                }
                if (hitFrame.eventInfo == "boopos2")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -1.25f, 14f);
                }
                if (hitFrame.eventInfo == "boopos3")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -0.85f, 14f);
                }
                if (hitFrame.eventInfo == "boopos4")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -1.35f, 14f);
                }
                if (hitFrame.eventInfo == "boopos5")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -1.30f, 14f);
                }
                // Counts 0→1→2→3 on the first three events. The fourth switches clips and hides
                // the in-hand boomerang.
                if (hitFrame.eventInfo == "Loop_cnt")
                {
                    if (Boomeran_Cnt < 3)
                    {
                        Boomeran_Cnt++;
                    }
                    else
                    {
                        // Puts the boomerang in its launch pose (0, -2, 14), rotated 115°, at
                        // scale 1.5, for the flight Boomeran_Rotation starts.
                        ani.AniSpriteAnimator.Play("Boomeran_Motion3");
                        Boomeran_Cnt = 0;
                        Boomeran.transform.renderer.enabled = false;
                        Boomeran.transform.position = new Vector3(0f, -2f, 14f);
                        Boomeran.transform.rotation = Quaternion.Euler(0f, 0f, 115f);
                        Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                    }
                }
            }
            if (clip.name == "Boomeran_Motion3")
            {

                var hitFrame = clip.GetFrame(frameNo);
                if (hitFrame.eventInfo == "Throw_OnDisp")
                {
                    Throw.transform.renderer.enabled = true;
                }
                if (hitFrame.eventInfo == "Throw_Hidden")
                {
                    Boomeran.SendMessage("OnSound2");
                    Throw.transform.renderer.enabled = false;
                    Boomeran.transform.renderer.enabled = true;
                    // Both coroutines run at once: the boomerang flies toward the camera while the
                    // character steps back to z 21 and returns.
                    StartCoroutine(Boomeran_Rotation());
                    StartCoroutine(Boomeran_AniBack());
                }
            }

            #endregion
        }
    }
    //JumpEfect用
    void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!GameOver)
        {
            if (clip.name == "Jump_Efect")
            {
                var hitFrame = clip.GetFrame(frameNo);
                if (hitFrame.eventInfo == "Jump_Stand")
                {
                    // Stop before Play so the Jump_Stand clip restarts from its first frame.
                    ani.AniSpriteAnimator.Stop();
                    ani.AniSpriteAnimator.Play("Jump_Stand");
                    JumpEfect.SendMessage("Transparent_Start");
                }
            }
        }
    }
    //-----------Animation_module---------
    //--------1.攻撃種類の模索
    //------------2.Punchのパターン模索
    void Punch_Center()
    {
        // Punch_Center, Punch_Left and Punch_Right only record a camera position of 0, 1 or 2 and
        // do not call attack_next.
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
    void Boomeran_Animetion()
    {
        if (!GameOver)
        {
            StartCoroutine(Boomeran_Start());
        }
    }
    //------3.Aniamtionの再生
    //--------------------------Boomeran
    public IEnumerator Boomeran_Start()
    {
        yield return new WaitForSeconds(1);
        ani.AniSpriteAnimator.Play("Boomeran_Motion1");
    }
    //ブーメラン終了後の動き
    public IEnumerator Boomeran_AniBack()
    {
        // 0.45 s back to z 21, then 0.15 s forward to z 15. The WaitForSeconds equals the first
        // tween's length, so the second starts as the first ends.
        speed = 0.150f * 3;
        Go.to(ani.transform, speed, new GoTweenConfig()
                                    .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21f), false));
        yield return new WaitForSeconds(speed);
        speed = 0.15f;
        ani.AniSpriteAnimator.Play("Run15");
        Go.to(ani.transform, speed, new GoTweenConfig()
                                    .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false));
    }
    public IEnumerator Boomeran_Rotation()
    {
        // Three tween stages of equal length carry the boomerang from z 14 to 7.5, then to 1, then
        // to -5.5. Each wait equals the stage length, so the stages run back to back.
        Warning[3].SendMessage("OnSound");
        for (int i = 0; i <= 2; i++)
        {
            Warning[i].transform.renderer.enabled = true;
        }
        // With AnimeUp 0 each stage takes 0.4 s; with AnimeUp 4 it takes 0.38 s.
        boomeran_yieldTime = 0.4f - AnimeUp * 0.005f;
        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
                                               .position(new Vector3(0f, -4f, 7.5f), false)
                                               .rotation(new Vector3(0f, 0f, 147.5f), false)
                                               .scale(new Vector3(2f, 2f, 1f), false));
        yield return new WaitForSeconds(boomeran_yieldTime);

        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
                                               .position(new Vector3(0f, -6f, 1f), false)
                                               .rotation(new Vector3(0f, 0f, 180f), false)
                                                .onComplete(c =>
                {
                    Warning[3].SendMessage("OffSound");
                    for (int i = 0; i <= 2; i++)
                    {
                        Warning[i].transform.renderer.enabled = false;
                    }
                    // Impact at z 1. The bottom colliders are live for 0.25 s, then Collider_False
                    // turns off all six.
                    if (Collider_Flg)
                    {
                        Collider_C_Bottom.collider.enabled = true;
                        Collider_L_Bottom.collider.enabled = true;
                        Collider_R_Bottom.collider.enabled = true;
                        Send_Pos = 5;
                        Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
                        SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
                        Mud2.transform.renderer.enabled = true;
                        Smoke.transform.renderer.enabled = true;
                        Mud2.SendMessage("Mud_Punishing2", Send_Pos);
                        Smoke.SendMessage("Scale_Bigger", Send_Pos);
                        wait(0.25f, () =>
                        {
                            Collider_False();
                            if (Item_flg)
                            {
                                armin_pos = Armin.transform.position;
                                // Random.Range with ints excludes the maximum, so inside the band
                                // Send_Pos is 1 or 2; outside it is 0.
                                if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
                                {
                                    Send_Pos = Random.Range(1, 3);
                                }
                                else
                                {
                                    Send_Pos = 0;
                                }
                                Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
                                Item_flg = false;
                            }
                        });
                    }
                })
                                            );

        yield return new WaitForSeconds(boomeran_yieldTime);
        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
                                               .position(new Vector3(0f, -8f, -5.5f), false)
                                               .onComplete(c =>
                {
                    Boomeran.SendMessage("OffSound");
                    Boomeran.renderer.enabled = false;
                    //ブーメラン元位置に返す
                    Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
                    Boomeran.transform.rotation = Quaternion.Euler(0f, 0f, 70f);
                    Boomeran.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                    // Setting row 2 and calling attack_next here ends the Boomeran_Animetion step,
                    // so the next queued step starts.
                    Foward_Support_Anime = 2;
                    attack_next();
                })
                                            );
    }
    //--------------------------Boomeran
    //-----------Animation_module---------
    void Speed_Up()
    {
        // The check is <= 3, so AnimeUp stops at 4. Each increase also arms one ray effect.
        if (AnimeUp <= 3)
        {
            AnimeUp++;
            Ray_flg = true;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }
    void Speed_Down()
    {
        // AnimeUp never drops below 0, and the camera is only told about actual changes.
        if (AnimeUp > 0)
        {
            AnimeUp--;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }
    void Clear()
    {
        // Takes effect at the next attack_next or attack_setup, which drops the rest of the
        // current row.
        Clear_flg = true;
        Collider_Flg = false;
    }
    void Fiver_Start()
    {
        // Like Clear, this only takes effect when the chain next reaches attack_next or
        // attack_setup.
        Support = true;
        Collider_Flg = false;
    }
    void Fiver_End()
    {
        // Restarts the routine from the entry run 3 s later, since a finished support row leaves
        // the chain stopped.
        FiverTime = false;
        Collider_Flg = true;
        wait(3f, () =>
        {
            Start_Animation();
        });
    }
    void ShotBtnPush()
    {
        shotbtn_cnt++;
        // Only the third press calls Clear; later presses keep counting and do nothing.
        if (shotbtn_cnt == 3)
        {
            Clear();
        }
    }
    void Item_Come()
    {
        // Consumed at the next boomerang impact that has Collider_Flg set.
        Item_flg = true;
    }
    
    //--------Coroutine----

    //---------共通waitメソッド
    void wait(float sec, System.Action cb)
    {
        StartCoroutine(myWaitForSeconds(sec, cb));
    }
    //---------共通waitメソッド

    IEnumerator myWaitForSeconds(float sec, System.Action cb)
    {
        yield return new WaitForSeconds(sec);
        if (cb != null) cb();
    }

    public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
    {
        // aTime grows by half of deltaTime, so sec = 2 takes about 4 s of game time to reach full
        // brightness. Alpha is kept as it is.
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            // The loop yields only inside this branch. It therefore runs within the first frame
            // until the ratio passes 0.4, and the visible fade begins at about 0.4 brightness.
            if (aTime / sec > 0.4f)
            {
                sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
                yield return 0;
            }
        }
        if (cb != null) cb();
        yield return 0;
    }

    public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
        {
            float aTime = 0f;
            // The bound is fixed at 0.5, so with half-deltaTime steps this runs about 1 s of game
            // time and darkens RGB from 1 to about 0.5, whatever sec is.
            while (aTime < 0.5f)
            {
                aTime += Time.deltaTime / 2;
                sprite.color = new Color(1f-aTime, 1f-aTime, 1f-aTime, sprite.color.a);
                yield return 0;
            }
            if (cb != null) cb();
            yield return 0;
        }
} 
