/*
 * Drives an enemy sprite's attack loop: it runs in, then repeatedly plays a randomly chosen attack
 * script (boomerang throw, jump stomp or punch), with warnings, ground effects, hit colliders and
 * item drops. Each script is a list of method names; attack_next invokes them one at a time by
 * name, and each step calls attack_next again from a tween, timer or sprite-animation frame event
 * when it finishes. Messages such as Fiver_Start, Clear, Speed_Up and Item_Come change shared
 * flags that attack_next and attack_setup read at the next step boundary. Foward_Support_Anime
 * records where the last step left the sprite, so a support or clear interruption picks a recovery
 * script that fits that pose.
 */
using System.Collections;

using UnityEngine;

public class Ani_Controller_8men : MonoBehaviour
{
    private Ani ani;
    private Shadow shadow;
    private Ani_jump_efect jumpefect;

    /// <summary>
    /// Lane of the current hit: 0 centre, 1 left, 2 right from a punch; 3 centre plus right and 4
    /// centre plus left from a jump.
    /// </summary>
    private int Attack_Pos;
    private int Attack_Cnt;
    /// <summary>
    /// Lane value handed to the mud, smoke and item messages; the boomerang impact uses 5.
    /// </summary>
    public int Send_Pos;

    /// <summary>
    /// Difficulty level from 0 to 4, raised by Speed_Up and lowered by Speed_Down; most durations
    /// shrink as it grows.
    /// </summary>
    public int AnimeUp;
    /// <summary>
    /// Only gates turning hit colliders on; colliders that are already enabled are left as they are
    /// when it becomes false.
    /// </summary>
    public bool Collider_Flg = true;
    /// <summary>
    /// Allows one Bullet_Lift_Came per Item_Come: whichever impact fires first sends it and clears
    /// the flag.
    /// </summary>
    public bool Item_flg = true;

    private int Attack_Num;
    private int Camera_Pos;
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
    public GameObject[] Warning;

    public AudioClip sound_jump;
    public AudioClip sound_fall;
    public AudioClip sound_hand;
    public AudioClip sound_come;

    private bool GameOver;
    public bool FiverTime;
    public bool Support;
    public bool Support_Anime;
    public bool Ray_flg;
    public bool Clear_flg;
    public bool Clear_Anime;
    public bool Clear_Logo;
    public int Foward_Support_Anime;
    public int shotbtn_cnt;

    /// <summary>
    /// Attack scripts: index 0 boomerang, 1 jump stomp, 2 punch. Every step must lead back to
    /// attack_next, or the loop stops.
    /// </summary>
    private string[][] attacks0 = new string[][]
	{
		new string[2]
		{
			"Boomeran_Animetion",
			"Stay_wait1f"
		},
		new string[4]
		{
			"UpPlayer",
			"Jump",
			"Jump_Down15",
			"Stay_wait05f"
		},
		new string[4]
		{
			"UpPlayer",
			"Punch",
			"Punch_Down",
			"Stay_wait05f"
		}
	};

    /// <summary>
    /// Support scripts indexed by Foward_Support_Anime, clamped to the last entry: 0 runs back to z
    /// 15, 1 returns from a jump landing, 2 just waits, 3 waits at the rear.
    /// </summary>
    private string[][] attacks_no = new string[][]
	{
		new string[2]
		{
			"Down_Support",
			"Stay_wait5f"
		},
		new string[2]
		{
			"Jump_Down_Support",
			"Stay_wait5f"
		},
		new string[1]
		{
			"Stay_wait5f"
		},
		new string[1]
		{
			"Stay_wait5f_Down"
		}
	};

    /// <summary>
    /// Clear scripts indexed directly by Foward_Support_Anime; the fifth entry covers value 4,
    /// which Stay sets.
    /// </summary>
    private string[][] attacks_clear = new string[][]
	{
		new string[2]
		{
			"Down_Support",
			"Stay_wait01f"
		},
		new string[2]
		{
			"Jump_Down_Support",
			"Stay_wait01f"
		},
		new string[1]
		{
			"Stay_wait01f"
		},
		new string[1]
		{
			"Stay_wait01f_Down"
		},
		new string[1]
		{
			"Stay_wait01f_bug"
		}
	};

