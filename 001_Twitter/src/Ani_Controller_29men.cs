/*
 * Drives the character held in ani through endless attack sequences. Each sequence is a list of
 * method names drawn from string tables and run one at a time by name through Invoke. Each step
 * method starts a tween, a coroutine or a tk2d clip. The sequence moves on only when attack_next
 * is called again, from a tween callback, a timed wait, or a frame event routed into
 * HandledAnimationEvent, EfectAnimationEvent or FlashAnimationEvent. Attacks read the Armin
 * object's x position to pick a lane, show warning markers, enable hit colliders briefly and may
 * ask Manager to drop an item. Messages such as Speed_Up, Fiver_Start, Clear, ShotBtnPush and
 * Item_Come change shared flags that steer the next sequence, and GameOver halts most entry
 * points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ani_Controller_29men : MonoBehaviour {

    /// <summary>
    /// The animated character this class moves; its transform's z is the axis every approach and
    /// retreat tweens along, with 15 as the position sequences return to between attacks.
    /// </summary>
    Ani ani;
    private void setAni(Ani o) { ani = o; }

    Shadow shadow;
    private void setShadow(Shadow o) { shadow = o; }

    Ani_jump_efect jumpefect;
    private void setAni_jump_efect(Ani_jump_efect o) { jumpefect = o; }

    Charged_Flash Flash;
    private void setCharged_Flash(Charged_Flash o) { Flash = o; }

    Ani_Human_Efect human_efect;
    private void setAni_Human_Efect(Ani_Human_Efect o) { human_efect = o; }

    public GameObject Manager;
    public GameObject Helper_Manager;
    /// <summary>
    /// Attack_Pos is the lane taken from Armin's x: 0 centre, 1 left (x below -1.25), 2 right.
    /// Jumps use 3 for centre plus right and 4 for centre plus left. BoomeranAtPos selects the hand
    /// used for a double-boomerang throw, 0 left and 1 right.
    /// </summary>
    int Attack_Pos, PunchAtPos, BoomeranAtPos;
    /// <summary>
    /// Target x for a double-boomerang flight, set from the same lane test: ±0.55 for centre, -1.5
    /// for left, 1.5 for right.
    /// </summary>
    float BoomeranPos;
    /// <summary>
    /// Lane value sent to Mud, Smoke and Manager. It is copied from Attack_Pos, or set to 5 for the
    /// full-width single boomerang, or to 0–2 when an item is placed after a boomerang or charged
    /// attack.
    /// </summary>
    int Send_Pos;
    public GameObject Armin_Controller, Armin, JumpEfect;
    /// <summary>
    /// The three plain colliders are lane hits for punches, jumps and double boomerangs. The three
    /// Bottom colliders serve the single boomerang and the charged sweep. Collider_False switches
    /// all six off.
    /// </summary>
    public GameObject Collider_C, Collider_L, Collider_R, Collider_C_Bottom, Collider_L_Bottom, Collider_R_Bottom;
    /// <summary>
    /// When false, steps still animate but no collider is switched on. Clear, Fiver_Start and
    /// Clear_Animation clear it, and Fiver_End sets it again.
    /// </summary>
    bool Collider_Flg = true;

    public GameObject Mud, Mud2, Smoke;
    public tk2dSprite SmokeSprite;
    /// <summary>
    /// One-shot gate for item drops: the first impact after Item_Come sends Bullet_Lift_Came or
    /// Bullet_Lift_Came2 and clears it.
    /// </summary>
    bool Item_flg = true;

    public GameObject Shoot_Btn, Efect_Ray;

    public GameObject Boomeran, Boomeran_R, Throw, Throw_R;
    /// <summary>
    /// Indices 0, 1 and 2 are the left, centre and right lane markers; index 3 only receives the
    /// OnSound and OffSound messages.
    /// </summary>
    public GameObject[] Warning;
    public tk2dSprite Ani_Human;
    public GameObject Fook, Ani_Human_Back;


    /// <summary>
    /// AnimeUp is the speed level, kept between 0 and 4 by Speed_Up and Speed_Down, and it shortens
    /// most durations below. Camera_Pos (0, 1, 2) picks the centre-lane punch clip. Boomeran_Cnt
    /// counts Loop_cnt events in Boomeran_Motion2.
    /// </summary>
    int AnimeUp, Attack_Num, Camera_Pos, Boomeran_Cnt;
    float speed, speed_up, jump_speed, jump_yieldTime, punch_yieldTime, boomeran_yieldTime, shadow_speed, jump_change_speed;
    Vector2 armin_pos;
    /// <summary>
    /// Checked at the start of most steps and of all three animation event handlers, so they do
    /// nothing once it is true.
    /// </summary>
    bool GameOver;
    bool FiverTime = false;
    /// <summary>
    /// Support asks for the support sequence at the next step boundary. Support_Anime marks that
    /// sequence as running, so its end sends Wire_Action instead of starting a new attack.
    /// </summary>
    bool Support = false, Support_Anime = false;
    bool Ray_flg = false;
    /// <summary>
    /// Clear_flg and Clear_Anime play the same two roles for the clear sequence, whose end runs
    /// Clear_Animation.
    /// </summary>
    bool Clear_flg = false;
    bool Clear_Anime = false;
    bool Clear_Logo = false;
    /// <summary>
    /// Set on the third ShotBtnPush; every later item drop then uses Bullet_Lift_Came2.
    /// </summary>
    bool Bulet_gold = false;
    /// <summary>
    /// Records where the last finished step left the character and is used as the row index into
    /// attacks_no or attacks_clear. It is 0 after a rise or punch, and 1 after a landing or
    /// Jump_Down(10). It is 2 after a boomerang, charged attack or Jump_Down(15), 3 after a retreat
    /// to z 15, and 4 after a Stay.
    /// </summary>
    int Foward_Support_Anime;

    int shotbtn_cnt = 0;

    Vector3 Boomeran_pos;

    public AudioClip sound_jump, sound_fall, sound_hand, sound_come, sound_attack, soundfook, soundflash;

    /// <summary>
    /// attack_number_second holds the row of the previous normal sequence, so the same row is never
    /// drawn twice in a row. It starts at 0, so the very first draw never picks row 0.
    /// </summary>
    int attack_number_first, attack_number_second;
    

    /// <summary>
    /// The ani, jumpefect and Flash animators must already be assigned here. Their
    /// AnimationEventTriggered callbacks are set here, and every clip-driven step advances only
    /// through those callbacks. Time.timeScale is forced back to 1 so the WaitForSeconds delays run
    /// at normal speed.
    /// </summary>
    void Start() {
        Time.timeScale = 1f;
        attack_set_array = new ArrayList();

        ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
        jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
        Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
                
        Boomeran_pos = Boomeran.transform.position;
        Start_Animation();
    }


    /// <summary>
    /// Entry into the attack loop, also used 3 s after Fiver_End. It fades the sprite up on a
    /// separate coroutine, then waits 1 s and moves to z 15 over 2 s. After 1 s more it starts the
    /// first sequence.
    /// </summary>
    void Start_Animation() {
        if (GameOver) return;
        ani.AniSpriteAnimator.Play("Run15");
        StartCoroutine(GoRGBA255(ani.AniSprite, 2, () => {}));
        wait(1, () => {
            Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
                .onComplete(theTween => {
                    wait(1, () => {
                        ani_attack();
                    });
                }));
        });
    }

    /// <summary>
    /// Runs the character out to z 43 over 2 s while darkening it; no sequence is queued
    /// afterwards.
    /// </summary>
    void FeverEnd_Animation() {
        if (GameOver) return;
        ani.AniSpriteAnimator.Play("Run15");
        wait(1, () => {
            Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));
            StartCoroutine(GoRGBA40(ani.AniSprite, 2, () => { }));
        });
    }

    /// <summary>
    /// Closing move after the clear sequence: hits stay off, and the character withdraws to z 43
    /// and darkens. Manager is told Clear_moji 3 s after the call (1 s plus 2 s).
    /// </summary>
    void Clear_Animation() {
        if (GameOver) return;
        Collider_Flg = false;
        ani.AniSpriteAnimator.Play("Run15");

        wait(1, () => {
            Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43), false));
            StartCoroutine(GoRGBA40(ani.AniSprite, 2, () => { }));
            wait(2, () => {
                Manager.SendMessage("Clear_moji");
            });
        });
    }

    //攻撃
    void ani_attack() { 
        // Starts one sequence. For a normal sequence attack_setup leaves now_attack_point at 0.
        // The support and clear branches call attack_next themselves, which moves it to 1, so this
        // check keeps their first step from running twice.
        if (GameOver) return;
        attack_setup();
        if (now_attack_point == 0) attack_next();
    }
    // 攻撃の準備
    void attack_setup() {
        // Refills attack_set_array with method names and rewinds now_attack_point. Clear_flg is
        // checked before Support. Each flag is consumed here and turned into Clear_Anime or
        // Support_Anime, so attack_next knows what to do when that short sequence ends.
        if (GameOver) return;
        attack_set_array.Clear();
        now_attack_point = 0;

        if (!Clear_flg) {
        if (!Support) {
            // A normal sequence is queued at every AnimeUp level.
            if (AnimeUp >= 0) {
                // Integer Random.Range excludes the upper bound, so this draws 0–9 for the ten
                // rows, redrawing until it differs from the previous row.
                attack_number_first = Random.Range(0, attacks0.Length);
                while (attack_number_first == attack_number_second) {
                    attack_number_first = Random.Range(0, attacks0.Length);
                }
                attack_number_second = attack_number_first;
                string[] vs = attacks0[attack_number_first];

                foreach (string v in vs) {
                    attack_set_array.Add(v);
                }
            }
        } else {
            // Support must be false before attack_next below; otherwise attack_next would see it
            // and call attack_setup again instead of running the first step.
            Support = false;
            Support_Anime = true;
            Debug.Log(Foward_Support_Anime);
            // The row depends on where the character was left. For example, 3 (after a retreat to
            // z 15) queues only Stay_wait5f_Down, while 0 first runs Down_Support to reach z 15.
            string[] vsp = attacks_no[Foward_Support_Anime];

            foreach (string vp in vsp) {
                attack_set_array.Add(vp);
            }
            // The first step starts here, so the now_attack_point check in ani_attack then sees 1
            // and does nothing more.
            attack_next();
            return;

        }
        }
        else {
            // Same pattern as the support branch, using the shorter attacks_clear steps.
            Clear_flg = false;
            Clear_Anime = true;
            string[] vz = attacks_clear[Foward_Support_Anime];
            Debug.Log(vz);
            foreach (string vpz in vz) {
                attack_set_array.Add(vpz);
            }
            attack_next();
            return;
        }
    }


    
    /// <summary>
    /// Names of the steps in the running sequence. Each is run by name through Invoke, so every
    /// entry must name a method of this class.
    /// </summary>
    public ArrayList attack_set_array;
    /// <summary>
    /// Index of the next entry of attack_set_array to run.
    /// </summary>
    public int now_attack_point;

    /// <summary>
    /// Ten normal sequences. Every jump is followed by a Jump_Down* return, and punches come after
    /// an UpPlayer rise. A step advances only when attack_next runs again: directly, from a tween
    /// or wait callback, or from a clip frame event. UpPlayer, for example, finishes through the
    /// Up_Start event of the clip it plays.
    /// </summary>
    string[][] attacks0 = new string[][] {
        new string[] {"UpPlayer", "DoublePunch", "DoublePunch2", "DoublePunch_Down", "Jump_Second", "Jump_Down10", "Charged_Animetion"},             
        new string[] {"DoubleBoomeran", "Stay_wait05f", "DoubleBoomeran", "UpPlayer", "DoublePunch", "DoublePunch2", "DoublePunch_Down", "Jump", "Jump_Down15", "Boomeran_Animetion"},
        new string[] {"UpPlayer", "Jump_Second", "Jump_Down15", "DoubleBoomeran", "Stay_wait05f", "DoubleBoomeran", "UpPlayer", "Jump_Second", "Jump_Down5", "DoublePunch", "DoublePunch2", "DoublePunch_Down"}, 
        new string[] {"UpPlayer", "DoublePunch", "DoublePunch2", "DoublePunch_Down", "Boomeran_Animetion", "UpPlayer", "Jump_Second", "Jump_Down10", "Jump_Second", "Jump_Down15", "Charged_Animetion"},
        new string[] {"UpPlayer", "Jump", "Jump_Down5", "Jump_Second", "Jump_Down10", "Charged_Animetion", "UpPlayer", "Punch4", "Punch4", "Punch_Down", "Boomeran_Animetion", "Stay_wait05f"},
        new string[] {"UpPlayer", "Stay_wait05f", "Punch4", "Punch4", "Punch_Down", "Boomeran_Animetion", "UpPlayer", "Jump", "Jump_Down10", "UpPlayer", "Punch4", "Punch_Down", "Charged_Animetion"},
        new string[] {"UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down10", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump", "Jump_Down15", "Boomeran_Animetion"},
        new string[] {"UpPlayer", "Jump", "Jump_Down15", "Charged_Animetion", "Boomeran_Animetion", "Boomeran_Animetion", "Stay_wait05f", "Jump_Second", "Jump_Down5", "Jump_Second", "Jump_Down10", "UpPlayer", "Punch4", "Punch_Down", "Boomeran_Animetion"},
        new string[] {"UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "Charged_Animetion", "Boomeran_Animetion", "Boomeran_Animetion", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "Boomeran_Animetion", "Stay_wait05f"},
        new string[] {"UpPlayer", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "UpPlayer", "Punch4", "Punch4", "Punch_Down", "Charged_Animetion", "UpPlayer", "Jump", "Jump_Down15", "Charged_Animetion", "Boomeran_Animetion", "Boomeran_Animetion", "UpPlayer", "Punch4", "Punch4", "Punch4", "Punch4", "Punch_Down", "Jump_Second", "Jump_Down15", "Boomeran_Animetion", "Stay_wait05f"}
    };


    /// <summary>
    /// Support sequences indexed by Foward_Support_Anime. Rows 0 and 1 first bring the character
    /// back to z 15 by running or by a jump return. Every row then holds for about 5 s.
    /// </summary>
    string[][] attacks_no = new string[][]{
        new string[] {"Down_Support", "Stay_wait5f"}, 
        new string[] {"Jump_Down_Support", "Stay_wait5f"}, 
        new string[] {"Stay_wait5f"}, 
        new string[] {"Stay_wait5f_Down"}, 
        new string[] {"Stay_wait05f_bug"}
    };

    /// <summary>
    /// Clear sequences with the same row layout as attacks_no, but with 0.5 s holds, or 0.1 s in
    /// row 4.
    /// </summary>
    string[][] attacks_clear = new string[][] {
        new string[] {"Down_Support", "Stay_wait01f"}, 
        new string[] {"Jump_Down_Support", "Stay_wait01f"}, 
        new string[] {"Stay_wait01f"}, 
        new string[] {"Stay_wait01f_Down"}, 
        new string[] {"Stay_wait01f_bug"}
    };


    /// <summary>
    /// Advances the running sequence by one step. At the end of the list, what follows depends on
    /// which sequence finished: a new random attack, Wire_Action to Helper_Manager after support,
    /// or Clear_Animation after clear.
    /// </summary>
    void attack_next() {
        if (GameOver) return;
        if (!Clear_flg) {
        if (!Support) {
            if (now_attack_point == attack_set_array.Count) {
                if (!Clear_Anime) {
                    if (!Support_Anime) {
                        ani_attack();
                    } else {
                        Helper_Manager.SendMessage("Wire_Action");
                        Support_Anime = false;
                    }
                } else {
                    Clear_Animation();
                    Clear_Anime = false;
                }
                return;
            }
            // Runs the step by name through Invoke with no delay; the index moves on right after
            // the call.
            string methodName = (string)attack_set_array[now_attack_point];
            Invoke(methodName, 0);
            now_attack_point++;
        }
        else {
            // A pending Support or Clear_flg interrupts the current sequence at this step
            // boundary; attack_setup rebuilds the list and starts its first step itself.
            attack_setup();
            return;
        }
        }
        else {
            attack_setup();
            return;
        }
    }
    /// <summary>
    /// Switches off all six hit colliders; it is the delayed cleanup after jump landings and
    /// boomerang hits.
    /// </summary>
    void Collider_False() {
        Collider_C_Bottom.GetComponent<Collider>().enabled = false;
        Collider_L_Bottom.GetComponent<Collider>().enabled = false;
        Collider_R_Bottom.GetComponent<Collider>().enabled = false;
        Collider_C.GetComponent<Collider>().enabled = false;
        Collider_L.GetComponent<Collider>().enabled = false;
        Collider_R.GetComponent<Collider>().enabled = false;
    }


    /// <summary>
    /// Moves z from its current value to upkyori. The duration is the distance × 0.015/0.65,
    /// divided by speed_up. From z 15 to 2 at AnimeUp 0 that is 13 × 0.0231 / 1.5 = 0.2 s; at
    /// AnimeUp 4 (speed_up 2.5) it is 0.12 s. On arrival it records row 0 and continues.
    /// </summary>
    void Up(float upkyori) {
        if (GameOver || FiverTime) return;
        speed_up = AnimeUp * 0.25f + 1.5f;
        speed = ((ani.transform.position.z - upkyori) * (0.015f / 0.65f)) / speed_up;
        Go.to(ani.transform, speed, new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false)
                .onComplete((c) => {
                    Foward_Support_Anime = 0;
                    attack_next();
                })
        );
    }

    /// <summary>
    /// Plays the sound and an approach clip but neither moves nor advances by itself. The Up_Start
    /// or Up_Start_Stay event inside the clip calls Up(2), whose callback continues the sequence.
    /// Run_Up is chosen at z 15 or more, Run_Stay below.
    /// </summary>
    void UpPlayer() {
        if (GameOver || FiverTime) return;
        audio.clip = sound_come;
        audio.Play();

        if (ani.transform.position.z >= 15) {
            ani.AniSpriteAnimator.Play("Run_Up");
        } else {
            ani.AniSpriteAnimator.Play("Run_Stay");
        }
    }


    /// <summary>
    /// Moves z to downPosition at 0.05/0.65 s per unit; from z 2 to 15 that is 13 × 0.0769 = 1 s.
    /// Only 15 and 10 set a support row, 3 and 0 respectively.
    /// </summary>
    void Down(float downPosition) {
        if (GameOver) return;
        speed = (downPosition - ani.transform.position.z) * 0.05f / 0.65f;
        Go.to(ani.transform, speed, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, ani.transform.position.y,  downPosition), false)
            .onComplete((c) => {
                if(downPosition == 15)
                    Foward_Support_Anime = 3;
                else if(downPosition == 10)
                    Foward_Support_Anime = 0;

                attack_next();
            })
        );
    }
    /// <summary>
    /// Support step: runs back to z 15 at the same rate as Down and continues without touching
    /// Foward_Support_Anime.
    /// </summary>
    void Down_Support() {
        if (GameOver) return;
        float forwardPos = 15;
        speed = (forwardPos - ani.transform.position.z) * 0.05f / 0.65f;

        ani.AniSpriteAnimator.Play("Run_Back");
        Go.to(ani.transform, speed, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, ani.transform.position.y, forwardPos), false)
            .onComplete((c) => {
                attack_next();
            })
        );
    }
    /// <summary>
    /// The tween starts first and the clip changes afterwards; Down itself plays no clip.
    /// </summary>
    void Down15() {
        if (GameOver) return;
        Down(15);
        ani.AniSpriteAnimator.Play("Run_Back");
    }
    void Down10() {
        if (GameOver) return;
        Down(10);
        ani.AniSpriteAnimator.Play("Run5");
    }


    /// <summary>
    /// Holds for wait_num seconds. It plays Run15 only when z is exactly 15, Run5 otherwise, then
    /// records row 4 and continues.
    /// </summary>
    void Stay(float wait_num) {
        if (GameOver) return;

        if (ani.transform.position.z == 15)
        ani.AniSpriteAnimator.Play("Run15");
        else
            ani.AniSpriteAnimator.Play("Run5");
        wait(wait_num, () => {
            Foward_Support_Anime = 4;
            attack_next();
        });
    }
    void Stay_wait03f() {
        Stay(0.3f);
    }
    void Stay_wait05f() {
        Stay(0.5f);
    }
    void Stay_wait1f() {
        Stay(1f);
    }
    void Stay_wait2f() {
        Stay(2f);
    }
    void Stay_wait5f() {
        ani.AniSpriteAnimator.Play("Run15");
        Stay(5f);
    }
    void Stay_wait5f_Down() {
        Stay(5f);
    }

    /// <summary>
    /// Holds for 0.5 s, the same length as Stay_wait05f.
    /// </summary>
    void Stay_wait01f() {
        ani.AniSpriteAnimator.Play("Run15");
        Stay(0.5f);
    }
    void Stay_wait01f_Down() {
        Stay(0.5f);
    }

    /// <summary>
    /// Drifts to z 15.1 over 0.1 s and continues after the same 0.1 s with row 2. It does not go
    /// through Stay, so the row stays 2 rather than becoming 4.
    /// </summary>
    void Stay_wait01f_bug() {
        Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
        wait(0.1f, () => {
            Foward_Support_Anime = 2;
            attack_next();
        });
    }
    /// <summary>
    /// The 5 s form, used by attacks_no row 4.
    /// </summary>
    void Stay_wait05f_bug() {
        Go.to(ani.transform, 5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
        wait(5f, () => {
            Foward_Support_Anime = 2;
            attack_next();
        });
    }



    /// <summary>
    /// Routes tk2d frame events of the character's clips, grouped first by clip name and then by
    /// the frame's eventInfo string. A renamed clip or event in the animation data simply stops
    /// matching its branch.
    /// </summary>
    void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
        if (GameOver) return;

        if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);
            // Up(2) brings the character to z 2; its callback advances the sequence, which is how
            // UpPlayer finishes.
            if (frameData.eventInfo == "Up_Start") {
                Up(2);
            }
            if (frameData.eventInfo == "Up_Start_Stay") {
                // Switches to Run5 first, then makes the same approach as Up_Start.
                ani.AniSpriteAnimator.Play("Run5");
                Up(2);
            }
            if (frameData.eventInfo == "Ray_Cast") {
                // Ray_flg is set by Speed_Up, so the ray effect fires once per speed increase, on
                // the next Ray_Cast frame.
                if (Ray_flg) {
                    Efect_Ray.SendMessage("EfectRay_Enabled_True");
                    Ray_flg = false;
                }
            }
            if (frameData.eventInfo == "Shock_H0" || frameData.eventInfo == "Shock_H1") {
                Manager.SendMessage("Back_shock_once");
            }
            if (frameData.eventInfo == "Sound0") {
                Manager.SendMessage("Sound_PlayAshi");
            }
        }


        if (clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3" || clip.name == "Punch4" || clip.name == "Punch5") {
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            // Lane test on Armin's x: strictly between -1.25 and 1.25 is centre (0), below -1.25
            // is left (1), and anything else above -1.25 is right (2). At exactly 1.25 the lane is
            // right. At exactly -1.25 no branch matches and Attack_Pos keeps its previous value.
            if (frameData.eventInfo == "Punch_diverging") {
                armin_pos = Armin.transform.position;
                Warning[3].SendMessage("OnSound");
                if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
                    Attack_Pos = 0;
                    Warning[1].GetComponent<Renderer>().enabled = true;
                } else if (armin_pos.x < -1.25) {
                    Attack_Pos = 1;
                    Warning[0].GetComponent<Renderer>().enabled = true;
                } else if (armin_pos.x > -1.25) {
                    Attack_Pos = 2;
                    Warning[2].GetComponent<Renderer>().enabled = true;
                }
            }

            // Strike frame: hide the markers and play the lane's punch clip. For the centre lane
            // the clip follows Camera_Pos (0 Punch_C, 1 Punch_R, 2 Punch_L); side lanes ignore it.
            // The lane collider turns on only if Collider_Flg allows, and Punch_jimen turns it off
            // 0.25 s later.
            if (frameData.eventInfo == "punch_change") {
                Warning[3].SendMessage("OffSound");
                
                for (int i = 0; i <= 2; i++) {
                    Warning[i].GetComponent<Renderer>().enabled = false; 
                }
                if (Attack_Pos == 0) {
                    if (Camera_Pos == 0) {
                        ani.AniSpriteAnimator.Play("Punch_C");
                    } else if (Camera_Pos == 1) {
                        ani.AniSpriteAnimator.Play("Punch_R");
                    } else if (Camera_Pos == 2) {
                        ani.AniSpriteAnimator.Play("Punch_L");
                    }
                    if (Collider_Flg) Collider_C.GetComponent<Collider>().enabled = true; 
                    Punch_jimen(0);

                }
                else if (Attack_Pos == 1) {
                    ani.AniSpriteAnimator.Play("Punch_L");
                    if (Collider_Flg) Collider_L.GetComponent<Collider>().enabled = true; 
                    Punch_jimen(1);
                }
                else if (Attack_Pos == 2) {
                    ani.AniSpriteAnimator.Play("Punch_R");
                    if (Collider_Flg) Collider_R.GetComponent<Collider>().enabled = true; 
                    Punch_jimen(2);
                }
            }
        }

        // punch_back swaps to the recoil clip, and punch_end runs Punch_end, which is how a
        // single-punch step finishes.
        if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back") {
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);
            if (frameData.eventInfo == "Back_shock_once") {
                Manager.SendMessage("Back_shock_once");
            }

            if (frameData.eventInfo == "punch_back") {
                ani.AniSpriteAnimator.Play("Punch_Back");
            }
            if (frameData.eventInfo == "punch_end") {
                Punch_end();
            }
        }



        // Same lane test and strike as the single punch. The R or L clip family is kept from the
        // clip that raised the event, so each hand of a double punch strikes with its own clips.
        if (clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2") {
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            if (frameData.eventInfo == "Punch_diverging") {
                armin_pos = Armin.transform.position;
                Warning[3].SendMessage("OnSound");
                if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
                    Attack_Pos = 0;
                    Warning[1].GetComponent<Renderer>().enabled = true;
                } else if (armin_pos.x < -1.25) {
                    Attack_Pos = 1;
                    Warning[0].GetComponent<Renderer>().enabled = true;
                } else if (armin_pos.x > -1.25) {
                    Attack_Pos = 2;
                    Warning[2].GetComponent<Renderer>().enabled = true;
                }
            }

            if (frameData.eventInfo == "punch_change") {
                Warning[3].SendMessage("OffSound");
                
                for (int i = 0; i <= 2; i++) {
                    Warning[i].GetComponent<Renderer>().enabled = false; 
                }
                if(clip.name == "Double_RPunch" || clip.name == "Double_RPunch2")
                {
                if (Attack_Pos == 0) {
                    if (Camera_Pos == 0) {
                        ani.AniSpriteAnimator.Play("Double_RPunch_C");
                    } else if (Camera_Pos == 1) {
                        ani.AniSpriteAnimator.Play("Double_RPunch_R");
                    } else if (Camera_Pos == 2) {
                        ani.AniSpriteAnimator.Play("Double_RPunch_L");
                    }
                    if (Collider_Flg) Collider_C.GetComponent<Collider>().enabled = true; 
                    Punch_jimen(0);

                }
                else if (Attack_Pos == 1) {
                    ani.AniSpriteAnimator.Play("Double_RPunch_L");
                    if (Collider_Flg) Collider_L.GetComponent<Collider>().enabled = true; 
                    Punch_jimen(1);
                }
                else if (Attack_Pos == 2) {
                    ani.AniSpriteAnimator.Play("Double_RPunch_R");
                    if (Collider_Flg) Collider_R.GetComponent<Collider>().enabled = true; 
                    Punch_jimen(2);
                }
                }
                if(clip.name == "Double_LPunch" || clip.name == "Double_LPunch2")
                {
                    if (Attack_Pos == 0) {
                        if (Camera_Pos == 0) {
                            ani.AniSpriteAnimator.Play("Double_LPunch_C");
                        } else if (Camera_Pos == 1) {
                            ani.AniSpriteAnimator.Play("Double_LPunch_R");
                        } else if (Camera_Pos == 2) {
                            ani.AniSpriteAnimator.Play("Double_LPunch_L");
                        }
                        if (Collider_Flg) Collider_C.GetComponent<Collider>().enabled = true; 
                        Punch_jimen(0);

                    }
                    else if (Attack_Pos == 1) {
                        ani.AniSpriteAnimator.Play("Double_LPunch_L");
                        if (Collider_Flg) Collider_L.GetComponent<Collider>().enabled = true; 
                        Punch_jimen(1);
                    }
                    else if (Attack_Pos == 2) {
                        ani.AniSpriteAnimator.Play("Double_LPunch_R");
                        if (Collider_Flg) Collider_R.GetComponent<Collider>().enabled = true; 
                        Punch_jimen(2);
                    }
                }
            }
        }

        // punch_back picks the recoil clip of the same hand; punch_end advances the sequence.
        if (clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back") {
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);
            if (frameData.eventInfo == "Back_shock_once") {
                Manager.SendMessage("Back_shock_once");
            }

            if (frameData.eventInfo == "punch_back") {
                if(clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R"){
                    ani.AniSpriteAnimator.Play("DoublePunch_L_Back");
                }else{
                    ani.AniSpriteAnimator.Play("DoublePunch_R_Back");
                }
            }
            if (frameData.eventInfo == "punch_end") {
                Punch_end();
            }
        }


        // Wind-up frame: swap to Motion2 and show the boomerang in the hand.
        if(clip.name == "Boomeran_Motion1"){
        tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);
        if (frameData.eventInfo == "Go_Motion2") {
            ani.AniSpriteAnimator.Play("Boomeran_Motion2");
            Boomeran.GetComponent<Renderer>().enabled = true;
            Boomeran.SendMessage("OnSound");
        }
        }

        if(clip.name == "Boomeran_Motion2"){
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            // Each boopos event pins the boomerang to a fixed point, so it follows the hand frame
            // by frame.
            if(frameData.eventInfo == "boopos0"){
                Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
            }
            if(frameData.eventInfo == "boopos1"){
                Boomeran.transform.position = new Vector3(-1f, -1.25f, 14f);
            }
            if(frameData.eventInfo == "boopos2"){
                Boomeran.transform.position = new Vector3(-1.05f, -1.25f, 14f);
            }
            if(frameData.eventInfo == "boopos3"){
                Boomeran.transform.position = new Vector3(-1.05f, -0.85f, 14f);
            }
            if(frameData.eventInfo == "boopos4"){
                Boomeran.transform.position = new Vector3(-1.05f, -1.35f, 14f);
            }
            if(frameData.eventInfo == "boopos5"){
                Boomeran.transform.position = new Vector3(-1.05f, -1.3f, 14f);
            }
            // The first two Loop_cnt events only count (0→1→2). The third switches to Motion3,
            // resets the count, and hides and re-poses the boomerang at (0, -2, 14) for the throw.
            if(frameData.eventInfo == "Loop_cnt"){
                if(Boomeran_Cnt < 2){
                     Boomeran_Cnt++;
                }else{
                     ani.AniSpriteAnimator.Play("Boomeran_Motion3");
                     Boomeran_Cnt = 0;
                     Boomeran.GetComponent<Renderer>().enabled = false;
                    Boomeran.transform.position = new Vector3(0, -2, 14f);
                    Boomeran.transform.rotation = Quaternion.Euler(0, 0, 115f);
                    Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                }
                
            }
        }

        if(clip.name == "Boomeran_Motion3"){
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            // Throw_OnDisp shows the throw sprite. Throw_Hidden swaps it for the boomerang and
            // starts the flight and the character's recoil as two parallel coroutines.
            if(frameData.eventInfo == "Throw_OnDisp"){
                Throw.GetComponent<Renderer>().enabled = true;
            }
           if(frameData.eventInfo == "Throw_Hidden"){
                Boomeran.SendMessage("OnSound2");
                Throw.GetComponent<Renderer>().enabled = false;
                Boomeran.GetComponent<Renderer>().enabled = true;
                StartCoroutine(Boomeran_Rotation());
                StartCoroutine(Boomeran_AniBack());
           }
        }

        // Double-boomerang wind-up: the L and R events each start their own hand's Motion2 and
        // show that hand's boomerang; both play the sound through Boomeran.
        if(clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1"){
        tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);
        if (frameData.eventInfo == "Go_MotionL2") {
            ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M2");
            Boomeran.GetComponent<Renderer>().enabled = true;
            Boomeran.SendMessage("OnSound");
        }
        if (frameData.eventInfo == "Go_MotionR2") {
            ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2");
            Boomeran_R.GetComponent<Renderer>().enabled = true;
            Boomeran.SendMessage("OnSound");
        }
        }

        // Left-hand follow-through uses the same points as the single throw. Go_MotionL3 hides the
        // boomerang and re-poses it at 115 degrees for the throw.
        if(clip.name == "DoubleBoomeran_L-M2"){
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            if(frameData.eventInfo == "boopos0"){
                Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
            }
            if(frameData.eventInfo == "boopos1"){
                Boomeran.transform.position = new Vector3(-1f, -1.25f, 14f);
            }
            if(frameData.eventInfo == "boopos2"){
                Boomeran.transform.position = new Vector3(-1.05f, -1.25f, 14f);
            }
            if(frameData.eventInfo == "boopos3"){
                Boomeran.transform.position = new Vector3(-1.05f, -0.85f, 14f);
            }
            if(frameData.eventInfo == "boopos4"){
                Boomeran.transform.position = new Vector3(-1.05f, -1.35f, 14f);
            }
            if(frameData.eventInfo == "boopos5"){
                Boomeran.transform.position = new Vector3(-1.05f, -1.3f, 14f);
            }
            if(frameData.eventInfo == "Go_MotionL3"){
                ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3");
                Boomeran.GetComponent<Renderer>().enabled = false;
                Boomeran.transform.position = new Vector3(0, -2, 14f);
                Boomeran.transform.rotation = Quaternion.Euler(0, 0, 115f);
                Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1);
            }
        }

        // Mirrors the left-hand follow-through on x and poses the throw at 255 degrees.
        if(clip.name == "DoubleBoomeran_R-M2"){
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            if(frameData.eventInfo == "boopos0"){
                Boomeran_R.transform.position = new Vector3(1.05f, -0.19f, 14f);
            }
            if(frameData.eventInfo == "boopos1"){
                Boomeran_R.transform.position = new Vector3(1f, -1.25f, 14f);
            }
            if(frameData.eventInfo == "boopos2"){
                Boomeran_R.transform.position = new Vector3(1.05f, -1.25f, 14f);
            }
            if(frameData.eventInfo == "boopos3"){
                Boomeran_R.transform.position = new Vector3(1.05f, -0.85f, 14f);
            }
            if(frameData.eventInfo == "boopos4"){
                Boomeran_R.transform.position = new Vector3(1.05f, -1.35f, 14f);
            }
            if(frameData.eventInfo == "boopos5"){
                Boomeran_R.transform.position = new Vector3(1.05f, -1.3f, 14f);
            }
            if(frameData.eventInfo == "Go_MotionR3"){
                ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3");
                Boomeran_R.GetComponent<Renderer>().enabled = false;
                Boomeran_R.transform.position = new Vector3(0, -2, 14f);
                Boomeran_R.transform.rotation = Quaternion.Euler(0, 0, 255f);
                Boomeran_R.transform.localScale = new Vector3(1.5f, 1.5f, 1);
            }
        }


        // BoomeranAtPos selects which hand's throw sprite and boomerang are used; the flight
        // coroutine it starts is what advances the sequence.
        if(clip.name == "DoubleBoomeran_R-M3" || clip.name == "DoubleBoomeran_L-M3"){
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            if(frameData.eventInfo == "Throw_OnDisp"){
                if(BoomeranAtPos == 0){
                    Throw.GetComponent<Renderer>().enabled = true;
                }else{
                    Throw_R.GetComponent<Renderer>().enabled = true;
                }
            }
           if(frameData.eventInfo == "Throw_Hidden"){
                Boomeran.SendMessage("OnSound2");
                if(BoomeranAtPos == 0){
                    Throw.GetComponent<Renderer>().enabled = false;
                    Boomeran.GetComponent<Renderer>().enabled = true;
                    StartCoroutine(Boomeran_Rotation_L());
                }else{
                    Throw_R.GetComponent<Renderer>().enabled = false;
                    Boomeran_R.GetComponent<Renderer>().enabled = true;
                    StartCoroutine(Boomeran_Rotation_R());
                }

                StartCoroutine(Boomeran_AniBack());

           }
        }

    }

    /// <summary>
    /// At the Jump_Stand frame of the jump effect, the character's clip is stopped and replaced by
    /// Jump_Stand, and JumpEfect is sent Transparent_Start.
    /// </summary>
    void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
        if (GameOver) return;
        if (clip.name == "Jump_Efect") {
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            if (frameData.eventInfo == "Jump_Stand") {
                ani.AniSpriteAnimator.Stop();
                ani.AniSpriteAnimator.Play("Jump_Stand");
                JumpEfect.SendMessage("Transparent_Start");
            }
        }
    }
        
    void Jump() {
        if (GameOver) return;
        StartCoroutine(JumpStart());

    }
    /// <summary>
    /// Full jump: a 0.2 s pause, then a hop 6 units further along z over jump_yieldTime (0.2 s at
    /// AnimeUp 0, 0 at AnimeUp 4). A crouch to y -4 and a rise to y 20 follow. Their shared 0.5 −
    /// 0.025·AnimeUp s is split 2/26 for the crouch and the rest for the rise; at AnimeUp 0 that is
    /// about 0.038 s and 0.462 s.
    /// </summary>
    IEnumerator JumpStart() {
        if (GameOver) yield break;
        jump_yieldTime = 0.2f - AnimeUp * 0.05f;
        yield return new WaitForSeconds(0.2f);
        Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6), false));
        yield return new WaitForSeconds(jump_yieldTime);
        audio.clip = sound_jump;
        audio.Play();
        ani.AniSpriteAnimator.Play("Jump_Before");
        jump_speed = 0.5f - AnimeUp * 0.025f;
        jump_change_speed = jump_speed / 26 * 2;
        jump_speed = jump_speed - jump_change_speed;

        Go.to(ani.transform, jump_change_speed, new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, -4, ani.transform.position.z), false)
                .onComplete(theTween => {
                    ani.AniSpriteAnimator.Play("Jump_Start");
                })
            );
        yield return new WaitForSeconds(jump_change_speed);

        Go.to(ani.transform, jump_speed, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, 20, ani.transform.position.z), false)
                .onComplete(theTween => {
                    // At the top, the landing lane is picked from Armin's x: centre gives 3 or 4
                    // at random (Range excludes 5), left gives 4, and anything else gives 3.
                    audio.clip = sound_fall;
                    audio.Play();
                    armin_pos = Armin.transform.position;
                    if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
                        Attack_Pos = Random.Range(3, 5);
                    } else if (armin_pos.x < -1.25) {
                        Attack_Pos = 4;
                    } else if (armin_pos.x > -1.25) {
                        Attack_Pos = 3;
                    }

                    // The shadow grows to 3.5 times its size over 0.5 − 0.05·AnimeUp s. The
                    // character is placed at x ±1, y 15, z -1 above the chosen side.
                    shadow_speed = 0.5f - AnimeUp * 0.05f;
                    shadow.transform.renderer.enabled = true;
                    shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f, false);
                    Warning[3].SendMessage("OnSound");

                    // 3 lights the centre and right markers, 4 the centre and left.
                    if (Attack_Pos == 3) {
                        Warning[1].GetComponent<Renderer>().enabled = true;
                        Warning[2].GetComponent<Renderer>().enabled = true;
                        shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
                        ani.transform.position = new Vector3(1, 15, -1);
                    } else if (Attack_Pos == 4) {
                        Warning[0].GetComponent<Renderer>().enabled = true;
                        Warning[1].GetComponent<Renderer>().enabled = true;
                        shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
                        ani.transform.position = new Vector3(-1, 15, -1);
                    }

                    // Delay before the fall: 0.6 s at AnimeUp 0, 0.3 s at AnimeUp 4.
                    jump_yieldTime = 0.6f - AnimeUp * 0.075f;
                    wait(jump_yieldTime, () => {
                        anim_fall();
                    });
                })
        );
        yield return 0;
        
    }

    void Jump_Second() {
        if (GameOver) return;
        StartCoroutine(JumpStart_Second());
    }
    /// <summary>
    /// Shorter jump: a 0.1 s lead-in with no z hop and no Jump_Before clip, then the same crouch,
    /// rise, lane pick and fall as JumpStart.
    /// </summary>
    IEnumerator JumpStart_Second() {
        if (GameOver) yield break;
        jump_yieldTime = 0.2f - AnimeUp * 0.05f;
        yield return new WaitForSeconds(0.1f);
        jump_speed = 0.5f - AnimeUp * 0.025f;
        jump_change_speed = jump_speed / 26 * 2;
        jump_speed = jump_speed - jump_change_speed;

        audio.clip = sound_jump;
        audio.Play();

        Go.to(ani.transform, jump_change_speed, new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, -4, ani.transform.position.z), false)
                .onComplete(theTween => {
                    ani.AniSpriteAnimator.Play("Jump_Start");
                })
            );
        yield return new WaitForSeconds(jump_change_speed);
        Go.to(ani.transform, jump_speed, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, 20, ani.transform.position.z), false)
                .onComplete(theTween => {
                    audio.clip = sound_fall;
                    audio.Play();
                    armin_pos = Armin.transform.position;
                    if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
                        Attack_Pos = Random.Range(3, 5);
                    } else if (armin_pos.x < -1.25) {
                        Attack_Pos = 4;
                    } else if (armin_pos.x > -1.25) {
                        Attack_Pos = 3;
                    }

                    shadow_speed = 0.5f - AnimeUp * 0.05f;
                    shadow.transform.renderer.enabled = true;
                    shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f, false);
                    Warning[3].SendMessage("OnSound");

                    if (Attack_Pos == 3) {
                        Warning[1].GetComponent<Renderer>().enabled = true;
                        Warning[2].GetComponent<Renderer>().enabled = true;
                        shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
                        ani.transform.position = new Vector3(1, 15, -1);
                    } else if (Attack_Pos == 4) {
                        Warning[0].GetComponent<Renderer>().enabled = true;
                        Warning[1].GetComponent<Renderer>().enabled = true;
                        shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
                        ani.transform.position = new Vector3(-1, 15, -1);
                    }

                    jump_yieldTime = 0.6f - AnimeUp * 0.075f;
                    wait(jump_yieldTime, () => {
                        anim_fall();
                    });
                })
        );
        yield return 0;
        
    }



    /// <summary>
    /// The character drops to y -6 in 0.2 s. Jump_jimen runs 0.05 s after the drop ends, and the
    /// two lane colliders turn on 0.245 s after it. Jump_jimen's Collider_False runs 0.3 s after
    /// Jump_jimen, so the colliders are live from about 0.245 s to 0.35 s.
    /// </summary>
    void anim_fall() {
        if (GameOver) return;
        Warning[3].SendMessage("OffSound");
        for (int i = 0; i <= 2; i++) {
            Warning[i].GetComponent<Renderer>().enabled = false; 
        }
        ani.AniSpriteAnimator.Play("Jump_Foot1");
        Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6, ani.transform.position.z), false)
            .onComplete(theTween => {
                ani.AniSpriteAnimator.Play("Jump_Foot2");
                wait(0.05f, () => {
                    Jump_jimen();
                });
                wait(0.245f, () => {
                    if (Attack_Pos == 3) {
                        if (Collider_Flg) Collider_C.GetComponent<Collider>().enabled = true; 
                        if (Collider_Flg) Collider_R.GetComponent<Collider>().enabled = true;
                    }
                    if (Attack_Pos == 4) {
                        if (Collider_Flg) Collider_C.GetComponent<Collider>().enabled = true; 
                        if (Collider_Flg) Collider_L.GetComponent<Collider>().enabled = true;
                    }

                });
            }));

    }


    /// <summary>
    /// Landing impact: places mud and smoke and hides and resets the shadow. It notifies
    /// Armin_Controller, the main camera and Manager, and drops an item if one is armed. The
    /// sequence advances at once, so the next step starts while the collider shutdown 0.3 s later
    /// is still pending.
    /// </summary>
    void Jump_jimen() {
        if (GameOver) return;
        Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 0);
        Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
        SmokeSprite.color = new Color(1, 1, 1, 1);
        Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, -1);
        Mud.GetComponent<Renderer>().enabled = true;
        Smoke.GetComponent<Renderer>().enabled = true;

        // Send_Pos is 3 or 4 here, so Mud and Smoke receive the two-lane value.
        Send_Pos = Attack_Pos;
        Mud.SendMessage("Mud_Punishing", Send_Pos);
        Smoke.SendMessage("Scale_Bigger", Send_Pos);
        shadow.transform.renderer.enabled = false;
        shadow.transform.scaleTo(1, 1, false);
        Armin_Controller.SendMessage("Jump_while");
        Camera.main.SendMessage("GoUp");
        Manager.SendMessage("Back_shock_H");
        JumpEfect.SendMessage("Renderer_True");
        // Item_flg keeps this a single drop until Item_Come re-arms it, and Bulet_gold picks the
        // second message.
        if (Item_flg) {
            if (Bulet_gold == false) {
                Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
                Item_flg = false;
            } else {
                Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
                Item_flg = false;
            }
        }
        Foward_Support_Anime = 1;
        attack_next();

        wait(0.3f, () => {
            Collider_False();

        });
    }


    /// <summary>
    /// Returns to z downPosition at 0.075 s per unit while x slides back to 0. After a jump z is
    /// -1, so Jump_Down15 takes 16 × 0.075 = 1.2 s, Jump_Down10 0.825 s and Jump_Down5 0.45 s. Only
    /// 15 and 10 set a row, 2 and 1; 5 keeps the previous one.
    /// </summary>
    void Jump_Down(float downPosition) {
        if (GameOver) return;
        speed = (downPosition - ani.transform.position.z) * 0.075f;
        
        Go.to(ani.transform, speed, new GoTweenConfig()
            .position(new Vector3(0, ani.transform.position.y, downPosition), false)
            .onComplete(c => {
                if(downPosition == 15)
                    Foward_Support_Anime = 2;
                else if(downPosition == 10)
                    Foward_Support_Anime = 1;
                attack_next();
            })
        );
    }

    /// <summary>
    /// Support form of the jump return to z 15; it leaves Foward_Support_Anime unchanged.
    /// </summary>
    void Jump_Down_Support() {
        if (GameOver) return;
        float Forward_Position = 15;
        speed = (Forward_Position - ani.transform.position.z) * 0.075f;
        JumpEfect.SendMessage("Up_Distance", 15f);
        Go.to(ani.transform, speed, new GoTweenConfig()
            .position(new Vector3(0, ani.transform.position.y, Forward_Position), false)
            .onComplete(c => {
                attack_next();
            })
        );
    }
    /// <summary>
    /// The jump effect is given the same target distance the tween uses.
    /// </summary>
    void Jump_Down15() {
        if (GameOver) return;

        Jump_Down(15);
        JumpEfect.SendMessage("Up_Distance", 15f);
    }
    void Jump_Down10() {
        if (GameOver) return;

        Jump_Down(10);
        JumpEfect.SendMessage("Up_Distance", 10f);

    }
    void Jump_Down5() {
        if (GameOver) return;

        Jump_Down(5);
        JumpEfect.SendMessage("Up_Distance", 5f);

    }














    /// <summary>
    /// Camera_Pos only changes which centre-lane punch clip plays: 0 C, 1 R, 2 L.
    /// </summary>
    void Punch_Center() {
        Camera_Pos = 0;
    }
    void Punch_Left() {
        Camera_Pos = 1;

    }
    void Punch_Right() {
        Camera_Pos = 2;
    }

    void Punch() {
        if (GameOver) return;
        StartCoroutine(PunchStart());
    }
    void Punch2() {
        if (GameOver) return;
        StartCoroutine(PunchStart2());
    }
    void Punch3() {
        if (GameOver) return;
        StartCoroutine(PunchStart3());
    }
    void Punch4() {
        if (GameOver) return;
        StartCoroutine(PunchStart4());
    }
    void Punch5() {
        if (GameOver) return;
        StartCoroutine(PunchStart5());
    }

    /// <summary>
    /// After a 0.5 s pause, a chain moves z to 1 in 0.05 s, then to 3 over punch_yieldTime, then on
    /// to 8 over punch_yieldTime − 0.6. At AnimeUp 0 those last two legs take 0.72 s and 0.12 s.
    /// The lane choice and hit come from the clip's frame events, not from this coroutine.
    /// </summary>
    public IEnumerator PunchStart() {
        if (GameOver) yield break;

        punch_yieldTime = 0.72f - AnimeUp * 0.05f;

        yield return new WaitForSeconds(0.5f);

        ani.AniSpriteAnimator.Play("Punch2");
        GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1), false));
        GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
        GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 8), false));
        GoTweenChain chain = new GoTweenChain();
        chain.append(retreat1).append(retreat2).append(retreat3);
        chain.play();
        
    }
    /// <summary>
    /// Same chain after a 0.2 s pause, with 0.6 − 0.05·AnimeUp for the second leg and a last leg to
    /// z 4.
    /// </summary>
    public IEnumerator PunchStart2() {
        if (GameOver) yield break;

        punch_yieldTime = 0.6f - AnimeUp * 0.05f;

        yield return new WaitForSeconds(0.2f);

        ani.AniSpriteAnimator.Play("Punch2");
        GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1), false));
        GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
        GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4), false));
        GoTweenChain chain = new GoTweenChain();
        chain.append(retreat1).append(retreat2).append(retreat3);
        chain.play();

    }
    public IEnumerator PunchStart3() {
        if (GameOver) yield break;

        punch_yieldTime = 0.4f - AnimeUp * 0.05f;

        yield return new WaitForSeconds(0);

        ani.AniSpriteAnimator.Play("Punch3");
        GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1), false));
        GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
        GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4), false));
        GoTweenChain chain = new GoTweenChain();
        chain.append(retreat1).append(retreat2).append(retreat3);
        chain.play();

    }
    /// <summary>
    /// Punch step used by the sequences. With no pause, z goes to 1, then to 2 over 0.52 −
    /// 0.05·AnimeUp (0.52 s at AnimeUp 0, 0.32 s at 4), then to 4 over 0.3 s less (0.22 s, 0.02 s).
    /// punch_yieldTime is left set for Punch_Down.
    /// </summary>
    public IEnumerator PunchStart4() {
        if (GameOver) yield break;

        punch_yieldTime = 0.52f - AnimeUp * 0.05f;

        yield return new WaitForSeconds(0);

        ani.AniSpriteAnimator.Play("Punch4");
        GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1), false));
        GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 2), false));
        GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4), false));
        GoTweenChain chain = new GoTweenChain();
        chain.append(retreat1).append(retreat2).append(retreat3);
        chain.play();

    }
    public IEnumerator PunchStart5() {
        if (GameOver) yield break;

        punch_yieldTime = 0.52f - AnimeUp * 0.05f;

        yield return new WaitForSeconds(0);

        ani.AniSpriteAnimator.Play("Punch5");
        GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1), false));
        GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 2), false));
        GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 4), false));
        GoTweenChain chain = new GoTweenChain();
        chain.append(retreat1).append(retreat2).append(retreat3);
        chain.play();

    }

    void DoublePunch() {
        if (GameOver) return;
        StartCoroutine(DoublePunchStart());
    }
    /// <summary>
    /// First hit of a double punch. PunchAtPos picks the starting hand (0 right, 1 left). The
    /// clip's events do the lane test, the strike and the call to Punch_end.
    /// </summary>
    IEnumerator DoublePunchStart() {
        if (GameOver) yield break;

        punch_yieldTime = 0.3f;

        yield return new WaitForSeconds(0.01f);
        PunchAtPos = Random.Range(0,2);
        if(PunchAtPos == 0){
            ani.AniSpriteAnimator.Play("Double_RPunch2");
        }else{
            ani.AniSpriteAnimator.Play("Double_LPunch2");
        }
        GoTween retreat1 = Go.to(ani.transform, 0.03f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1), false));
        GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
        GoTweenChain chain = new GoTweenChain();
        chain.append(retreat1).append(retreat2);
        chain.play();
        
    }
    /// <summary>
    /// Uses the hand DoublePunch did not choose, so the two hits alternate. punch_yieldTime 0.2 is
    /// left for DoublePunch_Down, which then takes 0.4 s.
    /// </summary>
    void DoublePunch2() {
        if (GameOver) return;

        punch_yieldTime = 0.2f;

        if(PunchAtPos == 1){
            ani.AniSpriteAnimator.Play("Double_RPunch2");
        }else{
            ani.AniSpriteAnimator.Play("Double_LPunch2");
        }
        GoTween retreat1 = Go.to(ani.transform, 0.02f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1), false));
        GoTween retreat2 = Go.to(ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
        GoTweenChain chain = new GoTweenChain();
        chain.append(retreat1).append(retreat2);
        chain.play();

    }


    /// <summary>
    /// The parameter hides the Attack_Pos field, so the lane passed by the caller is used. Mud and
    /// smoke are placed and told the lane. 0.25 s later the armed item, if any, drops and the three
    /// lane colliders are switched off; the Bottom ones are left alone.
    /// </summary>
    void Punch_jimen(int Attack_Pos) {
        if (GameOver) return;
        audio.clip = sound_hand;
        audio.Play();
        Send_Pos = Attack_Pos;

        Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 1);
        Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
        SmokeSprite.color = new Color(1, 1, 1, 1);
        Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, 0);
        Mud.GetComponent<Renderer>().enabled = true;
        Smoke.GetComponent<Renderer>().enabled = true;

        Mud.SendMessage("Mud_Punishing", Send_Pos);
        Smoke.SendMessage("Scale_Bigger", Send_Pos);
        
        wait(0.25f, () => {
            if (Item_flg) {
                if (Bulet_gold == false) {
                    Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
                    Item_flg = false;
                } else {
                    Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
                    Item_flg = false;
                }
            }
            Collider_C.GetComponent<Collider>().enabled = false; // Center
            Collider_L.GetComponent<Collider>().enabled = false; // Left
            Collider_R.GetComponent<Collider>().enabled = false;  // Right
        });
    }    

    /// <summary>
    /// Records row 0 and advances; reached from the punch_end frame event.
    /// </summary>
    void Punch_end() {
        if (GameOver) return;
        Foward_Support_Anime = 0;
        attack_next();
        return;
    }

    /// <summary>
    /// Retreats to z 15 over punch_yieldTime − 0.2 s, which after Punch4 is 0.32 s at AnimeUp 0 and
    /// 0.12 s at AnimeUp 4, then records row 3.
    /// </summary>
    void Punch_Down() {
        if (GameOver) return;

        ani.AniSpriteAnimator.Play("Punch_Run_Back");
        Go.to(ani.transform, punch_yieldTime-0.2f, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
                .onComplete(theTween => {
                    Foward_Support_Anime = 3;
                    attack_next();
                }));
    }

    void DoublePunch_Down() {
        if (GameOver) return;

        ani.AniSpriteAnimator.Play("Punch_Run_Back");
        Go.to(ani.transform, punch_yieldTime+0.2f, new GoTweenConfig()
            .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
                .onComplete(theTween => {
                    Foward_Support_Anime = 3;
                    attack_next();
                }));
    }


    void Boomeran_Animetion(){
        if (GameOver) return;
        StartCoroutine(Boomeran_Start());
    }

    /// <summary>
    /// After 0.2 s it starts the wind-up clip; frame events carry the throw on to
    /// Boomeran_Rotation, which advances the sequence.
    /// </summary>
    public IEnumerator Boomeran_Start() {

        yield return new WaitForSeconds(0.2f);

        ani.AniSpriteAnimator.Play("Boomeran_Motion1");
        
    }

    /// <summary>
    /// Recoil running beside the flight: out to z 21 in 0.45 s, then back to 15 in 0.15 s with
    /// Run15.
    /// </summary>
    public IEnumerator Boomeran_AniBack() {

        speed = 0.45f;
        Go.to(ani.transform, speed,
            new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21), false)
            );
        yield return new WaitForSeconds(speed);
        speed = 0.15f;
        ani.AniSpriteAnimator.Play("Run15");
        Go.to(ani.transform, speed,
            new GoTweenConfig()
                .position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false)
            );
        
    }

    /// <summary>
    /// Single boomerang across all lanes in three legs of 0.22 − 0.005·AnimeUp s each (0.22 to 0.20
    /// s). All three markers warn first. The third leg carries it out of view, restores its hand
    /// pose and advances with row 2.
    /// </summary>
    public IEnumerator Boomeran_Rotation() {
        Warning[3].SendMessage("OnSound");
        for (int i = 0; i <= 2; i++) {
            Warning[i].GetComponent<Renderer>().enabled = true;
        }
        boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;
        Go.to(Boomeran.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(0, -4, 7.5f), false)
                .rotation(new Vector3(0, 0, 147.5f), false)
                .scale(new Vector3(2, 2, 1), false)
        );
        yield return new WaitForSeconds(boomeran_yieldTime);
        Go.to(Boomeran.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(0, -6, 1), false)
                .rotation(new Vector3(0, 0, 180), false)
                .onComplete(c => {
                    Warning[3].SendMessage("OffSound");
                    for (int i = 0; i <= 2; i++) {
                        Warning[i].GetComponent<Renderer>().enabled = false;
                    }
                    // While Collider_Flg is false this whole block is skipped, including the
                    // effects and the item drop.
                    if (Collider_Flg) {
                        Collider_C_Bottom.GetComponent<Collider>().enabled = true;
                        Collider_L_Bottom.GetComponent<Collider>().enabled = true;
                        Collider_R_Bottom.GetComponent<Collider>().enabled = true;
                        Send_Pos = 5;
                        Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
                        SmokeSprite.color = new Color(1, 1, 1, 1);

                        Mud2.GetComponent<Renderer>().enabled = true;
                        Smoke.GetComponent<Renderer>().enabled = true;

                        Mud2.SendMessage("Mud_Punishing2", Send_Pos);
                        Smoke.SendMessage("Scale_Bigger", Send_Pos);

                        wait(0.25f, () => {

                            Collider_False();

                            if (Item_flg) {
                                armin_pos = Armin.transform.position;
                                if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
                                    // Item lane: a centre Armin gets 1 or 2 at random; otherwise
                                    // the lane is 0.
                                    Send_Pos = Random.Range(1, 3);
                                } else {
                                    Send_Pos = 0;
                                }
                                if (Bulet_gold == false) {
                                    Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
                                    Item_flg = false;
                                } else {
                                    Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
                                    Item_flg = false;
                                }
                            }
                        });
                    }
                }));
        // The third leg starts as the second ends. The sequence can therefore advance 0.03 to 0.05
        // s before the 0.25 s collider shutdown above.
        yield return new WaitForSeconds(boomeran_yieldTime);
        Go.to(Boomeran.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(0, -8, -5.5f), false)
                .onComplete(c => {
                    Boomeran.SendMessage("OffSound");
                    Boomeran.renderer.enabled = false;
                    Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
                    Boomeran.transform.rotation = Quaternion.Euler(0, 0, 70);
                    Boomeran.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                    Foward_Support_Anime = 2;
                    attack_next();
                }));

    }


    void DoubleBoomeran(){
        if (GameOver) return;
        StartCoroutine(DoubleBoomeran_Start());
    }

    void DoubleBoomeran2(){
        if (GameOver) return;
        StartCoroutine(DoubleBoomeran_Start2());
    }

    public IEnumerator DoubleBoomeran_Start() {

        BoomeranAtPos = Random.Range(0,2);
        BoomeranAtPos = 1;
        if(BoomeranAtPos == 0){
        ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
        }else{
        ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
        }
        yield return new WaitForSeconds(0.2f);
        
    }

    /// <summary>
    /// Flips BoomeranAtPos and plays the other hand's wind-up.
    /// </summary>
    public IEnumerator DoubleBoomeran_Start2() {

        if(BoomeranAtPos == 0){
            BoomeranAtPos = 1;
            ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
        }else{
            BoomeranAtPos = 0;
            ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
        }
        yield return new WaitForSeconds(0.2f);
        
    }


    /// <summary>
    /// Left-hand boomerang aimed at Armin's lane by the punch lane test: x 0.55 for centre, -1.5
    /// for left, 1.5 for right. Legs take 0.15 s each at every speed level. After the second leg
    /// only the lane collider depends on Collider_Flg; mud, smoke and the item drop run either way.
    /// The last leg restores the pose at scale 1 and advances with row 2.
    /// </summary>
    public IEnumerator Boomeran_Rotation_L() {
        Warning[3].SendMessage("OnSound");
        armin_pos = Armin.transform.position;
        if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
            Attack_Pos = 0;
            BoomeranPos = 0.55f;
            Warning[1].GetComponent<Renderer>().enabled = true;
        } else if (armin_pos.x < -1.25) {
            Attack_Pos = 1;
            BoomeranPos = -1.5f;
            Warning[0].GetComponent<Renderer>().enabled = true;
        } else if (armin_pos.x > -1.25) {
            Attack_Pos = 2;
            BoomeranPos = 1.5f;
            Warning[2].GetComponent<Renderer>().enabled = true;
        }

        boomeran_yieldTime = 0.15f;
        Go.to(Boomeran.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(BoomeranPos, -4, 7.5f), false)
                .rotation(new Vector3(0, 0, 105), false)
                .scale(new Vector3(2, 2, 1), false)
        );
        yield return new WaitForSeconds(boomeran_yieldTime);
        Go.to(Boomeran.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(BoomeranPos, -4, 1), false)
                .onComplete(c => {
                    Warning[3].SendMessage("OffSound");
                    for (int i = 0; i <= 2; i++) {
                        Warning[i].GetComponent<Renderer>().enabled = false;
                    }
                        if (Attack_Pos == 0) {
                            if (Collider_Flg) Collider_C.GetComponent<Collider>().enabled = true;
                        }
                        else if (Attack_Pos == 1) {
                            if (Collider_Flg) Collider_L.GetComponent<Collider>().enabled = true;
                        }
                        else if (Attack_Pos == 2) {
                            if (Collider_Flg) Collider_R.GetComponent<Collider>().enabled = true;
                        }

                        Send_Pos = Attack_Pos;
                        Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 1);
                        Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
                        SmokeSprite.color = new Color(1, 1, 1, 1);
                        Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, 0);
                        Mud.GetComponent<Renderer>().enabled = true;
                        Smoke.GetComponent<Renderer>().enabled = true;

                        Mud.SendMessage("Mud_Punishing", Send_Pos);
                        Smoke.SendMessage("Scale_Bigger", Send_Pos);

                            wait(0.15f, () => {

                            Collider_False();

                                if (Item_flg) {
                                    if (Bulet_gold == false) {
                                        Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
                                        Item_flg = false;
                                    } else {
                                        Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
                                        Item_flg = false;
                                    }
                                }
                            });

                }));
        yield return new WaitForSeconds(boomeran_yieldTime);
        Go.to(Boomeran.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(BoomeranPos, -4, -5.5f), false)
                .onComplete(c => {
                    Boomeran.SendMessage("OffSound");
                    Boomeran.renderer.enabled = false;
                    Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
                    Boomeran.transform.rotation = Quaternion.Euler(0, 0, 70);
                    Boomeran.transform.localScale = new Vector3(1, 1, 1);
                    Foward_Support_Anime = 2;
                    attack_next();
                }));


    }

    /// <summary>
    /// Right-hand counterpart of Boomeran_Rotation_L; the centre lane aims at x -0.55 and the spin
    /// targets 245 degrees.
    /// </summary>
    public IEnumerator Boomeran_Rotation_R() {
        Warning[3].SendMessage("OnSound");
        armin_pos = Armin.transform.position;
        if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
            Attack_Pos = 0;
            BoomeranPos = -0.55f;
            Warning[1].GetComponent<Renderer>().enabled = true;
        } else if (armin_pos.x < -1.25) {
            Attack_Pos = 1;
            BoomeranPos = -1.5f;
            Warning[0].GetComponent<Renderer>().enabled = true;
        } else if (armin_pos.x > -1.25) {
            Attack_Pos = 2;
            BoomeranPos = 1.5f;
            Warning[2].GetComponent<Renderer>().enabled = true;
        }

        boomeran_yieldTime = 0.15f;
        Go.to(Boomeran_R.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(BoomeranPos, -4, 7.5f), false)
                .rotation(new Vector3(0, 0, 245), false)
                .scale(new Vector3(2, 2, 1), false)
        );
        yield return new WaitForSeconds(boomeran_yieldTime);
        Go.to(Boomeran_R.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(BoomeranPos, -4, 1), false)
                .onComplete(c => {
                    Warning[3].SendMessage("OffSound");
                    for (int i = 0; i <= 2; i++) {
                        Warning[i].GetComponent<Renderer>().enabled = false;
                    }
                        if (Attack_Pos == 0) {
                            if (Collider_Flg) Collider_C.GetComponent<Collider>().enabled = true;
                        }
                        else if (Attack_Pos == 1) {
                            if (Collider_Flg) Collider_L.GetComponent<Collider>().enabled = true;
                        }
                        else if (Attack_Pos == 2) {
                            if (Collider_Flg) Collider_R.GetComponent<Collider>().enabled = true;
                        }
                        Send_Pos = Attack_Pos;
                        Mud.transform.position = new Vector3(Mud.transform.position.x, -7, 1);
                        Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
                        SmokeSprite.color = new Color(1, 1, 1, 1);
                        Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, 0);
                        Mud.GetComponent<Renderer>().enabled = true;
                        Smoke.GetComponent<Renderer>().enabled = true;

                        Mud.SendMessage("Mud_Punishing", Send_Pos);
                        Smoke.SendMessage("Scale_Bigger", Send_Pos);

                            wait(0.15f, () => {

                            Collider_False();

                                if (Item_flg) {
                                    if (Bulet_gold == false) {
                                        Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
                                        Item_flg = false;
                                    } else {
                                        Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
                                        Item_flg = false;
                                    }
                                }
                        });

                }));
        yield return new WaitForSeconds(boomeran_yieldTime);
        Go.to(Boomeran_R.transform, boomeran_yieldTime,
            new GoTweenConfig().position(new Vector3(BoomeranPos, -4, -5.5f), false)
                .onComplete(c => {
                    Boomeran.SendMessage("OffSound");
                    Boomeran_R.renderer.enabled = false;
                    Boomeran_R.transform.position = new Vector3(-1.05f, -0.19f, 14f);
                    Boomeran_R.transform.rotation = Quaternion.Euler(0, 0, 290);
                    Boomeran_R.transform.localScale = new Vector3(1, 1, 1);
                    Foward_Support_Anime = 2;
                    attack_next();
                }));

    }




    /// <summary>
    /// The Flash_Big frame of Charged_Flash starts Charged_End, the step that advances the sequence
    /// after a charged attack.
    /// </summary>
    void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
        if (GameOver) return;
        if (clip.name == "Charged_Flash") {
            tk2dSpriteAnimationFrame frameData = clip.GetFrame(frameNo);

            if (frameData.eventInfo == "Flash_Big") {
                StartCoroutine(Charged_End());
            }
        }
    }

    void Charged_Animetion() {
        if (GameOver) return;
        StartCoroutine(Charged_Start());
    }

    /// <summary>
    /// Charged attack from a random side: 0 uses the plain layout, and 1 mirrors it with a 180° Y
    /// turn. The character steps to z 11 and moves off to x ±9 at z 2. The markers warn, the hook
    /// and Ani_Human slide in, and a sweep runs across the Bottom colliders. The flash plays 2.5 s
    /// after the call, and the sequence resumes only from its Flash_Big event.
    /// </summary>
    IEnumerator Charged_Start() {

        audio.clip = sound_come;
        audio.Play();

        ani.AniSpriteAnimator.Play("Jump_Before");

        // Range(0, 2) gives 0 or 1.
        int charged_attackdirection = Random.Range(0,2);
        Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 11), false)
            .onComplete(theTween => {
                if(charged_attackdirection == 0){
                ani.AniSpriteAnimator.Play("Charged_Fead");
                }else{
                ani.AniSpriteAnimator.Play("Charged_Fead_left");
                }
            }));
        
        float charged_attack,charged_attack_human,charged_attack_fook;
        int charged_attacknum;
        // charged_attack is the x the character leaves to; charged_attack_human and
        // charged_attack_fook are where those objects slide after the strike.
        if(charged_attackdirection == 0){
            Fook.transform.rotation = Quaternion.Euler(0, 0, 0);
            Ani_Human.transform.rotation = Quaternion.Euler(0, 0, 0);

            Fook.transform.localPosition = new Vector3(1.2f, -0.6f, 1.5f);
            Ani_Human.transform.localPosition = new Vector3(1f, -0.45f, 1.25f);

            charged_attack = 9f;
            charged_attacknum = 0;
            charged_attack_human = -1;
            charged_attack_fook = -2;
        }else{
            Fook.transform.rotation = Quaternion.Euler(0, 180, 0);
            Ani_Human.transform.rotation = Quaternion.Euler(0, 180, 0);

            Fook.transform.localPosition = new Vector3(-1.2f, -0.6f, 1.5f);
            Ani_Human.transform.localPosition = new Vector3(-1f, -0.45f, 1.25f);

            charged_attack = -9f;
            charged_attacknum = 1;
            charged_attack_human = 1;
            charged_attack_fook = 2;
        }

        yield return new WaitForSeconds(0.1f);

        Go.to(ani.transform, 0.3f, new GoTweenConfig().position(new Vector3(charged_attack, ani.transform.position.y, 2), false));

        yield return new WaitForSeconds(0.4f);

        ani.transform.rotation = Quaternion.Euler(0, 0, 0);

        Warning[3].SendMessage("OnSound");
        for (int i = 0; i <= 2; i++) {
            Warning[i].GetComponent<Renderer>().enabled = true;
        }

        yield return new WaitForSeconds(0.3f);

        Go.to(Fook.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(0f,-0.6f, 1.5f), false));

        Warning[3].SendMessage("OffSound");
        audio.clip = soundfook;
        audio.Play();

        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i <= 2; i++) {
            Warning[i].GetComponent<Renderer>().enabled = false;
        }

        Go.to(Ani_Human.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human, -0.45f, 1.25f), false));

        yield return new WaitForSeconds(0.1f);

        Go.to(Fook.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook, -0.6f, 1.5f), false));

        // Right-to-left sweep: R_Bottom, then C_Bottom, then L_Bottom, each live for 0.08 s.
        // Collider_Flg gates only the switching on, and each collider is switched off regardless.
        // The other branch sweeps left to right.
        if(charged_attacknum == 0){
            Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
            SmokeSprite.color = new Color(1, 1, 1, 1);
            
            yield return new WaitForSeconds(0.08f);

            if (Collider_Flg) Collider_R_Bottom.GetComponent<Collider>().enabled = true;
            audio.clip = sound_attack;
            audio.Play();


            yield return new WaitForSeconds(0.08f);

            Collider_R_Bottom.GetComponent<Collider>().enabled = false;
            if (Collider_Flg) 
            {
                Collider_C_Bottom.GetComponent<Collider>().enabled = true;
            }

            Smoke.GetComponent<Renderer>().enabled = true;
            // Smoke receives whatever Send_Pos the previous hit left.
            Smoke.SendMessage("Scale_Bigger", Send_Pos);

            Ani_Human.SetSprite("アニ斬り2");
            human_efect.transform.rotation = Quaternion.Euler(0,0,0);
            human_efect.transform.localPosition = new Vector3(0, -0.06f, 0.1f);
            human_efect.transform.renderer.enabled = true;
            human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");

            yield return new WaitForSeconds(0.08f);

            Collider_C_Bottom.GetComponent<Collider>().enabled = false;
            if (Collider_Flg) {
                Collider_L_Bottom.GetComponent<Collider>().enabled = true;
            }

            yield return new WaitForSeconds(0.08f);

            Collider_L_Bottom.GetComponent<Collider>().enabled = false;

            Ani_Human_Back.transform.position = new Vector3(-5, 0, 0);

        }else{

            yield return new WaitForSeconds(0.08f);

            if (Collider_Flg) Collider_L_Bottom.GetComponent<Collider>().enabled = true;

            audio.clip = sound_attack;
            audio.Play();


            yield return new WaitForSeconds(0.08f);

            Collider_L_Bottom.GetComponent<Collider>().enabled = false;
            if (Collider_Flg) 
            {
                Collider_C_Bottom.GetComponent<Collider>().enabled = true;
            }

            Smoke.GetComponent<Renderer>().enabled = true;
            Smoke.SendMessage("Scale_Bigger", Send_Pos);

            Ani_Human.SetSprite("アニ斬り2");
            human_efect.transform.rotation = Quaternion.Euler(0,180,0);
            human_efect.transform.localPosition = new Vector3(0, 0f, 0.1f);
            human_efect.transform.renderer.enabled = true;
            human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");

            yield return new WaitForSeconds(0.08f);

            Collider_C_Bottom.GetComponent<Collider>().enabled = false;
            if (Collider_Flg) {
                Collider_R_Bottom.GetComponent<Collider>().enabled = true;
            }

            yield return new WaitForSeconds(0.08f);

            Collider_R_Bottom.GetComponent<Collider>().enabled = false;

            Ani_Human_Back.transform.position = new Vector3(5, 0, 0);

        }

        yield return new WaitForSeconds(0.08f);

        // Item lane uses the same rule as the single boomerang: centre gives 1 or 2, otherwise 0.
        if (Item_flg) {
            armin_pos = Armin.transform.position;
            if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
                Send_Pos = Random.Range(1, 3);
            } else {
                Send_Pos = 0;
            }
            if (Item_flg) {
                if (Bulet_gold == false) {
                    Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
                    Item_flg = false;
                } else {
                    Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
                    Item_flg = false;
                }
            }
        }

        // Ani_Human_Back, placed at x -5 or 5 by the branch above, slides to (0, -4, 15) over 1 s.
        Go.to(Ani_Human_Back.transform, 1f, new GoTweenConfig().position(new Vector3(0, -4, 15), false));

        yield return new WaitForSeconds(0.9f);

        // The flash clip's Flash_Big event hands control to Charged_End.
        Flash.transform.renderer.enabled = true;
        Flash.FlashAnimator.Play("Charged_Flash");
        audio.clip = soundflash;
        audio.Play();
    }

    /// <summary>
    /// Restores the sprite and hides the effect, then stretches the flash to double width in 0.2 s.
    /// It then hides the flash and snaps the character to (0, -6, 15) with Run15. Finally it
    /// advances with row 2.
    /// </summary>
    IEnumerator Charged_End() {
        
        Ani_Human.SetSprite("アニ斬り1");
        human_efect.transform.renderer.enabled = false;
        Ani_Human_Back.transform.position = new Vector3(5, 0, 0);

        Go.to(Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2, 1, 1), false));

        yield return new WaitForSeconds(0.2f);

        Flash.transform.renderer.enabled = false;
        Flash.transform.scaleTo(1, 1, false);
        ani.transform.position = new Vector3(0, -6, 15);
        ani.AniSpriteAnimator.Play("Run15");

        Foward_Support_Anime = 2;
        attack_next();
    }



    /// <summary>
    /// Raises the speed level, incrementing only from 0–3 so the top is 4. It arms one ray effect
    /// and tells the main camera the new level.
    /// </summary>
    void Speed_Up() {
        if (AnimeUp <= 3) {
            AnimeUp++;
            Ray_flg = true;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }
     /// <summary>
     /// Lowers the level, never below 0, and reports it to the main camera.
     /// </summary>
     void Speed_Down() {
         if (AnimeUp > 0) {
             AnimeUp--;
             Camera.main.SendMessage("AnimeSpeed", AnimeUp);
         }
    }
     /// <summary>
     /// Requests the clear sequence, which attack_next picks up at the next step boundary; hits
     /// stay off from now on.
     /// </summary>
     void Clear() {
         Clear_flg = true;
         Collider_Flg = false;
     }

    
    /// <summary>
    /// Requests the support sequence at the next step boundary and turns hits off; when that
    /// sequence ends Helper_Manager gets Wire_Action.
    /// </summary>
    void Fiver_Start() {
        Support = true;
        Collider_Flg = false;
    }




    /// <summary>
    /// Turns hits back on and restarts the loop through Start_Animation after 3 s.
    /// </summary>
    void Fiver_End() {
        FiverTime = false;
        Collider_Flg = true;
        wait(3, () => {
            Start_Animation();
        });
        
    }

    /// <summary>
    /// Counts presses; the third one switches item drops to the gold variant, and later presses
    /// leave it on.
    /// </summary>
    void ShotBtnPush() {
        shotbtn_cnt++;
        if (shotbtn_cnt == 3) {
            Bulet_gold = true;
            return;
        }
    }

    /// <summary>
    /// Re-arms the one-shot item drop.
    /// </summary>
    void Item_Come() {
        Item_flg = true;
    }

    /// <summary>
    /// Runs cb after sec seconds on a coroutine of this component. The callback still runs if
    /// GameOver became true meanwhile; most targets check GameOver themselves.
    /// </summary>
    private void wait(float sec, System.Action cb) {
        StartCoroutine(myWaitForSeconds(sec, cb));
    }

    IEnumerator myWaitForSeconds(float sec, System.Action cb) {
        yield return new WaitForSeconds(sec);
        if (cb != null) cb();
    }

    /// <summary>
    /// Brightens RGB from 0.4 to 1 and keeps alpha. aTime grows by half the frame time, and the
    /// loop yields only once the ratio passes 0.4, so the first 40% is passed within one frame.
    /// With sec 2 the visible ramp from aTime 0.8 to 2 takes about 2.4 s.
    /// </summary>
    public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb) {
        float aTime = 0.0f;
        while (aTime < sec) {
            aTime += Time.deltaTime / 2;
            if (aTime / sec > 0.4f) {
                sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
                yield return 0;
            }
        }
        if (cb != null) cb();
        yield return 0f;
    }

    /// <summary>
    /// Darkens RGB from 1 toward 0.5 and keeps alpha. aTime grows by half the frame time until 0.5,
    /// so this takes about 1 s; sec plays no part in the timing.
    /// </summary>
    public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb) {
        float aTime = 0.0f;
        while (aTime < 0.5f) {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);
            yield return 0;
        }
        if (cb != null) cb();
        yield return 0f;
    }
}
