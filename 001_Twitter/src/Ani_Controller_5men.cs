/*
 * Runs a character sprite through repeating sequences of named steps, driving its position with Go
 * tweens and its clips with a tk2d animator. attack_setup fills attack_set_array with method names
 * from attacks0, attacks_no or attacks_clear, depending on the Support and Clear_flg flags.
 * attack_next calls the current name through Invoke and moves the pointer on. Each step, or an
 * animation event or tween it starts, calls attack_next again when it finishes, so the queue
 * advances one step per completed action. The jump step picks a landing side, shows warnings,
 * drops the sprite, briefly enables hit colliders and messages the manager, camera and effect
 * objects. ani and jumpefect must be assigned through their setters before Start runs, because
 * Start uses both.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Ani_Controller_5men : MonoBehaviour {
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	/// <summary>
	/// Landing side chosen in JumpStart. A value of 3 puts the sprite at x = 1, shows Warning[1]
	/// and Warning[2], and later enables Collider_R. A value of 4 uses x = -1, Warning[0] and
	/// Warning[1], and Collider_L.
	/// </summary>
	private int Attack_Pos;
	private int Attack_Cnt;
	public int Send_Pos;
	public int Boomeran_Cnt;
	/// <summary>
	/// Speed level, kept between 0 and 4 by Speed_Up and Speed_Down. Most timings in Up and
	/// JumpStart shrink as it rises.
	/// </summary>
	public int AnimeUp;
	private int Attack_Num;
	private int Camera_Pos;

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
	/// <summary>
	/// Index into attacks_no and attacks_clear, from 0 to 4. Up, Down, Stay, Jump_jimen and
	/// Jump_Down update it as each finishes, so that a support or clear sequence starts from the
	/// row matching the sprite's current pose.
	/// </summary>
	public int  Foward_Support_Anime;
	public int shotbtn_cnt;

	public bool Collider_Flg = true;
	public bool Item_flg = true;

	// animation set
	string[][] attacks0 = new string[][]{
		new string[]{"UpPlayer", "Jump", "Jump_Down15", "Stay_wait05f"},
	};

	//fiver animeation
	string[][] attacks_no = new string [][]{
		new string[]{"Down_Support", "Stay_wait5f"},
		new string[]{"Jump_Down_Support", "Stay_wait5f"},
		new string[]{"Stay_wait5f"},
		new string[]{"Stay_wait5f_Down"},
		new string[]{"Stay_wait5f_Down"}
	};

	/// <summary>
	/// Rows match attacks_no by index but use short waits. Row 4 nudges z to 15.1 instead of
	/// waiting.
	/// </summary>
	string[][] attacks_clear = new string [][]{
		new string[]{"Down_Support", "Stay_wait01f"},
		new string[]{"Jump_Down_Support", "Stay_wait01f"},
		new string[]{"Stay_wait01f"},
		new string[]{"Stay_wait01f_Down"},
		new string[]{"Stay_wait01f_bug"}
	};

	// アニメーションセットの並び
	public ArrayList attack_set_array;

	// 坿荳ｭのアニメーションポイント
	public int now_attack_point = 0;

	/// <summary>
	/// Start reads ani.AniSpriteAnimator, so this must have run first.
	/// </summary>
	void setAni (Ani o) {
		this.ani = o;
	}

	void setShadow (Shadow o) {
		this.shadow = o;
	}

	void setAni_jump_efect (Ani_jump_efect o) {
		this.jumpefect = o;
	}
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		attack_set_array = new ArrayList();
		// Routes frame events from the character's clips to HandledAnimationEvent, which is how
		// UpPlayer's clip triggers Up.
		ani.AniSpriteAnimator.AnimationEventTriggered = this.HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = this.EfectAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		Start_Animation ();
	}

	/**
	 * スタートのアニメーション
	 */
	private void Start_Animation(){

		// Trace: play Run15 and fade the colour up, wait 1 s, tween z to 15 over 2 s, wait 1 s
		// more, then start the step loop.
		if (!GameOver){
			ani.AniSpriteAnimator.Play("Run15");

			StartCoroutine(GoRGBA255(ani.AniSprite, 2f, () => {}));
			wait(1f, 
			() => {
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)).onComplete(
				(theTween) => {
					wait(1f, 
						() => {
							ani_attack();
						}
					);
				}
				));
			}
			);
		}
	}

	/**
	 * フィーバーアニメーション終了時
	 */
	private void FeverEnd_Animation () {
		if (!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, 
				() => {
					Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43)));
					StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () => {}));
				}
			);
		}
	}

	/**
	 * クリア時のアニメーション
	 */
	private void Clear_Animation () {
		// Collider_Flg is turned off so anim_fall enables no colliders. After the 1 s wait and 2 s
		// more, the manager gets Clear_moji.
		if (!GameOver){
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, 
				() => {
					Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43)));
					StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () => {}));
					wait (2f, 
					      ()=>{
						this.Manager.SendMessage("Clear_moji");
					}
					);
				}
			);
		}
	}

	/**
	 * アタックのアニメーション
	 */
	private void ani_attack() {
		// The support and clear paths of attack_setup already call attack_next, leaving
		// now_attack_point at 1. This check therefore only starts the normal path and avoids
		// running a step twice.
		if (!GameOver){
			attack_setup();
			if (now_attack_point == 0) attack_next();
		}
	}

	/**
	 * アタックアニメの設定
	 */
	private void attack_setup(){
		// Rebuilds the queue from scratch. The support and clear branches also consume their
		// trigger flag and set Support_Anime or Clear_Anime, so attack_next knows what to do when
		// that queue runs out.
		if (!GameOver){
			attack_set_array.Clear();
			now_attack_point = 0;

			if (!Clear_flg){
				if (!Support){
						// every speed level picks from attacks0
						if (AnimeUp >= 0){
							// Random.Range with ints excludes the maximum, and attacks0 has one
							// row, so row 0 is always chosen.
							string[] t = attacks0[ UnityEngine.Random.Range(0, attacks0.Length) ];
							foreach (string item in t){
								attack_set_array.Add(item);
							}
						}
				}else {
					Support = false;
					Support_Anime = true;
						// Foward_Support_Anime must be between 0 and 4 here, or the array index
						// throws.
						string[] t = attacks_no[ Foward_Support_Anime ];
						foreach (string item in t){
							attack_set_array.Add(item);
						}
						attack_next();
				}
			}else{
				Clear_flg = false;
				Clear_Anime = true;
				string[] t = attacks_clear[ Foward_Support_Anime ];
				foreach (string item in t){
					attack_set_array.Add(item);
				}
				attack_next();
			}
		}
	}

	/**
	 * アタックアニメの次
	 */
	private void attack_next(){
		// Moves the queue forward. If Support or Clear_flg was set mid-sequence, the rest of the
		// current queue is dropped and rebuilt. At the end of the queue: a normal queue loops
		// through ani_attack; a finished support queue sends Wire_Action and stops, calling
		// nothing further; a finished clear queue runs Clear_Animation.
		if (!GameOver){
			if (!Clear_flg){
				if (!Support){
					if ( now_attack_point == attack_set_array.Count) {				
						if (!Clear_Anime){
							if (!Support_Anime) {
								ani_attack();
							}else {
								// このタイミングでワイヤーアクションを起動させる
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime = false;
							}
						}else{
							Clear_Animation();
							Clear_Anime = false;
						}
					return;
					}

					// 喝ｮ溯｡・
					string method = (string)attack_set_array[now_attack_point];

					// Only parameterless methods of this class can be queued this way. That is why
					// Up and Down are reached through wrappers or animation events. For attacks0
					// the chain is: UpPlayer's clip fires Up, Up calls attack_next, and this leads
					// to Jump, then Jump_Down15, then Stay_wait05f.
					Invoke(method, 0);

					now_attack_point++;
				}else {
					attack_setup();
				}
			}else{
				attack_setup();
			}
		}
	}

	/**
	 * コリジョンを可娍ｧ・チェック
	 */
	private void Collider_False() {
		// Called 0.3 s after landing. Colliders enabled 0.245 s after the drop tween ends are
		// therefore live only about 0.105 s, since Jump_jimen itself starts 0.05 s after that
		// tween.
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
    	Collider_C.transform.collider.enabled = false;
	    Collider_L.transform.collider.enabled = false;
	    Collider_R.transform.collider.enabled = false;
	}

	/**
	 * ｽﾄ反ｱ 乗レ
	 */
	private void Up(float upkyori) {
		if (!GameOver && !FiverTime){
			// アニメスピードに従って上に登る時間短縮
			speed_up = AnimeUp * .25f + 1.5f;
			// Example: from z 15 to 2 at AnimeUp 0, 13 × 0.023076924 / 1.5 gives about 0.2 s. At
			// AnimeUp 4, speed_up is 2.5 and the climb takes about 0.12 s.
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori)).onComplete(
				(theTween) => {
						Foward_Support_Anime = 0;
						attack_next();
					}
				 ));					
		}
	}

	/**
	 * ｽﾄ反ｱ 乗レ
	 */
	private void UpPlayer() {
		// Does not advance the queue itself. The chosen clip's Up_Start or Up_Start_Stay frame
		// event calls Up, whose completion does. While FiverTime is set nothing plays, so the
		// queue waits.
		if (!GameOver && !FiverTime){
			audio.clip = sound_come;
			audio.Play();

			if (ani.transform.position.z >= 15) {
				ani.AniSpriteAnimator.Play("Run_Up");
			}else{
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
		}
	}

	/**
	 * ｽﾄ反ｱ 倥ｊの昼
	 */
	private void Down(float downPosition) {
		if (!GameOver){
			// Example: from z 2 back to 15 takes 13 × 0.07692308, about 1.0 s. The arrival point
			// decides which attacks_no row fits next.
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition)).onComplete(
				(theTween) => {
					if (downPosition == 15){
						Foward_Support_Anime = 3;
					}else if (downPosition == 10){
						Foward_Support_Anime = 0;
					}
					attack_next();
				}
			));	
		}
	}

	/**
	 * ｽﾄ反ｱ 倥ｊの昼
	 */
	private void Down_Support() {
		// First step of row 0 in the support and clear tables. It returns to z 15 without changing
		// Foward_Support_Anime.
		if (!GameOver){
			speed = (15 - ani.transform.position.z) * 0.07692308f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15)).onComplete(
				(theTween) => {attack_next();}
			));
		}
	}

	/**
	 * ｽﾄ反ｱ 倥ｊの昼
	 */
	private void Down15() {
		if (!GameOver){
			Down (15);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}

	/**
	 * ｽﾄ反ｱ 倥ｊの昼
	 */
	private void Down10() {
		if (!GameOver){
			Down (10);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}

	/**
	 * 待機１0０伜｝乗レ乗ぼ・0・・事乗謚・陸敷・ 
	 */
	private void Stay(float wait_num) {
		// The clip depends on an exact z of 15. After the wait the index is set to 4, so a later
		// support or clear sequence starts from a wait row.
		if (!GameOver){
			if (ani.transform.position.z == 15){
				ani.AniSpriteAnimator.Play("Run15");
			}else {
				ani.AniSpriteAnimator.Play("Run5");
			}
			wait(wait_num, 
				() => {Foward_Support_Anime = 4; attack_next();}
			);
		}
	}

	/// <summary>
	/// Fixed-duration wrappers, so waits can be named in the step tables.
	/// </summary>
	private void Stay_wait03f(){Stay (.3f);}
	private void Stay_wait05f(){Stay (.5f);}
	private void Stay_wait1f () {Stay (1.0f);}
	private void Stay_wait2f () {Stay (2.0f);}
	private void Stay_wait5f () {ani.AniSpriteAnimator.Play("Run15"); Stay (5.0f);}
	private void Stay_wait5f_Down () {Stay (5.0f);}
	private void Stay_wait01f () {ani.AniSpriteAnimator.Play("Run15"); Stay (.5f);}
	private void Stay_wait01f_Down () {Stay (.5f);}
	/// <summary>
	/// Leaves z at 15.1 and does not touch Foward_Support_Anime, so later exact z == 15 checks in
	/// Stay choose Run5.
	/// </summary>
	private void Stay_wait01f_bug () {
			Go.to(ani.transform, .1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f)));
			wait(.1f, () => {attack_next();}
		);
	}

	/**
	 * アニメーションイベントの作成
	 */
	private void HandledAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		// Only frames of the five run clips are read. Ray_Cast fires at most once per Speed_Up,
		// because Ray_flg is cleared when it fires.
		if (!GameOver){
			if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
					tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
					if (frame.eventInfo == "Up_Start"){
						Up (2);
					}
					if (frame.eventInfo == "Up_Start_Stay") {
						ani.AniSpriteAnimator.Play("Run5");
						Up (2);
					}
					if (frame.eventInfo == "Ray_Cast" && Ray_flg) {
						Efect_Ray.SendMessage("EfectRay_Enabled_True");
						Ray_flg = false;
					}
					if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1") {
						Manager.SendMessage ("Back_shock_once");
					}
					if (frame.eventInfo == "Sound0") {
						Manager.SendMessage("Sound_PlayAshi");
					}
				}
		}
	}

	private void EfectAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		// When the jump effect clip reaches its Jump_Stand frame, the character switches to the
		// Jump_Stand clip.
		if (!GameOver){
			if (clip.name == "Jump_Efect") {
				tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
				if (frame.eventInfo == "Jump_Stand") {
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}

	/**
	 * Jump走る待機
	 */
	private void Jump() {
		if (!GameOver){
			StartCoroutine(JumpStart());
		}
	}

	/**
	 * Jump定数定義Jump走る待機
	 */
	IEnumerator JumpStart() {
		// Trace at AnimeUp 0: wait 0.5 s, then hop z + 6 over 0.2 s. Next comes a crouch to y -4
		// over 0.5 / 26 × 2 ≈ 0.038 s, then a rise to y 20 over ≈ 0.462 s. At AnimeUp 4 the hop
		// has zero duration, and the crouch and rise take ≈ 0.031 s and ≈ 0.369 s.
		if (!GameOver){
			jump_yieldTime = 0.2f - AnimeUp * .05f;
			yield return new WaitForSeconds(0.5f);
			Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6)));
			yield return new WaitForSeconds(jump_yieldTime);
			ani.AniSpriteAnimator.Play("Jump_Before");
			jump_speed = 0.5f - AnimeUp * .025f;
			jump_change_speed = jump_speed / 26 * 2;
			jump_speed = jump_speed - jump_change_speed;

			audio.clip = sound_jump;
			audio.Play();

			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -4, ani.transform.position.z)).onComplete(
					(theTween) => {
						ani.AniSpriteAnimator.Play("Jump_Start");
				}
			));
			yield return new WaitForSeconds(jump_change_speed);
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, 20, ani.transform.position.z)).onComplete(
					(theTween) => {
						audio.clip = sound_fall;
						audio.Play();
						armin_pos =  Armin.transform.position;
					
						// If |x| < 1.25, the side is 3 or 4 at random. Below -1.25 it is 4, and
						// otherwise 3. At exactly -1.25 no branch matches, and the previous
						// Attack_Pos is kept.
						if (armin_pos.x < 1.25 && armin_pos.x > -1.25) {
							Attack_Pos = UnityEngine.Random.Range (3,5);
						}else if (armin_pos.x < -1.25) {
							Attack_Pos = 4;
						}else if (armin_pos.x > -1.25) {
							Attack_Pos = 3;
						}

						// The shadow grows 3.5× over 0.5 s at AnimeUp 0, shrinking to 0.3 s at
						// AnimeUp 4.
						shadow_speed = 0.5f - AnimeUp * .05f;

						shadow.transform.renderer.enabled = true;
						shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f);
						Warning[3].SendMessage("OnSound");

						if ( Attack_Pos == 3 ){
							Warning[1].transform.renderer.enabled = true;
							Warning[2].transform.renderer.enabled = true;
							shadow.transform.position = new Vector3(1, shadow.transform.position.y, shadow.transform.position.z);
							// Places the sprite above the chosen side, at y 15 and z -1. Jump_Down
							// later measures its return from this z.
							ani.transform.position = new Vector3(1, 15, -1);
						}else if ( Attack_Pos == 4 ) {
							Warning[0].transform.renderer.enabled = true;
							Warning[1].transform.renderer.enabled = true;
							shadow.transform.position = new Vector3(-1, shadow.transform.position.y, shadow.transform.position.z);
							ani.transform.position = new Vector3(-1, 15, -1);
						}

						// Pause before the fall: 0.6 s at AnimeUp 0, down to 0.3 s at AnimeUp 4.
						jump_yieldTime = 0.6f - AnimeUp * .075f;
						wait(jump_yieldTime, () => {anim_fall();});
					}
			));
			yield return 0;
		}
	}

	/**
	 * 地面が降ってくるアニメーション
	 */
	private void anim_fall() {
		// Hides Warning[0] to Warning[2] and stops the warning sound, then drops the sprite to y
		// -6 over 0.2 s. Colliders come on only if Collider_Flg is still set 0.245 s after the
		// drop, so Clear and Fiver_Start suppress hits.
		if (!GameOver){
			Warning[3].SendMessage("OffSound");
			for(int i = 0; i <= 2; i++){
				Warning[i].transform.renderer.enabled = false;
			}
			ani.AniSpriteAnimator.Play("Jump_Foot1");
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, -6, ani.transform.position.z)).onComplete(
				(theTween) => {
					ani.AniSpriteAnimator.Play("Jump_Foot2");
					wait(0.05f, () => {Jump_jimen ();});
					wait(0.245f, () => {
				
						if (Attack_Pos == 3 && Collider_Flg){
							Collider_C.transform.collider.enabled = true;
							Collider_R.transform.collider.enabled = true;
						}
						if (Attack_Pos == 4 && Collider_Flg){
							Collider_C.transform.collider.enabled = true;
							Collider_L.transform.collider.enabled = true;
						}
					});
				}
			));
		}
	}

	private void Jump_jimen() {
		// Resets mud and smoke before showing them, and passes the landing side in Send_Pos. The
		// balloon message is sent once, and Item_Come must re-arm Item_flg before another is sent.
		// Setting the index to 1 and calling attack_next continues the queue, normally with
		// Jump_Down15.
		if (!GameOver){
			Mud.transform.position = new Vector3(Mud.transform.position.x,-6,0);			
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1.0f);
			SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,-1);

			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Send_Pos = Attack_Pos;
			Mud.SendMessage ("Mud_Punishing", Send_Pos);
			Smoke.SendMessage ("Scale_Bigger", Send_Pos);
			shadow.transform.renderer.enabled = false;

			shadow.transform.scaleTo(1.0f,1.0f);

			Armin_Controller.SendMessage("Jump_while");
			Camera.main.SendMessage("GoUp");
			Manager.SendMessage("Back_shock_H");
			JumpEfect.SendMessage ("Renderer_True");

			// 針知を引く渞ｷにバルーンを可奄ｋ
			if (Item_flg){
				Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
				Item_flg = false;
			}

			Foward_Support_Anime = 1;
			attack_next();

			wait(0.3f, () => 				
				{
					Collider_False();}
			); 
		}
	}

	/**
	 * ｽトレ反ｱ 倥ｊの昼
	 */
	private void Jump_Down(float downPosition) {
		if (!GameOver){
			// Also recentres x to 0. Example: from the landing z of -1 to 15 takes 16 × 0.075 =
			// 1.2 s.
			speed = (downPosition - ani.transform.position.z) * 0.075f;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0,ani.transform.position.y, downPosition)).onComplete(
				(c) => {
					if (downPosition == 15){
						Foward_Support_Anime = 2;
					}else if (downPosition == 10){
						Foward_Support_Anime = 1;
					}
					attack_next();
				}
			));	
		}
	}

	/**
	 * ｽトレ反ｱ 倥ｊの昼
	 */
	private void Jump_Down_Support() {
		if (!GameOver){
			// Recentres to x 0 and z 15 without updating Foward_Support_Anime.
			speed = (15 - ani.transform.position.z) * 0.075f;
			JumpEfect.SendMessage("Up_Distance", 15f);
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0,ani.transform.position.y, 15)).onComplete(
				(c) => {attack_next();}
			));	
		}
	}

	/**
	 * ｽトレ反ｱ 倥ｊの昼
	 */
	private void Jump_Down15() {
		if (!GameOver){
			Jump_Down (15);
			JumpEfect.SendMessage("Up_Distance", 15f);
		}
	}

	/**
	 * ｽトレ反ｱ 倥ｊの昼
	 */
	private void Jump_Down10() {
		if (!GameOver){
			Jump_Down (10);
			JumpEfect.SendMessage("Up_Distance", 10f);
		}
	}

	private void Punch_Center() {
		Camera_Pos = 0;
	}

	private void Punch_Left() {
		Camera_Pos = 1;
	}

	private void Punch_Right() {
		Camera_Pos = 2;
	}

	/**
	 * スピードアップ！！
	 */
	private void Speed_Up() {
		// Caps the level at 4. Ray_flg arms one Ray_Cast effect on the next run clip that carries
		// that event.
		if (AnimeUp <= 3) {
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

	/**
	 * スピードダウン！！
	 */
	private void Speed_Down() {
		if (AnimeUp > 0) {
			AnimeUp--;
			Camera.main.SendMessage ("AnimeSpeed", AnimeUp);
		}
	}

	/**
	 * クリアー
	 */
	private void Clear() {
		// Takes effect at the next attack_next call, which rebuilds the queue from attacks_clear.
		Clear_flg = true;
		Collider_Flg = false;
	}
	
	/// <summary>
	/// The next attack_next call switches to the attacks_no row chosen by Foward_Support_Anime.
	/// </summary>
	private void Fiver_Start () {
		Support = true;
		Collider_Flg = false;
	}
	/// <summary>
	/// Re-allows hits and restarts the entry animation after 3 s.
	/// </summary>
	private void Fiver_End(){
		FiverTime = false;
		Collider_Flg = true;
		wait(3, 
		     () => {
			Start_Animation ();
		});
	}

	private void ShotBtnPush() {
		shotbtn_cnt++;
		// Clear fires only when the count reaches exactly 3, so later presses do not trigger it
		// again.
		if (shotbtn_cnt == 3) {
			Clear ();
		}
	}

	private void Item_Come () {
		Item_flg = true;
	}

	/**
	 * 指定秒数後に関数が実行されます。
	 * @param sec スd・ｰ
	 * @param cb | this(Object) 秒後に反ｱされるコールバック鴦ﾖ方
	 */
	private void wait(float sec, Action cb){
		// Runs cb after sec seconds of scaled time, on a coroutine owned by this component.
		StartCoroutine(myWaitForSeconds(sec, cb));
	}

	IEnumerator myWaitForSeconds(float sec, Action cb) {
		yield return new WaitForSeconds(sec);
		if(cb != null) {
			cb();
		}
	}

	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		while(aTime < sec) {
			// Time advances at half rate, so sec = 2 takes about 4 s. Until the ratio passes 0.4
			// the loop does not yield, so that stretch passes within one frame and the colour
			// starts near 0.4 grey. Alpha is preserved.
			aTime += Time.deltaTime / 2;
			if(aTime / sec > .4) {
				sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
				yield return 0;
			}
		}
		if(cb != null) {
			cb();
		}
		yield return 0;
	}
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		// Runs until aTime reaches 0.5, about 1 s at half rate, darkening rgb from 1 to about 0.5
		// while keeping alpha.
		while(aTime < .5f) {
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(1 - aTime, 1 - aTime, 1 - aTime, sprite.color.a);
			yield return 0;
		}
		if(cb != null) {
			cb();
		}
		yield return 0;
	}
}
