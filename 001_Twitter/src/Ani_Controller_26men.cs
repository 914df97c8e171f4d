/*
 * Drives one boss character's attack loop. A list of method names is filled from fixed sequences
 * and run one step at a time, and each step calls attack_next when its tween, wait or animation
 * chain ends, so the loop only advances through those callbacks. Movement tweens the character's z
 * depth with GoKit, and sprite clips come from tk2d. Frame events in HandledAnimationEvent start
 * the boomerang throw, which aims at the player's lane, briefly enables a lane collider, spawns
 * mud, smoke and maybe a bullet item, then resumes the loop. Other objects steer it by message:
 * Speed_Up and Speed_Down scale timings, Fiver_Start and Clear set flags that divert the next
 * attack_next into a support or clear sequence, and Fiver_End replays the intro.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ani_Controller_26men : MonoBehaviour
{
    // ç¸Ñ¤¾ðù
	private Ani ani;
	/// <summary>
	/// Private setter, so it can be reached only from this class or by name through Unity's
	/// SendMessage. Start dereferences ani and jumpefect at once, so setAni and setAni_jump_efect
	/// must have run before Start.
	/// </summary>
	void setAni(Ani o){ ani = o; }
	// å¹±å
	private Shadow shadow;
	void setShadow(Shadow o){ shadow = o; }
	// ã¸ã£ã³ã×Úx
	private Ani_jump_efect jumpefect;
	void setAni_jump_efect(Ani_jump_efect o){ jumpefect = o; }
	// ã|[Wâ÷©¯
	private Charged_Flash Flash;
	void setCharged_Flash(Charged_Flash o){ Flash = o; }
	// å¹±åîñ²¯
	private Ani_Human_Efect human_efect;
	void setAni_Human_Efect(Ani_Human_Efect o){ human_efect = o; }
	
	// gameğõéte°ê¸¢
	public GameObject Manager;
	/// <summary>
	/// Receives Wire_Action from attack_next when a loaded support sequence has run out.
	/// </summary>
	public GameObject Helper_Manager;
	//ç¸Ñ¤[U[
	public GameObject Armin_Controller;
	//ç¸Ñ¤[U[
	public GameObject Armin;
	//¦nouNbv
	private int Attack_Pos;
	//¦nouNbveKp
	private int PunchAtPos;
	//uTC©æ¢¯ö
	private int BoomeranAtPos;
	//uTC@¹
	public GameObject Boomeran;
	//ueC
	public GameObject Boomeran_R;
	//{[hÚçobtæÊ¢
	public GameObject Throw;
	//{[hÚçobtæÊ¢
	public GameObject Throw_R;
	//{[hÚçobtæ¢
	private float BoomeranPos;
	//W haæÊ¢
	private int Boomeran_Cnt;
	//Mbvª½
	private int AnimeUp = 0;
	//Î¤ð{ÝÎ¤
	private int Attack_Num;
	//LõêÁ
	//ã¸ã£ã³ã×Úx
	public GameObject JumpEfect;
	//ææÌ|V·ª½
	private int Camera_Pos;
	//Çf¢­ìÌÊu
	private int Send_Pos;
	//JñÚp
    float speed;
	/// <summary>
	/// Divisor used in Up: 1.5 at AnimeUp 0, rising by 0.25 per level to 2.5 at the cap of 4.
	/// </summary>
	float speed_up;
	//ã¸ã£ã³ß°
	float jump_speed;
	//ã¸ã£ã³ZûÔß°
	float jump_yieldTime;
	//p`ÍºÔû¸ßÈ AniUpís
	float punch_yieldTime;
	//uTCZûÔß° AniUpís
	float boomeran_yieldTime;
	//especial ñÍ{Ýæ
	float shadow_speed;
	//ã¸ã£ã³¦nb|¸sÔªbûÔ
	float jump_change_speed;
	//ð{Ýæ
	Vector2 armin_pos;
	
	
	//æÅÝ¸ßÄéàÌa | ae
	//ã¸ã£ã³ÉÎ·éàÌa | ae
	//æÅÝ²àÌa | ae
	//GtFNgêèç
	public GameObject Collider_C;
	public GameObject Collider_L;
	public GameObject Collider_R;
	public GameObject Collider_C_Bottom;
	public GameObject Collider_L_Bottom;
	public GameObject Collider_R_Bottom;
	/// <summary>
	/// Gates the three upper lane colliders at a boomerang impact. Clear_Animation, Clear and
	/// Fiver_Start set it false, and Fiver_End sets it back to true.
	/// </summary>
	bool Collider_Flg = true;
	
	//_[Çf
	public GameObject Mud;
	public GameObject Mud2;
	public GameObject Smoke;
	public tk2dSprite SmokeSprite;
	
	//æÅÇf¢­ébg
	bool Item_flg = true;
	
	
	//EI¤¥ì
	public GameObject Shoot_Btn;
	public GameObject Efect_Ray;
	/// <summary>
	/// Set by each Speed_Up and cleared by the next Ray_Cast frame event, so the ray effect fires
	/// once per speed increase.
	/// </summary>
	bool Ray_flg = false;
	
	//_[?aAj
	public tk2dSprite Ani_Human;
	//_[Ê
	public GameObject Fook;
	//tato[Izê
	public GameObject Ani_Human_Back;
	Vector3 Boomeran_pos;
	
	//¹¥Ìè|V
	public GameObject[] Warning;
	
	
	
	// SE
	public AudioClip sound_jump;   // ¸ãè
	public AudioClip sound_fall;   // ¸èé
	public AudioClip sound_hand;    // WPNVGt
	//æÊåAbv
	//¥
	public AudioClip sound_come;
	public AudioClip sound_attack;
	
	//ND
	public AudioClip soundfook;
	//íU
	public AudioClip soundflash;
	//////////////////////////////////// Gz ///////////////////////////////////////////

	private bool GameOver = false;


	
	//æÌßí(FB)
	private bool FiverTime = false;
		//ù¤ì(gbv)T|[g
		private bool Support = false;
		/// <summary>
		/// Set when a support sequence is loaded. When that sequence runs out, attack_next sends
		/// Wire_Action instead of starting a new round, and clears this flag.
		/// </summary>
		bool Support_Anime = false;
		
	//NÌßí
	bool Clear_flg = false;
		//¥(ãli){¥é¤Ì
		private bool Clear_Anime = false;
		//~ÜÁ½ç·®Éí·
		bool Clear_Logo = false;
		
		
	//IÌßí
	//VbgÌ­açÄp`Ê¢Ô»è
	private int shotbtn_cnt = 0;
	//¦PÌp[Q[W
	private int attack_number_first = 0;
	//¦QÌp[Q[W
	private int attack_number_second = 0;
	//êÌæ¢
	private int Foward_Support_Anime = 0;
	//æéÉÁ¹¾¢Sü³êÄ¢é
	bool Bulet_gold = false;
	
	//////////////////////////////////////////////////////////////////////////////////
	
	// ¹¥ÌUêÍ
	public System.Collections.ArrayList attack_set_array;
	
	// UJn_
	private string[][] attacks0 = new string[][]
	{
		new string[]{"DoubleBoomeran", "Stay_wait05f", "DoubleBoomeran"}
	};
	
	// Suvlg¤¼ ae
	private string[][] attacks_no = new string[][]
	{
		new string[]{"Down_Support", "Stay_wait5f"},
		new string[]{"Jump_Down_Support", "Stay_wait5f"},
		new string[]{"Stay_wait5f"},
		// ô»è¤¼UÅäÆÌßí
		new string[]{"Stay_wait5f_Down"},
		//ú¥îñp
		new string[]{"Stay_wait01f_bug"}
	};
	
	// N¤¼
	private string[][] attacks_clear = new string[][]
	{
		new string[]{"Down_Support", "Stay_wait01f"},
		new string[]{"Jump_Down_Support", "Stay_wait01f"},
		new string[]{"Stay_wait01f"},
		// ô»è¤¼UÅäÆÌßí
		new string[]{"Stay_wait01f_Down"},
		//ú¥îñp
		new string[]{"Stay_wait01f_bug"}
	};

	// s¹¥ÌêÔÔ¤¼ ae
	public int now_attack_point = 0;
	
	/// <summary>
	/// Resets timeScale to 1, hooks both tk2d animators' frame events to this class's handlers and
	/// begins the intro. The delegates are assigned rather than added, so any handler already on
	/// these animators is replaced.
	/// </summary>
	void Start()
	{
		Time.timeScale = 1;
		// ¹¥Ì_Ì6Ì¹îñ
		attack_set_array = new System.Collections.ArrayList();
		
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		// ã¸ã£ã³ÌwÉpÅ«çêéCxgðæ¾
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		
		
		
		
		
		Boomeran_pos = Boomeran.transform.position;
		Start_Animation();
	}
	
	
	// J[lÌ»~Ò]
	// ªÄJn·éÆ¢¤æ¥
	void Start_Animation()
	{
		//QÆàNO[ðgp·éÆGythÅéÉÈÁÄÊ¢
		if(!GameOver)
		{
			//Anj§äÍ·é
			ani.AniSpriteAnimator.Play("Run15");
			
			//¦æÊÅ éà¸ç¤½ßÝIð¡
			StartCoroutine (
				GoRGBA255(
					this.ani.AniSprite,2f,
					delegate()
					{
						
					}
				)
			);

			
			// Timeline: the fade-in starts at once, after 1 s the character tweens to z 15 over 2
			// s, and 1 s after arriving ani_attack starts the first round, about 4 s after this
			// call.
			wait (
				1f,
				delegate() {
					Go.to(ani.transform, 2.0f ,
					      new GoTweenConfig().
					      position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false).onComplete(
								delegate(AbstractGoTween theTween)
								{
					      			wait (
										1f,
					      				delegate() {
											ani_attack();
										}
									);
								}
							    )
					     );
				}
			);
		}
	}
	
	/// <summary>
	/// Same run-and-recede motion as Clear_Animation but without the collider change or the
	/// Clear_moji message: after 1 s the character tweens out to z 43 over 2 s while darkening.
	/// </summary>
	void FeverEnd_Animation()
	{
		if(!GameOver)
		{
			//Anj§äÍ·é
			ani.AniSpriteAnimator.Play("Run15");
			
			wait (
				1f,
				delegate() {
					Go.to(ani.transform, 2.0f ,
					      new GoTweenConfig().
					      position(new Vector3(ani.transform.position.x,ani.transform.position.y,43),false)
					     );
					
					//âF
					StartCoroutine (
						GoRGBA40(
							this.ani.AniSprite,2f,
							delegate()
							{
								
							}
						)
					);
				}
			);
		}
	}
	
	/// <summary>
	/// Reached from attack_next when a clear sequence runs out. After 1 s it tweens to z 43 over 2
	/// s while darkening, and 2 s later (3 s after the call) tells Manager to show Clear_moji. It
	/// never calls attack_next, so the attack loop ends here.
	/// </summary>
	void Clear_Animation()
	{
		if(!GameOver)
		{
			Collider_Flg = false;
			
			//Anj§äÍ·é
			ani.AniSpriteAnimator.Play("Run15");
			
			wait (
				1f,
				delegate() {
					Go.to(ani.transform, 2.0f ,
					      new GoTweenConfig().
					      position(new Vector3(ani.transform.position.x,ani.transform.position.y,43),false)
					     );
					
					//âF
					StartCoroutine (
						GoRGBA40(
							this.ani.AniSprite,2f,
							delegate()
							{
								
							}
						)
					);
					
					wait (
						2f,
						delegate() {
							Manager.SendMessage ("Clear_moji");
						}
					);
				}
			);
		}
	}
	
	//eJn·éÆ«ÉßâUvZbgðÄÖÉæé
	void ani_attack()
	{
		if(!GameOver)
		{
			//Â3è¹îñðµ·»ès¤
			attack_setup ();
			// In the normal branch attack_setup only fills the list, so the first step is started
			// here. The support and clear branches call attack_next themselves and leave
			// now_attack_point at 1, so this line does not start a second step.
			if (now_attack_point == 0) attack_next ();
		}
	}
	
	/// <summary>
	/// Empties the list, rewinds the index, then loads one sequence: a clear row if Clear_flg is
	/// set, else a support row if Support is set, else a random row of attacks0. The support or
	/// clear row is chosen by Foward_Support_Anime, which the last finished step set. For example,
	/// after a boomerang throw it is 2, so attacks_no[2] gives just Stay_wait5f.
	/// </summary>
	void attack_setup()
	{
		if(!GameOver)
		{
			attack_set_array.Clear();
			//¦`ÌÀí
 			now_attack_point = 0;
			
           	//ylÁÜ¯Ê»è
			if(!Clear_flg)
			{
				if(!Support)
				{
					// When no support or clear phase is pending, the list is filled at every speed
					// level, so attack_next always has a step to run before it calls ani_attack again.
					if(AnimeUp >= 0)
					{
						//UîñàÌ³¹éè_ðæ¾
						string[] res0 = attacks0[Random.Range(0, attacks0.Length)];
		
						//é¹îñð_. zÉÇÁµÄ¢­
						foreach (string str in res0)
						{
							attack_set_array.Add(str);
						}
					}
				}
				else
				{
					// Support must be cleared before attack_next. While it is true, attack_next
					// sends control straight back here, so leaving it set would recurse with no
					// end.
					Support = false;
					Support_Anime = true;
					//érSuvlàÌðÇÁ
					string[] res0 = attacks_no[Foward_Support_Anime];
		
					//é¹îñð_. zÉÇÁµÄ¢­
					foreach (string str in res0)
					{
						attack_set_array.Add(str);
					}
					attack_next (); 
					return;
				}
			}
			else
			{
				// Clear_flg is cleared for the same reason: attack_next calls attack_setup
				// whenever it is set.
				Clear_flg = false;
				Clear_Anime = true;
				//érNàÌðÇÁ
				string[] res0 = attacks_clear[Foward_Support_Anime];
		
				//é¹îñð_. zÉÇÁµÄ¢­
				foreach (string str in res0)
				{
					attack_set_array.Add(str);
				}
				attack_next (); 
				return;
			}
		}
	}

	// æÌßí

	void attack_next()
	{
		// Each step method must end by calling this again, either directly, from a tween
		// onComplete or through wait. If Clear_flg or Support was set in the meantime, the rest of
		// the current list is dropped and attack_setup loads the clear or support sequence
		// instead.
		if(!GameOver)
		{
           	//ylÁÜ¯Ê»è
			if(!Clear_flg)
			{
				if(!Support)
				{
					// When the list is finished there are three outcomes. A normal round starts
					// the next round through ani_attack. A finished support sequence hands off
					// with Wire_Action and stops the loop. A finished clear sequence plays
					// Clear_Animation.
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
								//zeæpÌéúF^Xbp
								Support_Anime = false;
							}
						}
						else
						{
							Clear_Animation();
							Clear_Anime = false;
						}
						return;
					}
					
					// ¡ÌÏÌ¹ðàÆ
					string now_attack = (string)attack_set_array[now_attack_point];
					
					// Steps are run by method name through Unity's Invoke, so each string in the
					// sequence tables must exactly match a method on this component. The index is
					// advanced right after the call is scheduled.
					Invoke(now_attack, 0);
					//ÌÏÌò|¸i
					now_attack_point++;
				}
				else
				{
					//þ[lp[Q[W 
					//wSuvlàÌÆNàÌð²ârUðNÅ«èÊ¢
					attack_setup ();
					return;
				}
			}
			else
			{
				attack_setup ();
				return;
			}
		}
	}
	
	
	//ÚUäefõÉÕ¯e
	void Collider_False()
	{
		// Turns off all six lane colliders, bottom and upper; each boomerang impact calls this 0.2
		// s after opening its lane.
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;
	}
	
	//»ì¤¼
	void Up(float upkyori)
	{
		// Tweens z to upkyori, then resumes the loop. The duration is the distance times 0.3/13,
		// divided by speed_up. From z 15 to 2 at AnimeUp 0 that is 0.3 / 1.5 = 0.2 s; at AnimeUp 4
		// it is 0.3 / 2.5 = 0.12 s. During GameOver or FiverTime nothing happens and attack_next
		// is not called.
		if(!GameOver && !FiverTime)
		{
            speed_up = ((AnimeUp * 0.25f) + 1.5f);
			speed = (ani.transform.position.z - upkyori) * 0.023076924f;
			speed = speed / speed_up;
			
			Go.to(ani.transform, speed ,
			      new GoTweenConfig().
			      position(new Vector3(ani.transform.position.x,ani.transform.position.y,upkyori),false).onComplete(
						delegate(AbstractGoTween theTween)
						{
							// Selects row 0 in case a support or clear sequence is loaded next.
							Foward_Support_Anime = 0;
							attack_next();
						}
					)
			     );
		}
	}
	

	//»ì¤¼ØZè
	void UpPlayer()
	{
		// Plays the approach sound and picks a run clip by depth. The handler reacts to Up_Start
		// and Up_Start_Stay events on run clips by calling Up(2).
		if(!GameOver && !FiverTime)
		{
          	//MbvÌ¹ªÄéUÚàª´±à
			audio.clip = sound_come;
			audio.Play();
		
			if(ani.transform.position.z >= 15)
			{
				ani.AniSpriteAnimator.Play("Run_Up");
			}
			else
			{
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
			
			
		}
	}
	
	

	
	//¼Zè
	void Down(float downPosition)
	{
		if(!GameOver)
		{
			// The duration is distance / 13 with no speed scaling: from z 2 to 15 takes 1 s, and
			// to 10 takes 8/13 ≈ 0.62 s.
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			
			Go.to(ani.transform, speed ,
			      new GoTweenConfig().
			      position(new Vector3(ani.transform.position.x,ani.transform.position.y,downPosition),false).onComplete(
						delegate(AbstractGoTween theTween)
						{ 
							// The target depth picks the row for a following support or clear
							// sequence: 15 gives row 3, 10 gives row 0, and any other depth keeps
							// the previous value.
							if(downPosition == 15)
							{
								Foward_Support_Anime = 3;
							}
							else if (downPosition == 10)
							{
								Foward_Support_Anime = 0;
							}
							
							attack_next();
						}
					)
			     );
		}
	}
	
	//ã¼T|[g ¦ãª
	
	void Down_Support()
	{
		if(!GameOver)
		{
			// Returns to z 15 at the same 1/13 s per unit as Down and continues without touching
			// Foward_Support_Anime.
			speed = (15 - ani.transform.position.z) * 0.07692308f;
			
			//Ìãì®
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, speed ,
			      new GoTweenConfig().
			      position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false).onComplete(
						delegate(AbstractGoTween theTween)
						{
							attack_next();
						}
					)
			     );
		}
	}
	
	void Down15()
	{
		if(!GameOver)
		{
			Down(15);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	
	void Down10()
	{
		if(!GameOver)
		{
			Down(10);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
	/// <summary>
	/// Holds for wait_num seconds, then selects row 4 and continues. The exact z == 15 test picks
	/// Run15; any other depth, including the 15.1 that Stay_wait01f_bug reaches, picks Run5.
	/// </summary>
	void Stay(float wait_num)
	{
		if(!GameOver)
		{
			if(ani.transform.position.z == 15)
			{
				ani.AniSpriteAnimator.Play("Run15");
			}
			else
			{
				ani.AniSpriteAnimator.Play("Run5");
			}
			
			wait (
				wait_num,
				delegate() {
					Foward_Support_Anime = 4;
					attack_next ();
				}
			);
		}
	}
	
	//ÍºÔª sÔínÈù ÎCAB
	void Stay_wait03f()
	{
		Stay (0.3f);
	}
	
	//ÍºÔª boomeranÌí·¤ ÎCAB
	void Stay_wait05f()
	{
		Stay (0.5f);
	}
	
	//ÍºÔª Stay5fÌí·¤ ÎCAB
	void Stay_wait1f()
	{
		Stay (1f);
	}
	
	//ÍºÔª Stay5fÌí·¤ ÎCAB
	void Stay_wait2f()
	{
		Stay (2f);
	}
	
	//ÍºÔª Stay5fÌí·¤ ÎCAB
	void Stay_wait5f()
	{
		// Run15 is forced first; at any depth other than 15, Stay then replaces it with Run5.
		ani.AniSpriteAnimator.Play("Run15");
		Stay (5f);
	}
	
	//ÍºÔª ñpF¨±Ø
	void Stay_wait5f_Down()
	{
		Stay (5f);
	}
	
	//ÍºÔ»è Å±ÜÅ¥èÌp
	void Stay_wait01f()
	{
		ani.AniSpriteAnimator.Play("Run15");
		// Used by clear rows 0 to 2: forces Run15, then holds for 0.5 s.
		Stay (0.5f);
	}
	
	//ÍºÔª ñpF¨±Ø
	void Stay_wait01f_Down()
	{
		// Clear row 3 counterpart of Stay_wait5f_Down, with a 0.5 s hold.
		Stay (0.5f);
	}
	
	//ÍºÔ¥éîñÈpP
	void Stay_wait01f_bug()
	{
		// Nudges z to 15.1 over 0.1 s and continues after the same 0.1 s without going through
		// Stay, so Foward_Support_Anime keeps its value.
		Go.to(this.ani.transform, 0.1f,
		      new GoTweenConfig().
		      position(new Vector3(this.ani.transform.position.x,this.ani.transform.position.y,15.1f),false)
		     );
		wait (
			0.1f,
			delegate() {
				attack_next ();
			}
		);
	}
	
	
	
	
	

	/// <summary>
	/// Receives every frame event from the character's tk2d animator. Clip names and eventInfo
	/// strings are compared exactly, so they must agree with the animation data; only run clips and
	/// the three boomerang stages lead to actions.
	/// </summary>
	private void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver)
		{
			//Anj§äÍ·é
			//æª¯ÉGyacÌZbg
			
			//A|çã¸é
			if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
			{
				//ÝèÌCxg±¤íêé
				tk2dSpriteAnimationFrame animationFrame = clip.GetFrame(frameNo);
				if (animationFrame.eventInfo == "Up_Start")
				{
					// Up_Start advances to z 2; Up_Start_Stay first switches to Run5 and then does
					// the same.
					Up(2f);
				}
				if (animationFrame.eventInfo == "Up_Start_Stay")
				{
					ani.AniSpriteAnimator.Play("Run5");
					Up(2f);
				}
				
				if (animationFrame.eventInfo == "Ray_Cast" && Ray_flg)
				{
					Efect_Ray.SendMessage ("EfectRay_Enabled_True");
					Ray_flg = false;
				}
				
				// Both shock events send the same message to Manager.
				if (animationFrame.eventInfo == "Shock_H0" || animationFrame.eventInfo == "Shock_H1")
				{
					Manager.SendMessage("Back_shock_once");
				}
				
				
				if (animationFrame.eventInfo == "Sound0")
				{
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
			

			// Stage 1 of the throw: its Go event moves on to the stage 2 clip and shows the
			// matching boomerang sprite.
			if(clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1")
			{
				//ett¯
				tk2dSpriteAnimationFrame animationFrame = clip.GetFrame(frameNo);
				
				//®íèª¢çR±©ç
				if (animationFrame.eventInfo == "Go_MotionL2")
				{
					//íç¹½¢
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M2");
					Boomeran.transform.renderer.enabled = true;//uTCoçêæ¢oÄ­é
//ª|となる
					Boomeran.SendMessage ("OnSound");
				}
				
				//íç¹½¢
				if (animationFrame.eventInfo == "Go_MotionR2")
				{
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2");
					Boomeran_R.transform.renderer.enabled = true;//uTCoçêæ¢oÄ­é
//ª|となる
					Boomeran.SendMessage ("OnSound");
				}
			}
			
			if(clip.name == "DoubleBoomeran_L-M2")
			{
				//ett¯
				tk2dSpriteAnimationFrame animationFrame = clip.GetFrame(frameNo);
				// The boopos events pin the left boomerang to fixed points in step with the stage
				// 2 frames. The right-hand block mirrors them with x negated.
				if (animationFrame.eventInfo == "boopos0")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
				}
				if (animationFrame.eventInfo == "boopos1")
				{
					Boomeran.transform.position = new Vector3(-1f,-1.25f,14);
				}
				if (animationFrame.eventInfo == "boopos2")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14);
				}
				if (animationFrame.eventInfo == "boopos3")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14);
				}
				if (animationFrame.eventInfo == "boopos4")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14);
				}
				if (animationFrame.eventInfo == "boopos5")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-1.3f,14);
				}
				//L}2
				if (animationFrame.eventInfo == "Go_MotionL3")
				{
					// Entering stage 3 hides the held boomerang and sets its launch pose at (0,
					// -2, 14), rotated 115° and scaled 1.5; Boomeran_Rotation_L tweens on from
					// there.
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3");
					Boomeran.transform.renderer.enabled = false;//uTCçêàobÈç·
					//obÏ¦èÉ·é
					Boomeran.transform.position = new Vector3(0,-2,14);
					Boomeran.transform.rotation = Quaternion.Euler(0f,0f,115f);
					Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
				}
			}
			
			//L}R2
			if(clip.name == "DoubleBoomeran_R-M2")
			{
				//ett¯
				tk2dSpriteAnimationFrame animationFrame = clip.GetFrame(frameNo);
				if (animationFrame.eventInfo == "boopos0")
				{
					Boomeran_R.transform.position = new Vector3(1.05f,-0.19f,14);
				}
				if (animationFrame.eventInfo == "boopos1")
				{
					Boomeran_R.transform.position = new Vector3(1f,-1.25f,14);
				}
				if (animationFrame.eventInfo == "boopos2")
				{
					Boomeran_R.transform.position = new Vector3(1.05f,-1.25f,14);
				}
				if (animationFrame.eventInfo == "boopos3")
				{
					Boomeran_R.transform.position = new Vector3(1.05f,-0.85f,14);
				}
				if (animationFrame.eventInfo == "boopos4")
				{
					Boomeran_R.transform.position = new Vector3(1.05f,-1.35f,14);
				}
				if (animationFrame.eventInfo == "boopos5")
				{
					Boomeran_R.transform.position = new Vector3(1.05f,-1.3f,14);
				}
				//L}2
				if (animationFrame.eventInfo == "Go_MotionR3")
				{
					// The same reset for the right boomerang, rotated 255°.
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3");
					Boomeran_R.transform.renderer.enabled = false;//uTCçêàobÈç·
					//obÏ¦èÉ·é
					Boomeran_R.transform.position = new Vector3(0,-2,14);
					Boomeran_R.transform.rotation = Quaternion.Euler(0f,0f,255f);
					Boomeran_R.transform.localScale = new Vector3(1.5f,1.5f,1f);
				}
			}
			
			
			
			//L}RCL3
			if(clip.name == "DoubleBoomeran_R-M3" || clip.name == "DoubleBoomeran_L-M3")
			{
				//ett¯
				tk2dSpriteAnimationFrame animationFrame = clip.GetFrame(frameNo);
				//L}R
				//ª¹½çÇf¢­
				if (animationFrame.eventInfo == "Throw_OnDisp")
				{
					//æÊå³¯
					if(BoomeranAtPos == 0)
					{
						// BoomeranAtPos, set by DoubleBoomeran_Start or DoubleBoomeran_Start2,
						// picks the throw sprite: 0 is the left one, any other value the right.
						Throw.transform.renderer.enabled = true;
					}
					else
					{
						Throw_R.transform.renderer.enabled = true;
					}
				}
				
				//ª¹½ço¢«·éAeRgÅÇ²ñÈ¢Ôªð¯è·é
				if (animationFrame.eventInfo == "Throw_Hidden")
				{
					// The release: the throw sprite gives way to the flying boomerang, whose
					// coroutine aims, lands and then calls attack_next. Meanwhile Boomeran_AniBack
					// moves the character.
					Boomeran.SendMessage ("OnSound2");
					//æÊåÌ±
					if(BoomeranAtPos == 0)
					{
						Throw.transform.renderer.enabled = false;
						Boomeran.transform.renderer.enabled = true;
						base.StartCoroutine (Boomeran_Rotation_L());
					}
					else
					{
						Throw_R.transform.renderer.enabled = false;
						Boomeran_R.transform.renderer.enabled = true;
						base.StartCoroutine (Boomeran_Rotation_R());
					}
					
					
					//à³æÌÔÉË¢ ªâ­È¢Æ\ìêÈ¢ Boomeran_AniBackð©ÉËÆ»è·é
					base.StartCoroutine (Boomeran_AniBack ());
				}
			}
		}
	}
	
	/// <summary>
	/// Handles the jump effect animator's frame events. On Jump_Stand the character's clip is
	/// stopped and restarted as Jump_Stand, and the effect object is told to fade.
	/// </summary>
	void EfectAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if(!GameOver)
		{
			//A|çã¸é
			if(clip.name == "Jump_Efect")
			{
				//ÝèÌCxg±¤íêé
				tk2dSpriteAnimationFrame animationFrame = clip.GetFrame(frameNo);
				if (animationFrame.eventInfo == "Jump_Stand")
				{
					//æÊÉ¹ªè·é
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					
					JumpEfect.SendMessage ("Transparent_Start");
				}
			}
		}
	}
	
	
	//æÌåÉØèÖ¦
	void Punch_Center()
	{
		// The three Punch_ direction methods only store 0, 1 or 2 in Camera_Pos.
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
	
	void Punch()
	{
		if(!GameOver)
		{
			// Hands off to the coroutine so the 1 s wind-up delay can run.
			StartCoroutine (PunchStart());
		}
	}
	
	public IEnumerator PunchStart()
	{
		if(!GameOver)
		{
			// Punch timing shrinks with speed: 0.95 s at AnimeUp 0 down to 0.75 s at 4. The third
			// leg takes 0.6 s less (0.35 s down to 0.15 s), and Punch_Down reuses this value minus
			// 0.2.
			punch_yieldTime = 0.95f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(1f);
		
			//æÊå³¯
			ani.AniSpriteAnimator.Play("Punch");
			
			//ã|ÌÊÖßé
			GoTween retreat1 = Go.to(ani.transform, 0.05f,
				new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1),false)
			);
			//ä|
			GoTween retreat2 = Go.to(ani.transform, punch_yieldTime,
				new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,3),false)
					);
									
			//ã|
			GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f,
				new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,10),false)
			);
			
			// The moves to z 1, 3 and 10 are appended in order to one chain. This coroutine does
			// not call attack_next; Punch_end and Punch_Down do.
			GoTweenChain chain = new GoTweenChain()
				.append( retreat1)
				.append( retreat2)
				.append( retreat3);
				
			// ^[zNityNeBu ^[}bplğ öå³¤	
			chain.play();
		}
	}

	
	
	//WPNVÌðÀs·éWèÌGtFNg
	void Punch_jimen(int Attack_Pos)
	{
		// The parameter hides the Attack_Pos field and is copied to Send_Pos, which tells Mud,
		// Smoke and Manager the lane. After 0.25 s a bullet item is requested only while Item_flg
		// is set, and then the flag is cleared. The upper colliders are closed there, but the
		// bottom ones are left as they are.
		if(!GameOver)
		{
			//AeøØèÖ¦Ìæ¥
			audio.clip = sound_hand;
			audio.Play ();
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7,1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,0);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;

			//ò¿F¤àª±±©çIji
			Mud.SendMessage ("Mud_Punishing",Send_Pos);
			Smoke.SendMessage ("Scale_Bigger",Send_Pos);
			
			wait (
				0.25f,
				delegate() {
					if(Item_flg)
					{
						Manager.SendMessage ("Bullet_Lift_Came",Send_Pos);
						Item_flg = false;
					}
					
					Collider_C.transform.collider.enabled = false;
					Collider_L.transform.collider.enabled = false;
					Collider_R.transform.collider.enabled = false;
				}
			);
		}
	}
	
	
	
	
	
	
	//_\[eBÌña¨oA_[p·é (Ø»¢cKvèÈ¢Ì  ë êReA| p·é çAxÌÜüY²Ñæó ·éÌã )
	void Punch_end()
	{
		if(!GameOver)
		{
			// Row 0 for a following support or clear sequence.
			Foward_Support_Anime = 0;
			attack_next();
		}
	}
	
	//¡óÌì · 
	void Punch_Down()
	{
		//¥é¤ã NOgàêè?
		if(!GameOver)
		{
			// Backs off to z 15 over the punch_yieldTime that PunchStart last set minus 0.2 (0.75
			// s at AnimeUp 0), then selects row 3 and continues.
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			//Ø»é@æpÌã Â³èÊ¢
			Go.to(ani.transform, punch_yieldTime - 0.2f ,
			      new GoTweenConfig().
			      position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false).onComplete(
				delegate(AbstractGoTween theTween)
				{
					Foward_Support_Anime = 3;
					attack_next();
				}
				)
			 );
		}
	}

	/// <summary>
	/// Recoil during a throw: the character drops back to z 21 in 0.45 s, then returns to 15 in
	/// 0.15 s. That is 0.6 s in all, matching the boomerang's three 0.2 s flight legs, and it
	/// overwrites the shared speed field.
	/// </summary>
	public IEnumerator Boomeran_AniBack()
	{
		speed = 0.45000002f;
		
		Go.to(ani.transform, speed,
			new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,21),false)
		);
		
		yield return new WaitForSeconds(speed);
		
		speed = 0.15f;
		
		ani.AniSpriteAnimator.Play("Run15");
		Go.to(ani.transform, speed,
				new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false)
		);
	}
	
	
	
	
	
	//vvvvvvvÇåå vvvvvvvvvvvvvvv DoubleBoomeran_L-M1ð²«Ü· vvvvvvvvvvvv
	void DoubleBoomeran()
	{
		if(!GameOver)
		{
			// Entry step of attacks0. The rest of the throw is driven by frame events on the clip
			// that DoubleBoomeran_Start plays, not by this method.
			base.StartCoroutine (DoubleBoomeran_Start());
		}
	}
	
	void DoubleBoomeran2()
	{
		if(!GameOver)
		{
			// Throws from the side opposite the last throw, by flipping BoomeranAtPos.
			base.StartCoroutine (DoubleBoomeran_Start2());
		}
	}
	
	/// <summary>
	/// Stores the throw side in BoomeranAtPos, which later frame events read, and plays that side's
	/// stage 1 clip.
	/// </summary>
	public IEnumerator DoubleBoomeran_Start()
	{
		//Í¯¤oEZbg
		BoomeranAtPos = Random.Range(0,2);
		BoomeranAtPos = 1;
		
		
		//}_æÊrf¿à?
		if(BoomeranAtPos == 0)
		{
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}
		else
		{
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}
		//W haéªvğ©ná¤ß½È©rxçëAñpFB
		yield return new WaitForSeconds(0.2f);
	}
	
	//uTCæÌÙîñ
	public IEnumerator DoubleBoomeran_Start2()
	{
		//æÊåÌ·
		//R¼êP³µÆeRgÅÇ²ñì®­ÌÅ@ÝèÛä¡Q Í cKñ¿á­? ôR 
		if(BoomeranAtPos == 0)
		{
			BoomeranAtPos = 1;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");
		}
		else
		{
			BoomeranAtPos = 0;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");
		}
		//W haéªvğ©ná¤ß½È©rxçëAñpFB
		yield return new WaitForSeconds(0.2f);
	}
	//^^^^^^^^^Ç½½½ ^^^^^^^^^^^^^^^^ ¶ ^^^^^^^^^^^^^^^ ¶ ^^^^^^^^^^^^^^^^^ DoubleBoomeran_L-M1ðÊ­é^^

	
	public IEnumerator Boomeran_Rotation_L()
	{
		//¹¥Ìwarning ÎAeàÌ·
		Warning[3].SendMessage ("OnSound");
		
		//UæÌõ²ð¡éåÖªæè
		armin_pos = Armin.transform.position;
		
		//¡Ì§w¦AJ|XÌzugæÊÆgÈ¢ª ®­ú¥îñåªÁ½çIj
		//-1.25ÈºªªX+jó¯èü¢Ä¢éI0.55 0 -1.5Ì3ÊÅ|WV·èA¢ëÛäÍº0.55~-1.5 1.5 ®­Í¦ )
		//¡XC³çêÄéÛäÍ©úê¦·ÁÆú¥éæÉ·é ÉÎ»¢Ì ©úê¦ª1.25ÈºªªXó¯
		//®­Íü¢Ä¢È¢ÛäÌîññÌåÅÈ·ê¦ª-1.25ÈºªªXó¯ º -0.55 J -1.5 1.5 UP1.55
		if(armin_pos.x < 1.25f && armin_pos.x > -1.25f)
		{
			// Lanes by the player's x. Strictly between -1.25 and 1.25 is centre (0, Warning[1]),
			// below -1.25 is left (1, Warning[0]), and the last test catches 1.25 and above as
			// right (2, Warning[2]). At exactly -1.25 no branch matches, so the previous
			// Attack_Pos and BoomeranPos are reused.
			Attack_Pos = 0;
			BoomeranPos = 0.55f;
			Warning[1].transform.renderer.enabled = true;
		}
		else if(armin_pos.x < -1.25f)
		{
			Attack_Pos = 1;
			BoomeranPos = -1.5f;
			Warning[0].transform.renderer.enabled = true;
		}
		else if(armin_pos.x > -1.25f)
		{
			Attack_Pos = 2;
			BoomeranPos = 1.5f;
			Warning[2].transform.renderer.enabled = true;
		}

		
		//Âçí·
		boomeran_yieldTime = 0.2f;
		
		//returnÌÊXÈ·=GÇåÌ!!
		Go.to(Boomeran.transform, boomeran_yieldTime ,
		      new GoTweenConfig().
		      position(new Vector3(BoomeranPos,-4,7.5f),false).
		      rotation(new Vector3(0,0,105),false).
		      scale(new Vector3(2,2,1),false)
		     );
		
		
    	// The flight has three 0.2 s legs: swing out to z 7.5 while rotating and growing to scale
    	// 2, dive to z 1 where the hit is resolved, then pass on to z -5.5. Each wait lets the
    	// previous tween finish before the next one starts.
    	yield return new WaitForSeconds(boomeran_yieldTime);
		
		
		
		//Çåªé
		Go.to(Boomeran.transform, boomeran_yieldTime ,
		      new GoTweenConfig().
		      position(new Vector3(BoomeranPos,-4,1),false).
		      onComplete(
				delegate(AbstractGoTween c)
				{
					// Impact: the warning sound stops and all three lane markers are hidden.
					// Warning must hold at least four entries, index 3 being the sound object.
					Warning[3].SendMessage ("OffSound");
			
					for(int i = 0; i <= 2; i++)
					{
						Warning[i].transform.renderer.enabled = false;
					}
					//GXÔÉì·é©Ç¤©
					//vvvvvvvvvvvvv ænÁoå³¯é vvvvvvvvvvvvvvvvvvvvvvvvvvvv
					if(Attack_Pos == 0 && Collider_Flg)
					{
						// Only the aimed lane's collider opens, and only while Collider_Flg allows
						// it. Collider_False closes it 0.2 s later, so the hit window is short.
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
					//^^^^^^^^^^^^^^^ ÇÁµæÁoçê«éWec ^^^^^^^^^^^^^^^^^^^^^^

					Send_Pos = Attack_Pos;
					// Mud and smoke return to y -7, with smoke at scale 0.15 and full white,
					// before being shown, so every hit replays from the same start.
					Mud.transform.position = new Vector3(Mud.transform.position.x,-7,1);
					Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
					SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
					Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,0);
			
					Mud.transform.renderer.enabled = true;
					Smoke.transform.renderer.enabled = true;
					
					Mud.SendMessage ("Mud_Punishing",Send_Pos);
					Smoke.SendMessage ("Scale_Bigger",Send_Pos);
					
					
					wait (
						0.2f,
						delegate() {
							 Collider_False();
							
							// One bullet item per Item_Come: the first hit while Item_flg is set
							// asks Manager for it, using the second message when Bulet_gold is
							// true, and clears the flag.
							if(Item_flg)
							{
								//æéÉÁ¹¾¢Sü³êÄ¢é
								if(Bulet_gold == false)
								{
									Manager.SendMessage ("Bullet_Lift_Came",Send_Pos);
									Item_flg = false;
								}
								else
								{
									Manager.SendMessage ("Bullet_Lift_Came2",Send_Pos);
									Item_flg = false;
								}
							}
						}
					);
					
				}
				)
	     );
		//ðÈÆLCvÊßæçæ¤¤¤z¤â?
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		
		Go.to(Boomeran.transform, boomeran_yieldTime ,
		      new GoTweenConfig().
		      position(new Vector3(BoomeranPos,-4,-5.5f),false).
		      onComplete(
				delegate(AbstractGoTween c)
				{
					// After the pass the boomerang is hidden and returned to its held pose, then
					// row 2 is selected and the loop resumes. This callback is what finishes a
					// throw step.
					Boomeran.SendMessage ("OffSound");
			
					//És¦¤¾ÔªZbg
					Boomeran.transform.renderer.enabled = false;
					//æÊåÌ¯çêæ¢
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
					Boomeran.transform.rotation = Quaternion.Euler(0f,0f,70f);
					Boomeran.transform.localScale = new Vector3(1f,1f,1f);
					
					Foward_Support_Anime = 2;
					attack_next ();
				}
				)
	     );
	}
	
	
	/// <summary>
	/// Same three-leg flight, lane choice and impact as Boomeran_Rotation_L, for the right-hand
	/// boomerang. It differs in the centre target x of -0.55, the 245° swing and the 290° rest
	/// rotation.
	/// </summary>
	public IEnumerator Boomeran_Rotation_R()
	{
		//¹¥Ìwarning ÎAeàÌ·
		Warning[3].SendMessage ("OnSound");
		
		//UæÌõ²ð¡éåÖªæè
		armin_pos = Armin.transform.position;
		
		//¡Ì§w¦AJ|XÌzugæÊÆgÈ¢ª ®­ú¥îñåªÁ½çIj
		//-1.25ÈºªªX+jó¯èü¢Ä¢éI0.55 0 -1.5Ì3ÊÅ|WV·èA¢ëÛäÍº0.55~-1.5 1.5 ®­Í¦ )
		//¡XC³çêÄéÛäÍ©úê¦·ÁÆú¥éæÉ·é ÉÎ»¢Ì ©úê¦ª1.25ÈºªªXó¯
		//®­Íü¢Ä¢È¢ÛäÌîññÌåÅÈ·ê¦ª-1.25ÈºªªXó¯ º -0.55 J -1.5 1.5 UP1.55
		if(armin_pos.x < 1.25f && armin_pos.x > -1.25f)
		{
			Attack_Pos = 0;
			BoomeranPos = -0.55f;
			Warning[1].transform.renderer.enabled = true;
		}
		else if(armin_pos.x < -1.25f)
		{
			Attack_Pos = 1;
			BoomeranPos = -1.5f;
			Warning[0].transform.renderer.enabled = true;
		}
		else if(armin_pos.x > -1.25f)
		{
			Attack_Pos = 2;
			BoomeranPos = 1.5f;
			Warning[2].transform.renderer.enabled = true;
		}

		//Âçí·
		boomeran_yieldTime = 0.2f;
		
		//returnÌÊXÈ·=GÇåÌ!!
		Go.to(Boomeran_R.transform, boomeran_yieldTime ,
		      new GoTweenConfig().
		      position(new Vector3(BoomeranPos,-4,7.5f),false).
		      rotation(new Vector3(0,0,245),false).
		      scale(new Vector3(2,2,1),false)
		     );
		
		
    	yield return new WaitForSeconds(boomeran_yieldTime);
		
		
		
		//Çåªé
		Go.to(Boomeran_R.transform, boomeran_yieldTime ,
		      new GoTweenConfig().
		      position(new Vector3(BoomeranPos,-4,1),false).
		      onComplete(
				delegate(AbstractGoTween c)
				{
					Warning[3].SendMessage ("OffSound");
					
					for(int i = 0; i <= 2; i++)
					{
						Warning[i].transform.renderer.enabled = false;
					}
					//GXÔÉì·é©Ç¤©
					//vvvvvvvvvvvvv ænÁoå³¯é vvvvvvvvvvvvvvvvvvvvvvvvvvvv
					if(Attack_Pos == 0&& Collider_Flg)
					{
						Collider_C.transform.collider.enabled = true;
					}
					else if (Attack_Pos == 1&& Collider_Flg)
					{
						Collider_L.transform.collider.enabled = true;
					}
					else if (Attack_Pos == 2 && Collider_Flg)
					{
						Collider_R.transform.collider.enabled = true;
					}
					//^^^^^^^^^^^^^^^ ÇÁµæÁoçê«éWec ^^^^^^^^^^^^^^^^^^^^^^
					
					Send_Pos = Attack_Pos;
					Mud.transform.position = new Vector3(Mud.transform.position.x,-7,1);
					Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
					SmokeSprite.color = new Color(1f, 1f, 1f, 1f);
					Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,0);
			
					Mud.transform.renderer.enabled = true;
					Smoke.transform.renderer.enabled = true;
					
					Mud.SendMessage ("Mud_Punishing",Send_Pos);
					Smoke.SendMessage ("Scale_Bigger",Send_Pos);
					
					
					wait (
						0.2f,
						delegate() {
							 Collider_False();
							
							if(Item_flg)
							{
								//æéÉÁ¹¾¢Sü³êÄ¢é
								if(Bulet_gold == false)
								{
									Manager.SendMessage ("Bullet_Lift_Came",Send_Pos);
									Item_flg = false;
								}
								else
								{
									Manager.SendMessage ("Bullet_Lift_Came2",Send_Pos);
									Item_flg = false;
								}
							}
						}
					);
				}
				)
	     );
		//ðÈÆLCvÊßæçæ¤¤¤z¤â?
		
		yield return new WaitForSeconds(boomeran_yieldTime);
		
		
		Go.to(Boomeran_R.transform, boomeran_yieldTime ,
		      new GoTweenConfig().
		      position(new Vector3(BoomeranPos,-4,-5.5f),false).
		      onComplete(
				delegate(AbstractGoTween c)
				{
					Boomeran.SendMessage ("OffSound");
					//És¦¤¾ÔªZbg
					Boomeran_R.transform.renderer.enabled = false;
					//æÊåÌ¯çêæ¢
					Boomeran_R.transform.position = new Vector3(-1.05f,-0.19f,14);
					Boomeran_R.transform.rotation = Quaternion.Euler(0f,0f,290f);
					Boomeran_R.transform.localScale = new Vector3(1f,1f,1f);
					
					// With row 2 selected after a throw, a support sequence loaded next is
					// attacks_no[2], a single 5 s hold.
					Foward_Support_Anime = 2;
					attack_next ();
				}
				)
	     );
	}
	
	
	//Mb »ì 
	//»¢Ì}bvÈçF¤àØèÖ¦ÔñéÆÜ¤¼ æÔPÅðàÆ ¡PÖè æÔQÅP 
	//PPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPP+8 4 ÖÁÄ¢­PPPPPPPPPPPPPPPPPPPPPPPPPPPPPPP
	void Speed_Up()
	{
		// AnimeUp rises by one while it is 3 or less, so it tops out at 4. Each rise arms the ray
		// effect and tells the main camera the new level.
		if(AnimeUp <= 3)
		{
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed",  AnimeUp);
		}
	}
	
	//PPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPP-7 2 8 4 ó¯±ñÅ¢­PPPPPPPPPPPPPPPPPPPPPPPPPPPPPPP
	void Speed_Down()
	{
		// Lowers the level to a floor of 0 and leaves the ray flag unchanged.
		if(AnimeUp > 0)
		{
			AnimeUp--;
			Camera.main.SendMessage("AnimeSpeed",  AnimeUp);
		}
	}
	
	
	//PP+9, -1PPPPPPPPPPPPPPPPPPPPPPPPPPPP6P+7P
	void Clear()
	{
		// Only sets flags: the next attack_next sees Clear_flg and swaps the current list for a
		// clear sequence. Colliders stay off because only Fiver_End sets Collider_Flg back to
		// true.
		Clear_flg = true;
		//NOgí·Ì­èÌxArmin_DownÅàSñ
		Collider_Flg = false;
	}
	
	/// <summary>
	/// Support takes effect at the next attack_next, loading a support sequence whose end sends
	/// Wire_Action.
	/// </summary>
	void Fiver_Start()
	{
		//hÎ¤
		Support = true;
		Collider_Flg = false;
	}
	
	void Fiver_End()
	{
		// Re-enables hits and, after 3 s, replays the intro, which starts a fresh attack round
		// through ani_attack.
		FiverTime = false;
		Collider_Flg = true;
		//KmÉÔØèÖ¦éÆNAB¢¤³ø©U·é±ÆÉ·é
		wait (
			3f,
			delegate() {
				Start_Animation();
			}
		);
	}
	
	void ShotBtnPush()
	{
		// Only the third press triggers Clear, since the count is compared with == and keeps
		// rising after that.
		shotbtn_cnt ++;
		if(shotbtn_cnt == 3)
		{
			Clear();
		}
	}
	
	void Item_Come()
	{
		// Re-arms the single bullet item that the next impact may request.
		Item_flg = true;
	}
	
	/// <summary>
	/// Runs cb after sec seconds of scaled time, on a coroutine owned by this component; with a
	/// null cb it only waits.
	/// </summary>
	void wait (float sec, System.Action cb)
	{
		StartCoroutine(myWaitForSeconds (sec,cb));
	}
	
	private IEnumerator myWaitForSeconds (float sec, System.Action cb)
	{
		yield return new WaitForSeconds (sec);
		if(cb != null)
			cb();
	}
	
	
	
	//X{æÊÏX
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec,System.Action cb)
	{
		// Brightens RGB toward 1 and keeps alpha. aTime grows at half real speed, and until
		// aTime/sec passes 0.4 the loop does not yield, so the first frame jumps to about 40%
		// brightness. With sec 2 it then reaches full after roughly another 2.4 s.
		float aTime = 0; //o
		while(aTime < sec)
		{
			aTime += Time.deltaTime/ 2;
			if(aTime / sec > 0.4f)
			{
				sprite.color = new Color(aTime / sec,aTime / sec,aTime / sec,sprite.color.a);
				yield return 0;
			}
		}
		if(cb != null)
			cb();
		yield return 0;
	}
	
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec,System.Action cb)
	{
		// Darkens RGB from 1 toward 0.5 and keeps alpha. The loop stops when aTime reaches the
		// fixed 0.5, which at half real speed takes about 1 s whatever sec is.
		float aTime = 0; //o
		while(aTime < 0.5f)
		{
			aTime += Time.deltaTime/ 2;
			sprite.color = new Color(1 - aTime,1 - aTime,1 - aTime, sprite.color.a);
			yield return 0;
		}
		if(cb != null)
			cb();
		yield return 0;
	}
	
	
	
	
}