    /// <summary>
    /// attack_number_second keeps the previous pick, so the reroll loop in attack_setup never
    /// repeats an attack twice in a row.
    /// </summary>
    public int attack_number_first;
    public int attack_number_second;

    /// <summary>
    /// The script currently being played; now_attack_point is the index of the next step to invoke.
    /// </summary>
    public ArrayList attack_set_array;

    public int now_attack_point;

    public Ani_Controller_8men()
	{
	}

    /// <summary>
    /// ani, shadow and jumpefect must be assigned through these setters before Start runs, because
    /// Start and every step dereference them.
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

    /// <summary>
    /// The list must exist before Start_Animation. The two animator callbacks are the source of
    /// most frame-event-driven step endings.
    /// </summary>
    private void Start()
	{
		Time.timeScale = 1f;
		attack_set_array = new ArrayList();
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		Start_Animation();
	}

    /// <summary>
    /// Fades the sprite in while running. After 1 s it moves to z 15 over 2 s, then waits 1 s more,
    /// so the first attack begins about 4 s after start.
    /// </summary>
    private void Start_Animation()
	{
		if (!GameOver)
		{
			ani.AniSpriteAnimator.Play("Run15");
			StartCoroutine(GoRGBA255(ani.AniSprite, 2f, delegate
			{
			}));
			// The wait callback starts at the same time as the fade coroutine, so the move
			// overlaps the fade.
			wait(1f, delegate
			{
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false).onComplete(delegate
				{
					wait(1f, delegate
					{
						ani_attack();
					});
				}));
			});
		}
	}

    /// <summary>
    /// Sends the sprite back to z 43 and darkens it. Unlike Clear_Animation it sends no message
    /// afterwards.
    /// </summary>
    private void FeverEnd_Animation()
	{
		if (!GameOver)
		{
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, delegate
			{
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f), false));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2f, delegate
				{
				}));
			});
		}
	}

    /// <summary>
    /// Clear ending: colliders are blocked, the sprite retreats to z 43 and darkens, and Clear_moji
    /// goes to Manager 3 s after the call.
    /// </summary>
    private void Clear_Animation()
	{
		if (!GameOver)
		{
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, delegate
			{
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43f), false));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2f, delegate
				{
				}));
				wait(2f, delegate
				{
					Manager.SendMessage("Clear_moji");
				});
			});
		}
	}

    /// <summary>
    /// When attack_setup fills a support or clear script, it already calls attack_next itself,
    /// which moves now_attack_point to 1. The check here keeps the first step from being invoked
    /// twice.
    /// </summary>
    private void ani_attack()
	{
		if (!GameOver)
		{
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}

    private void attack_setup()
	{
		if (!GameOver)
		{
			// Resetting the index here discards any steps of the old script that have not run yet.
			attack_set_array.Clear();
			now_attack_point = 0;
			if (!Clear_flg)
			{
				if (!Support)
				{
					// With no support or clear pending, a random attack is added at every AnimeUp
					// level, so attack_next never finds the list empty here.
					if (AnimeUp >= 0)
					{
						// Example: if the previous pick was 1, the loop rerolls until it gets 0 or
						// 2. If attack_number_second starts at 0, the first attack is never the
						// boomerang.
						attack_number_first = Random.Range(0, attacks0.Length);
						while (attack_number_first == attack_number_second)
						{
							attack_number_first = Random.Range(0, attacks0.Length);
						}
						attack_number_second = attack_number_first;
						string[] array = attacks0[attack_number_first];
						foreach (string value in array)
						{
							attack_set_array.Add(value);
						}
					}
				}
				else
				{
					// Support is cleared before attack_next is called; otherwise attack_next would
					// route straight back into attack_setup.
					Support = false;
					Support_Anime = true;
					// Example: Stay sets Foward_Support_Anime to 4, which is clamped to 3, so the
					// script becomes Stay_wait5f_Down.
					string[] array2 = attacks_no[Mathf.Min(Foward_Support_Anime, attacks_no.Length - 1)];
					foreach (string value2 in array2)
					{
						attack_set_array.Add(value2);
					}
					attack_next();
				}
			}
			else
			{
				// Clear_flg is dropped for the same reason as Support above, and Clear_Anime marks
				// the script so its end runs Clear_Animation.
				Clear_flg = false;
				Clear_Anime = true;
				string[] array3 = attacks_clear[Foward_Support_Anime];
				foreach (string value3 in array3)
				{
					attack_set_array.Add(value3);
				}
				attack_next();
			}
		}
	}

    /// <summary>
    /// Single entry point for moving the script forward. A pending Support or Clear_flg abandons
    /// the rest of the current script.
    /// </summary>
    private void attack_next()
	{
		if (!GameOver)
		{
			if (!Clear_flg)
			{
				if (!Support)
				{
					// End of script. A normal script starts a new random attack, a support script
					// hands off with Wire_Action, and a clear script runs the exit. The last two
					// do not restart the loop here.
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
						// Invoke schedules the named private method rather than calling it inline,
						// and the index is advanced before that method runs.
						string methodName = (string)attack_set_array[now_attack_point];
						Invoke(methodName, 0f);
						now_attack_point++;
					}
				}
				else
				{
					attack_setup();
				}
			}
			else
			{
				attack_setup();
			}
		}
	}

    /// <summary>
    /// Turns off all six hit colliders, both the lane and the bottom sets.
    /// </summary>
    private void Collider_False()
	{
		Collider_C_Bottom.collider.enabled = false;
		Collider_L_Bottom.collider.enabled = false;
		Collider_R_Bottom.collider.enabled = false;
		Collider_C.collider.enabled = false;
		Collider_L.collider.enabled = false;
		Collider_R.collider.enabled = false;
	}

    /// <summary>
    /// Moves forward to z upkyori. Example from z 15 to 2 at AnimeUp 0: speed_up is 1.5, and 13 *
    /// 0.023076924 / 1.5 gives 0.2 s. At AnimeUp 4 it gives 0.12 s.
    /// </summary>
    private void Up(float upkyori)
	{
		if (!GameOver && !FiverTime)
		{
			speed_up = (float)AnimeUp * 0.25f + 1.5f;
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false).onComplete(delegate
			{
				Foward_Support_Anime = 0;
				attack_next();
			}));
		}
	}

    /// <summary>
    /// Only picks the running clip. The forward move starts when the clip reaches an Up_Start or
    /// Up_Start_Stay frame event, which calls Up(2).
    /// </summary>
    private void UpPlayer()
	{
		if (!GameOver && !FiverTime)
		{
			base.audio.clip = sound_come;
			base.audio.Play();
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

    /// <summary>
    /// Duration grows with distance: from z 2 to 15 it is 13 * 0.07692308, which is 1 s. The target
    /// depth picks the pose code left for a later support script.
    /// </summary>
    private void Down(float downPosition)
	{
		if (!GameOver)
		{
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition), false).onComplete(delegate
			{
				if ((double)downPosition == 15.0)
				{
					Foward_Support_Anime = 3;
				}
				else if ((double)downPosition == 10.0)
				{
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}

    /// <summary>
    /// Support step that always returns to z 15 at the same rate as Down, then continues.
    /// </summary>
    private void Down_Support()
	{
		if (!GameOver)
		{
			speed = (15f - ani.transform.position.z) * 0.07692308f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false).onComplete(delegate
			{
				attack_next();
			}));
		}
	}

    private void Down15()
	{
		if (!GameOver)
		{
			Down(15f);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}

    private void Down10()
	{
		if (!GameOver)
		{
			Down(10f);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}

    /// <summary>
    /// Uses an exact z of 15 to pick the clip, so a sprite left at 15.1 plays Run5. After the wait
    /// it records pose code 4.
    /// </summary>
    private void Stay(float wait_num)
	{
		if (!GameOver)
		{
			if ((double)ani.transform.position.z == 15.0)
			{
				ani.AniSpriteAnimator.Play("Run15");
			}
			else
			{
				ani.AniSpriteAnimator.Play("Run5");
			}
			wait(wait_num, delegate
			{
				Foward_Support_Anime = 4;
				attack_next();
			});
		}
	}

    private void Stay_wait03f()
	{
		Stay(0.3f);
	}

    private void Stay_wait05f()
	{
		Stay(0.5f);
	}

    private void Stay_wait1f()
	{
		Stay(1f);
	}

    private void Stay_wait2f()
	{
		Stay(2f);
	}

    /// <summary>
    /// These variants play Run15 before Stay, which then picks its clip again from the exact depth.
    /// </summary>
    private void Stay_wait5f()
	{
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5f);
	}

    private void Stay_wait5f_Down()
	{
		Stay(5f);
	}

    private void Stay_wait01f()
	{
		ani.AniSpriteAnimator.Play("Run15");
		Stay(0.5f);
	}

    private void Stay_wait01f_Down()
	{
		Stay(0.5f);
	}

    /// <summary>
    /// Nudges the sprite to z 15.1 over 0.1 s and continues without passing through Stay, so
    /// Foward_Support_Anime is left unchanged.
    /// </summary>
    private void Stay_wait01f_bug()
	{
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f), false));
		wait(0.1f, delegate
		{
			attack_next();
		});
	}

    /// <summary>
    /// Routes sprite frame events by clip name and then by the frame's event string. Punch and
    /// boomerang stages advance from here rather than from timers.
    /// </summary>
    private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if (GameOver)
		{
			return;
		}
		if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
		{
			tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
			if (frame.eventInfo == "Up_Start")
			{
				Up(2f);
			}
			if (frame.eventInfo == "Up_Start_Stay")
			{
				ani.AniSpriteAnimator.Play("Run5");
				Up(2f);
			}
			if (frame.eventInfo == "Ray_Cast" && Ray_flg)
			{
				Efect_Ray.SendMessage("EfectRay_Enabled_True");
				Ray_flg = false;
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
		if (clip.name == "Punch2")
		{
			tk2dSpriteAnimationFrame frame2 = clip.GetFrame(frameNo);
			// At this frame the player's x chooses the punch lane. Warning[3] carries the sound,
			// and Warning[0..2] light the matching lane.
			if (frame2.eventInfo == "Punch_diverging")
			{
				armin_pos = Armin.transform.position;
				Warning[3].SendMessage("OnSound");
				if ((double)armin_pos.x < 1.25 && (double)armin_pos.x > -1.25)
				{
					Attack_Pos = 0;
					Warning[1].transform.renderer.enabled = true;
				}
				else if ((double)armin_pos.x < -1.25)
				{
					Attack_Pos = 1;
					Warning[0].transform.renderer.enabled = true;
				}
				else if ((double)armin_pos.x > -1.25)
				{
					Attack_Pos = 2;
					Warning[2].transform.renderer.enabled = true;
				}
			}
			// Warnings are cleared. The punch clip for the centre lane depends on Camera_Pos,
			// which is set by Punch_Center, Punch_Left and Punch_Right.
			if (frame2.eventInfo == "punch_change")
			{
				Warning[3].SendMessage("OffSound");
				for (int i = 0; i <= 2; i++)
				{
					Warning[i].transform.renderer.enabled = false;
				}
				if (Attack_Pos == 0)
				{
					if (Camera_Pos == 0)
					{
						ani.AniSpriteAnimator.Play("Punch_C");
					}
					else if (Camera_Pos == 1)
					{
						ani.AniSpriteAnimator.Play("Punch_R");
					}
					else if (Camera_Pos == 2)
					{
						ani.AniSpriteAnimator.Play("Punch_L");
					}
					if (Collider_Flg)
					{
						Collider_C.collider.enabled = true;
					}
					Punch_jimen(0);
				}
				else if (Attack_Pos == 1)
				{
					ani.AniSpriteAnimator.Play("Punch_L");
					if (Collider_Flg)
					{
						Collider_L.collider.enabled = true;
					}
					Punch_jimen(1);
				}
				else if (Attack_Pos == 2)
				{
					ani.AniSpriteAnimator.Play("Punch_R");
					if (Collider_Flg)
					{
						Collider_R.collider.enabled = true;
					}
					Punch_jimen(2);
				}
			}
		}
		if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back")
		{
			tk2dSpriteAnimationFrame frame3 = clip.GetFrame(frameNo);
			if (frame3.eventInfo == "Back_shock_once")
			{
				Manager.SendMessage("Back_shock_once");
			}
			if (frame3.eventInfo == "punch_back")
			{
				ani.AniSpriteAnimator.Play("Punch_Back");
			}
			// The punch script continues only from this event, through Punch_end.
			if (frame3.eventInfo == "punch_end")
			{
				Punch_end();
			}
		}
		if (clip.name == "Boomeran_Motion1")
		{
			tk2dSpriteAnimationFrame frame4 = clip.GetFrame(frameNo);
			if (frame4.eventInfo == "Go_Motion2")
			{
				ani.AniSpriteAnimator.Play("Boomeran_Motion2");
				Boomeran.transform.renderer.enabled = true;
				Boomeran.SendMessage("OnSound");
			}
		}
		if (clip.name == "Boomeran_Motion2")
		{
			tk2dSpriteAnimationFrame frame5 = clip.GetFrame(frameNo);
			if (frame5.eventInfo == "boopos0")
			{
				Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
			}
			if (frame5.eventInfo == "boopos1")
			{
				Boomeran.transform.position = new Vector3(-1f, -1.25f, 14f);
			}
			if (frame5.eventInfo == "boopos2")
			{
				Boomeran.transform.position = new Vector3(-1.05f, -1.25f, 14f);
			}
			if (frame5.eventInfo == "boopos3")
			{
				Boomeran.transform.position = new Vector3(-1.05f, -0.85f, 14f);
			}
			if (frame5.eventInfo == "boopos4")
			{
				Boomeran.transform.position = new Vector3(-1.05f, -1.35f, 14f);
			}
			if (frame5.eventInfo == "boopos5")
			{
				Boomeran.transform.position = new Vector3(-1.05f, -1.3f, 14f);
			}
			// The boomerang repeats until this event finds Boomeran_Cnt already at 3, which is the
			// fourth firing counting from 0. Then the throw starts from a reset pose.
			if (frame5.eventInfo == "Loop_cnt")
			{
				if (Boomeran_Cnt < 3)
				{
					Boomeran_Cnt++;
				}
				else
				{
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
			tk2dSpriteAnimationFrame frame6 = clip.GetFrame(frameNo);
			if (frame6.eventInfo == "Throw_OnDisp")
			{
				Throw.transform.renderer.enabled = true;
			}
			// The rotation coroutine ends with attack_next. The back-off coroutine runs alongside
			// it and only moves the body.
			if (frame6.eventInfo == "Throw_Hidden")
			{
				Boomeran.SendMessage("OnSound2");
				Throw.transform.renderer.enabled = false;
				Boomeran.transform.renderer.enabled = true;
				StartCoroutine(Boomeran_Rotation());
				StartCoroutine(Boomeran_AniBack());
			}
		}
	}

    /// <summary>
    /// Jump-effect frame callback: at Jump_Stand it forces the body into its standing clip and
    /// starts fading the effect.
    /// </summary>
    private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if (!GameOver && clip.name == "Jump_Efect")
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

    private void Jump()
	{
		if (!GameOver)
		{
			StartCoroutine(JumpStart());
		}
	}

    /// <summary>
    /// Jump sequence. Example at AnimeUp 0: a 0.5 s pause, a 0.2 s lunge of 6 along z, a crouch to
    /// y -4 over 0.5/13 (about 0.038 s), then a rise to y 20 over the rest, about 0.46 s.
    /// </summary>
    private IEnumerator JumpStart()
	{
		if (!GameOver)
		{
			// At AnimeUp 4 this is 0, so the lunge has no duration.
			jump_yieldTime = 0.2f - (float)AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.5f);
			Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6f), false));
			yield return new WaitForSeconds(jump_yieldTime);
			ani.AniSpriteAnimator.Play("Jump_Before");
			jump_speed = 0.5f - (float)AnimeUp * 0.025f;
			jump_change_speed = jump_speed / 26f * 2f;
			jump_speed -= jump_change_speed;
			base.audio.clip = sound_jump;
			base.audio.Play();
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4f, ani.transform.position.z), false).onComplete(delegate
			{
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			yield return new WaitForSeconds(jump_change_speed);
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20f, ani.transform.position.z), false).onComplete(delegate
			{
				base.audio.clip = sound_fall;
				base.audio.Play();
				armin_pos = Armin.transform.position;
				// A centred player gets a random landing of 3 or 4 (Random.Range excludes 5).
				// Otherwise the landing covers the centre and the side away from the player's
				// side.
				if ((double)armin_pos.x < 1.25 && (double)armin_pos.x > -1.25)
				{
					Attack_Pos = Random.Range(3, 5);
				}
				else if ((double)armin_pos.x < -1.25)
				{
					Attack_Pos = 4;
				}
				else if ((double)armin_pos.x > -1.25)
				{
					Attack_Pos = 3;
				}
				shadow_speed = 0.5f - (float)AnimeUp * 0.05f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f, false);
				Warning[3].SendMessage("OnSound");
				if (Attack_Pos == 3)
				{
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1f, shadow.transform.position.y, shadow.transform.position.z);
					// The body is teleported above the chosen side at z -1, ready to fall straight
					// down in anim_fall.
					ani.transform.position = new Vector3(1f, 15f, -1f);
				}
				else if (Attack_Pos == 4)
				{
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1f, shadow.transform.position.y, shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f, 15f, -1f);
				}
				// Time spent hanging at the top before falling: 0.6 s at AnimeUp 0 and 0.3 s at
				// AnimeUp 4.
				jump_yieldTime = 0.6f - (float)AnimeUp * 0.075f;
				wait(jump_yieldTime, delegate
				{
					anim_fall();
				});
			}));
			yield return 0;
		}
	}

    /// <summary>
    /// Falls to y -6 in 0.2 s. Timing after touchdown: impact at 0.05 s, colliders on at 0.245 s,
    /// and Jump_jimen's Collider_False at 0.35 s, a hit window of about 0.1 s.
    /// </summary>
    private void anim_fall()
	{
		if (!GameOver)
		{
			Warning[3].SendMessage("OffSound");
			for (int i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = false;
			}
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6f, ani.transform.position.z), false).onComplete(delegate
			{
				ani.AniSpriteAnimator.Play("Jump_Foot2");
				wait(0.05f, delegate
				{
					Jump_jimen();
				});
				wait(0.245f, delegate
				{
					if (Attack_Pos == 3 && Collider_Flg)
					{
						Collider_C.collider.enabled = true;
						Collider_R.collider.enabled = true;
					}
					if (Attack_Pos == 4 && Collider_Flg)
					{
						Collider_C.collider.enabled = true;
						Collider_L.collider.enabled = true;
					}
				});
			}));
		}
	}

    /// <summary>
    /// Landing impact. Mud and smoke are reset to a small, opaque start before their animations are
    /// messaged with the lane.
    /// </summary>
    private void Jump_jimen()
	{
		if (!GameOver)
		{
			Mud.transform.position = new Vector3(Mud.transform.position.x, -6f, 0f);
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, -1f);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Send_Pos = Attack_Pos;
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo(1f, 1f, false);
			Armin_Controller.SendMessage("Jump_while");
			Camera.main.gameObject.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			JumpEfect.SendMessage("Renderer_True");
			if (Item_flg)
			{
				Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
				Item_flg = false;
			}
			// attack_next runs immediately, so Jump_Down15 starts while the collider timers from
			// anim_fall are still pending.
			Foward_Support_Anime = 1;
			attack_next();
			wait(0.3f, delegate
			{
				Collider_False();
			});
		}
	}

    /// <summary>
    /// Returns to lane x 0 at 0.075 s per z unit. From the landing depth of -1 to 15 that takes 16
    /// * 0.075, which is 1.2 s.
    /// </summary>
    private void Jump_Down(float downPosition)
	{
		if (!GameOver)
		{
			speed = (downPosition - ani.transform.position.z) * 0.075f;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0f, ani.transform.position.y, downPosition), false).onComplete(delegate
			{
				if ((double)downPosition == 15.0)
				{
					Foward_Support_Anime = 2;
				}
				else if ((double)downPosition == 10.0)
				{
					Foward_Support_Anime = 1;
				}
				attack_next();
			}));
		}
	}

    private void Jump_Down_Support()
	{
		if (!GameOver)
		{
			speed = (15f - ani.transform.position.z) * 0.075f;
			JumpEfect.SendMessage("Up_Distance", 15f);
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0f, ani.transform.position.y, 15f), false).onComplete(delegate
			{
				attack_next();
			}));
		}
	}

    private void Jump_Down15()
	{
		if (!GameOver)
		{
			Jump_Down(15f);
			JumpEfect.SendMessage("Up_Distance", 15f);
		}
	}

    private void Jump_Down10()
	{
		if (!GameOver)
		{
			Jump_Down(10f);
			JumpEfect.SendMessage("Up_Distance", 10f);
		}
	}

    private void Punch_Center()
	{
		Camera_Pos = 0;
	}

    private void Punch_Left()
	{
		Camera_Pos = 1;
	}

    private void Punch_Right()
	{
		Camera_Pos = 2;
	}

    private void Punch()
	{
		if (!GameOver)
		{
			StartCoroutine(PunchStart());
		}
	}

    /// <summary>
    /// punch_yieldTime is also read later by Punch_Down, so this must run first. Example at AnimeUp
    /// 0: 0.72 s, and the chain lunges to z 1, then 3, then 10 with a last leg of 0.12 s.
    /// </summary>
    public IEnumerator PunchStart()
	{
		if (!GameOver)
		{
			punch_yieldTime = 0.72f - (float)AnimeUp * 0.05f;
			yield return new WaitForSeconds(0.5f);
			ani.AniSpriteAnimator.Play("Punch2");
			GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 1f), false));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3f), false));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 10f), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}
	}

    /// <summary>
    /// The parameter hides the Attack_Pos field. Only the three lane colliders are disabled after
    /// 0.25 s; the bottom ones are not.
    /// </summary>
    private void Punch_jimen(int Attack_Pos)
	{
		if (!GameOver)
		{
			base.audio.clip = sound_hand;
			base.audio.Play();
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7f, 1f);
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7f, 0f);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			wait(0.25f, delegate
			{
				if (Item_flg)
				{
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					Item_flg = false;
				}
				Collider_C.collider.enabled = false;
				Collider_L.collider.enabled = false;
				Collider_R.collider.enabled = false;
			});
		}
	}

    private void Punch_end()
	{
		if (!GameOver)
		{
			Foward_Support_Anime = 0;
			attack_next();
		}
	}

    /// <summary>
    /// Retreats to z 15 using the punch_yieldTime from PunchStart minus 0.2, which is 0.52 s at
    /// AnimeUp 0.
    /// </summary>
    private void Punch_Down()
	{
		if (!GameOver)
		{
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			Go.to(ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false).onComplete(delegate
			{
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}

    private void Boomeran_Animetion()
	{
		if (!GameOver)
		{
			StartCoroutine(Boomeran_Start());
		}
	}

    public IEnumerator Boomeran_Start()
	{
		yield return new WaitForSeconds(0.5f);
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}

    /// <summary>
    /// While the boomerang flies, the body backs off to z 21 in 0.45 s, then returns to 15 in 0.15
    /// s.
    /// </summary>
    public IEnumerator Boomeran_AniBack()
	{
		speed = 0.45000002f;
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21f), false));
		yield return new WaitForSeconds(speed);
		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f), false));
	}

    /// <summary>
    /// Three legs of equal length, 0.25 s at AnimeUp 0 and 0.23 s at AnimeUp 4. All three lane
    /// warnings stay lit until the second leg lands.
    /// </summary>
    public IEnumerator Boomeran_Rotation()
	{
		Warning[3].SendMessage("OnSound");
		for (int i = 0; i <= 2; i++)
		{
			Warning[i].transform.renderer.enabled = true;
		}
		boomeran_yieldTime = 0.25f - (float)AnimeUp * 0.005f;
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0f, -4f, 7.5f), false).rotation(new Vector3(0f, 0f, 147.5f), false).scale(new Vector3(2f, 2f, 1f), false));
		yield return new WaitForSeconds(boomeran_yieldTime);
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0f, -6f, 1f), false).rotation(new Vector3(0f, 0f, 180f), false).onComplete(delegate
		{
			Warning[3].SendMessage("OffSound");
			for (int j = 0; j <= 2; j++)
			{
				Warning[j].transform.renderer.enabled = false;
			}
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
				wait(0.25f, delegate
				{
					Collider_False();
					if (Item_flg)
					{
						armin_pos = Armin.transform.position;
						if ((double)armin_pos.x < 1.25 && (double)armin_pos.x > -1.25)
						{
							// The item goes to lane 1 or 2 when the player is centred
							// (Random.Range excludes 3), otherwise to 0.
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
		}));
		yield return new WaitForSeconds(boomeran_yieldTime);
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0f, -8f, -5.5f), false).onComplete(delegate
		{
			Boomeran.SendMessage("OffSound");
			Boomeran.transform.renderer.enabled = false;
			// This restores the pose used at the boopos0 frame, so the next boomerang attack
			// starts from the same place.
			Boomeran.transform.position = new Vector3(-1.05f, -0.19f, 14f);
			Boomeran.transform.rotation = Quaternion.Euler(0f, 0f, 70f);
			Boomeran.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}

    /// <summary>
    /// Caps AnimeUp at 4. Ray_flg lets the next Ray_Cast frame event trigger the ray effect once.
    /// </summary>
    private void Speed_Up()
	{
		if (AnimeUp <= 3)
		{
			AnimeUp++;
			Ray_flg = true;
			Camera.main.gameObject.SendMessage("AnimeSpeed", AnimeUp);
		}
	}

    private void Speed_Down()
	{
		if (AnimeUp > 0)
		{
			AnimeUp--;
			Camera.main.gameObject.SendMessage("AnimeSpeed", AnimeUp);
		}
	}

    private void Clear()
	{
		Clear_flg = true;
		Collider_Flg = false;
	}

    /// <summary>
    /// Takes effect at the next attack_next, which abandons the current script for a support
    /// script.
    /// </summary>
    private void Fiver_Start()
	{
		Support = true;
		Collider_Flg = false;
	}

    /// <summary>
    /// Restarts the run-in and attack loop 3 s later, after a support script ended with
    /// Wire_Action.
    /// </summary>
    private void Fiver_End()
	{
		FiverTime = false;
		Collider_Flg = true;
		wait(3f, delegate
		{
			Start_Animation();
		});
	}

    /// <summary>
    /// Only the third press triggers Clear; later presses just keep counting.
    /// </summary>
    private void ShotBtnPush()
	{
		shotbtn_cnt++;
		if (shotbtn_cnt == 3)
		{
			Clear();
		}
	}

    private void Item_Come()
	{
		Item_flg = true;
	}

    /// <summary>
    /// Timer helper: runs cb after sec seconds of scaled time on this component's coroutine.
    /// </summary>
    private void wait(float sec, System.Action cb)
	{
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

    /// <summary>
    /// Brightens RGB toward 1 while keeping alpha. Time advances at half of deltaTime, so sec 2
    /// takes about 4 s. Until the ratio passes 0.4 the loop neither yields nor recolors, so the
    /// visible ramp starts near 0.4.
    /// </summary>
    public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0f;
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
    /// Darkens RGB from 1 toward 0.5. The 0.5 limit and the halved deltaTime make it last about 1
    /// s.
    /// </summary>
    public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime2 = 0f;
		while (aTime2 < 0.5f)
		{
			aTime2 += Time.deltaTime / 2f;
			sprite.color = new Color(1f - aTime2, 1f - aTime2, 1f - aTime2, sprite.color.a);
			yield return 0;
		}
		if (cb != null)
		{
			cb();
		}
		yield return 0;
	}
}
