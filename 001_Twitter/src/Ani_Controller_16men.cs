/*
 * Runs the animated character's attack loop: it picks a random move sequence, runs its steps one
 * at a time by method name, and moves the sprite along z and y with Go tweens while tk2d frame
 * events trigger hits, warnings and effects. Each step method calls attack_next itself, from a
 * tween completion, a delayed callback or an animation event, so the sequence moves on only when
 * that step finishes. Lane colliders are switched on briefly while Warning markers and the Mud and
 * Smoke objects show where a hit lands, and item drops go to Manager through SendMessage.
 * Fiver_Start and Clear set flags that attack_next checks; it then drops the running sequence and
 * loads a retreat chosen by Foward_Support_Anime. The references passed to the set methods must be
 * in place before Start, which wires the animation callbacks.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_16men : MonoBehaviour
{
	
	/// <summary>
	/// Main animated character. Its transform is tweened along z and y, and its AniSpriteAnimator
	/// raises the frame events handled below, so setAni must supply it before Start runs.
	/// </summary>
	Ani ani;
	
	Shadow shadow;
	
	Ani_jump_efect jumpefect;
	
	Charged_Flash Flash;
	
	Ani_Human_Efect human_efect;
	
	/// <summary>
	/// Lane code passed with SendMessage to Mud, Smoke and Manager: 0–2 for punch lanes, 3 or 4 for
	/// a jump landing, 5 for the boomerang impact, and 0–2 again for item drops after a boomerang
	/// or charged attack.
	/// </summary>
	public int Send_Pos = 0;
	
	/// <summary>
	/// Target of the current hit: 0 center, 1 left, 2 right for punches; 3 covers center and right,
	/// and 4 covers center and left, for jump landings.
	/// </summary>
	int Attack_Pos = 0;
	
	int Attack_Cnt = 0;
	
	int Attack_Num = 0;
	
	/// <summary>
	/// Picks the center-punch clip in punch_change: 0 plays Punch_C, 1 Punch_R, 2 Punch_L. The
	/// Punch_Center, Punch_Left and Punch_Right messages set it.
	/// </summary>
	int Camera_Pos = 0;
	
	/// <summary>
	/// Counts Loop_cnt frame events of Boomeran_Motion2. The event that finds it at 2 starts the
	/// throw clip and resets it to 0.
	/// </summary>
	public int Boomeran_Cnt = 0;
	
	/// <summary>
	/// Scratch durations, recomputed by the step that uses them. speed is shared by Up, Down, the
	/// Jump_Down variants and Boomeran_AniBack, so it only holds the length of the last tween
	/// started.
	/// </summary>
	public float speed,
	             speed_up,
	             jump_speed,
	             jump_yieldTime,
	             punch_yieldTime,
	             boomeran_yieldTime,
	             shadow_speed,
	             jump_change_speed;
	
	/// <summary>
	/// Last sampled position of Armin. It is read again at each targeting moment, so an attack aims
	/// where Armin is at that frame.
	/// </summary>
	public Vector2 armin_pos;                        
	public Vector3 Boomeran_pos;
	
	/// <summary>
	/// Speed level. Speed_Up raises it while it is at most 3, so it tops out at 4, and Speed_Down
	/// never takes it below 0. Punch and boomerang timings shrink as it grows.
	/// </summary>
	public int    AnimeUp;            
	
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
	/// Indices 0, 1 and 2 are the left, center and right lane markers, matching Attack_Pos 1, 0 and
	/// 2. Index 3 receives the OnSound and OffSound messages.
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
	
	/// <summary>
	/// Every step and event handler checks this first and does nothing once it is true.
	/// </summary>
	bool GameOver = false;
		   
	/// <summary>
	/// Collider_Flg gates every collider enable. Support and Clear_flg request an interruption that
	/// attack_next acts on. Support_Anime and Clear_Anime mark that a retreat sequence is running.
	/// Item_flg allows one item drop until Item_Come. Bulet_gold switches drops to
	/// Bullet_Lift_Came2.
	/// </summary>
	public bool Collider_Flg  = true,
	            FiverTime     = false,
	            Support       = false,
	            Support_Anime = false,
	            Ray_flg       = false, 
	            Item_flg      = true,
                Clear_flg     = false,
	            Clear_Anime   = false,
	            Clear_Logo    = false,
	            Bulet_gold    = false;
	
	/// <summary>
	/// Pose code written as a step ends: 0 after Up, Down10 or Punch_end; 1 after a landing or
	/// Jump_Down10; 2 after Jump_Down15, a boomerang, a charged attack or Stay_wait05f_bug; 3 after
	/// Down15 or Punch_Down; 4 after any Stay. It indexes attacks_no or attacks_clear when a
	/// sequence is interrupted; for example, 1 after a landing selects Jump_Down_Support.
	/// </summary>
	public int Foward_Support_Anime = 0;
	
	/// <summary>
	/// Counts ShotBtnPush messages; the third one turns on Bulet_gold.
	/// </summary>
	public int shotbtn_cnt          =0;
	
	/// <summary>
	/// attack_number_second keeps the previous pick, so attack_setup never draws the same table
	/// index twice in a row.
	/// </summary>
	public int attack_number_first  = 0,
	           attack_number_second = 0;
	
	/// <summary>
	/// Attack sequences. Each row lists parameterless method names that attack_next runs in order
	/// through Invoke. Rows 0 and 1 are identical, so the charged attack has twice the chance of
	/// any other row, and the no-repeat rule can still give it twice running.
	/// </summary>
	string[][] attacks0 = new string[][]
		{
			new string[] {"Stay_wait05f", "Charged_Animetion", "Stay_wait05f"},					// 溜め
            new string[] {"Stay_wait05f", "Charged_Animetion", "Stay_wait05f"},					// 溜め
            new string[]{"UpPlayer","Jump","Jump_Down15", "Stay_wait05f"},                     	// ジャンプ1連
            new string[]{"UpPlayer","Jump","Jump_Down10", "Jump_Second", "Jump_Down15", "Stay_wait05f"},	//ジャンプ2連	
            new string[]{"UpPlayer","Jump","Jump_Down5", "Jump_Second", "Jump_Down10", "Jump_Second","Jump_Down15", "Stay_wait05f"},	//ジャンプ3連      
            new string[]{"UpPlayer","Punch2","Punch_Down","Stay_wait05f"},                         // パンチ1連          
            new string[]{"UpPlayer","Punch2","Punch3","Punch_Down","Stay_wait05f"},                // パンチ2連 
            new string[]{"UpPlayer","Punch2","Punch3","Punch3","Punch_Down","Stay_wait05f" },   // パンチ3連
            new string[]{"Boomeran_Animetion", "Stay_wait05f", "Boomeran_Animetion", "Stay_wait05f"}, 		// ブーメラン    	
	};
	
	/// <summary>
	/// Retreat sequences used when Support is set, indexed by Foward_Support_Anime (0–4). Every row
	/// ends with a 5 s hold before Wire_Action is sent.
	/// </summary>
	string[][] attacks_no = new string[][] 
		{
			new string[]{"Down_Support", "Stay_wait5f"},									// 支援下がる
			new string[]{"Jump_Down_Support", "Stay_wait5f"},
            new string[]{ "Stay_wait5f" },													// 支援中
            new string[]{ "Stay_wait5f_Down" },
            new string[]{ "Stay_wait05f_bug" }
		};
	
	/// <summary>
	/// Same layout as attacks_no but with 0.5 s holds. It is used when Clear_flg is set, and
	/// Clear_Animation runs after it.
	/// </summary>
	string[][] attacks_clear = new string[][]
		{
			new string[]{"Down_Support", "Stay_wait01f"},									// 支援下がる
			new string[]{"Jump_Down_Support", "Stay_wait01f"},
            new string[]{ "Stay_wait01f" },													// 支援中
            new string[]{ "Stay_wait01f_Down" },
            new string[]{ "Stay_wait01f_bug", "Stay_wait01f"}
		};
	
	/// <summary>
	/// Step names of the running sequence; now_attack_point is the index of the next one to invoke.
	/// </summary>
	public ArrayList attack_set_array;
	
	public int now_attack_point;
	
	/// <summary>
	/// Private setters. Start dereferences ani, jumpefect and Flash, so those three must be
	/// supplied before it runs; shadow is needed before a jump, and human_efect before a charged
	/// attack.
	/// </summary>
	void setAni(Ani o){ani = o;}
	
	void setShadow(Shadow o){shadow = o;}
	
	void setAni_jump_efect(Ani_jump_efect o){jumpefect = o;}
	
	void setCharged_Flash(Charged_Flash o){Flash = o;}
	
	void setAni_Human_Efect(Ani_Human_Efect o){human_efect = o;}
	
	void Start()
	{
		// Tweens and WaitForSeconds both run on scaled time, so a timeScale of 0 would freeze
		// every step.
		Time.timeScale = 1;
		
		attack_set_array = new ArrayList();
		
		// Frame events of the character, the jump effect and the flash drive most step
		// transitions. Assigning the delegate replaces any handler set earlier.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;
		
		Boomeran_pos = Boomeran.transform.position;
		
		// The entry run ends by starting the first attack sequence.
		Start_Animation();
	}
	
	//独り：背景が迫る移動のアニメーション
	void Start_Animation()
	{
		// Fades the sprite up, waits 1 s, runs to z 15 over 2 s and waits 1 s more before the
		// first ani_attack, about 4 s in all.
		if(!GameOver)
		{
			ani.AniSpriteAnimator.Play("Run15");
			
			StartCoroutine(GoRGBA255(ani.AniSprite, 2.0f, null));
			
		wait(1.0f,()=>	
		{
		// The sprite ends at z 15, the position the attack rows start from.
		Go.to(ani.transform, 2.0f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 15.0f)).onComplete(
		        (AbstractGoTween theTween)=>
				{													 
					   wait(1.0f,()=>
						{
							ani_attack();
						});
				}));
		});
		}
	}
	
	//ファイバーが終わった時の処理
	void FeverEnd_Animation()
	{
		if(!GameOver)
		{
			// Runs to z 9.5, then away to z 43 over 2 s while GoRGBA40 darkens the sprite. It does
			// not call ani_attack.
			ani.AniSpriteAnimator.Play("Run15");
			
		wait(1.0f,()=>	
		{
		Go.to(ani.transform, 2.0f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 09.5f)).onComplete(
		        (AbstractGoTween theTween)=>
				{
					Go.to(ani.transform, 2.0f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 43.0f)));
					StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, null));
		
				}));
		});
		}
	}
	
	//クリアアニメーション
	void Clear_Animation()
	{
		if(!GameOver)
		{
			// No collider can be enabled during the exit run.
			Collider_Flg = false;
			
			ani.AniSpriteAnimator.Play("Run15");
			
		wait(1.0f,()=>	
		{
		Go.to(ani.transform, 2.0f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 09.5f)).onComplete(
		        (AbstractGoTween theTween)=>
				{
					Go.to(ani.transform, 2.0f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 43.0f)));
					StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, null));
			          
					wait(2.0f,()=>
						{
							// Two seconds after the sprite reaches z 9.5, Manager receives
							// Clear_moji.
							Manager.SendMessage("Clear_moji");
						});
				}));
		});
		}
	}
	
	//セットアップ、次のアタックに移す
	
	void ani_attack()
	{
		// attack_setup calls attack_next itself on the support and clear paths, which moves
		// now_attack_point to 1. This check therefore starts the sequence only on the normal path,
		// so no step is invoked twice.
		if(!GameOver)
		{
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}	
	
	//アタックの番号を決める
	
	void attack_setup()
	{
		if(!GameOver)
		{
			// Starting over discards any steps left from the previous sequence.
			attack_set_array.Clear();
			now_attack_point = 0;

			if(!Clear_flg)
			{
				if(!Support)
				{
					if(AnimeUp >= 0)
					{
                        // Random.Range with ints excludes the upper bound, giving indices 0–8. The
                        // loop redraws until the pick differs from the last one; for example, a
                        // last pick of 5 leaves only 0–4 and 6–8.
                        attack_number_first = Random.Range(0,attacks0.Length);
                        
                        while(attack_number_first == attack_number_second)
                        {
                            attack_number_first = Random.Range(0,attacks0.Length);
                        }
                        
                        attack_number_second = attack_number_first;
                        
						string[] ops = attacks0[attack_number_first];
							
							foreach(string op in ops)
							{
								attack_set_array.Add(op);
							}
					}
				}
				else
				{
					// Support is consumed here, so each request runs once. Support_Anime tells
					// attack_next to send Wire_Action, instead of starting a new attack, when this
					// retreat ends.
					Support = false;
					
					Support_Anime = true;
					
					// Foward_Support_Anime must be 0–4 here, the row range of attacks_no.
					string[] op = attacks_no[Foward_Support_Anime];
							
							foreach(string ops in op)
							{
								attack_set_array.Add(ops);
							}
					attack_next();
				}
			}
			else
			{
				// The clear request is consumed the same way; Clear_Anime makes the end of this
				// row run Clear_Animation.
				Clear_flg = false;
				
				Clear_Anime = true;
				
				string[] op = attacks_clear[Foward_Support_Anime];
							
					foreach(string ops in op)
					{
						attack_set_array.Add(ops);
					}
                attack_next();
			}
		}
	}
	
	void attack_next()
	{
		if(!GameOver)
		{
			// A pending Clear_flg or Support takes priority over the next step: the current
			// sequence is abandoned and attack_setup loads the retreat row instead.
			if(!Clear_flg)
			{
				if(!Support)
				{
					// End of sequence. After a normal attack a new one starts; after a support
					// retreat Helper_Manager gets Wire_Action and the loop stops; after a clear
					// retreat Clear_Animation runs.
					if(now_attack_point == attack_set_array.Count)
					{
						if(!Clear_Anime)
						{
							if(!Support_Anime)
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
						string str = (string)attack_set_array[now_attack_point];
						
						// The named method must exist on this component and take no arguments. The
						// index moves on before the step finishes, so the step's own later call to
						// attack_next reads the following entry.
						Invoke(str, 0.0f);
					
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
	/// Turns off all six hit colliders: the three lane colliders and the three bottom ones.
	/// </summary>
	void Collider_False()
	{
		Collider_C_Bottom.collider.enabled = false;
		
		Collider_L_Bottom.collider.enabled = false;  
		
		Collider_R_Bottom.collider.enabled = false;
		
		Collider_C.collider.enabled = false;  
		
		Collider_L.collider.enabled = false;  
		
		Collider_R.collider.enabled = false;
	}
	
	//上昇
	
	void Up(float upkyori)
	{
		// Duration scales with distance: from z 15 to 2 it is 13 × 0.023076924 / 2 = 0.15 s.
		// Completion sets pose 0 and advances the sequence. While FiverTime is set, nothing moves
		// and no attack_next call is made.
		if(!GameOver && !FiverTime)
		{
			speed_up = 2.0f;
			
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
			
			Go.to(ani.transform, speed , 
			      new GoTweenConfig().position  (new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori)).onComplete(
			              (AbstractGoTween theTween)=>{Foward_Support_Anime = 0; attack_next();}));
		}
	}
	
	//アップ前
	
	void UpPlayer()
	{
		if(!GameOver && !FiverTime)
		{
			audio.clip = sound_come;
			audio.Play();
			
		// UpPlayer only picks the clip. The Up_Start or Up_Start_Stay frame event in the running
		// clips then calls Up, which continues the sequence, so UpPlayer never calls attack_next
		// itself.
		if(ani.transform.position.z >= 15.0f)
			{
			ani.AniSpriteAnimator.Play("Run_Up");
			}
		else
			{
			ani.AniSpriteAnimator.Play("Run_Stay");
			}
		}
	}

	//下に流す
	
	void Down(float downPosition)
	{
		if(!GameOver)
		{
			// Duration is distance / 13: from z 2 to 15 it takes 1 s, and from 2 to 10 about 0.62
			// s. A target of 15 gives pose 3, 10 gives 0, and any other target leaves the pose
			// unchanged.
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			
			Go.to(ani.transform, speed , 
			      new GoTweenConfig().position  (new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition)).onComplete(
			              (AbstractGoTween theTween)=>{if(downPosition == 15.0f)
			      										  {
															 Foward_Support_Anime = 3;
														  }
													   else if(downPosition == 10.0f)
													   	  {
															Foward_Support_Anime = 0;
														  }
                                                          attack_next();}));
		}
	}
	
	void Down_Support()
	{
		if(!GameOver)
		{
			// Same 1/13 s per unit toward z 15 as Down, but the pose code is left as it was.
			speed = (15.0f - ani.transform.position.z) * 0.07692308f;
			
			ani.AniSpriteAnimator.Play("Run_Back");
			
			Go.to(ani.transform, speed , 
			      new GoTweenConfig().position  (new Vector3(ani.transform.position.x, ani.transform.position.y, 15.0f)).onComplete(
			              (AbstractGoTween theTween)=>{attack_next();}));
		}
	}
	
	void Down15()
	{
		if(!GameOver)
		{
			Down(15.0f);
			
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	
	void Down10()
	{
		if(!GameOver)
		{
			Down(10.0f);
			
			ani.AniSpriteAnimator.Play("Run5");
		}
	}

	//待機
	
	void Stay(float wait_num)
	{
		if(!GameOver)
		{
		// Only a z of exactly 15 picks Run15. Any other z, including the 15.1 left by the _bug
		// waits, plays Run5.
		if(ani.transform.position.z == 15)
		 {
			ani.AniSpriteAnimator.Play("Run15");
		 }
		else
		 {
			ani.AniSpriteAnimator.Play("Run5");
		 }

		  wait (wait_num, ()=>
					{
						{
						// After any wait the pose becomes 4, whatever the position.
						Foward_Support_Anime = 4;
						}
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
		Stay (1.0f);
	}
	void Stay_wait2f()
	{
		Stay (2.0f);
	}
	void Stay_wait5f()
	{
		// Run15 is played first, but Stay replaces it with Run5 when z is not exactly 15.
		ani.AniSpriteAnimator.Play("Run15");
		Stay (5.0f);
	}
	void Stay_wait5f_Down()
	{
		Stay (5.0f);
	}
	//--------------クリアアニメ-------------------
	
	void Stay_wait01f()
	{
		// Used by the clear rows: the same as Stay_wait5f but with a 0.5 s hold.
		ani.AniSpriteAnimator.Play("Run15");
		
		Stay (0.5f);
	}
	
	void Stay_wait01f_Down()
	{
		Stay(0.5f);
	}
	
	void Stay_wait01f_bug()
	{
		// Nudges z to 15.1 over 0.1 s and continues after 0.1 s without changing the pose code.
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f)));		     
		
		{
			wait (0.1f, ()=>
					{
					    attack_next();
					});
		}
	}
	
	void Stay_wait05f_bug()
	{
		// Nudges z to 15.1 over 5 s; after the 5 s hold the pose code becomes 2.
		Go.to(ani.transform, 5.0f, new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f)));
		
		{
			{                                                                                                                                          
			wait (5.0f, ()=>
					{
						Foward_Support_Anime = 2;
					    attack_next();
					});
		}
	}
}
	
	//走るアニメのイベント
	
	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		// Branches are chosen by clip name, then by the frame's eventInfo string, so renaming
		// either in the animation data stops that branch from running.
		if(!GameOver)
		{
			//上に移動
		    if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				// Up_Start moves forward from the current clip; Up_Start_Stay first switches to
				// Run5.
				if(frame.eventInfo == "Up_Start")
				{
					
					Up(2.0f);
					
				}
				if(frame.eventInfo == "Up_Start_Stay")
				{
					ani.AniSpriteAnimator.Play("Run5");
					
					Up(2.0f);
				}		
				// Speed_Up arms Ray_flg and this clears it, so the ray effect shows once per speed
				// increase.
				if(frame.eventInfo == "Ray_Cast" && Ray_flg)
				{
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					
					Ray_flg = false;
				}
				if(frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1")
				{
					Manager.SendMessage("Back_shock_once");
				}
				if(frame.eventInfo == "Sound0")
				{ 
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
			//パンチアニメ
			if(clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);

				// Aim is fixed at this frame. An x strictly between -1.25 and 1.25 is center,
				// below -1.25 is left, and 1.25 or above is right.
				if(frame.eventInfo == "Punch_diverging")
				{
					armin_pos = Armin.transform.position;
					
					Warning[3].SendMessage("OnSound");
					
					if(armin_pos.x < (1.25) && armin_pos.x > (-1.25))
					{
						Attack_Pos = 0;
						
						Warning[1].transform.renderer.enabled = true;
					}
					else if(armin_pos.x < -1.25)
					{
						Attack_Pos = 1;
						
						Warning[0].transform.renderer.enabled = true;
					}
					else if(armin_pos.x > -1.25)
					{
						Attack_Pos = 2;
						
						Warning[2].transform.renderer.enabled = true;
					}
				}
				//threeでも実行される
				if(frame.eventInfo == "punch_change")
				{
					Warning[3].SendMessage("OffSound");
					
					for(int i = 0; i <= 2; i++)
					{
					Warning[i].transform.renderer.enabled = false;
					}
					
					if(Attack_Pos == 0)
					{
						if(Camera_Pos == 0)
						{
							ani.AniSpriteAnimator.Play("Punch_C");
						}
						else if(Camera_Pos == 1)
						{
							ani.AniSpriteAnimator.Play("Punch_R");
						}
						else if(Camera_Pos == 2)
						{
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						
						if(Collider_Flg)
						{
						Collider_C.collider.enabled = true;
						}
						
						Punch_jimen(0);
					}
					else if(Attack_Pos == 1)
					{
						ani.AniSpriteAnimator.Play("Punch_L");
						
						if(Collider_Flg)
						{
						Collider_L.collider.enabled = true;
						}
						
						Punch_jimen(1);
					}
					else if(Attack_Pos == 2)
					{
						ani.AniSpriteAnimator.Play("Punch_R");
						
						if(Collider_Flg)
						{
						Collider_R.collider.enabled = true;
						}
						
						Punch_jimen(2);
					}
				}
			}
			
			// punch_end hands control back to the sequence through Punch_end, so a punch step
			// finishes only when its clip reaches that frame.
			if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Back_shock_once")
				{
					Manager.SendMessage("Back_shock_once");
				}
				if(frame.eventInfo == "punch_back")
				{
					ani.AniSpriteAnimator.Play("Punch_Back");
				}
				if(frame.eventInfo == "punch_end")
				{
					Punch_end();
				}
			}
			if(clip.name == "Boomeran_Motion1")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Go_Motion2")
				{
					ani.AniSpriteAnimator.Play("Boomeran_Motion2");

					Boomeran.transform.renderer.enabled = true;
					
					Boomeran.SendMessage("OnSound");
				}
			}
			if(clip.name == "Boomeran_Motion2")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if (frame.eventInfo == "boopos0")
				{
				Boomeran.transform.position = new Vector3(-1.05f,-0.19f, 14.0f);
				}
				if (frame.eventInfo == "boopos1")
				{
				Boomeran.transform.position = new Vector3(-1.0f,-1.25f, 14.0f);
				}
				if (frame.eventInfo == "boopos2")
				{
				Boomeran.transform.position = new Vector3(-1.05f,-1.25f, 14.0f);
				}
				if (frame.eventInfo == "boopos3")
				{
				Boomeran.transform.position = new Vector3(-1.05f,-0.85f, 14.0f);
				}
				if (frame.eventInfo == "boopos4")
				{
				Boomeran.transform.position = new Vector3(-1.05f,-1.35f, 14.0f);
				}
				if (frame.eventInfo == "boopos5")
				{
				Boomeran.transform.position = new Vector3(-1.05f,-1.3f, 14.0f);
				}
				// Three Loop_cnt events are needed: the counter goes 0→1, then 1→2, and the third
				// event sees 2, switches to Boomeran_Motion3 and sets the boomerang to its throw
				// pose.
				if (frame.eventInfo == "Loop_cnt")
				{
					if(Boomeran_Cnt < 2)
					{
						Boomeran_Cnt++;
					}
					else
					{
						ani.AniSpriteAnimator.Play("Boomeran_Motion3");
						
						Boomeran_Cnt = 0;
						
						Boomeran.transform.renderer.enabled = false;
						
						Boomeran.transform.position = new Vector3(0.0f,-2.0f, 14.0f); 
						
						Boomeran.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 115.0f);
						
						Boomeran.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
					}
				}
			}
			
			if(clip.name == "Boomeran_Motion3")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if (frame.eventInfo == "Throw_OnDisp")
				{
					Throw.transform.renderer.enabled = true;
				}
				// The boomerang flight and the character's retreat run as two parallel coroutines;
				// only the flight continues the sequence.
				if (frame.eventInfo == "Throw_Hidden")
				{
					Boomeran.SendMessage("OnSound2");
					
					Throw.transform.renderer.enabled = false;  
					
					Boomeran.transform.renderer.enabled = true;
							
					StartCoroutine(Boomeran_Rotation());
									
					StartCoroutine(Boomeran_AniBack());
				}
			}
		} 
	}

	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{	
		if(!GameOver)
		{
			// The jump effect's Jump_Stand frame interrupts whatever the character is playing and
			// plays Jump_Stand.
			if(clip.name == "Jump_Efect")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Jump_Stand")
				{
					ani.AniSpriteAnimator.Stop();
					
					ani.AniSpriteAnimator.Play("Jump_Stand");
					
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}
	
	//ジャンプ
	
	void Jump()
	{
		if(!GameOver)
		{
			StartCoroutine(JumpStart());
		}
	}
	
	IEnumerator JumpStart()
	{
		if(!GameOver)
		{
			// Timeline: 0.2 s wait, a 0.2 s dash of +6 in z, a 0.2 s wait, then a crouch of 0.5 /
			// 26 × 2 ≈ 0.0385 s down to y -4 and a rise of 0.5 − 0.0385 ≈ 0.4615 s up to y 20.
			// That is about 1.1 s before the landing is aimed.
			jump_yieldTime = 0.2f;
			
			yield return new  WaitForSeconds(jump_yieldTime);
			
			Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,
			                                                                              ani.transform.position.y, ani.transform.position.z + 6.0f)));
			
			yield return new  WaitForSeconds(jump_yieldTime);
			
			audio.clip = sound_jump;
			
			audio.Play();
			
			ani.AniSpriteAnimator.Play("Jump_Before");
			
			jump_speed = 0.5f;
			
			jump_change_speed = (jump_speed / 26.0f * 2.0f);
			
			jump_speed = jump_speed - jump_change_speed;
			
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4.0f, ani.transform.position.z)).onComplete(
				(AbstractGoTween theTween)=>
				{
					ani.AniSpriteAnimator.Play("Jump_Start");
				}
			));

			yield return new WaitForSeconds(jump_change_speed);
			
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20.0f, ani.transform.position.z)).onComplete(
				(AbstractGoTween theTween)=>
				{
					audio.clip = sound_fall;
					
					audio.Play();
					
					armin_pos = Armin.transform.position;
					
					// With Armin in the center band the side is random, since Random.Range(3,5)
					// gives 3 or 4. Armin left of -1.25 gets 4 (center plus left); anywhere else
					// gets 3 (center plus right).
					if(armin_pos.x < (1.25) && armin_pos.x > (-1.25))
					{
						Attack_Pos = Random.Range(3,5);
					}
					else if(armin_pos.x < -1.25)
					{
						Attack_Pos = 4;
					}
					else if(armin_pos.x > -1.25)
					{
						Attack_Pos = 3;
					}
					
					shadow_speed = 0.5f;
					
					shadow.transform.renderer.enabled = true;
					
					// The shadow grows 3.5× over 0.5 s as the drop warning; Jump_jimen hides it
					// and scales it back.
					shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
					
					Warning[3].SendMessage("OnSound");
					
					if(Attack_Pos == 3)
					{
						Warning[1].transform.renderer.enabled = true;

						Warning[2].transform.renderer.enabled = true;
						
						shadow.transform.position = new Vector3(1.0f, shadow.transform.position.y, shadow.transform.position.z);
						
						// The character is snapped above the target lane at z -1. Later Jump_Down
						// steps measure from there; for example, Jump_Down15 covers 16 units in 16
						// × 0.085 = 1.36 s.
						ani.transform.position = new Vector3(1.0f, 15.0f, -1.0f);
					}
					else if(Attack_Pos == 4)
					{
						Warning[0].transform.renderer.enabled = true;
						
						Warning[1].transform.renderer.enabled = true;
						
						shadow.transform.position = new Vector3(-1.0f, shadow.transform.position.y, shadow.transform.position.z);
						
						ani.transform.position = new Vector3(-1.0f, 15.0f, -1.0f);
					}
					
				jump_yieldTime = 0.6f;
					
				// anim_fall follows 0.6 s later, giving the warning time to show.
				wait (jump_yieldTime, ()=>
						{
						anim_fall();
						});
					
				}
			));
			
			yield return 0;
		}
	}
	
	void Jump_Second()
	{
		if(!GameOver)
		{
			StartCoroutine(JumpStart_Second());
		}
	}
	
	IEnumerator JumpStart_Second()
	{
		if(!GameOver)
		{
			// Same as JumpStart but without the forward dash and the Jump_Before clip; the crouch
			// starts after 0.2 s. The combo rows use it for the second and third jumps.
			jump_yieldTime = 0.2f;
			
			yield return new  WaitForSeconds(jump_yieldTime);
			
			jump_speed = 0.5f;
			
			jump_change_speed = (jump_speed / 26.0f * 2.0f);
			
			jump_speed = jump_speed - jump_change_speed;
			
			audio.clip = sound_jump;
			
			audio.Play();
			
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4.0f, ani.transform.position.z)).onComplete(
				(AbstractGoTween theTween)=>
				{
					ani.AniSpriteAnimator.Play("Jump_Start");
				}
			));

			yield return new WaitForSeconds(jump_change_speed);
			
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20.0f, ani.transform.position.z)).onComplete(
				(AbstractGoTween theTween)=>
				{
					audio.clip = sound_fall;
					
					audio.Play();
					
					armin_pos = Armin.transform.position;
					
					if(armin_pos.x < (1.25) && armin_pos.x > (-1.25))
					{
						Attack_Pos = Random.Range(3,5);
					}
					else if(armin_pos.x < -1.25)
					{
						Attack_Pos = 4;
					}
					else if(armin_pos.x > -1.25)
					{
						Attack_Pos = 3;
					}
					
					shadow_speed = 0.5f;
					
					shadow.transform.renderer.enabled = true;
					
					shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
					
					Warning[3].SendMessage("OnSound");
					
					if(Attack_Pos == 3)
					{
						Warning[1].transform.renderer.enabled = true;

						Warning[2].transform.renderer.enabled = true;   
						
						shadow.transform.position = new Vector3(1.0f, shadow.transform.position.y, shadow.transform.position.z);
						
						ani.transform.position = new Vector3(1.0f, 15.0f, -1.0f);
					}
					else if(Attack_Pos == 4)
					{
						Warning[0].transform.renderer.enabled = true;
						
						Warning[1].transform.renderer.enabled = true;
						
						shadow.transform.position = new Vector3(-1.0f, shadow.transform.position.y, shadow.transform.position.z);
						
						ani.transform.position = new Vector3(-1.0f, 15.0f, -1.0f);
					}
					
				jump_yieldTime = 0.6f;
					
				wait (jump_yieldTime, ()=>
						{
						anim_fall();
						});
					
				}
			));
				
			yield return 0;
		}
	}
	
	//ジャンプ後の移動
	
	void anim_fall()
	{
		if(!GameOver)
		{
			Warning[3].SendMessage("OffSound");
				
			for(int i = 0; i <= 2; i++)
			{
					Warning[i].transform.renderer.enabled = false;
			}
			
			// Drops to y -6 in 0.2 s. Jump_jimen fires 0.05 s after touchdown and the lane
			// colliders turn on at 0.245 s. Jump_jimen's own 0.3 s timer turns them off at 0.35 s,
			// leaving them active about 0.105 s.
			ani.AniSpriteAnimator.Play("Jump_Foot1");
					
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6.0f, ani.transform.position.z)).onComplete(
				(AbstractGoTween theTween)=>
				{
		            ani.AniSpriteAnimator.Play("Jump_Foot2");
							
					wait (0.05f, ()=>
						{
							Jump_jimen();	            	                                                                                                                                          
						});
							
					{
					wait (0.245f, ()=>
						{
						// Nothing is enabled for an Attack_Pos other than 3 or 4, or when
						// Collider_Flg is false.
						if(Attack_Pos == 3 && Collider_Flg)
						{
							Collider_C.collider.enabled = true;
							
							Collider_R.collider.enabled = true;
						}
						if(Attack_Pos == 4 && Collider_Flg)
						{
							Collider_C.collider.enabled = true;
							
							Collider_L.collider.enabled = true;
						}                                                                                                                                          
						});
					}
				}
			));
		}
	}
	
	//ジャンプの地面の煙と霧
	
	void Jump_jimen()
	{
		if(!GameOver)
		{
			// Mud and smoke are reset at the ground line with full opacity and told the lane. The
			// camera and Manager then shake, and the jump effect is shown.
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7.0f, 0.0f);
	
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
			
			SmokeSprite.color = new Color(1,1,1,1);
			
			Smoke.transform.position  = new Vector3(Smoke.transform.position.x, -7.0f, -1.0f);

			Mud.transform.renderer.enabled = true;
			
			Smoke.transform.renderer.enabled = true;

			// Copied into Send_Pos so the messages below and the item drop share the landing lane
			// (3 or 4).
			Send_Pos = Attack_Pos;

			Mud.SendMessage("Mud_Punishing", Send_Pos);
		
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
					
			shadow.transform.renderer.enabled = false;
		
			shadow.transform.scaleTo(1.0f, 1.0f);
			
			Armin_Controller.SendMessage("Jump_while");
			
			Camera.main.SendMessage("GoUp");
					
			Manager.SendMessage("Back_shock_H");
			
			JumpEfect.SendMessage("Renderer_True");	
			
			// At most one item per Item_Come: the first hit that finds Item_flg set spends it.
			if(Item_flg)
			{
				if(Bulet_gold == false)
				{
					Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
					
					Item_flg = false;
				}
				else if(Bulet_gold == true)
				{
					Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
					
					Item_flg = false;
				}
			}
			
			// The next step starts right away, during the landing effects; the colliders are
			// cleared 0.3 s later whatever that step does.
			Foward_Support_Anime = 1;
			
			attack_next();
			
			wait (0.3f, ()=>
						{
						Collider_False();
						});
		}
	}
	
	
	//ジャンプの下に移動
	
	void Jump_Down(float downPosition)
	{
		if(!GameOver)
		{
			// Runs back to x 0 at 0.085 s per z unit. From the landing z of -1, Jump_Down10 takes
			// 0.935 s and Jump_Down5 takes 0.51 s.
			speed = (downPosition - ani.transform.position.z) * 0.085f;
			
			Go.to(ani.transform, speed , 
			      new GoTweenConfig().position  (new Vector3(0.0f, ani.transform.position.y, downPosition)).onComplete(
			              (AbstractGoTween c)=>
						  					{
														
                                               // A target of 15 sets pose 2, 10 sets 1, and 5
                                               // leaves the 1 set on landing.
                                               if(downPosition == 15.0f)
											   {
											   Foward_Support_Anime = 2;
											   }
											  else if(downPosition == 10.0f)
											   {
											   Foward_Support_Anime = 1;
											   }
                                               attack_next();
											   
											   }));
		}
	}
	
	void Jump_Down_Support()
	{
		if(!GameOver)
		{                                                                                
			// Like Jump_Down15 but at 0.075 s per unit and without a pose change.
			speed = (15.0f - ani.transform.position.z) * 0.075f;
			
			JumpEfect.SendMessage("Up_Distance", 15.0f);
			
			Go.to(ani.transform, speed , 
			      new GoTweenConfig().position  (new Vector3(0.0f, ani.transform.position.y, 15.0f)).onComplete(
			              (AbstractGoTween c)=>{
													attack_next();
											   }));
		}
	}
	
	void Jump_Down15()
	{
		if(!GameOver)
		{
			Jump_Down(15.0f);
			
			// The jump effect is told the same target z as the tween.
			JumpEfect.SendMessage("Up_Distance", 15.0f);
		}
	}
	
	void Jump_Down10()
	{
		if(!GameOver)
		{
			Jump_Down(10.0f);
			
			JumpEfect.SendMessage("Up_Distance", 10.0f);
		}
	}
	
	void Jump_Down5()
	{
		if(!GameOver)
		{
			Jump_Down(5.0f);
			
			JumpEfect.SendMessage("Up_Distance", 5.0f);
		}
	}
	
	//パンチ後の行き先
	
	void Punch_Center()
	{
		// Camera_Pos is read only for a center punch.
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
	
	//パンチ1
	
	void Punch()
	{
		if(!GameOver)
		{
			StartCoroutine(PunchStart());
		}
	}
	
	//パンチ2
	
	void Punch2()
	{
		if(!GameOver)
		{

			StartCoroutine(PunchStart2());
		}
	}
	
	//パンチ3
	
	void Punch3()
	{
		if(!GameOver)
		{
			StartCoroutine(PunchStart3());
		}
	}
	
	//パンチ1をスタート
	
	public IEnumerator PunchStart()
	{
		if(!GameOver)
		{
			// Punch timing shrinks by 0.05 s per AnimeUp level: 0.72 s at level 0 and 0.52 s at
			// level 4.
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			
			yield return new  WaitForSeconds(0.5f);
			
			ani.AniSpriteAnimator.Play("Punch2");
			// The chain plays the tweens back to back: a 0.05 s lunge to z 1, a punch_yieldTime
			// move to z 3, then punch_yieldTime − 0.6 s out to z 8.
			GoTween retreat1 = Go.to(ani.transform, 0.05f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 1.0f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 3.0f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 8.0f)));//Upからのアニメを連動させるための修正	
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}
	}
	
	//パンチ２をスタート
	
	public IEnumerator PunchStart2()
	{
		if(!GameOver)
		{
			// 0.6 s at AnimeUp 0, down to 0.4 s at 4. Punch_Down reuses this value, taking
			// punch_yieldTime − 0.2 s to run back to 15.
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new  WaitForSeconds(0.2f);
			
			ani.AniSpriteAnimator.Play("Punch2");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 1.0f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 3.0f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 6.0f)));//Upからのアニメを連動させるための修正	
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}	
	}
	
	//パンチ3をスタート
	
	public IEnumerator PunchStart3()
	{
		if(!GameOver)
		{
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			// A zero-second wait, so this punch follows the previous one closely; the chain ends
			// at z 4 instead of 6.
			yield return new  WaitForSeconds(0.0f);
			
			ani.AniSpriteAnimator.Play("Punch3");
			
			GoTween retreat1 = Go.to(ani.transform, 0.05f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 1.0f)));
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 3.0f)));
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.5f , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 4.0f)));//Upからのアニメを連動させるための修正	
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}	
	}
	
	//パンチの攻撃する場所の煙と地面
	
	void Punch_jimen(int Attack_Pos)
	{
		// The parameter hides the Attack_Pos field, so the lane passed by punch_change is the one
		// used.
		if(!GameOver)
		{
			audio.clip = sound_hand;

			audio.Play();
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x, -7.0f, 1.0f);
	
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
			
			SmokeSprite.color = new Color(1,1,1,1);
			
			Smoke.transform.position  = new Vector3(Smoke.transform.position.x, -7.0f, 0.0f);

			Mud.transform.renderer.enabled = true;
			
			Smoke.transform.renderer.enabled = true;

			Mud.SendMessage("Mud_Punishing", Send_Pos);
		
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			{
			// 0.25 s after impact the item drop is tried and all three lane colliders are turned
			// off, ending the hit window.
			wait (0.25f, ()=>
						{
							if(Item_flg)
							{
								if(Bulet_gold == false)
								{
									Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
									
									Item_flg = false;
								}
								else if(Bulet_gold == true)
								{
									Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
									
									Item_flg = false;
								}
							}
						
							Collider_C.collider.enabled = false;
							
							Collider_L.collider.enabled = false;
							
							Collider_R.collider.enabled = false;
						
						});
			}
		}
	}
	
	//パンチの最後のアニメ終了
	
	void Punch_end()
	{
		if(!GameOver)
		{
			// Pose 0 marks a finished punch before the run back.
			Foward_Support_Anime = 0;
			
			attack_next();
		}
	}

	//下がる
	
	void Punch_Down()
	{
		if(!GameOver)
		{
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			
			// Runs back to z 15 over punch_yieldTime − 0.2 s (0.4 s at AnimeUp 0) and sets pose 3.
			Go.to(ani.transform, punch_yieldTime - 0.2f,
			      new GoTweenConfig().position  (new Vector3(ani.transform.position.x, ani.transform.position.y, 15.0f)).onComplete(
					  (AbstractGoTween theTween)=>{
						  						Foward_Support_Anime = 3;
						  						attack_next();}));
		}
	}
	
	//ブーメラン
	
	void Boomeran_Animetion()
	{
		if(!GameOver)
		{
			StartCoroutine(Boomeran_Start());
		}
	}
	
	//ブーメランスタート
	
	public IEnumerator Boomeran_Start()
	{
		// The clip's Go_Motion2 event continues the throw in HandledAnimationEvent; the sequence
		// advances only when Boomeran_Rotation ends.
		yield return new  WaitForSeconds(0.2f);
		
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}
	
	//ブーメラン後H君走行
	
	public IEnumerator Boomeran_AniBack()
	{
		// Backs off to z 21 in 0.45 s, then returns to 15 in 0.15 s while running. This coroutine
		// does not touch the sequence.
		speed = 0.45f;

		Go.to(ani.transform, speed,
			  new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 21.0f)));
		
			yield return new  WaitForSeconds(speed);
			
			speed = 0.15f;
		
		ani.AniSpriteAnimator.Play("Run15");
		
		Go.to(ani.transform, speed,
			  new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.0f)));

	}
	
	//ブーメランのX軸での移動
	
	public IEnumerator Boomeran_Rotation()
	{
		Warning[3].SendMessage("OnSound");
		
		for(int i = 0; i <= 2; i++)
		{
			Warning[i].transform.renderer.enabled = true;
		}
		
		// Each flight leg lasts 0.22 s at AnimeUp 0 and 0.20 s at 4.
		boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;
		
		// Leg one swings in to z 7.5 while turning and growing, leg two reaches z 1 where the hit
		// lands, and leg three carries the boomerang on to z -5.5.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0.0f, -4.0f, 7.5f)).rotation(new Vector3(0.0f, 0.0f, 147.5f))
			  .scale(new Vector3(2.0f,2.0f,1.0f)));
		
		yield return new  WaitForSeconds(boomeran_yieldTime);
		
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0.0f, -6.0f, 1.0f)).rotation(new Vector3(0.0f, 0.0f, 180.0f))
		      .onComplete((AbstractGoTween c)=>{
			      						
									Warning[3].SendMessage("OffSound");
					
									for(int i = 0; i <= 2; i++)
									{
										Warning[i].transform.renderer.enabled = false;
									}
					
										// The bottom colliders cover all three lanes, so every
										// lane is hit; Send_Pos 5 tells Mud2 and Smoke this is the
										// boomerang impact.
										if(Collider_Flg == true)
										{
											Collider_C_Bottom.collider.enabled = true;
									
											Collider_L_Bottom.collider.enabled = true;
									
											Collider_R_Bottom.collider.enabled = true;
										
											Send_Pos = 5;
										
											Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1.0f);
										
											SmokeSprite.color = new Color(1,1,1,1);

											Mud2.transform.renderer.enabled = true;
										
											Smoke.transform.renderer.enabled = true;
									
											Mud2.SendMessage("Mud_Punishing2", Send_Pos);
									
											Smoke.SendMessage("Scale_Bigger", Send_Pos);
										
											wait (0.25f, ()=>
												{
												Collider_False();
											if(Item_flg)
											{
												armin_pos = Armin.transform.position;
										
												// For the item drop the lane is recomputed: Armin in
												// the center band gives 1 or 2, anywhere else gives
												// 0.
												if(armin_pos.x < (1.25) && armin_pos.x > (-1.25))
												{
													Send_Pos = Random.Range(1,3);
												}
												else
												{
													Send_Pos = 0;
												}
										
												if(Bulet_gold == false)
												{
													Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
													
													Item_flg = false;
												}
												else if(Bulet_gold == true)
												{
													Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
													
													Item_flg = false;
												}
											}
											});
										}
										}));
		
			// The third leg starts after a fixed wait of one leg's length, not on the second leg's
			// completion.
			yield return new  WaitForSeconds(boomeran_yieldTime);
		
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0.0f, -8.0f, -5.5f))
			  .onComplete((AbstractGoTween c)=>
			  			 {
							Boomeran.SendMessage("OffSound");
							
							Boomeran.renderer.enabled = false;
							
							// Puts the boomerang back in its starting pose for the next throw,
							// then resumes the sequence with pose 2.
							Boomeran.transform.position = new Vector3(-1.05f,-0.19f, 14.0f);
							
							Boomeran.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 70.0f);
							
							Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1.0f);
							
							Foward_Support_Anime = 2;
							
							attack_next();
						}));
	}
	
	//メカアニメのイベント
	
	private void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{	
		if(!GameOver)
		{
			// The flash's Flash_Big frame ends a charged attack through Charged_End; that is where
			// this step calls attack_next.
			if(clip.name == "Charged_Flash")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Flash_Big")
				{
					StartCoroutine(Charged_End());
				}
			}
		}
	}
	
	//メカ
	
	void Charged_Animetion()
	{
		if(!GameOver)
		{
			StartCoroutine(Charged_Start());
		}
	}
	
	IEnumerator Charged_Start()
	{
			audio.clip = sound_come;
			
			audio.Play();
			
			ani.AniSpriteAnimator.Play("Jump_Before");
			
			// 0 attacks from x 9 and sweeps the bottom colliders right, center, left. 1 mirrors
			// everything to x -9 and sweeps left, center, right.
			int charged_attackdirection = Random.Range(0,2);
		
			Go.to(ani.transform, 0.1f, new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, 11.0f)).onComplete(
				(AbstractGoTween theTween)=>{
											if(charged_attackdirection == 0)
												{
													ani.AniSpriteAnimator.Play("Charged_Fead");
												}
											else
											   {
													ani.AniSpriteAnimator.Play("Charged_Fead_left");
												}
											}));
		
			float charged_attack;

			int charged_attacknum;

			float charged_attack_human, charged_attack_fook;
	
			// The hook and human start mirrored around the character, and their slide-out targets
			// lie on the other side.
			if(charged_attackdirection == 0)
			{
				Fook.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
				Ani_Human.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
				Fook.transform.localPosition = new Vector3(1.2f, -0.6f, 1.5f);
			
				Ani_Human.transform.localPosition = new Vector3(1.0f, -0.45f, 1.25f);
		
				charged_attack = 9.0f;
			
				charged_attacknum = 0;
			
				charged_attack_human = -1.0f;
			
				charged_attack_fook = -2.0f;
			}
			else
			{
				Fook.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
			
				Ani_Human.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
			
				Fook.transform.localPosition = new Vector3(-1.2f, -0.6f, 1.5f);
			
				Ani_Human.transform.localPosition = new Vector3(-1.0f, -0.45f, 1.25f);
		
				charged_attack = -9.0f;
			
				charged_attacknum = 1;
			
				charged_attack_human = 1.0f;
			
				charged_attack_fook = 2.0f;
			}
	
			yield return new  WaitForSeconds(0.1f);

			// The character moves to x ±9, z 2 in 0.2 s; 0.4 s later all three warnings come on.
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(charged_attack, ani.transform.position.y, 2)));
			
			yield return new  WaitForSeconds(0.4f);

			ani.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			Warning[3].SendMessage("OnSound");
	
			for(int i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = true;
			}
	
			yield return new  WaitForSeconds(0.3f);
	
			Go.to(Fook.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(0.0f, -0.6f, 1.5f)));
	
			Warning[3].SendMessage("OffSound");
			
			audio.clip = soundfook;
			
			audio.Play();
	
			yield return new  WaitForSeconds(0.3f);
	
			for(int i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = false;
			}
	
	
			Go.to(Ani_Human.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human, -0.45f, 1.25f)));
	
			yield return new  WaitForSeconds(0.1f);
	
			Go.to(Fook.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook, -0.6f, 1.5f)));

			if(charged_attacknum == 0)
			{
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1.0f);
			
				SmokeSprite.color = new Color(1,1,1,1);

				// Each bottom collider is on for 0.08 s in turn, and only while Collider_Flg
				// holds; turning them off does not check the flag.
				yield return new  WaitForSeconds(0.08f);
		
				if(Collider_Flg == true)
				{
				Collider_R_Bottom.collider.enabled = true;
				}
			
				audio.clip = sound_attack;
				
				audio.Play();
	
				yield return new  WaitForSeconds(0.08f);
		
				Collider_R_Bottom.collider.enabled = false;
				if(Collider_Flg == true)
				{
				   Collider_C_Bottom.collider.enabled = true;
				}
	
				Smoke.transform.renderer.enabled = true;
		
				Smoke.SendMessage("Scale_Bigger", Send_Pos);
		
				// Switches Ani_Human's sprite and plays the Charged_Attack effect facing the
				// sweep; Charged_End switches the sprite back.
				Ani_Human.SetSprite("アニ斬り2");
		
				human_efect.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		
				human_efect.transform.localPosition = new Vector3(0.0f, -0.06f, 0.1f);
		
				human_efect.transform.renderer.enabled = true;
		
				human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
	
				yield return new  WaitForSeconds(0.08f);
				
				Collider_C_Bottom.collider.enabled = false;
				if(Collider_Flg == true)
				{
					Collider_L_Bottom.collider.enabled = true;
				}
		
				yield return new  WaitForSeconds(0.08f);
		
				Collider_L_Bottom.collider.enabled = false;
		
				// Ani_Human_Back is placed at x -5 here (x 5 in the mirrored case), then slides to
				// (0, -4, 15) over 1 s.
				Ani_Human_Back.transform.position = new Vector3(-5.0f, 0.0f, 0.0f);
			}
			else
			{
				yield return new  WaitForSeconds(0.08f);
		
				if(Collider_Flg == true)
				{   
					Collider_L_Bottom.collider.enabled = true;
				}
			
				audio.clip = sound_attack;
				
				audio.Play();
	
				yield return new  WaitForSeconds(0.08f);
		
				Collider_L_Bottom.collider.enabled = false;
				if(Collider_Flg == true)
				{
				Collider_C_Bottom.collider.enabled = true;
				}
		
				Smoke.transform.renderer.enabled = true;
		
				Smoke.SendMessage("Scale_Bigger", Send_Pos);
		
				Ani_Human.SetSprite("アニ斬り2");
		
				human_efect.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		
				human_efect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.1f);
		
				human_efect.transform.renderer.enabled = true;
		
				human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
	
				yield return new  WaitForSeconds(0.08f);
				
				Collider_C_Bottom.collider.enabled = false;
				if(Collider_Flg == true)
				{
				   Collider_R_Bottom.collider.enabled = true;
				}
		
				yield return new  WaitForSeconds(0.08f);
		
				Collider_R_Bottom.collider.enabled = false;
		
				Ani_Human_Back.transform.position = new Vector3(5.0f, 0.0f, 0.0f);
			}
			
			yield return new  WaitForSeconds(0.08f);
			
			// The item drop lane follows the same rule as the boomerang: 1 or 2 for a centered
			// Armin, else 0.
			if(Item_flg)
			{
				
				armin_pos = Armin.transform.position;
										
				if(armin_pos.x < (1.25) && armin_pos.x > (-1.25))
				{
					Send_Pos = Random.Range(1,3);
				}
				else
				{
					Send_Pos = 0;
				}
				
				if(Item_flg)
				{
					if(Bulet_gold == false)
					{
						Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
						
						Item_flg = false;
					}
					else if(Bulet_gold == true)
					{
						Manager.SendMessage("Bullet_Lift_Came2", Send_Pos);
						
						Item_flg = false;
					}
				}
			}
			
			Go.to(Ani_Human_Back.transform, 1.0f, new GoTweenConfig().position(new Vector3(0.0f, -4.0f, 15.0f)));
	
			// The flash plays 0.9 s after Ani_Human_Back starts moving, and its Flash_Big event
			// continues the sequence.
			yield return new  WaitForSeconds(0.9f);

			Flash.transform.renderer.enabled = true;

			Flash.FlashAnimator.Play("Charged_Flash");

			audio.clip = soundflash;
			
			audio.Play();
	}
	
	IEnumerator Charged_End()
	{
		// Restores the sprite, hides the effect and stretches the flash to twice its width in 0.2
		// s. It then snaps the character to (0, -6, 15), sets pose 2 and continues the sequence.
		Ani_Human.SetSprite("アニ斬り1");
		
		human_efect.transform.renderer.enabled = false;
	
		Ani_Human_Back.transform.position = new Vector3(5.0f, 0.0f, 0.0f);

		Go.to(Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2.0f, 1.0f, 1.0f)));

		yield return new  WaitForSeconds(0.2f);

		Flash.transform.renderer.enabled = false;

		Flash.transform.scaleTo(1.0f, 1.0f);

		ani.transform.position = new Vector3(0.0f, -6.0f, 15.0f);

		ani.AniSpriteAnimator.Play("Run15");

		Foward_Support_Anime = 2;

		attack_next();
	}
	
	//速度上げるのと下げる
	
	void Speed_Up()
	{
		// Caps at 4 because the check runs before the increment. The camera gets the new level,
		// and the next running clip with a Ray_Cast frame shows the ray.
		if(AnimeUp <= 3)
		{ 
			AnimeUp++;
		
			Ray_flg = true;
		
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	void Speed_Down()
	{
		// Floors at 0; Ray_flg is not touched.
		if(AnimeUp > 0)
		{
			AnimeUp--;
			
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	//クリアのアニメ
	
	void Clear()
	{
		// Takes effect at the next attack_next, which swaps in an attacks_clear row. Colliders
		// stay off until Collider_Flg is set again, as Fiver_End does.
		Clear_flg = true;
		
		Collider_Flg = false;
	}
	
	//フィーバータイムがはじまった時の処理
	
	void Fiver_Start()
	{
		// Like Clear, the next attack_next switches to an attacks_no row. Fiver_End restores the
		// colliders and restarts the entry run 3 s later.
		Support = true;
		
		Collider_Flg = false;
	}
	
	//フィーバータイムが終わった時の処理
	
	void Fiver_End()
	{
		// With FiverTime cleared, Up and UpPlayer act again.
		FiverTime = false;
		
		Collider_Flg = true;
		
		wait (3.0f, ()=>
				  {
						Start_Animation();
				  });
	}
	
	void ShotBtnPush()
	{
		shotbtn_cnt++;
		
		// Only the third press sets Bulet_gold, and nothing here clears it, so every drop after
		// that is gold.
		if(shotbtn_cnt == 3)
		{
		Bulet_gold = true;
		}
	}
	
	void Item_Come()
	{
		// Re-arms one item drop.
		Item_flg = true;
	}
	
	/// <summary>
	/// Runs cb after sec seconds of scaled time in a coroutine owned by this component; a null cb
	/// is skipped.
	/// </summary>
	void wait(float sec, System.Action cb)
	{ 
	StartCoroutine(myWaitForSeconds(sec, cb));
	}
 
	IEnumerator myWaitForSeconds(float sec, System.Action cb)
	{
		yield return new WaitForSeconds(sec);
	    if(cb != null){ cb(); }
	}

		/// <summary>
		/// Brightens RGB while keeping alpha. aTime grows by half the frame time, so with sec 2 the
		/// ratio aTime / sec reaches 1 after about 4 s; the colour is written only once the ratio
		/// passes 0.4.
		/// </summary>
		public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0.0f;
		
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2.0f;
			
				if((aTime / sec) > 0.4f)
				{
					sprite.color = new Color((aTime / sec), (aTime / sec), (aTime / sec), sprite.color.a);
				 	yield return 0;
				}
		}
		
		if(cb != null){ cb(); }
		
		yield return 0;
	}
	
	/// <summary>
	/// Darkens RGB from 1 toward 0.5 while keeping alpha. aTime grows at half real time until it
	/// reaches 0.5, which takes about 1 s.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0.0f;
		
		while(aTime < 0.5f)
		{
			aTime += Time.deltaTime / 2.0f;
			
				sprite.color = new Color((1.0f - aTime), (1.0f - aTime), (1.0f - aTime), sprite.color.a);
				 	yield return 0;
		}
		
		if(cb != null){ cb(); }
		
		yield return 0;
	}
}
