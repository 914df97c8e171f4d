/*
 * Runs one enemy character's attack loop along the z axis, using Go tweens, tk2d animation events
 * and coroutines to chain steps. attack_setup fills attack_set_array with method names from one of
 * three tables, and attack_next calls them one at a time through Invoke; each step calls
 * attack_next again when its tween, timer or coroutine ends, so only one step is in flight at a
 * time. Other objects steer the loop through SendMessage-style entry points such as Speed_Up,
 * Fiver_Start, Fiver_End, ShotBtnPush and Item_Come, which only flip flags that attack_next and
 * attack_setup read at the next step. Boolean flags shared by these methods choose between the
 * normal cycle, the support sequence and the clear sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Ani_Controller_31men : MonoBehaviour
{
    #region メンバ
    Ani ani;
    Shadow shadow;
    Ani_jump_efect jumpefect;
    Charged_Flash Flash;
    Ani_Human_Efect human_efect;
    int Attack_Pos = 0;
    int PunchAtPos = 0;
    int BoomeranAtPos = 0;
    float BoomeranPos = 0;
    int Send_Pos = 0;
    /// <summary>
    /// Speed level that shortens Up and the boomerang flight; Speed_Up and Speed_Down keep it
    /// between 0 and 4.
    /// </summary>
    int AnimeUp;
    int Attack_Num;
    int Camera_Pos;
    int Boomeran_Cnt;
    float speed, speed_up, jump_speed;
    float jump_yieldTime, punch_yieldTime, boomeran_yieldTime, shadow_speed, jump_change_speed;
    Vector2 armin_pos;
    Vector3 Boomeran_pos;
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
    public GameObject Boomeran_R;
    public GameObject Throw;
    public GameObject Throw_R;
    public GameObject[] Warning;
    public tk2dSprite Ani_Human;
    public GameObject Fook;
    public GameObject Ani_Human_Back;
    public GameObject Rrepeated_Btn;
    public AudioClip sound_jump;
    public AudioClip sound_fall;
    public AudioClip sound_hand;
    public AudioClip sound_come;
    public AudioClip sound_attack;
    public AudioClip soundfook;
    public AudioClip soundflash;
    public AudioClip soundcatch;
    public AudioClip soundhold;
    public AudioClip soundrelese;

    bool GameOver;
    bool FiverTime;
    bool Support;
    bool Support_Anime;
    bool Ray_flg;
    bool Clear_flg;
    bool Clear_Anime;
    bool Clear_Logo;
    bool Bulet_gold;
    /// <summary>
    /// Index into attacks_no and attacks_clear, set by each step from where the character ended up:
    /// 0 after Up, Down to 10 or a catch release, 2 after the boomerang, 3 after Down to 15, 4
    /// after Stay.
    /// </summary>
    int Foward_Support_Anime;
    int shotbtn_cnt;
    int attack_number_first, attack_number_second;
    int catch_cnt;

    /// <summary>
    /// Queue of method names for the current sequence; now_attack_point is the index of the next
    /// one to invoke.
    /// </summary>
    public ArrayList attack_set_array;
    public int now_attack_point;
    /// <summary>
    /// Cleared during fever and clear so a boomerang landing enables no hit collider.
    /// </summary>
    bool Collider_Flg = true;
    /// <summary>
    /// Allows one item drop; a drop clears it until Item_Come sets it again.
    /// </summary>
    bool Item_flg = true;

    /// <summary>
    /// Normal cycle: each entry must name a parameterless method of this class, since attack_next
    /// runs it with Invoke.
    /// </summary>
    string[][] attacks0 = new string[][] { new string[] { "UpPlayer", "Catch", "Down15", "Stay_wait1f" } };

    string[][] attacks_no = new string[][] {
		new string[] { "Down_Support","Stay_wait5f" },
		new string[] { "Jump_Down_Support", "Stay_wait5f" },
		new string[] { "Stay_wait5f" },
        new string[] { "Stay_wait5f_Down" },
        new string[] { "Stay_wait01f_bug" }
	};


    string[][] attacks_clear = new string[][] {
		new string[] { "Down_Support", "Stay_wait01f" },
		new string[] { "Jump_Down_Support", "Stay_wait01f" },
		new string[] { "Stay_wait01f" },
        new string[] { "Stay_wait01f_Down" },
        new string[] { "Stay_wait01f_bug" }
	};
    #endregion
    #region メソッド

    void setAni(Ani o) { ani = o; }

    void setShadow(Shadow o) { shadow = o; }

    void setAni_jump_efect(Ani_jump_efect o) { jumpefect = o; }

    void setCharged_Flash(Charged_Flash o) { Flash = o; }

    void setAni_Human_Efect(Ani_Human_Efect o) { human_efect = o; }

    /// <summary>
    /// Start dereferences ani and jumpefect, so setAni and setAni_jump_efect must have run before
    /// it.
    /// </summary>
    void Start()
    {
        // Restores normal time flow in case a previous scene left the game paused.
        Time.timeScale = 1; 

        attack_set_array = new ArrayList();

        // Routes frame events of the character's clips to HandledAnimationEvent, which is how
        // UpPlayer's animations later start Up.
        ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;

        jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;

        Boomeran_pos = Boomeran.transform.position;

        Start_Animation();
    }
    /// <summary>
    /// Plays Run15, fades the sprite in, waits 1 s, tweens z to 15 over 2 s, waits 1 s more and
    /// then starts the attack loop.
    /// </summary>
    void Start_Animation()
    {
        if (!GameOver)
        {
            ani.AniSpriteAnimator.Play("Run15");
            StartCoroutine(GoRGBA255(ani.AniSprite, 2.0f, () => { }));
            wait(1.0f, () =>
            {
                Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false).onComplete((AbstractGoTween theTween) =>
                {
                    wait(1.0f, () =>
                    {
                        ani_attack();
                    });
                }));
            });
        }
    }
    /// <summary>
    /// Sends the character back to z = 43 over 2 s while darkening it; unlike Start_Animation it
    /// does not restart the loop.
    /// </summary>
    void FeverEnd_Animation()
    {
        if (!GameOver)
        {
            ani.AniSpriteAnimator.Play("Run15");
            wait(1f, () =>
            {
                Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));
                StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, () => { }));
            });
        }

    }
    /// <summary>
    /// Same retreat as FeverEnd_Animation, with hit colliders off, then tells Manager to show the
    /// clear text 3 s after the call.
    /// </summary>
    void Clear_Animation()
    {
        if (!GameOver)
        {
            Collider_Flg = false;
            ani.AniSpriteAnimator.Play("Run15");
            wait(1f, () =>
            {
                Go.to(ani.transform, 2.0f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));
                StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, () => { }));
                wait(2f, () =>
                {
                    Manager.SendMessage("Clear_moji");
                });
            });
        }
    }

    /// <summary>
    /// Starts a new sequence. startsItself must be read before attack_setup, because attack_setup
    /// clears Support and Clear_flg; reading them afterwards would call attack_next a second time
    /// for the same list.
    /// </summary>
    void ani_attack()
    {
        if (!GameOver)
        {
            bool startsItself = Support || Clear_flg;
            attack_setup();
            if (!startsItself)
            {
                attack_next();
            }
        }
    }

    /// <summary>
    /// Rebuilds the queue from scratch. Clear_flg wins over Support; each of those branches clears
    /// its own flag, sets the matching *_Anime flag and starts the list itself.
    /// </summary>
    void attack_setup()
    {
        if (!GameOver)
        {
            attack_set_array.Clear();
            now_attack_point = 0;

            if (!Clear_flg)
            {
                // The normal cycle is queued at every speed level, so the list is never empty
                // here.
                if (!Support)
                {
                    if (AnimeUp >= 0)
                    {
                        var attackSeeds = attacks0[Random.Range(0, attacks0.Length)];
                        foreach (string attackTag in attackSeeds)
                        {
                            attack_set_array.Add(attackTag);
                        }
                    }
                }
                else
                {
                    Support = false;
                    Support_Anime = true;
                    // The index comes from the last step that ran, so the support list matches
                    // where the character stands, for example attacks_no[3] after Down15.
                    var attackSeeds = attacks_no[Foward_Support_Anime];
                    foreach (string attackTag in attackSeeds)
                    {
                        attack_set_array.Add(attackTag);
                    }
                    // This starts the sequence itself and returns, so ani_attack does not call
                    // attack_next again for this list.
                    attack_next();
                    return;
                }
            }
            else
            {
                Clear_flg = false;
                Clear_Anime = true;
                var attackSeeds = attacks_clear[Foward_Support_Anime];
                foreach (string attackTag in attackSeeds)
                {
                    attack_set_array.Add(attackTag);
                }
                attack_next();
                return;
            }
        }
    }

    /// <summary>
    /// Advances the queue by one step. If Support or Clear_flg was set mid-sequence, the current
    /// list is dropped and attack_setup builds the support or clear list instead.
    /// </summary>
    void attack_next()
    {
        if (!GameOver)
        {
            if (!Clear_flg)
            {
                if (!Support)
                {
                    // End of list: a normal list starts the next cycle, a support list hands
                    // control to Helper_Manager and stops, a clear list plays Clear_Animation and
                    // stops.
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
                        // The index is advanced after Invoke with a 0 s delay, so it is already
                        // updated when the invoked step later calls back into attack_next.
                        string attackTag = (string)attack_set_array[now_attack_point];
                        Invoke(attackTag, 0f);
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

    /// <summary>
    /// Switches off all six hit colliders at once; Boomeran_Rotation_R calls it 0.25 s after a
    /// landing enables one of them.
    /// </summary>
    void Collider_False()
    {
        Collider_C_Bottom.transform.collider.enabled = false;
        Collider_L_Bottom.transform.collider.enabled = false;
        Collider_R_Bottom.transform.collider.enabled = false;

        Collider_C.transform.collider.enabled = false;
        Collider_L.transform.collider.enabled = false;
        Collider_R.transform.collider.enabled = false;
    }

    /// <summary>
    /// Tweens toward upkyori and advances the queue on arrival. Worked case at AnimeUp 0 from z =
    /// 15 to 2: speed_up = 1.5, (13 × 0.023076924) / 1.5 = 0.2 s; at AnimeUp 4 speed_up is 2.5 and
    /// the move takes 0.12 s.
    /// </summary>
    void Up(float upkyori)
    {
        if (!GameOver && !FiverTime)
        {
            speed_up = AnimeUp * 0.25f + 1.5f;
            speed = ((ani.transform.position.z - upkyori) * 0.023076924f) / speed_up;//上に移動するスピード   0.023076924 これで20は0.5
            Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false).onComplete((AbstractGoTween theTween) =>
            {
                Foward_Support_Anime = 0;
                attack_next();
            }));
        }
    }

    /// <summary>
    /// Does not move or advance by itself: the Run_Up or Run_Stay clip carries an Up_Start or
    /// Up_Start_Stay frame event, and HandledAnimationEvent answers it by calling Up(2).
    /// </summary>
    void UpPlayer()
    {
        if (!GameOver && !FiverTime)
        {
            audio.clip = sound_come;
            audio.Play();
            if (ani.transform.position.z >= 15)
            {
                ani.AniSpriteAnimator.Play("Run_Up");
            }
            else
            {
                ani.AniSpriteAnimator.Play("Run_Stay");
            }
        }
    }

    /// <summary>
    /// Duration grows with distance: from z = 2 to 15 it is 13 × 0.07692308 = 1.0 s. Only targets
    /// 15 and 10 change Foward_Support_Anime; any other target keeps the previous index.
    /// </summary>
    void Down(float downPosition)
    {
        if (!GameOver)
        {
            speed = (downPosition - ani.transform.position.z) * 0.07692308f;//下に移動するスピード  0.07692308 これで15すると1.15
            Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition), false).onComplete((AbstractGoTween theTween) =>
            {
                if (downPosition == 15)
                {
                    Foward_Support_Anime = 3;
                }
                else if (downPosition == 10)
                {
                    Foward_Support_Anime = 0;
                }
                attack_next();
            }));
        }
    }

    /// <summary>
    /// Same move as Down(15) but leaves Foward_Support_Anime unchanged; it opens the first support
    /// and clear lists.
    /// </summary>
    void Down_Support()
    {
        if (!GameOver)
        {
            speed = (15 - ani.transform.position.z) * 0.07692308f;//下に移動するスピード  0.07692308 これで15すると1.15
            ani.AniSpriteAnimator.Play("Run_Back");
            Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false).onComplete((AbstractGoTween theTween) =>
            {
                attack_next();
            }));
        }
    }

    /// <summary>
    /// Down starts the tween before this Play, so Run_Back replaces whatever clip was playing for
    /// the whole move.
    /// </summary>
    void Down15()
    {
        if (!GameOver)
        {
            Down(15);
            ani.AniSpriteAnimator.Play("Run_Back");
        }
    }

    void Down10()
    {
        if (!GameOver)
        {
            Down(10);
            ani.AniSpriteAnimator.Play("Run5");
        }
    }

    /// <summary>
    /// Picks Run15 only when z is exactly 15, otherwise Run5, then waits wait_num seconds and
    /// advances with index 4.
    /// </summary>
    void Stay(float wait_num)
    {
        if (!GameOver)
        {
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
                Foward_Support_Anime = 4;
                attack_next();
            });
        }
    }

    void Stay_wait03f()
    {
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

    /// <summary>
    /// Stay plays its own clip right after this one, so Run15 stays only when z is exactly 15.
    /// </summary>
    void Stay_wait5f()
    {
        ani.AniSpriteAnimator.Play("Run15");
        Stay(5f);
    }

    void Stay_wait5f_Down()
    {
        Stay(5f);
    }

    /// <summary>
    /// Waits 0.5 s, the same as Stay_wait05f, with Run15 played first.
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



    /// <summary>
    /// Nudges z to 15.1 over 0.1 s and advances after the same 0.1 s, without changing
    /// Foward_Support_Anime.
    /// </summary>
    void Stay_wait01f_bug()
    {
        Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
        wait(0.1f, () =>
        {
            attack_next();
        });
    }

    /// <summary>
    /// Acts only on frame events of the five running clips. Ray_Cast fires the ray effect once per
    /// Speed_Up call, because Speed_Up sets Ray_flg and the first event clears it.
    /// </summary>
    void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!GameOver)
        {
            if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
            {
                tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
                if (frame.eventInfo == "Up_Start")
                {
                    Up(2);
                }
                if (frame.eventInfo == "Up_Start_Stay")
                {
                    // Switches to Run5 before moving, so the clip that raised this event does not
                    // keep playing during Up.
                    ani.AniSpriteAnimator.Play("Run5");
                    Up(2);
                }
                if (frame.eventInfo == "Ray_Cast")
                {
                    if (Ray_flg)
                    {
                        Efect_Ray.SendMessage("EfectRay_Enabled_True");
                        Ray_flg = false;
                    }
                }
                if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1")
                {
                    Manager.SendMessage("Back_shock_once");
                }
                if (frame.eventInfo == "Sound0")
                {
                    Manager.SendMessage("Sound_PlayAshi");
                }
            }
        }
    }

    /// <summary>
    /// When the jump effect reaches its Jump_Stand frame, the character is stopped, shown in its
    /// Jump_Stand pose and the effect starts fading.
    /// </summary>
    void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!GameOver)
        {
            if (clip.name == "Jump_Efect")
            {
                tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);

                if (frame.eventInfo == "Jump_Stand")
                {
                    ani.AniSpriteAnimator.Stop();
                    ani.AniSpriteAnimator.Play("Jump_Stand");
                    JumpEfect.SendMessage("Transparent_Start");
                }
            }
        }
    }



    void Punch_Center()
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

    void Relese_Zero()
    {
        catch_cnt = 0;
    }

    /// <summary>
    /// Counts repeated presses during a catch; only the 8th call releases the hold, and earlier
    /// calls just increment catch_cnt. It does its work only when run as a coroutine.
    /// </summary>
    IEnumerator Repeated_Plus()
    {
        catch_cnt++;
        if (catch_cnt == 8)
        {
            audio.loop = false;
            audio.Stop();
            ani.AniSpriteAnimator.Play("Relese");//キャッチ開放
            audio.clip = soundrelese;
            audio.Play();
            Rrepeated_Btn.SendMessage("OnHidden_Catch");
            // Pushes the character back to z = 3; the wait below matches the 0.17 s tween so the
            // item drop happens after it arrives.
            Go.to(ani.transform, 0.17f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
            yield return new WaitForSeconds(0.17f);
            if (Item_flg)
            {
                armin_pos = Armin.transform.position;

                if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
                {
                    // Random.Range with int bounds excludes the upper one, so a centred target
                    // yields lane 1 or 2, never 0.
                    Send_Pos = Random.Range(1, 3);
                }
                else
                {
                    Send_Pos = 0;
                }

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
            catch_cnt = 0;
            Foward_Support_Anime = 0;
            // Index 0 plus attack_next resumes the normal list, whose next entry after Catch is
            // Down15.
            attack_next();
        }
    }

    /// <summary>
    /// Ends a catch without a release animation or item drop: stops the hold loop, hides the
    /// button, backs off to z = 3 and resumes the queue.
    /// </summary>
    IEnumerator Cautch_Next()
    {
        audio.loop = false;
        audio.Stop();
        Rrepeated_Btn.SendMessage("OnHidden_Catch");
        Go.to(ani.transform, 0.17f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
        yield return new WaitForSeconds(0.17f);
        Foward_Support_Anime = 0;
        attack_next();
    }

    void Catch()
    {
        if (!GameOver)
        {
            StartCoroutine(Catch_Start());
        }
    }

    /// <summary>
    /// Does not advance the queue; the sequence stays on Catch until Repeated_Plus reaches 8 or
    /// Cautch_Next runs. The lane comes from armin_pos as last stored by Repeated_Plus or
    /// Boomeran_Rotation_R: 0 inside ±1.25, 1 below -1.25, otherwise 2.
    /// </summary>
    IEnumerator Catch_Start()
    {
        if (!GameOver)
        {
            yield return new WaitForSeconds(0.4f);
            Warning[3].SendMessage("OnSound");
            for (int i = 0; i <= 2; i++)
            {
                Warning[i].transform.renderer.enabled = true;
            }
            int maypos = 0;
            if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
            {
                maypos = 0;
            }
            else if (armin_pos.x < -1.25)
            {
                maypos = 1;
            }
            else if (armin_pos.x > -1.25)
            {
                maypos = 2;
            }

            Armin_Controller.SendMessage("CatchTime", maypos);
            yield return new WaitForSeconds(0.6f);
            ani.AniSpriteAnimator.Play("Catch");
            Warning[3].SendMessage("OffSound");
            audio.clip = soundcatch;
            audio.Play();
            for (int i = 0; i <= 2; i++)
            {
                Warning[i].transform.renderer.enabled = false;
            }
            // Lunges to z = 0.1; the 0.6 s wait below covers this 0.2 s tween before the hold loop
            // starts.
            Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 0.1f), false));
            yield return new WaitForSeconds(0.6f);
            audio.loop = true;
            audio.clip = soundhold;
            audio.Play();
            Smoke.transform.localPosition = new Vector3(0, -7, -1.8f);
            Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
            Smoke.transform.renderer.enabled = true;
            Smoke.SendMessage("Scale_Bigger", Send_Pos);
            Armin_Controller.SendMessage("CatchFlgTrue");
        }
    }

    /// <summary>
    /// Retreats to z = 21 in 0.45 s, then returns to z = 15 in 0.15 s with Run15; it does not call
    /// attack_next.
    /// </summary>
    public IEnumerator Boomeran_AniBack()
    {
        speed = 0.45000002f;
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21), false));
        yield return new WaitForSeconds(speed);
        speed = 0.15f;
        ani.AniSpriteAnimator.Play("Run15");
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false));
    }

    void DoubleBoomeran()
    {
        if (!GameOver)
        {
            ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
        }
    }

    /// <summary>
    /// Flies the boomerang in three equal phases of boomeran_yieldTime, 0.25 s at AnimeUp 0 and
    /// 0.23 s at AnimeUp 4. Each yield lasts as long as the tween it follows, so the phases run in
    /// order.
    /// </summary>
    public IEnumerator Boomeran_Rotation_R()
    {
        Warning[3].SendMessage("OnSound");

        armin_pos = Armin.transform.position;

        // Lane from the target's x: inside ±1.25 is centre (0), below -1.25 is left (1), otherwise
        // right (2); each lane lights its own warning and sets the boomerang's x.
        if (armin_pos.x < 1.25 && armin_pos.x > -1.25)
        {
            Attack_Pos = 0;
            BoomeranPos = -0.55f;
            Warning[1].transform.renderer.enabled = true;
        }
        else if (armin_pos.x < -1.25)
        {
            Attack_Pos = 1;
            BoomeranPos = -1.5f;
            Warning[0].transform.renderer.enabled = true;
        }
        else if (armin_pos.x > -1.25)
        {
            Attack_Pos = 2;
            BoomeranPos = 1.5f;
            Warning[2].transform.renderer.enabled = true;
        }
        boomeran_yieldTime = 0.25f - AnimeUp * 0.005f;
        Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos, -4f, 7.5f), false).rotation(new Vector3(0, 0, 245), false).scale(new Vector3(2f, 2f, 1f), false));
        yield return new WaitForSeconds(boomeran_yieldTime);
        Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos, -4f, 1f), false)
        .onComplete((AbstractGoTween c) =>
        {
            Warning[3].SendMessage("OffSound");
            for (int i = 0; i <= 2; i++)
            {
                Warning[i].transform.renderer.enabled = false;
            }

            // The collider for the chosen lane is live only for the 0.25 s until Collider_False
            // runs.
            if (Attack_Pos == 0 && Collider_Flg)
            {
                Collider_C.transform.collider.enabled = true;
            }
            else if (Attack_Pos == 1 && Collider_Flg)
            {
                Collider_L.transform.collider.enabled = true;
            }
            else if (Attack_Pos == 2 && Collider_Flg)
            {
                Collider_R.transform.collider.enabled = true;
            }

            Send_Pos = Attack_Pos;
            Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 1f);
            Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
            SmokeSprite.color = new Color(1, 1, 1, 1);
            Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, 0);
            Mud.transform.renderer.enabled = true;
            Smoke.transform.renderer.enabled = true;
            Mud.SendMessage("Mud_Punishing", Send_Pos);
            Smoke.SendMessage("Scale_Bigger", Send_Pos);
            wait(0.25f, () =>
            {
                Collider_False();
                if (Item_flg)
                {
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
        Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos, -4f, -5.5f), false)
        .onComplete((AbstractGoTween c) =>
        {
            Boomeran.SendMessage("OffSound");
            Boomeran_R.renderer.enabled = false;
            // Puts the boomerang back at its resting pose so the next throw starts from the same
            // transform.
            Boomeran_R.transform.position = new Vector3(-1.05f, -0.19f, 14f);
            Boomeran_R.transform.rotation = Quaternion.Euler(0f, 0f, 290f);
            Boomeran_R.transform.localScale = new Vector3(1f, 1f, 1f);
            Foward_Support_Anime = 2;
            attack_next();
        }));
    }

    /// <summary>
    /// Caps AnimeUp at 4: the increment runs only while it is 3 or lower.
    /// </summary>
    void Speed_Up()
    {
        if (AnimeUp <= 3)
        {
            AnimeUp++;
            Ray_flg = true;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }

    void Speed_Down()
    {
        if (AnimeUp > 0)
        {
            AnimeUp--;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }


    /// <summary>
    /// Only raises flags; attack_next notices Clear_flg at its next call and switches to the clear
    /// list.
    /// </summary>
    void Clear()
    {
        Clear_flg = true;
        Collider_Flg = false;
    }

    /// <summary>
    /// Only raises Support; the running step finishes and the next attack_next switches to the
    /// support list.
    /// </summary>
    void Fiver_Start()
    {
        Support = true;
        Collider_Flg = false;
    }

    /// <summary>
    /// Restores hit colliders and restarts the loop from Start_Animation after 3 s.
    /// </summary>
    void Fiver_End()
    {
        FiverTime = false;
        Collider_Flg = true;
        wait(3f, () =>
        {
            Start_Animation();
        });
    }

    /// <summary>
    /// The third call ends the stage through Clear; later calls increase the count without
    /// triggering it again.
    /// </summary>
    void ShotBtnPush()
    {
        shotbtn_cnt++;
        if (shotbtn_cnt == 3)
        {
            Clear();
        }
    }

    void Item_Come()
    {
        Item_flg = true;
    }
    #endregion
    #region コルーチン
    /// <summary>
    /// Runs cb once after sec seconds via a coroutine on this object; a null cb is skipped.
    /// </summary>
    void wait(float sec, System.Action cb)
    {
        StartCoroutine(myWaitForSeconds(sec, cb));
    }
    IEnumerator myWaitForSeconds(float sec, System.Action cb)
    {
        yield return new WaitForSeconds(sec);
        if (cb != null)
        {
            cb();
        }
    }
    /// <summary>
    /// aTime grows by half the frame time, and r, g and b are set to aTime / sec while alpha is
    /// kept.
    /// </summary>
    public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;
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
    /// <summary>
    /// Runs until aTime reaches 0.5, whatever sec is, so r, g and b drop from 1 to about 0.5 over
    /// roughly 1 s of frame time.
    /// </summary>
    public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while (aTime < 0.5f)
        {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }
    #endregion
}
