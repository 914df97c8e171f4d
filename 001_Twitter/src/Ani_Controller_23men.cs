/*
 * Drives one enemy character through scripted attack sequences. A list of step names is rolled
 * from attacks0, and attack_next runs the steps one by one by name through Invoke. Each step calls
 * attack_next again only when it finishes, through a tween's onComplete, a wait callback or a tk2d
 * animation-frame event, so the chain moves forward as each step completes. When a list runs out a
 * new one is rolled, unless the Support or Clear flags switch it to a short closing list from
 * attacks_no or attacks_clear, chosen by Foward_Support_Anime, which each step sets to record
 * where it left the character. Attacks tween ani along z, light Warning markers for a lane picked
 * from Armin's x, open hit colliders for a short window, and spawn mud, smoke and at most one
 * bullet pickup per Item_flg. AnimeUp (0 to 4) shortens most timings, and GameOver stops every
 * step, which also ends the chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Needs an AudioSource on the same object, because every sound goes through the audio property.
/// The ani, shadow, jumpefect, Flash and human_efect references come only from the private set
/// methods, and Start uses ani, jumpefect and Flash at once, so those three must be set before
/// Start runs.
/// </summary>
public class Ani_Controller_23men : MonoBehaviour
{
    /// <summary>
    /// The character sprite that all movement tweens act on. Its z is 15 at rest between attacks,
    /// drops to 1 through 4 during punches, goes to 2 for the rush and to 43 on the exit runs.
    /// </summary>
    private Ani ani;
    private Shadow shadow;
    private Ani_jump_efect jumpefect;
    private Charged_Flash Flash;
    private Ani_Human_Efect human_efect;
    /// <summary>
    /// Lane of the current hit: 0 centre, 1 left and 2 right for punches (from Armin's x), or 3 and
    /// 4 for jump landings at x = 1 and x = -1. anim_fall and Jump_jimen read it after the jump has
    /// set it.
    /// </summary>
    private int Attack_Pos;
    /// <summary>
    /// Arm chosen by DoublePunchStart (0 or 1). DoublePunch2 reads it and plays the other arm, so
    /// the two punches of a double punch always alternate.
    /// </summary>
    private int PunchAtPos;
    /// <summary>
    /// Lane value forwarded with the Mud, Smoke and Manager messages. It is shared, so a step that
    /// sends it without setting it first passes on whatever the last hit left in it.
    /// </summary>
    private int Send_Pos;
    /// <summary>
    /// Speed level from 0 to 4, raised by Speed_Up and lowered by Speed_Down. Most durations
    /// subtract a multiple of it, so higher levels mean faster attacks.
    /// </summary>
    private int AnimeUp;
    private int Attack_Num;
    /// <summary>
    /// Picks the camera-facing variant (0 C, 1 R, 2 L) of a centre-lane punch only. It is set by
    /// Punch_Center, Punch_Left and Punch_Right and starts at 0.
    /// </summary>
    private int Camera_Pos;
    /// <summary>
    /// Counts passes over the Loop_cnt frame of Boomeran_Motion2. The clip moves on to Motion3 on
    /// the third pass, after the count has reached 2, and the count is then reset to 0.
    /// </summary>
    private int Boomeran_Cnt;
    private float speed;
    private float speed_up;
    private float jump_speed;
    private float jump_yieldTime;
    private float punch_yieldTime;
    private float boomeran_yieldTime;
    private float shadow_speed;
    private float jump_change_speed;
    /// <summary>
    /// Gates only the turning on of hit colliders, and every turning off ignores it. Clear,
    /// Fiver_Start and Clear_Animation clear it, and Fiver_End sets it again.
    /// </summary>
    private bool Collider_Flg = true;
    /// <summary>
    /// Allows one bullet pickup message. The first hit that sees it true sends Bullet_Lift_Came or
    /// Bullet_Lift_Came2 and clears it, and only Item_Come re-arms it.
    /// </summary>
    private bool Item_flg = true;
    private bool GameOver;
    /// <summary>
    /// Checked by Up and UpPlayer only: while it is true the forward rush does not start.
    /// </summary>
    private bool FiverTime;
    /// <summary>
    /// Set by Fiver_Start. The next attack_next or attack_setup sees it, drops the current list and
    /// loads a support list; Support_Anime then marks that list so its end sends Wire_Action.
    /// </summary>
    private bool Support;
    private bool Support_Anime;
    /// <summary>
    /// Armed by Speed_Up so that the next Ray_Cast frame of a run clip turns Efect_Ray on once,
    /// after which it is cleared.
    /// </summary>
    private bool Ray_flg = false;
    /// <summary>
    /// Clear_flg asks for the clear list at the next attack step, the same way Support does.
    /// Clear_Anime marks that list so its end runs Clear_Animation.
    /// </summary>
    private bool Clear_flg;
    private bool Clear_Anime;
    private bool Clear_Logo;
    /// <summary>
    /// Becomes true for good once the shot button has been pressed three times. After that every
    /// pickup uses Bullet_Lift_Came2 in place of Bullet_Lift_Came.
    /// </summary>
    private bool Bulet_gold;
    /// <summary>
    /// Row index (0 to 4) into attacks_no and attacks_clear, written by most steps as they end.
    /// Example: Jump_jimen writes 1, so a support interrupt right after a landing loads
    /// Jump_Down_Support then Stay_wait5f.
    /// </summary>
    private int Foward_Support_Anime;
    private int shotbtn_cnt;
    /// <summary>
    /// attack_number_second holds the previous pick so that the same attacks0 row is never rolled
    /// twice in a row. Because it starts at 0, the very first roll can never be row 0.
    /// </summary>
    private int attack_number_first;
    private int attack_number_second;
    private Vector2 armin_pos;
    private Vector3 Boomeran_pos;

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
    /// Indexes 0, 1 and 2 are the left, centre and right lane markers whose renderers are toggled.
    /// Index 3 only receives OnSound and OffSound, so the array needs at least four entries.
    /// </summary>
    public GameObject[] Warning;
    public tk2dSprite Ani_Human;
    public GameObject Fook;
    public GameObject Ani_Human_Back;
    public AudioClip sound_jump;
    public AudioClip sound_fall;
    public AudioClip sound_hand;
    public AudioClip sound_come;
    public AudioClip sound_attack;
    public AudioClip soundfook;
    public AudioClip soundflash;

    //持っておく攻撃の時の配列
    public ArrayList attack_set_array;

    //今どこまでしたのか
    public int now_attack_point;

    /// <summary>
    /// Eight attack sequences, each beginning with UpPlayer. Every string must be the name of a
    /// parameterless method of this class, because attack_next calls it through Invoke, and each of
    /// those methods must lead back to attack_next or the chain stops.
    /// </summary>
    private string[][] attacks0 = 
                                {
                                    new string[] { "UpPlayer" , "DoublePunch" , "DoublePunch2" , "DoublePunch_Down" , "Jump_Second" , "Jump_Down10" , "Charged_Animetion" },
                                    new string[] { "UpPlayer" , "DoublePunch" , "DoublePunch2" , "DoublePunch_Down" , "Boomeran_Animetion" , "UpPlayer" , "Jump_Second" , "Jump_Down10" , "Jump_Second" , "Jump_Down15" , "Charged_Animetion" },
                                    new string[] { "UpPlayer" , "Jump" , "Jump_Down5" , "Jump_Second" , "Jump_Down10" , "Charged_Animetion" , "UpPlayer" , "Punch4" , "Punch4" , "Punch_Down" , "Boomeran_Animetion","Stay_wait05f" },
                                    new string[] { "UpPlayer" , "Stay_wait05f" , "Punch4" , "Punch4" , "Punch_Down" , "Boomeran_Animetion" , "UpPlayer" , "Jump" , "Jump_Down10" , "UpPlayer" , "Punch4" , "Punch_Down" , "Charged_Animetion" },
                                    new string[] { "UpPlayer" , "Punch4" , "Punch_Down" , "Jump_Second" , "Jump_Down10" , "UpPlayer" , "Punch4" , "Punch4" , "Punch4" , "Punch4" , "Punch_Down" , "Jump" , "Jump_Down15" , "Boomeran_Animetion" },
                                    new string[] { "UpPlayer" , "Jump" , "Jump_Down15" , "Charged_Animetion" , "Boomeran_Animetion" , "Boomeran_Animetion" , "Stay_wait05f" , "Jump_Second" , "Jump_Down5" , "Jump_Second" , "Jump_Down10" , "UpPlayer" , "Punch4" , "Punch_Down" , "Boomeran_Animetion" },
                                    new string[] { "UpPlayer" , "Punch4" , "Punch_Down" , "Jump_Second" , "Jump_Down15" , "Charged_Animetion" , "Boomeran_Animetion" , "Boomeran_Animetion" , "UpPlayer" , "Punch4" , "Punch4" , "Punch4" , "Punch4" , "Punch_Down" , "Jump_Second" , "Jump_Down15" , "Boomeran_Animetion" , "Stay_wait05f" },
                                    new string[] { "UpPlayer" , "Punch4" , "Punch_Down" , "Jump_Second" , "Jump_Down15" , "UpPlayer" , "Punch4" , "Punch4" , "Punch_Down" , "Charged_Animetion" , "UpPlayer" , "Jump" , "Jump_Down15" , "Charged_Animetion" , "Boomeran_Animetion" , "Boomeran_Animetion" , "UpPlayer" , "Punch4" , "Punch4" , "Punch4" , "Punch4" , "Punch_Down" , "Jump_Second" , "Jump_Down15" , "Boomeran_Animetion" , "Stay_wait05f" }
                                };

    /// <summary>
    /// Closing lists for a support interrupt, indexed by Foward_Support_Anime. Rows 0 and 1 first
    /// walk or jump back to z 15 from a close position, and the other rows only wait, for about
    /// five seconds in all.
    /// </summary>
    private string[][] attacks_no =
                                {
                                    new string[] { "Down_Support" , "Stay_wait5f" },
                                    new string[] { "Jump_Down_Support" , "Stay_wait5f" },
                                    new string[] { "Stay_wait5f" },
                                    new string[] { "Stay_wait5f_Down" },
                                    new string[] { "Stay_wait05f_bug" }
                                };
    /// <summary>
    /// Same row layout as attacks_no, used when a clear interrupts. The waits are 0.5 s or 0.1 s,
    /// so Clear_Animation starts sooner.
    /// </summary>
    private string[][] attacks_clear = 
                                {
                                    new string[] { "Down_Support" , "Stay_wait01f" },
                                    new string[] { "Jump_Down_Support" , "Stay_wait01f" },
                                    new string[] { "Stay_wait01f" },
                                    new string[] { "Stay_wait01f_Down" },
                                    new string[] { "Stay_wait01f_bug" }
                                };

    /// <summary>
    /// Private setters for the linked components, reachable only by name (for example through
    /// SendMessage). They must run before Start, which registers callbacks on these objects.
    /// </summary>
    private void setAni(Ani o)
    {
        ani = o;
    }
    private void setShadow(Shadow o)
    {
        shadow = o;
    }
    private void setAni_jump_efect(Ani_jump_efect o)
    {
        jumpefect = o;
    }
    private void setCharged_Flash(Charged_Flash o)
    {
        Flash = o;
    }
    private void setAni_Human_Efect(Ani_Human_Efect o)
    {
        human_efect = o;
    }

    /// <summary>
    /// Resets the time scale, wires the three tk2d event callbacks that advance sprite-driven
    /// steps, and starts the entrance.
    /// </summary>
    void Start()
    {
        // Sets the time scale back to normal because every WaitForSeconds and tween below runs in
        // scaled time.
        Time.timeScale = 1f;
        attack_set_array = new ArrayList();
        // These assignments replace any earlier handler, so HandledAnimationEvent,
        // EfectAnimationEvent and FlashAnimationEvent are the only listeners on those animators.
        ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
        jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
        Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
        Boomeran_pos = this.Boomeran.transform.position;
        Start_Animation();
    }

    // StartAnimation
    private void Start_Animation()
    {
        // Entrance: the character fades in while running, and after 1 s it tweens to z 15 over 2
        // s; 1 s after arriving the first attack list is rolled. The first attack therefore starts
        // about 4 s after this call.
        if (!GameOver)
        {
            this.ani.AniSpriteAnimator.Play("Run15");
            // Starts the fade-in as a separate coroutine, so the tween below does not wait for it.
            StartCoroutine(GoRGBA255(ani.AniSprite, 2, () => {}));
            wait(1f, () =>
            {
                Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)).onComplete(
                    (theTween) =>
                    {
                        wait(1f, () =>
                        {
                            ani_attack();
                        });
                    }));
            });
        }
    }

    // FeverEndAnimation
    private void FeverEnd_Animation()
    {
        // Exit run for the end of a fever: after 1 s the sprite moves to z 43 over 2 s and
        // darkens. It starts no new attack.
        if (!GameOver)
        {
            this.ani.AniSpriteAnimator.Play("Run15");
            wait(1f, FeverEnd_Animation_2);
        }
    }
    private void FeverEnd_Animation_2()
    {
        Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43)));
        StartCoroutine(GoRGBA40(ani.AniSprite, 2, () => { }));
    }

    // ClearAnimation
    private void Clear_Animation()
    {
        if (!GameOver)
        {
            // Turns hit colliders off for good before the exit run, so nothing thrown during the
            // exit can register a hit.
            this.Collider_Flg = false;
            this.ani.AniSpriteAnimator.Play("Run15");
            wait(1f, Clear_Animation_2);
        }
    }
    private void Clear_Animation_2()
    {
        Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43)));
        StartCoroutine(GoRGBA40(ani.AniSprite, 2, () => { }));
        // The wait starts together with the 2 s tween, so Clear_moji is sent as the move ends,
        // about 3 s after Clear_Animation began.
        wait(2f, ()=>{ Manager.SendMessage("Clear_moji"); });
    }

    /* 攻撃セットの場所 */
    private void ani_attack()
    {
        // Rolls a new list and starts it. The now_attack_point check keeps the list from starting
        // twice when attack_setup has already started a support or clear list itself, which leaves
        // the index at 1.
        if (!GameOver)
        {
            attack_setup();
            if (now_attack_point == 0) attack_next();
        }
    }
    //攻撃配列の設定(ランダム)
    void attack_setup()
    {
        if (!GameOver)
        {
            // Clearing first means each branch below fills a fresh list and the index always
            // points at its first step.
            attack_set_array.Clear();
            now_attack_point = 0;

            // Clear takes priority over Support: when both flags are set, the clear list is loaded
            // and Support stays set until a later pass.
            if(!Clear_flg)
            {
                if(!Support)
                {
                    // Sequences are rolled from attacks0 at every AnimeUp level, so the list is
                    // never left empty here.
                    if ( AnimeUp >= 0)
                    {
                        // Random.Range on ints excludes the upper bound, so the roll is 0 to 7.
                        // With eight rows the re-roll loop ends quickly, since only one value is
                        // rejected.
                        attack_number_first = Random.Range(0, attacks0.Length);
                        while (attack_number_first == attack_number_second)
                        {
                            attack_number_first = Random.Range(0, attacks0.Length);
                        }
                        // Stores this pick so the next roll must differ from it.
                        attack_number_second = attack_number_first;
                        foreach (string ani_name in attacks0[attack_number_first])
                        {
                            attack_set_array.Add(ani_name);
                        }
                    }
                }
                else
                {
                    // Clears Support at once so the next attack_next runs the support list rather
                    // than taking this branch again, and sets Support_Anime so the list's end
                    // triggers Wire_Action.
                    Support = false;
                    Support_Anime = true;
                    Debug.Log(Foward_Support_Anime);
                    // The row follows where the last finished step left the character. Example:
                    // after Punch_Down writes 3, row 3 is only Stay_wait5f_Down.
                    foreach (string ani_name in attacks_no[Foward_Support_Anime])
                    {
                        attack_set_array.Add(ani_name);
                    }
                    // Starts the closing list at once and returns, so ani_attack's own start is
                    // skipped (the index is already 1).
                    attack_next();
                    return;
                }
            }
            else
            {
                // Same hand-over as the support branch, with Clear_Anime marking the list whose
                // end starts Clear_Animation.
                Clear_flg = false;
                Clear_Anime = true;
                Debug.Log(attacks_clear[Foward_Support_Anime]);
                foreach (string ani_name in attacks_clear[Foward_Support_Anime])
                {
                    attack_set_array.Add(ani_name);
                }
                attack_next();
                return;
            }
        }
    }

    //次の攻撃を配列から探しながら進む
    private void attack_next()
    {
        // Called by every step when it finishes. It either schedules the next step, rolls a new
        // list, or, when a closing list has ended, hands over to Wire_Action or Clear_Animation.
        if (!GameOver)
        {
            // A Support or Clear request made during a sequence is handled here at the next step
            // boundary, dropping the rest of the current list.
            if (!Clear_flg)
            {
                if (!Support)
                {
                    // End of list. An ordinary list rolls a new one, a support list sends
                    // Wire_Action and stops the chain, and a clear list starts the exit run.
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
                                // The chain does not continue after this message; Fiver_End later
                                // restarts it through Start_Animation.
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
                        // ArrayList returns object, and the string concatenation below turns it
                        // back into a method name.
                        var animation = attack_set_array[now_attack_point];
                        // Invoke with zero delay schedules the named method instead of calling it
                        // here, so the index is already advanced when the step runs.
                        Invoke("" + animation, 0);
                        // Advanced after scheduling, so when the list holds N steps the
                        // end-of-list test above is met on the call after the Nth step finishes.
                        now_attack_point++;
                    }
                }
                else
                {
                    // A support request seen in the middle of a list; attack_setup replaces the
                    // list and starts the closing list itself.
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

    /// <summary>
    /// Closes all six hit colliders without checking Collider_Flg. The jump landing and the
    /// boomerang use it to end their hit windows.
    /// </summary>
    private void Collider_False()
    {
        Collider_C_Bottom.transform.collider.enabled = false;
        Collider_L_Bottom.transform.collider.enabled = false;
        Collider_R_Bottom.transform.collider.enabled = false;
        Collider_C.transform.collider.enabled = false;
        Collider_L.transform.collider.enabled = false;
        Collider_R.transform.collider.enabled = false;
    }


    /// <summary>
    /// Forward rush to z = upkyori, started by the Up_Start frame events. Its completion writes row
    /// 0 and advances the chain, which is how UpPlayer steps end.
    /// </summary>
    private void Up(float upkyori)
    {
        if (!GameOver && !FiverTime)
        {
            // Divisor for the rush: 1.5 at AnimeUp 0 up to 2.5 at AnimeUp 4.
            speed_up = AnimeUp * 0.25f + 1.5f;
            // 0.023076924 is 0.3/13. Example: from z 15 to 2 the distance is 13, giving 0.3 s,
            // divided by 1.5 to make 0.2 s at speed 0, or 0.12 s at speed 4.
            speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
            // Keeps x and y, so only the depth changes.
            Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori)).onComplete(
                (c) =>                
                {
                    //End of behavior progress
                    Foward_Support_Anime = 0;
                    attack_next();
                })
            );
        }
    }

    private void UpPlayer()
    {
        if (!GameOver && !FiverTime)
        {
            audio.clip = sound_come;
            audio.Play();
            // Picks the clip whose event frame will start the rush. From z 15 or farther it plays
            // Run_Up, and from a closer position it plays Run_Stay, whose Up_Start_Stay frame
            // switches to Run5 first.
            if (ani.transform.position.z >= 15)
            {
                this.ani.AniSpriteAnimator.Play("Run_Up");
            }
            else
            {
                this.ani.AniSpriteAnimator.Play("Run_Stay");
            }
        }
    }

    private void Down(float downPosition)
    {
        if (!GameOver)
        {
            // 0.07692308 is 1/13, so the move takes one second per 13 units. Example: from z 2
            // back to 15 takes 1 s.
            speed = (downPosition - ani.transform.position.z) * 0.07692308f;
            Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition)).onComplete(
                (c) =>
                {
                    // Exact float compares work here because Down is only called with the literals
                    // 15 and 10.
                    if (downPosition == 15)
                    {
                        Foward_Support_Anime = 3;
                    }
                    else if (downPosition == 10)
                    {
                        Foward_Support_Anime = 0;
                    }

                    attack_next();
                })
            );
        }
    }

    // Down down down....
    private void Down_Support()
    {
        if (!GameOver)
        {
            // Same 1/13 rate as Down, with the target fixed at 15, used as the first step of
            // support and clear lists. It leaves Foward_Support_Anime as it was.
            speed = (15 - ani.transform.position.z) * 0.07692308f;
            this.ani.AniSpriteAnimator.Play("Run_Back");
            Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)).onComplete(
                (c) =>
                {
                    attack_next();
                })
            );
        }
    }

    // Down position not Jump
    private void Down15()
    {
        if (!GameOver)
        {
            // Down starts the tween before the clip is set, and the tween does not depend on the
            // clip, so the order has no effect on timing.
            Down(15);
            this.ani.AniSpriteAnimator.Play("Run_Back");
        }
    }

    // Down position not Jump
    private void Down10()
    {
        if (!GameOver)
        {
            Down(10);
            // ダウンしたときの表情
            this.ani.AniSpriteAnimator.Play("Run5");
        }
    }

    // Stay in the position
    private void Stay(float wait_num)
    {
        if (!GameOver)
        {
            // Exact compare against 15: a z of 15.1, left by the bug stays, counts as not at rest
            // and plays Run5.
            if (ani.transform.position.z == 15)
            {
                this.ani.AniSpriteAnimator.Play("Run15");
            }
            else
            {
                this.ani.AniSpriteAnimator.Play("Run5");
            }
            wait(wait_num, () =>
            {
                // Every Stay variant writes 4, so a support interrupt after a wait uses the
                // five-second Stay_wait05f_bug row.
                Foward_Support_Anime = 4;
                attack_next();
            });
        }
    }

    // Stay in the position In 0.3 seconds
    private void Stay_wait03f()
    {
        Stay(0.3f);
    }

    // Stay in the position In 0.5 seconds
    private void Stay_wait05f()
    {
        Stay(0.5f);
    }

    // Stay in the position In 1 seconds
    private void Stay_wait1f()
    {
        Stay(1f);
    }

    // Stay in the position In 2 seconds
    private void Stay_wait2f()
    {
        Stay(2f);
    }

    // Stay in the position In 5 seconds
    private void Stay_wait5f()
    {
        // Stay picks its own clip from z right after this, so Run15 only remains when z is exactly
        // 15.
        this.ani.AniSpriteAnimator.Play("Run15");
        Stay(5);
    }
    // Stay in the position In 5 seconds
    private void Stay_wait5f_Down()
    {
        Stay(5);
    }

    // Stay in the position In 0.5 seconds
    private void Stay_wait01f()
    {
        this.ani.AniSpriteAnimator.Play("Run15");
        Stay(0.5f);
    }
    // Stay in the position In 0.5 seconds
    private void Stay_wait01f_Down()
    {
        Stay(0.5f);
    }

    // Stay in the position In 0.1 seconds
    // バグのやつ
    private void Stay_wait01f_bug()
    {
        // Drifts z to 15.1 over the same 0.1 s that the wait takes, then writes row 2 and
        // advances.
        Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f)));
        wait(0.1f, () =>
        {
            Foward_Support_Anime = 2;
            attack_next();
        });
    }
    private void Stay_wait05f_bug()
    {
        // Five-second version of the drift above: the tween and the wait both last 5 s.
        Go.to(ani.transform, 5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f)));
        wait(5, () =>
        {
            Foward_Support_Anime = 2;
            attack_next();
        });
    }

    /// <summary>
    /// Receives frame events from the main sprite animator. It dispatches on clip name and then on
    /// the frame's eventInfo, and these events carry the punch, double-punch and boomerang steps
    /// from one clip to the next and finally to attack_next.
    /// </summary>
    void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!GameOver)
        {
            #region 前フレーム
            // Run-clip events start the rush, fire the one-time ray, and send screen-shake and
            // footstep messages.
            if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
            {
                tk2dSpriteAnimationFrame speedup = clip.GetFrame(frameNo);

                // 走りアニメの見た目上のスタート
                if (speedup.eventInfo == "Up_Start")
                {
                    // Mueve
                    Up(2f);
                }
                // Switches to Run5 before rushing; Up(2) then tweens from wherever z currently is.
                if (speedup.eventInfo == "Up_Start_Stay")
                {
                    this.ani.AniSpriteAnimator.Play("Run5");
                    // Mueve
                    Up(2f);
                }
                // Only fires after a Speed_Up has re-armed Ray_flg, so each speed increase shows
                // the ray effect once.
                if (speedup.eventInfo == "Ray_Cast" && Ray_flg)
                {
                    Efect_Ray.SendMessage("EfectRay_Enabled_True");
                    Ray_flg = false;
                }

                //Efecdto de vibracion de la pantalla
                if (speedup.eventInfo == "Shock_H0" || speedup.eventInfo == "Shock_H1")
                {
                    Manager.SendMessage("Back_shock_once");
                }
                //efecto de sonido
                if (speedup.eventInfo == "Sound0")
                {
                    Manager.SendMessage("Sound_PlayAshi");
                }
            }
            #endregion 前フレーム

            #region 普通のパンチフレーム1
            // Single-punch wind-up clips. Punch_diverging chooses and shows the lane, and
            // punch_change plays the strike clip for that lane and opens its collider.
            if (clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3" || clip.name == "Punch4"|| clip.name == "Punch5")
            {
                tk2dSpriteAnimationFrame punch = clip.GetFrame(frameNo);

                // パンチの敵目線の消失
                if (punch.eventInfo == "Punch_diverging")
                {
                    // Samples Armin's position at the warning frame, so the lane is fixed from
                    // here and later movement by Armin does not change it.
                    armin_pos = (Vector2)Armin.transform.position;
                    Warning[3].SendMessage("OnSound");

                    // Lanes by Armin's x: between -1.25 and 1.25 is centre (0), below -1.25 is
                    // left (1), and 1.25 or more is right (2). An x of exactly -1.25 matches no
                    // branch, so Attack_Pos keeps its previous value.
                    if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
                    {
                        Attack_Pos = 0;
                        Warning[1].transform.renderer.enabled = true;
                    }
                    else if (armin_pos.x < -1.25)
                    {
                        Attack_Pos = 1;
                        Warning[0].transform.renderer.enabled = true;
                    }
                    else if (armin_pos.x > -1.25)
                    {
                        Attack_Pos = 2;
                        Warning[2].transform.renderer.enabled = true;
                    }

                }

                // attack main
                if (punch.eventInfo == "punch_change")
                {
                    Warning[3].SendMessage("OffSound");
                    // Hides the three lane markers (indexes 0 to 2) at the moment of the strike.
                    for (int i = 0; i <= 2; i++)
                    {
                        Warning[i].transform.renderer.enabled = false;
                    }
                    // Only the centre lane looks at Camera_Pos to pick among the C, R and L clips;
                    // the side lanes always play their own side.
                    if (Attack_Pos == 0)
                    {
                        // camera center, right, left
                        if (Camera_Pos == 0)
                        {
                            this.ani.AniSpriteAnimator.Play("Punch_C");
                        }
                        else if (Camera_Pos == 1)
                        {
                            this.ani.AniSpriteAnimator.Play("Punch_R");
                        }
                        else if (Camera_Pos == 2)
                        {
                            this.ani.AniSpriteAnimator.Play("Punch_L");
                        }
                        // The collider is turned on only while hits are allowed, but Punch_jimen
                        // below still shows the mud and smoke and turns the colliders off again
                        // 0.25 s later.
                        if (Collider_Flg)
                        {
                            Collider_C.transform.collider.enabled = true;
                        }
                        Punch_jimen(0);
                    }
                    else if (Attack_Pos == 1)
                    {
                        // camera left
                        this.ani.AniSpriteAnimator.Play("Punch_L");
                        if (Collider_Flg)
                        {
                            Collider_L.transform.collider.enabled = true;
                        }
                        Punch_jimen(1);
                    }
                    else if (Attack_Pos == 2)
                    {
                        // camera right
                        this.ani.AniSpriteAnimator.Play("Punch_R");
                        if (Collider_Flg)
                        {
                            Collider_R.transform.collider.enabled = true;
                        }
                        Punch_jimen(2);
                    }
                }
            }
            #endregion 普通のパンチフレーム1

            #region 通常のパンチフレーム2
            // Strike and recoil clips: they shake the screen, switch to the recoil clip, and on
            // punch_end write row 0 and advance the chain.
            if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back")
            {
                tk2dSpriteAnimationFrame punch2 = clip.GetFrame(frameNo);

                // パンチの進行
                if (punch2.eventInfo == "Back_shock_once")
                {
                    Manager.SendMessage("Back_shock_once");
                }
                if (punch2.eventInfo == "punch_back")
                {
                    this.ani.AniSpriteAnimator.Play("Punch_Back");
                }
                if (punch2.eventInfo == "punch_end")
                {
                    Punch_end();
                }
            }
            #endregion 通常のパンチフレーム2

            #region ダブルパンチフレーム1
            // Double-punch wind-ups. Lane selection matches the single punch, and the strike clip
            // also keeps the arm (R or L) of the wind-up clip.
            if (clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2")
            {
                tk2dSpriteAnimationFrame Doublepunch = clip.GetFrame(frameNo);

                // パンチの敵目線の消失
                if (Doublepunch.eventInfo == "Punch_diverging")
                {
                    armin_pos = (Vector2)Armin.transform.position;
                    Warning[3].SendMessage("OnSound");

                    if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
                    {
                        Attack_Pos = 0;
                        Warning[1].transform.renderer.enabled = true;
                    }
                    else if (armin_pos.x < -1.25)
                    {
                        Attack_Pos = 1;
                        Warning[0].transform.renderer.enabled = true;
                    }
                    else if (armin_pos.x > -1.25)
                    {
                        Attack_Pos = 2;
                        Warning[2].transform.renderer.enabled = true;
                    }

                }

                // attack main
                if (Doublepunch.eventInfo == "punch_change")
                {
                    Warning[3].SendMessage("OffSound");
                    for (int i = 0; i <= 2; i++)
                    {
                        Warning[i].transform.renderer.enabled = false;
                    }
                    // The first double punch plays the R or L wind-up from DoublePunchStart, and
                    // DoublePunch2 plays the other one, so both arm branches are used in turn.
                    if (clip.name == "Double_RPunch" || clip.name == "Double_RPunch2")
                    {
                        if (Attack_Pos == 0)
                        {
                            // camera center, right, left
                            if (Camera_Pos == 0)
                            {
                                this.ani.AniSpriteAnimator.Play("Double_RPunch_C");
                            }
                            else if (Camera_Pos == 1)
                            {
                                this.ani.AniSpriteAnimator.Play("Double_RPunch_R");
                            }
                            else if (Camera_Pos == 2)
                            {
                                this.ani.AniSpriteAnimator.Play("Double_RPunch_L");
                            }
                            if (Collider_Flg)
                            {
                                Collider_C.transform.collider.enabled = true;
                            }
                            Punch_jimen(0);
                        }
                        else if (Attack_Pos == 1)
                        {
                            // camera left
                            this.ani.AniSpriteAnimator.Play("Double_RPunch_L");
                            if (Collider_Flg)
                            {
                                Collider_L.transform.collider.enabled = true;
                            }
                            Punch_jimen(1);
                        }
                        else if (Attack_Pos == 2)
                        {
                            // camera right
                            this.ani.AniSpriteAnimator.Play("Double_RPunch_R");
                            if (Collider_Flg)
                            {
                                Collider_R.transform.collider.enabled = true;
                            }
                            Punch_jimen(2);
                        }
                    }
                    if (clip.name == "Double_LPunch" || clip.name == "Double_LPunch2")
                    {
                        if (Attack_Pos == 0)
                        {
                            // camera center, right, left
                            if (Camera_Pos == 0)
                            {
                                this.ani.AniSpriteAnimator.Play("Double_LPunch_C");
                            }
                            else if (Camera_Pos == 1)
                            {
                                this.ani.AniSpriteAnimator.Play("Double_LPunch_R");
                            }
                            else if (Camera_Pos == 2)
                            {
                                this.ani.AniSpriteAnimator.Play("Double_LPunch_L");
                            }
                            if (Collider_Flg)
                            {
                                Collider_C.transform.collider.enabled = true;
                            }
                            Punch_jimen(0);
                        }
                        else if (Attack_Pos == 1)
                        {
                            // camera left
                            this.ani.AniSpriteAnimator.Play("Double_LPunch_L");
                            if (Collider_Flg)
                            {
                                Collider_L.transform.collider.enabled = true;
                            }
                            Punch_jimen(1);
                        }
                        else if (Attack_Pos == 2)
                        {
                            // camera right
                            this.ani.AniSpriteAnimator.Play("Double_LPunch_R");
                            if (Collider_Flg)
                            {
                                Collider_R.transform.collider.enabled = true;
                            }
                            Punch_jimen(2);
                        }
                    }

                }
            }
            #endregion 普通ダブルパンチフレーム1

            #region ダブルパンチフレーム2
            // Double-punch strike and recoil clips; punch_end here is what lets DoublePunch move
            // on to DoublePunch2 and then to DoublePunch_Down.
            if (clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" ||
                clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back")
            {
                tk2dSpriteAnimationFrame Doublepunch2 = clip.GetFrame(frameNo);

                // ダブルパンチの進行
                if (Doublepunch2.eventInfo == "Back_shock_once")
                {
                    Manager.SendMessage("Back_shock_once");
                }
                if (Doublepunch2.eventInfo == "punch_back")
                {
                    // Chooses the recoil clip by the arm of the current clip; every R clip falls
                    // to the else branch.
                    if (clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R")
                    {
                        this.ani.AniSpriteAnimator.Play("DoublePunch_L_Back");
                    }
                    else
                    {
                        this.ani.AniSpriteAnimator.Play("DoublePunch_R_Back");
                    }
                }
                if (Doublepunch2.eventInfo == "punch_end")
                {
                    Punch_end();
                }
            }
            #endregion ダブルパンチフレーム2

            #region ブーメランモーションフレーム1
            // First boomerang clip: its Go_Motion2 frame shows the boomerang and hands over to the
            // loop clip.
            if (clip.name == "Boomeran_Motion1")
            {
                tk2dSpriteAnimationFrame boomerang = clip.GetFrame(frameNo);

                // ブーメランモーションの進行
                if (boomerang.eventInfo == "Go_Motion2")
                {
                    this.ani.AniSpriteAnimator.Play("Boomeran_Motion2");
                    Boomeran.transform.renderer.enabled = true;
                    Boomeran.SendMessage("OnSound");
                }
            }
            #endregion ブーメランモーションフレーム1

            #region ブーメランフレーム2
            if (clip.name == "Boomeran_Motion2")
            {
                tk2dSpriteAnimationFrame boomerang2 = clip.GetFrame(frameNo);

                // ブーメランモーションの進行
                if (boomerang2.eventInfo == "boopos0")
                {
                    // Each boopos frame places the boomerang at a fixed point in world space, z
                    // 14, so it follows the arm frame by frame during the swing loop.
                    Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14);
                }
                if (boomerang2.eventInfo == "boopos1")
                {
                    Boomeran.transform.position = new Vector3(-1.0f, -1.25f, 14);
                }
                if (boomerang2.eventInfo == "boopos2")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -1.25f, 14);
                }
                if (boomerang2.eventInfo == "boopos3")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -0.85f, 14);
                }
                if (boomerang2.eventInfo == "boopos4")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -1.35f, 14);
                }
                if (boomerang2.eventInfo == "boopos5")
                {
                    Boomeran.transform.position = new Vector3(-1.05f, -1.30f, 14);
                }
                if (boomerang2.eventInfo == "Loop_cnt")
                {
                    // Counts passes: 0 to 1, 1 to 2, and on the third pass the throw clip starts
                    // and the boomerang is hidden and set to its throw pose.
                    if (Boomeran_Cnt < 2)
                    {
                        Boomeran_Cnt++;
                    }
                    else
                    {
                        this.ani.AniSpriteAnimator.Play("Boomeran_Motion3");
                        Boomeran_Cnt = 0;
                        Boomeran.transform.renderer.enabled = false;
                        // Starting pose of the throw: the boomerang is placed at (0, -2, 14),
                        // turned 115 degrees and scaled to 1.5, where Boomeran_Rotation picks it
                        // up.
                        Boomeran.transform.position = new Vector3(0.0f, -2.00f, 14);
                        Boomeran.transform.rotation = Quaternion.Euler(0, 0, 115);
                        Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
                    }
                }
            }
            #endregion ブーメランフレーム2

            #region ブーメランフレーム3
            // Throw clip: it shows the throwing sprite, then swaps it for the boomerang and starts
            // the flight and the retreat together.
            if (clip.name == "Boomeran_Motion3")
            {
                tk2dSpriteAnimationFrame boomerang3 = clip.GetFrame(frameNo);

                // ブーメランモーションの進行
                if (boomerang3.eventInfo == "Throw_OnDisp")
                {
                    Throw.transform.renderer.enabled = true;
                }
                if (boomerang3.eventInfo == "Throw_Hidden")
                {
                    Boomeran.SendMessage("OnSound2");
                    Throw.transform.renderer.enabled = false;
                    Boomeran.transform.renderer.enabled = true;
                    // The two coroutines run side by side; only Boomeran_Rotation goes on to call
                    // attack_next.
                    StartCoroutine(Boomeran_Rotation());
                    StartCoroutine(Boomeran_AniBack());
                }
            }
            #endregion ブーメランフレーム3

        }
    }

    /// <summary>
    /// Handles the jump effect's animator. The Jump_Stand frame stops the main animator and
    /// restarts it on Jump_Stand so the pose lines up with the effect.
    /// </summary>
    void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!GameOver)
        {
            #region ジャンプフレーム
            if (clip.name == "Jump_Efect")
            {
                tk2dSpriteAnimationFrame jump = clip.GetFrame(frameNo);
                // Frame1 anima reset
                if (jump.eventInfo == "Jump_Stand")
                {
                    // Stop then Play restarts the Jump_Stand clip from its first frame even when
                    // that clip is already playing.
                    this.ani.AniSpriteAnimator.Stop();
                    this.ani.AniSpriteAnimator.Play("Jump_Stand");
                    JumpEfect.SendMessage("Transparent_Start");
                }
            }
            #endregion
        }
    }

    //  Position  +6 and Jump
    private void Jump()
    {
        if (!GameOver)
        {
            // Both jump variants run as coroutines and end at Jump_jimen, which writes row 1 and
            // advances the chain.
            StartCoroutine(JumpStart());
        }
    }

    IEnumerator JumpStart()
    {
        if (!GameOver)
        {
            // Forward-step time: 0.2 s at AnimeUp 0 down to 0 at AnimeUp 4. The same field is
            // overwritten with the fall delay later on.
            jump_yieldTime = 0.2f - AnimeUp * 0.05f;
            yield return new WaitForSeconds(0.2f);
            // Steps 6 units forward in z (away from the rest depth 15, to 21) before jumping,
            // using the time computed above.
            Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6)));
            yield return new WaitForSeconds(jump_yieldTime);
            audio.clip = sound_jump;
            audio.Play();
            this.ani.AniSpriteAnimator.Play("Jump_Before");

            // Total jump time: 0.5 s at speed 0. 2/26 of it goes to the crouch and the rest to the
            // rise. Example: the crouch takes 0.0385 s and the rise 0.4615 s.
            jump_speed = 0.5f - AnimeUp * 0.025f;
            jump_change_speed = (jump_speed / 26) * 2;
            jump_speed = jump_speed - jump_change_speed;

            // Crouch to y -4, then the rise to y 20 starts once the crouch time has passed.
            Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4, ani.transform.position.z)).onComplete(
                (c) =>
                {
                    ani.AniSpriteAnimator.Play("Jump_Start");
                })
            );
            yield return new WaitForSeconds(jump_change_speed);
            Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20, ani.transform.position.z)).onComplete(
                (c) =>
                {
                    audio.clip = sound_fall;
                    audio.Play();
                    armin_pos = (Vector2)Armin.transform.position;

                    // Landing lane: x = -1 (Attack_Pos 4) when Armin is left of -1.25, x = 1
                    // (Attack_Pos 3) otherwise, and a random pick between the two when Armin is in
                    // the middle. Random.Range(3, 5) returns 3 or 4.
                    if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
                    {
                        Attack_Pos = Random.Range(3, 5);
                    }
                    else if (armin_pos.x < -1.25)
                    {
                        Attack_Pos = 4;
                    }
                    else if (armin_pos.x > -1.25)
                    {
                        Attack_Pos = 3;
                    }

                    // Shadow growth time: 0.5 s at speed 0 down to 0.3 s at speed 4, while the
                    // shadow grows to 3.5 times its current world scale.
                    shadow_speed = 0.5f - AnimeUp * 0.05f;
                    shadow.transform.renderer.enabled = true;
                    shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
                    Warning[3].SendMessage("OnSound");

                    // Each landing lights two adjacent lane markers: right and centre for x = 1,
                    // left and centre for x = -1.
                    if(Attack_Pos == 3)
                    {
                        Warning[1].transform.renderer.enabled = true;
                        Warning[2].transform.renderer.enabled = true;
                        shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z); 
                        // Teleports the character above the landing lane at y 15 and z -1;
                        // anim_fall drops it from there.
                        ani.transform.position = new Vector3(1, 15, -1); 
                    }
                    else if (Attack_Pos == 4)
                    {
                        Warning[0].transform.renderer.enabled = true;
                        Warning[1].transform.renderer.enabled = true;
                        shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z); 
                        ani.transform.position = new Vector3(-1, 15, -1);
                    }

                    // Fall shake attack following the shadow of the position
                    jump_yieldTime = 0.6f - AnimeUp * 0.075f;

                    //Fall animation
                    wait(jump_yieldTime, () => {
                        // Fall delay after the warning: 0.6 s at speed 0 down to 0.3 s at speed 4.
                        anim_fall();
                    });
                })
             );

            yield return 0;
        }
    }

    //  Jump from the current position
    private void Jump_Second()
    {
        if (!GameOver)
        {
            StartCoroutine(JumpStart_Second());
        }
    }
    IEnumerator JumpStart_Second()
    {
        if (!GameOver)
        {
            jump_yieldTime = 0.2f - AnimeUp * 0.05f;
            // Jumps from the current depth with a 0.1 s lead-in and no forward step; the rest
            // matches JumpStart.
            yield return new WaitForSeconds(0.1f);
            jump_speed = 0.5f - AnimeUp * 0.025f;
            jump_change_speed = (jump_speed / 26) * 2;
            jump_speed = jump_speed - jump_change_speed;
            audio.clip = sound_jump;
            audio.Play();

            Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4, ani.transform.position.z)).onComplete(
                (c) =>
                {
                    ani.AniSpriteAnimator.Play("Jump_Start");
                })
            );
            yield return new WaitForSeconds(jump_change_speed);
            Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20.0f, ani.transform.position.z)).onComplete(
                (c) =>
                {
                    audio.clip = sound_fall;
                    audio.Play();
                    armin_pos = (Vector2)Armin.transform.position;

                    if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
                    {
                        Attack_Pos = Random.Range(3, 5);
                    }
                    else if (armin_pos.x < -1.25)
                    {
                        Attack_Pos = 4;
                    }
                    else if (armin_pos.x > -1.25)
                    {
                        Attack_Pos = 3;
                    }

                    shadow_speed = 0.5f - AnimeUp * 0.05f;
                    shadow.transform.renderer.enabled = true;
                    shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
                    Warning[3].SendMessage("OnSound");

                    if (Attack_Pos == 3)
                    {
                        Warning[1].transform.renderer.enabled = true;
                        Warning[2].transform.renderer.enabled = true;
                        shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z); 
                        ani.transform.position = new Vector3(1, 15, -1); 
                    }
                    else if (Attack_Pos == 4)
                    {
                        Warning[0].transform.renderer.enabled = true;
                        Warning[1].transform.renderer.enabled = true;
                        shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z); 
                        ani.transform.position = new Vector3(-1, 15, -1);
                    }

                    // Fall shake attack following the shadow of the position
                    jump_yieldTime = 0.6f - AnimeUp * 0.075f;

                    //Fall animation
                    wait(jump_yieldTime, () => {
                        anim_fall();
                    });
                })
             );

            yield return 0;
        }
    }

    private void anim_fall()
    {
        if (!GameOver)
        {
            // Clears the warning sound and lane markers as the fall begins.
            Warning[3].SendMessage("OffSound");
            for (int i = 0; i <= 2; i++)
            {
                Warning[i].transform.renderer.enabled = false;
            }
            this.ani.AniSpriteAnimator.Play("Jump_Foot1");
            // Falls to y -6 in 0.2 s whatever the speed level, then plays the landing clip.
            Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6, ani.transform.position.z)).onComplete(
                (c) =>
                {
                    this.ani.AniSpriteAnimator.Play("Jump_Foot2");

                    // Effects 0.05 s after touching down, colliders 0.245 s after. Jump_jimen
                    // closes them 0.3 s after its own call, so the hit window runs from 0.245 s to
                    // 0.35 s after landing.
                    wait(0.05f, () =>
                    {
                        Jump_jimen();
                    });
                    wait(0.245f, () =>
                    {
                        // Opens the centre collider plus the side of the landing lane. Attack_Pos
                        // is read here, so it must still hold the landing lane value.
                        if (Attack_Pos == 3 && Collider_Flg)
                        {
                            Collider_C.transform.collider.enabled = true;
                            Collider_R.transform.collider.enabled = true;
                        }
                        if (Attack_Pos == 4 && Collider_Flg)
                        {
                            Collider_C.transform.collider.enabled = true;
                            Collider_L.transform.collider.enabled = true;
                        }
                    });
                })
            );
        }
    }

    // Puss effect (adress, right and left); and sound effect
    private void Jump_jimen()
    {
        if (!GameOver)
        {
            // Resets the mud and smoke to their start state before telling them to play for the
            // lane in Send_Pos.
            Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 0);
            Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
            SmokeSprite.color = new Color(1, 1, 1, 1);
            Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, -1);
            Mud.transform.renderer.enabled = true;
            Smoke.transform.renderer.enabled = true;
            // Uses the jump lane (3 or 4) as the lane value for the mud, the smoke and the pickup.
            Send_Pos = Attack_Pos;
            Mud.SendMessage("Mud_Punishing", Send_Pos);
            Smoke.SendMessage("Scale_Bigger", Send_Pos);
            shadow.transform.renderer.enabled = false;
            // Hides the landing shadow and sends its scale back so the next jump grows it from the
            // same size.
            shadow.transform.scaleTo(1, 1);
            Armin_Controller.SendMessage("Jump_while");
            Camera.main.SendMessage("GoUp");
            Manager.SendMessage("Back_shock_H");
            JumpEfect.SendMessage("Renderer_True");

            // At most one pickup per Item_Come; the gold variant once the shot button has been
            // pressed three times.
            if (Item_flg)
            {
                if (Bulet_gold == false)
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

            // Advances the chain at once, so the next step begins while the hit window is still
            // open.
            Foward_Support_Anime = 1;
            attack_next();

            // Closes all colliders, and this fixed 0.3 s delay ends the window opened by
            // anim_fall.
            wait(0.3f, () =>
            {
                Collider_False();
            });
        }
    }

    // Down Position not jump
    private void Jump_Down(float downPosition)
    {
        if (!GameOver)
        {
            // Return rate of 0.075 s per unit of z. Example: after a landing at z -1, going back
            // to 10 takes 11 × 0.075 = 0.825 s.
            speed = (downPosition - ani.transform.position.z) * 0.075f;
            // Also re-centres x to 0, undoing the ±1 landing offset.
            Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0, ani.transform.position.y, downPosition)).onComplete(
                (c) =>
                {
                    // Row 2 after getting back to 15 and row 1 after stopping at 10; a return to 5
                    // leaves the row unchanged.
                    if (downPosition == 15)
                    {
                        Foward_Support_Anime = 2;
                    }
                    else if (downPosition == 10)
                    {
                        Foward_Support_Anime = 1;
                    }

                    attack_next();
                })
            );
        }
    }

    // Down Position not jump
    private void Jump_Down_Support()
    {
        if (!GameOver)
        {
            // Support version of Jump_Down(15): same rate and re-centring, but it leaves
            // Foward_Support_Anime unchanged.
            speed = (15 - ani.transform.position.z) * 0.075f;
            JumpEfect.SendMessage("Up_Distance", 15f);
            Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0, ani.transform.position.y, 15)).onComplete(
                (c) =>
                {
                    attack_next();
                })
            );
        }
    }

    // Down Position not jump
    private void Jump_Down15()
    {
        if (!GameOver)
        {
            // The tween starts before the message, and Up_Distance carries the same target depth
            // to the jump effect.
            Jump_Down(15);
            JumpEfect.SendMessage("Up_Distance", 15f);
        }
    }

    // Down Position not jump
    private void Jump_Down10()
    {
        if (!GameOver)
        {
            Jump_Down(10);
            JumpEfect.SendMessage("Up_Distance", 10f);
        }
    }

    // Down Position not jump
    private void Jump_Down5()
    {
        if (!GameOver)
        {
            Jump_Down(5);
            JumpEfect.SendMessage("Up_Distance", 5f);
        }
    }


    // align to armin to the center
    private void Punch_Center()
    {
        // These only set the camera variant used by later centre-lane punches; they do not call
        // attack_next.
        Camera_Pos = 0;
    }
    // align to armin to the left
    private void Punch_Left()
    {
        Camera_Pos = 1;
    }
    // align to armin to the right
    private void Punch_Right()
    {
        Camera_Pos = 2;
    }

    // punch !
    private void Punch()
    {
        if (!GameOver)
        {
            StartCoroutine(PunchStart());
        }
    }

    // punch !
    private void Punch2()
    {
        if (!GameOver)
        {
            StartCoroutine(PunchStart2());
        }
    }

    // punch !
    private void Punch3()
    {
        if (!GameOver)
        {
            StartCoroutine(PunchStart3());
        }
    }

    // punch !
    private void Punch4()
    {
        if (!GameOver)
        {
            StartCoroutine(PunchStart4());
        }
    }

    // punch !
    private void Punch5()
    {
        if (!GameOver)
        {
            StartCoroutine(PunchStart5());
        }
    }

    // punch and retreat !
    public IEnumerator PunchStart()
    {
        if (!GameOver)
        {
            // Timings for the punch lunge. The chain goes to z 1 in 0.05 s, to z 3 in
            // punch_yieldTime, and to z 8 in punch_yieldTime - 0.6. Example: at speed 0 that is
            // 0.72 s and then 0.12 s.
            punch_yieldTime = 0.72f - AnimeUp * 0.05f;
            // Punch Access
            yield return new WaitForSeconds(0.5f);
            this.ani.AniSpriteAnimator.Play("Punch2");
            // The three tweens are captured with the current x and y and run in order through the
            // chain below.
            var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1)));
            var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3)));
            var retreat3 = Go.to(ani.transform, (punch_yieldTime - 0.6f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 8)));
            // Punch4 method
            GoTweenChain chain = new GoTweenChain();
            chain.append(retreat1);
            chain.append(retreat2);
            chain.append(retreat3);
            chain.play();
        }
    }

    // punch and retreat !
    public IEnumerator PunchStart2()
    {
        if (!GameOver)
        {
            // 0.6 - 0.05 × AnimeUp, with the last leg 0.5 s shorter, ending at z 4 rather than 8.
            punch_yieldTime = 0.6f - AnimeUp * 0.05f;
            yield return new WaitForSeconds(0.2f);
            this.ani.AniSpriteAnimator.Play("Punch2");
            var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1)));
            var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3)));
            var retreat3 = Go.to(ani.transform, (punch_yieldTime - 0.5f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4)));
            // Punch4 method
            GoTweenChain chain = new GoTweenChain();
            chain.append(retreat1);
            chain.append(retreat2);
            chain.append(retreat3);
            chain.play();
        }
    }

    // punch and retreat !
    public IEnumerator PunchStart3()
    {
        if (!GameOver)
        {
            // 0.4 - 0.05 × AnimeUp, with the last leg 0.3 s shorter, and no lead-in wait.
            punch_yieldTime = 0.4f - AnimeUp * 0.05f;
            //Access to punch
            yield return new WaitForSeconds(0.0f);
            this.ani.AniSpriteAnimator.Play("Punch3");
            var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1)));
            var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3)));
            var retreat3 = Go.to(ani.transform, (punch_yieldTime - 0.3f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4)));
            // Punch4 method
            GoTweenChain chain = new GoTweenChain();
            chain.append(retreat1);
            chain.append(retreat2);
            chain.append(retreat3);
            chain.play();
        }
    }

    // punch and retreat !
    public IEnumerator PunchStart4()
    {
        if (!GameOver)
        {
            // Punch4 is the variant used in attacks0. Example: at speed 0 the legs are 0.05 s,
            // 0.52 s to z 2 and 0.22 s to z 4; at speed 4 the last leg is 0.02 s.
            punch_yieldTime = 0.52f - AnimeUp * 0.05f;
            yield return new WaitForSeconds(0.0f);
            this.ani.AniSpriteAnimator.Play("Punch4");
            var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1)));
            var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 2)));
            var retreat3 = Go.to(ani.transform, (punch_yieldTime - 0.3f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4)));
            // Punch4 method
            GoTweenChain chain = new GoTweenChain();
            chain.append(retreat1);
            chain.append(retreat2);
            chain.append(retreat3);
            chain.play();
        }
    }

    // punch and retreat !
    public IEnumerator PunchStart5()
    {
        if (!GameOver)
        {
            // Same timings as PunchStart4 with the Punch5 clip.
            punch_yieldTime = 0.52f - AnimeUp * 0.05f;
            //Access to punch
            yield return new WaitForSeconds(0.0f);
            this.ani.AniSpriteAnimator.Play("Punch5");
            var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1)));
            var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 2)));
            var retreat3 = Go.to(ani.transform, (punch_yieldTime - 0.3f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4)));
            // Punch4 method
            GoTweenChain chain = new GoTweenChain();
            chain.append(retreat1);
            chain.append(retreat2);
            chain.append(retreat3);
            chain.play();
        }
    }

    // punch and retreat !
    private void DoublePunch()
    {
        if (!GameOver)
        {
            StartCoroutine(DoublePunchStart());
        }
    }
    private IEnumerator DoublePunchStart()
    {
        if (!GameOver)
        {
            // Fixed timing that ignores AnimeUp. DoublePunch_Down later reads punch_yieldTime.
            punch_yieldTime = 0.3f;
            //Access to punch
            yield return new WaitForSeconds(0.01f);
            // 0 plays the right-arm wind-up and 1 the left; DoublePunch2 mirrors this choice.
            PunchAtPos = Random.Range(0, 2);
            if (PunchAtPos == 0)
            {
                this.ani.AniSpriteAnimator.Play("Double_RPunch2");
            }
            else
            {
                this.ani.AniSpriteAnimator.Play("Double_LPunch2");
            }
            var retreat1 = Go.to(ani.transform, 0.03f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1)));
            var retreat2 = Go.to(ani.transform, (punch_yieldTime + 0.1f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3)));

            // Punch4 method
            GoTweenChain chain = new GoTweenChain();
            chain.append(retreat1);
            chain.append(retreat2);
            chain.play();
        }
    }

    // punch and retreat 2 !
    private void DoublePunch2()
    {
        if (!GameOver)
        {
            punch_yieldTime = 0.2f;
            // Opposite arm to DoublePunchStart's pick, and this sets punch_yieldTime to 0.2 for
            // the DoublePunch_Down that follows.
            if (PunchAtPos == 1)
            {
                this.ani.AniSpriteAnimator.Play("Double_RPunch2");
            }
            else
            {
                this.ani.AniSpriteAnimator.Play("Double_LPunch2");
            }
            var retreat1 = Go.to(ani.transform, 0.02f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1)));
            var retreat2 = Go.to(ani.transform, (punch_yieldTime + 0.1f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3)));

            // Punch4 method
            GoTweenChain chain = new GoTweenChain();
            chain.append(retreat1);
            chain.append(retreat2);
            chain.play();
        }
    }

    /// <summary>
    /// Ground-hit effects for a punch. The parameter hides the field with the same name, so the
    /// field keeps the lane already set at Punch_diverging.
    /// </summary>
    private void Punch_jimen(int Attack_Pos)
    {
        if (!GameOver)
        {
            audio.clip = sound_hand;
            audio.Play();
            // Copies the lane into the shared Send_Pos used by the Mud, Smoke and Manager messages
            // below.
            Send_Pos = Attack_Pos;
            Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 1);
            Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
            SmokeSprite.color = new Color(1, 1, 1, 1);
            Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, 0);
            Mud.transform.renderer.enabled = true;
            Smoke.transform.renderer.enabled = true;
            Mud.SendMessage("Mud_Punishing", Send_Pos);
            Smoke.SendMessage("Scale_Bigger", Send_Pos);
            // After 0.25 s it may drop a pickup and then closes the three upper colliders, which
            // ends the punch's hit window.
            wait(0.25f, () =>
            {
                if (Item_flg)
                {
                    if (Bulet_gold == false)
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

                // Turns the upper colliders off without checking Collider_Flg, so the window
                // always closes.
                Collider_C.transform.collider.enabled = false;
                Collider_L.transform.collider.enabled = false;
                Collider_R.transform.collider.enabled = false;
            });
        }
    }

    //パンチの終わり
    private void Punch_end()
    {
        if (!GameOver)
        {
            // Row 0 marks the character as still close in, so a support interrupt walks it back
            // first.
            Foward_Support_Anime = 0;
            attack_next();
        }
    }

    private void Punch_Down()
    {
        if (!GameOver)
        {
            this.ani.AniSpriteAnimator.Play("Punch_Run_Back");
            // Return to z 15 in punch_yieldTime - 0.2. Example: after Punch4 at speed 0 that is
            // 0.32 s. Row 3 is then written.
            Go.to(ani.transform, (punch_yieldTime - 0.2f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)).onComplete(
                (c) =>
                {
                    Foward_Support_Anime = 3;
                    attack_next();
                })
            );
        }
    }

    private void DoublePunch_Down()
    {
        if (!GameOver)
        {
            this.ani.AniSpriteAnimator.Play("Punch_Run_Back");
            // Uses punch_yieldTime + 0.2, which comes to 0.4 s after DoublePunch2 has set it to
            // 0.2.
            Go.to(ani.transform, (punch_yieldTime + 0.2f), new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)).onComplete(
                (c) =>
                {
                    Foward_Support_Anime = 3;
                    attack_next();
                })
            );
        }
    }

    // boomerang !
    private void Boomeran_Animetion()
    {
        if (!GameOver)
        {
            StartCoroutine(Boomeran_Start());
        }
    }

    // La animacion del sume
    public IEnumerator Boomeran_Start()
    {
        // The boomerang step does nothing else; its clip events drive the rest, and the flight's
        // end calls attack_next.
        yield return new WaitForSeconds(0.2f);
        this.ani.AniSpriteAnimator.Play("Boomeran_Motion1");
    }

    // アニのでアニメーション
    public IEnumerator Boomeran_AniBack()
    {
        // Backs off to z 21 in 0.45 s, then runs back to the rest depth 15 in 0.15 s, while the
        // boomerang is in flight.
        speed = 0.45000002f;
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21f)));
        yield return new WaitForSeconds(speed);
        speed = 0.15f;
        this.ani.AniSpriteAnimator.Play("Run15");
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)));
    }

    //回転行動
    // げっつのパターンを変える!!
    public IEnumerator Boomeran_Rotation()
    {
        Warning[3].SendMessage("OnSound");
        for (int i = 0; i <= 2; i++)
        {
            Warning[i].transform.renderer.enabled = true;
        }

        // Length of each flight leg: 0.22 s at speed 0 down to 0.20 s at speed 4. All three lane
        // markers are lit, since the boomerang sweeps every lane.
        boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;

        // First leg: it swings toward the player while turning to 147.5 degrees and growing to
        // scale 2.
        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0, -4, 7.5f)).rotation(new Vector3(0, 0, 147.5f)).scale(new Vector3(2, 2, 1.0f)));
        yield return new WaitForSeconds(boomeran_yieldTime);
        // Second leg: it reaches (0, -6, 1), and on arrival the bottom colliders open and the mud
        // and smoke play.
        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0, -6f, 1f)).rotation(new Vector3(0, 0, 180)).onComplete(
            (c) =>
            {
                Warning[3].SendMessage("OffSound");
                for (int i = 0; i <= 2; i++)
                {
                    Warning[i].transform.renderer.enabled = false;
                }

                // With hits disabled the whole impact is skipped, including the pickup.
                if (Collider_Flg)
                {
                    Collider_C_Bottom.collider.enabled = true;
                    Collider_L_Bottom.collider.enabled = true;
                    Collider_R_Bottom.collider.enabled = true;
                    // Lane value 5 for the full-width boomerang impact.
                    Send_Pos = 5;

                    Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
                    SmokeSprite.color = new Color(1, 1, 1, 1);
                    Mud2.transform.renderer.enabled = true;
                    Smoke.transform.renderer.enabled = true;
                    Mud2.SendMessage("Mud_Punishing2", Send_Pos);
                    Smoke.SendMessage("Scale_Bigger", Send_Pos);
                    // Closes all colliders after 0.25 s, a window that runs past the third leg's
                    // end at the usual speed levels.
                    wait(0.25f, () =>
                    {
                        Collider_False();

                        if (Item_flg)
                        {
                            armin_pos = (Vector2)Armin.transform.position;

                            // Pickup lane: Armin in the middle gives a random 1 or 2, anything
                            // else gives 0.
                            if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
                            {
                                Send_Pos = Random.Range(1, 3);
                            }
                            else
                            {
                                Send_Pos = 0;
                            }

                            if (Bulet_gold == false)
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
                }
            })
        );
        yield return new WaitForSeconds(boomeran_yieldTime);
        // Third leg starts as the second ends; it flies off to z -5.5, then resets the boomerang
        // to its Motion2 start pose and advances the chain with row 2.
        Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0, -8f, -5.5f)).onComplete(
            (c) =>
            {
                Boomeran.SendMessage("OffSound");
                Boomeran.renderer.enabled = false;
                Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14);
                Boomeran.transform.rotation = Quaternion.Euler(0, 0, 70);
                Boomeran.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
                Foward_Support_Anime = 2;
                attack_next();
            })
        );
    }


    private void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!GameOver)
        {
            #region Flash Animation Frame
            // The Flash_Big frame of the charge flash is the only way the charged attack ends, by
            // starting Charged_End.
            if (clip.name == "Charged_Flash")
            {
                tk2dSpriteAnimationFrame charge = clip.GetFrame(frameNo);

                // Charge flash enlargement of the flash standby
                if (charge.eventInfo == "Flash_Big")
                {
                    StartCoroutine(Charged_End());
                }
            }
            #endregion
        }
    }
    //　0.5秒後に正面を確認して、左右に回ってとっせき
    private void Charged_Animetion()
    {
        if (!GameOver)
        {
            StartCoroutine(Charged_Start());
        }
    }
    //一定の高さまでいったら一旦ストップをして位置を変える....充電モーションをしけて、突っ込み
    private IEnumerator Charged_Start()
    {
        // Charged attack as one timed coroutine: it picks a side, dashes out to x ±9, warns,
        // swings the hook and human across, sweeps the bottom colliders across three lanes, may
        // drop a pickup, and then plays the flash whose event finishes the step.
        audio.clip = sound_come;
        audio.Play();

        this.ani.AniSpriteAnimator.Play("Jump_Before");
        //どのアングルで攻撃するのか
        int charged_attackdirection = UnityEngine.Random.Range(0, 2);

        // Steps to z 11 in 0.1 s and then plays the side's charge clip; the side was rolled just
        // above as 0 or 1.
        Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 11)).onComplete(
            (theTween) =>
            {
                if(charged_attackdirection == 0)
                {
                    this.ani.AniSpriteAnimator.Play("Charged_Fead");
                }
                else
                {
                    this.ani.AniSpriteAnimator.Play("Charged_Fead_left");
                }
                
            })
        );


        //　方向が自機に向かっていくので、それぞれの変数を変えておく
        float charged_attack;
        int charged_attacknum;
        float charged_attack_human;
        float charged_attack_fook;

        // Side 0 sets up from the right (ani to x 9, sweep from right to left); side 1 mirrors it
        // with a 180-degree turn on y and the opposite signs.
        if (charged_attackdirection == 0)
        {
            Fook.transform.rotation = Quaternion.Euler(0 , 0 , 0);
            Ani_Human.transform.rotation = Quaternion.Euler(0, 0, 0);
            Fook.transform.localPosition = new Vector3(1.2f, -0.6f, 1.5f);
            Ani_Human.transform.localPosition = new Vector3(1.0f, -0.45f, 1.25f);
            charged_attack = 9;
            charged_attacknum = 0;
            charged_attack_human = -1.0f;
            charged_attack_fook = -2.0f;
        }
        else
        {
            Fook.transform.rotation = Quaternion.Euler(0, 180, 0);
            Ani_Human.transform.rotation = Quaternion.Euler(0, 180, 0);
            Fook.transform.localPosition = new Vector3(-1.2f, -0.6f, 1.5f);
            Ani_Human.transform.localPosition = new Vector3(-1.0f, -0.45f, 1.25f);
            charged_attack = -9;
            charged_attacknum = 1;
            charged_attack_human = 1.0f;
            charged_attack_fook = 2.0f;
        }

        yield return new WaitForSeconds(0.1f);
        // Moves out to the side at z 2 in 0.3 s; the following 0.4 s wait covers that move.
        Go.to(ani.transform, 0.3f, new GoTweenConfig().position(new Vector3(charged_attack, ani.transform.position.y, 2)));
        yield return new WaitForSeconds(0.4f);
        ani.transform.rotation = Quaternion.Euler(0, 0, 0);

        // All three lanes are warned, since the sweep crosses them all.
        Warning[3].SendMessage("OnSound");
        for (int i = 0; i <= 2; i++)
        {
            Warning[i].transform.renderer.enabled = true;
        }

        yield return new WaitForSeconds(0.3f);
        // The hook swings to the centre, and the warning sound stops as the hook sound starts.
        Go.to(Fook.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(0, -0.6f, 1.5f)));
        Warning[3].SendMessage("OffSound");
        //　ここから突っ込み開始
        audio.clip = soundfook;
        audio.Play();
        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i <= 2; i++)
        {
            Warning[i].transform.renderer.enabled = false;
        }

        // The human and hook slide through to the other side, the hook 0.1 s behind.
        Go.to(Ani_Human.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human, -0.45f, 1.25f)));
        yield return new WaitForSeconds(0.1f);
        Go.to(Fook.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook, -0.6f, 1.5f)));

        // Opens the bottom colliders one at a time for 0.08 s each, in sweep order (right, centre,
        // left for side 0). Only the opening checks Collider_Flg.
        if (charged_attacknum == 0)
        {
            Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
            SmokeSprite.color = new Color(1, 1, 1, 1);

            // Only this side resets the smoke scale and colour before playing it; the smoke uses
            // Send_Pos as left by the previous hit.
            yield return new WaitForSeconds(0.08f);
            if (Collider_Flg)
            {
                Collider_R_Bottom.collider.enabled = true;
            }

            audio.clip = sound_attack;
            audio.Play();

            yield return new WaitForSeconds(0.08f);
            Collider_R_Bottom.collider.enabled = false;
            if (Collider_Flg)
            {
                Collider_C_Bottom.collider.enabled = true;
            }

            Smoke.transform.renderer.enabled = true;
            Smoke.SendMessage("Scale_Bigger", Send_Pos);

            Ani_Human.SetSprite("アニ斬り2");
            human_efect.transform.rotation = Quaternion.Euler(0, 0, 0);
            human_efect.transform.localPosition = new Vector3(0, -0.06f, 0.1f);
            human_efect.transform.renderer.enabled = true;
            human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");

            yield return new WaitForSeconds(0.08f);
            Collider_C_Bottom.collider.enabled = false;
            if (Collider_Flg)
            {
                Collider_L_Bottom.collider.enabled = true;
            }

            yield return new WaitForSeconds(0.08f);
            Collider_L_Bottom.collider.enabled = false;
            // Moves the back sprite off to the side the sweep ended on; it is tweened back to the
            // centre at z 15 below.
            Ani_Human_Back.transform.position = new Vector3(-5.0f, 0, 0);
        }
        else
        {
            yield return new WaitForSeconds(0.08f);
            if (Collider_Flg)
            {
                Collider_L_Bottom.collider.enabled = true;
            }

            audio.clip = sound_attack;
            audio.Play();

            yield return new WaitForSeconds(0.08f);
            Collider_L_Bottom.collider.enabled = false;
            if (Collider_Flg)
            {
                Collider_C_Bottom.collider.enabled = true;
            }

            Smoke.transform.renderer.enabled = true;
            Smoke.SendMessage("Scale_Bigger", Send_Pos);

            Ani_Human.SetSprite("アニ斬り2");
            human_efect.transform.rotation = Quaternion.Euler(0, 180, 0);
            human_efect.transform.localPosition = new Vector3(0, 0, 0.1f);
            human_efect.transform.renderer.enabled = true;
            human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");

            yield return new WaitForSeconds(0.08f);
            Collider_C_Bottom.collider.enabled = false;
            if (Collider_Flg)
            {
                Collider_R_Bottom.collider.enabled = true;
            }

            yield return new WaitForSeconds(0.08f);
            Collider_R_Bottom.collider.enabled = false;
            Ani_Human_Back.transform.position = new Vector3(5.0f, 0, 0);
        }

        // The pickup follows the same rule as the boomerang: Armin in the middle gives a random 1
        // or 2, otherwise 0.
        yield return new WaitForSeconds(0.08f);

        //　アニ斬りしたので、返ってくる位置を変える
        if (Item_flg)
        {
            armin_pos = (Vector2)Armin.transform.position;

            if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
            {
                Send_Pos = Random.Range(1, 3);
            }
            else
            {
                Send_Pos = 0;
            }

            if (Item_flg)
            {
                if (Bulet_gold == false)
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
        }

        // The back sprite returns over 1 s, and the flash starts 0.9 s in.
        Go.to(Ani_Human_Back.transform, 1, new GoTweenConfig().position(new Vector3(0, -4, 15)));

        // The chain does not advance here; Flash_Big calls Charged_End, which does.
        yield return new WaitForSeconds(0.9f);
        Flash.transform.renderer.enabled = true;
        Flash.FlashAnimator.Play("Charged_Flash");
        audio.clip = soundflash;
        audio.Play();
    }
    //　フラッシュエフェクトの後の行動
    private IEnumerator Charged_End()
    {
        // Puts the sprites back, widens the flash for 0.2 s, then places the character at (0, -6,
        // 15) and advances with row 2.
        Ani_Human.SetSprite("アニ斬り1");
        human_efect.transform.renderer.enabled = false;
        Ani_Human_Back.transform.position = new Vector3(5.0f, 0, 0);

        Go.to(Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2, 1, 1)));
        yield return new WaitForSeconds(0.2f);
        Flash.transform.renderer.enabled = false;
        Flash.transform.scaleTo(1, 1);
        
        // Teleports to the rest depth, so the next step starts from z 15 whatever side the dash
        // took.
        ani.transform.position = new Vector3(0, -6, 15);
        this.ani.AniSpriteAnimator.Play("Run15");

        Foward_Support_Anime = 2;
        attack_next();
    }
    //速くなる
    private void Speed_Up()
    {
        // Caps the level at 4: the increment only happens from 3 or below. Each increase arms the
        // ray effect and reports the new level to the main camera.
        if (AnimeUp <= 3)
        {
            AnimeUp++;
            Ray_flg = true;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }
    //遅くなる
    private void Speed_Down()
    {
        // Floors the level at 0 and reports it to the camera; the ray is not armed on the way
        // down.
        if (AnimeUp > 0)
        {
            AnimeUp--;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }
    //クリア
    private void Clear()
    {
        // Takes effect at the next attack step, where attack_next or attack_setup switches to the
        // clear list.
        Clear_flg = true;
        Collider_Flg = false;
    }
    //サポート開始
    private void Fiver_Start()
    {
        // Also takes effect at the next step boundary; hits stay off until Fiver_End.
        Support = true;
        Collider_Flg = false;
    }
    //サポート終り
    private void Fiver_End()
    {
        // Turns hits back on and restarts the entrance after 3 s, which rolls a fresh attack list.
        FiverTime = false;
        Collider_Flg = true;
        wait(3, () =>
        {
            Start_Animation();
        });
    }
    //　ショットボタンの押下
    private void ShotBtnPush()
    {
        // Only the press that brings the count to exactly 3 sets gold, and nothing here clears it
        // again.
        this.shotbtn_cnt += 1;
        if (shotbtn_cnt == 3)
        {
            Bulet_gold = true;
        }
    }
    //　アイテム収集
    private void Item_Come()
    {
        // Re-arms one pickup for the next hit that checks it.
        Item_flg = true;
    }

    /// <summary>
    /// Callback helper that almost every step uses to continue after a delay. Each call starts its
    /// own coroutine, so waits overlap rather than queue.
    /// </summary>
    private void wait(float sec, System.Action cb)
    {
        StartCoroutine(myWaitForSeconds(sec, cb));
    }
    //　待つ
    private IEnumerator myWaitForSeconds(float sec, System.Action cb)
    {
        // Scaled-time wait, so the delay stretches or stops with Time.timeScale.
        yield return new WaitForSeconds(sec);
        if (cb != null) cb();
    }

    public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
    {
        // Raises the RGB channels together with the ratio aTime/sec and leaves alpha alone. The
        // loop does not yield until the ratio passes 0.4, so the first visible colour is about 0.4
        // gray.
        var aTime = 0f;
        while (aTime < sec)
        {
            // Adds half of each frame's delta. Example: with sec 2 the visible ramp from 0.4 to 1
            // covers aTime 0.8 to 2, which is 2.4 s of scaled time.
            aTime += Time.deltaTime / 2;
            if (aTime / sec > 0.4f)
            {
                sprite.color = new Color( aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
                yield return 0;
            }
        }

        if (cb != null) cb();
        yield return 0;
    }

    public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
    {
        // Darkens RGB from 1 toward 0.5 with alpha kept. Adding half of each frame's delta means
        // reaching 0.5 takes about 1 s of scaled time.
        var aTime = 0f;
        while (aTime < 0.5f)
        {            
            aTime += Time.deltaTime / 2;
            sprite.color = new Color( 1 - aTime , 1 - aTime , 1 - aTime , sprite.color.a);
            yield return 0;
        }

        if (cb != null) cb();
        yield return 0;
    }

}
