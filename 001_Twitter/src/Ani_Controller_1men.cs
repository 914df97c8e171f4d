/*
 * Drives a boss sprite through repeating attack sequences, using tk2d clips and Go tweens. Each
 * sequence is a list of method names copied into attack_set_array and run one at a time by
 * attack_next through Invoke. Each step leads back to attack_next, either directly from a tween or
 * delay callback or, for UpPlayer, through an animation event that calls Up. A finished list loops
 * through ani_attack. Messages such as Fiver_Start and Clear only raise flags, which the next
 * attack_next turns into a support or clear sequence chosen by Foward_Support_Anime.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_1men : MonoBehaviour
{
	//アニメーション、轍、ジャンプ演出、敵攻撃目印
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private int Attack_Pos;
	private int Attack_Cnt;
	public int Send_Pos;
	public int AnimeUp;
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
	
	public bool Collider_Flg = true;
	public bool Item_flg = true;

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

	//attack_set
	string[][] attacks0 = new string[][]{
		new string[]{"UpPlayer", "Jump", "Jump_Down15","Stay_wait1f"},
	};	//数字に合わせて攻撃が変わる
	/// <summary>
	/// Rows are indexed by Foward_Support_Anime, capped at the last row, and each ends in a
	/// five-second Stay.
	/// </summary>
	string[][] attacks_no = new string[][]{
		new string[]{"Down_Support", "Stay_wait5f"},	//ステイ→ステイ
		new string[]{"Jump_Down_Support", "Stay_wait5f"},//ジャンプ
		new string[]{"Stay_wait5f"},//gnb下りから
		new string[]{"Stay_wait5f_Down"},//ジャンプ下りから
	};	//success or failure
	/// <summary>
	/// Indexed directly by Foward_Support_Anime, whose values 0 to 4 match the five rows; each ends
	/// in a half-second pause instead of five.
	/// </summary>
	string[][] attacks_clear = new string[][]{
		new string[]{"Down_Support", "Stay_wait01f"},	//ステイ→ステイ
		new string[]{"Jump_Down_Support", "Stay_wait01f"},//ジャンプ
		new string[]{"Stay_wait01f"},//gnb下りから
		new string[]{"Stay_wait01f_Down"},//ジャンプ下りから
		new string[]{"Stay_wait01f_bug"},//4箇所目は位置が重ならない
	};	//success or failure
	
	/// <summary>
	/// Names of the steps in the running sequence; now_attack_point is the index of the next one to
	/// Invoke, and attack_setup resets both together.
	/// </summary>
	public System.Collections.ArrayList attack_set_array = new System.Collections.ArrayList();
	public int now_attack_point = 0;

	void setAni( Ani o ){
		ani = o;
	}
	void setShadow( Shadow o ){
		shadow = o;
	}
	void setAni_jump_efect( Ani_jump_efect o ){
		jumpefect = o;
	}

	/// <summary>
	/// Needs ani and jumpefect to be non-null, as the setters above provide, because both are
	/// dereferenced here; resetting Time.timeScale also restores the pace of every WaitForSeconds
	/// used below.
	/// </summary>
	void Start()
	{
		//スピードを元に戻す
		Time.timeScale = 1;
		//攻撃セットの初期化
		attack_set_array = new System.Collections.ArrayList();
		//アニメーションイベント呼び出し
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		//アニメーション呼び出し
		Start_Animation();
	}
	/// <summary>
	/// Fades the sprite in, waits 1 s, moves the boss to z 15 over 2 s and waits another 1 s, so
	/// the first attack starts about 4 s after the call.
	/// </summary>
	void Start_Animation(){

		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			StartCoroutine( GoRGBA255( ani.AniSprite , 2 , () =>{}));
			wait( 1, () => {
			Go.to ( ani.transform , 2.0f, new GoTweenConfig()
		        .position( new Vector3( ani.transform.position.x , ani.transform.position.y, 15), false )
		        .onComplete( (theTween) => {
					wait( 1, () => {
						ani_attack();
					});
				} 
				)
			);
			});
		}
	}
	/// <summary>
	/// Moves the boss back to z 43 while darkening it; unlike Start_Animation it starts no attack.
	/// </summary>
	void FeverEnd_Animation(){

		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			wait( 1, () => {
				Go.to ( ani.transform , 2.0f, new GoTweenConfig()
					.position( new Vector3( ani.transform.position.x , ani.transform.position.y, 43), false ));
				StartCoroutine( GoRGBA40( ani.AniSprite , 2 , () =>{}));
				});
		}
	}
	/// <summary>
	/// Runs when the clear sequence has finished; colliders stay off, and Clear_moji reaches
	/// Manager 3 s after the call (1 s plus 2 s).
	/// </summary>
	void Clear_Animation(){

		if(!GameOver){
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait( 1, () => {
				Go.to ( ani.transform , 2.0f, new GoTweenConfig()
					.position( new Vector3( ani.transform.position.x , ani.transform.position.y, 43), false ));
				StartCoroutine( GoRGBA40( ani.AniSprite , 2 , () =>{}));
				wait( 2, () => {
					Manager.SendMessage("Clear_moji");
				});
				});
		}
	}
	void ani_attack () {
		if(!GameOver){
		// The flags must be read before attack_setup, which clears them and already calls
		// attack_next for support and clear sets; a second call here would start the following
		// step at the same time.
		bool pending = Support || Clear_flg;
		attack_setup ();
		if (!pending) attack_next ();}
	}
	private void attack_setup () {
		if(!GameOver){
		attack_set_array.Clear ();
		now_attack_point = 0;
		if (!Clear_flg) {
		//support 
			if (!Support) {
				if (AnimeUp >= 0) {
					// attacks0 has a single row, so Random.Range(0, 1) always returns 0 and the
					// same four steps repeat.
					string[] attack_set = attacks0 [Random.Range (0, attacks0.Length)];
					
					foreach (string attack in attack_set) {
						attack_set_array.Add (attack);
					}
				}
			} else {
				// Support is cleared before the set is built, so the attack_next below takes its
				// normal path instead of coming back here; Support_Anime marks that the end of the
				// set hands over to Helper_Manager.
				Support = false;
				Support_Anime = true;
				// The row is chosen by where the previous step left the boss. Down at 15 sets 3,
				// Jump_Down at 15 sets 2, a jump landing sets 1, and Up sets 0. Stay's 4 takes the
				// last row.
				string[] attack_set = attacks_no [Mathf.Min(Foward_Support_Anime, attacks_no.Length - 1)];
				
				foreach (string attack in attack_set) {
					attack_set_array.Add (attack);
				}
				attack_next ();
			}
		} else {
			// Same handover as the support branch, but the finished set leads to Clear_Animation.
			// After a Stay the value is 4, so row 4 moves the boss to z 15.1.
			Clear_flg = false;
			Clear_Anime = true;
			string[] attack_set = attacks_clear [Foward_Support_Anime];
			
			foreach (string attack in attack_set) {
				attack_set_array.Add (attack);
			}
			attack_next ();
		}
	}
	}
	/// <summary>
	/// A raised Support or Clear_flg drops the rest of the running set and rebuilds it in
	/// attack_setup. Otherwise a finished set either loops through ani_attack, or sends Wire_Action
	/// and starts no new attack here, or plays Clear_Animation.
	/// </summary>
	void attack_next () {
		if(!GameOver){
		if (!Clear_flg) {
			if (!Support) {
				if (now_attack_point == attack_set_array.Count) {
					if (!Clear_Anime) {
						if (!Support_Anime) {
							ani_attack();
						} else {
							Helper_Manager.SendMessage ("Wire_Action");
							Support_Anime = false;
						}
						} else {
						Clear_Animation ();
						Clear_Anime = false;
					}
				} else {
					string attack = (string)attack_set_array [now_attack_point];
					// Invoke calls the step by name, so each string in the tables must match a
					// parameterless method of this class. The index moves past the step so that
					// the step's own completion call reaches the next entry.
					Invoke (attack, 0.0f);
					now_attack_point++;
				}
			} else {
				attack_setup ();
			}
		} else {
			attack_setup ();
		}
	}
	}
	/// <summary>
	/// Turns off all six hit colliders; Jump_jimen schedules this 0.3 s after it runs.
	/// </summary>
	void Collider_False () {
		Collider_C_Bottom.transform.collider.enabled = false;
		Collider_L_Bottom.transform.collider.enabled = false;
		Collider_R_Bottom.transform.collider.enabled = false;
		Collider_C.transform.collider.enabled = false;
		Collider_L.transform.collider.enabled = false;
		Collider_R.transform.collider.enabled = false;
	}
	/// <summary>
	/// Duration grows with distance and shrinks as AnimeUp rises. From z 15 to 2 with AnimeUp 0,
	/// speed_up is 1.5 and speed is 13 × 0.0230769 / 1.5 ≈ 0.2 s; with AnimeUp 2 it is 0.15 s.
	/// </summary>
	void Up (float upkyori) {
		if(!GameOver && !FiverTime ){
		speed_up = AnimeUp * 0.25f + 1.5f;
		speed = (ani.transform.position.z - upkyori) * 0.0230769230769f / speed_up ;
			Go.to ( ani.transform , speed, new GoTweenConfig()
			       .position( new Vector3( ani.transform.position.x , ani.transform.position.y, upkyori), false )
			       .onComplete( (theTween) => {
				Foward_Support_Anime = 0;
				attack_next();
			} 
			       )
			       );
		}
	}
	/// <summary>
	/// Only starts a clip. The set moves on when that clip's Up_Start or Up_Start_Stay event,
	/// handled in HandledAnimationEvent, calls Up. Run_Up is chosen at or beyond z 15.
	/// </summary>
	void UpPlayer () {
		if(!GameOver && !FiverTime){
			audio.clip = sound_come;
			audio.Play ();
			if(ani.transform.position.z >= 15){
				ani.AniSpriteAnimator.Play("Run_Up");
			}else{
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
		}
	}
	/// <summary>
	/// Takes about 0.077 s per unit of z, so 13 units from z 2 to 15 take 1 s. Landing at 15 or 10
	/// records which support row applies next; any other target leaves Foward_Support_Anime
	/// unchanged.
	/// </summary>
	void Down (float downPosition) {
		if(!GameOver){
			speed = (downPosition - ani.transform.position.z) * 0.0769230769f;
			
			Go.to ( ani.transform , speed, new GoTweenConfig()
			       .position( new Vector3( ani.transform.position.x , ani.transform.position.y, downPosition), false )
			       .onComplete( (theTween) => {
			if(downPosition == 15 ){
				Foward_Support_Anime = 3;
			}else if(downPosition == 10){
				Foward_Support_Anime = 0;
			}				      
				attack_next();
			} 
			       )
			       );
		}
	}
	/// <summary>
	/// Same pace toward z 15 as Down, but Foward_Support_Anime is left as it was.
	/// </summary>
	void Down_Support () {
		if(!GameOver){
			
			speed = (15 - ani.transform.position.z) * 0.0769230769f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to ( ani.transform , speed, new GoTweenConfig()
			       .position( new Vector3( ani.transform.position.x , ani.transform.position.y, 15), false )
			       .onComplete( (theTween) => {
				attack_next();
			} 
			       )
			       );
		}
	}
	void Down15 () {
		if(!GameOver){
			Down (15);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	/// <summary>
	/// Picks the idle clip by whether z is exactly 15, then waits wait_num seconds before
	/// advancing.
	/// </summary>
	void Stay ( float wait_num ) {
		if(!GameOver){
		
			if( ani.transform.position.z == 15){
				ani.AniSpriteAnimator.Play("Run15");
			}else{
				ani.AniSpriteAnimator.Play("Run5");
			}
			wait( wait_num, () => {
				Foward_Support_Anime = 4;
				attack_next();
					});
		}
	}
	void Stay_wait1f () {
		Stay (1);
	}
	/// <summary>
	/// Plays Run15 first, though Stay replaces it with Run5 when z is not exactly 15.
	/// </summary>
	void Stay_wait5f () {
		ani.AniSpriteAnimator.Play("Run15");
		Stay (5);
	}
	void Stay_wait5f_Down () {
		Stay (5);
	}
	void Stay_wait01f () {
		ani.AniSpriteAnimator.Play("Run15");
		Stay (0.5f);
	}
	void Stay_wait01f_Down () {
		Stay (0.5f);
	}
	/// <summary>
	/// Moves the boss to z 15.1 over 0.1 s and advances after the same delay, without going through
	/// Stay.
	/// </summary>
	void Stay_wait01f_bug () {
		Go.to ( ani.transform , 0.1f, new GoTweenConfig()
		       .position( new Vector3( ani.transform.position.x , ani.transform.position.y, 15.1f), false ));
		wait( 0.1f, () => {
			attack_next();
				});
	}
	/// <summary>
	/// Reacts only to events on the five run clips. Up_Start_Stay switches to Run5 before the move
	/// to z 2. Ray_Cast fires the ray effect once per Speed_Up, because Ray_flg is cleared here and
	/// set again only there.
	/// </summary>
	void HandledAnimationEvent( tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){

		if(!GameOver){
		if( clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay"){//ここで上下速度を決める
			tk2dSpriteAnimationFrame   	frame = clip.GetFrame( frameNo );
			if(frame.eventInfo == "Up_Start")
			{
				Up(2);//10->2
			}
			if(frame.eventInfo == "Up_Start_Stay")
			{//下がった後の上にあがる処理
				ani.AniSpriteAnimator.Play("Run5");
				Up(2);
			}
			if(frame.eventInfo == "Ray_Cast" && Ray_flg)
			{
				Efect_Ray.SendMessage ("EfectRay_Enabled_True");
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
		}
	}
	/// <summary>
	/// When the jump effect reaches its Jump_Stand frame, the boss restarts on the Jump_Stand clip
	/// and JumpEfect receives Transparent_Start.
	/// </summary>
	void EfectAnimationEvent( tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo){
		if(!GameOver){
		if( clip.name == "Jump_Efect" ){
			tk2dSpriteAnimationFrame   	frame = clip.GetFrame( frameNo );
			if(frame.eventInfo == "Jump_Stand")
			{
				ani.AniSpriteAnimator.Stop();
				ani.AniSpriteAnimator.Play("Jump_Stand");
				JumpEfect.SendMessage("Transparent_Start");
			
			}
			
		}
		}
	}
	void Jump () {
		if(!GameOver){
		StartCoroutine( JumpStart() );}
	}
	/// <summary>
	/// After a 3 s pause the boss moves 6 units forward in z over 0.2 − 0.05·AnimeUp s (0 s at
	/// AnimeUp 4), then rises. The rise time 0.5 − 0.025·AnimeUp is split 2/26: with AnimeUp 0 that
	/// is about 0.038 s up to y −4, then 0.462 s up to y 20.
	/// </summary>
	IEnumerator JumpStart () {
		if(!GameOver){
		jump_yieldTime = 0.2f - AnimeUp * 0.05f;
		yield return new WaitForSeconds (3);
		Go.to ( ani.transform , jump_yieldTime, new GoTweenConfig()
		       .position( new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6), false ));
		yield return new WaitForSeconds (jump_yieldTime);
		ani.AniSpriteAnimator.Play("Jump_Before");
		jump_speed = 0.5f - AnimeUp * 0.025f;
		jump_change_speed = jump_speed / 26 * 2;
		jump_speed = jump_speed - jump_change_speed;
		audio.clip = sound_jump;
		audio.Play();
		Go.to ( ani.transform , jump_change_speed, new GoTweenConfig()//上昇開始
		       .position( new Vector3( ani.transform.position.x, -4, ani.transform.position.z), false )
		       .onComplete( (theTween) => {
			ani.AniSpriteAnimator.Play("Jump_Start");
				}));
		yield return new WaitForSeconds (jump_change_speed);
		Go.to ( ani.transform , jump_speed, new GoTweenConfig()
		       .position( new Vector3( ani.transform.position.x, 20, ani.transform.position.z), false )
		       .onComplete( 
			(theTween) => {
				audio.clip = sound_fall;
				audio.Play();
				armin_pos = Armin.transform.position;
				// If Armin is within 1.25 of the centre the side is random, since Range(3,5)
				// returns 3 or 4. Further left gives 4, otherwise 3. At exactly −1.25 no branch
				// matches and Attack_Pos keeps the previous jump's value.
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
				{
					Attack_Pos = Random.Range(3,5);
				}else if(armin_pos.x < -1.25){
					Attack_Pos = 4;
				}else if(armin_pos.x > -1.25){
					Attack_Pos = 3;
				}
				// The shadow grows 3.5 times over 0.5 − 0.05·AnimeUp s, while the boss is placed
				// at y 15 over the chosen side.
				shadow_speed = 0.5f - AnimeUp * 0.05f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale * 3.5f, false);
				Warning[3].SendMessage("OnSound");
				
				// Side 3 lights warnings 1 and 2 and lands at x 1; side 4 lights warnings 0 and 1
				// at x −1. These match the colliders that anim_fall opens.
				if(Attack_Pos == 3 )
				{
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1 ,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(1, 15, -1);
				}else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1 ,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1, 15, -1);
				}
				// The fall starts 0.6 s later, minus 0.075 s per AnimeUp, which gives 0.3 s at the
				// cap of 4.
				jump_yieldTime = 0.6f - AnimeUp * 0.075f;
				wait(jump_yieldTime, () => {
				anim_fall();
				}
				);
				}
				)
		);
		yield return 0;}
	}
		
	/// <summary>
	/// Drops to y −6 in 0.2 s. After that, Jump_jimen runs at 0.05 s and the side's colliders open
	/// at 0.245 s. Jump_jimen closes them 0.3 s after it starts, so they are live for about 0.105
	/// s. They stay shut while Collider_Flg is false.
	/// </summary>
	void anim_fall () {
		if(!GameOver){
		Warning[3].SendMessage("OffSound");
		for(int i = 0; i <= 2; i++){
		Warning[i].transform.renderer.enabled = false;
		}

		ani.AniSpriteAnimator.Play("Jump_Foot1");
		Go.to ( ani.transform , 0.2f, new GoTweenConfig()
		       .position( new Vector3( ani.transform.position.x, -6, ani.transform.position.z), false )
		       .onComplete( (theTween) => {
			ani.AniSpriteAnimator.Play("Jump_Foot2");
				wait(0.05f, () => {
				Jump_jimen();
				});
				wait(0.245f, () => {
					if(Attack_Pos == 3 && Collider_Flg)
					{
						Collider_C.transform.collider.enabled = true;
						Collider_R.transform.collider.enabled = true;
					}
					if(Attack_Pos == 4 && Collider_Flg)
					{
						Collider_C.transform.collider.enabled = true;
						Collider_L.transform.collider.enabled = true;
					}
			});

			}
			     )
		);}
	}
	
	/// <summary>
	/// Resets the mud and smoke, then passes them the landing side, and notifies Armin_Controller,
	/// the main camera and Manager of the landing.
	/// </summary>
	void Jump_jimen () {
		if(!GameOver){
		Mud.transform.position = new Vector3(Mud.transform.position.x , -6 ,0);
		Smoke.transform.localScale = new Vector3(0.15f ,0.15f , 1);
		SmokeSprite.color = new Color(1,1,1,1);
		Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7 ,-1);
		Mud.transform.renderer.enabled = true;
		Smoke.transform.renderer.enabled = true;
		Send_Pos = Attack_Pos;
		Mud.SendMessage("Mud_Punishing" , Send_Pos);
		Smoke.SendMessage("Scale_Bigger",Send_Pos);
		shadow.transform.renderer.enabled = false;
		shadow.transform.scaleTo(1.0f,1.0f,false);
		Armin_Controller.SendMessage("Jump_while");
		Camera.main.SendMessage("GoUp");
		Manager.SendMessage("Back_shock_H");
		JumpEfect.SendMessage("Renderer_True");
		
		// Bullet_Lift_Came is sent only once until Item_Come sets Item_flg again.
		if(Item_flg){
			Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
			Item_flg =false;
		}
		
		// The set advances here rather than after the effects, so the next step (Jump_Down15 in
		// attacks0) starts while the landing effects play.
		Foward_Support_Anime = 1;
		attack_next();
		wait(0.3f, () => {
		Collider_False();
		} );
		}
	}
	/// <summary>
	/// Moves at 0.075 s per unit of z and recentres x to 0. From the landing z of −1 to 15 that is
	/// 16 × 0.075 = 1.2 s. Targets 15 and 10 record states 2 and 1.
	/// </summary>
	void Jump_Down (float downPosition) {
		if(!GameOver){
		speed = (downPosition - ani.transform.position.z) * 0.075f;
		Go.to ( ani.transform , speed, new GoTweenConfig()
		       .position( new Vector3( 0, ani.transform.position.y, downPosition), false )
		       .onComplete( (theTween) => {
					if(downPosition == 15 ){
						Foward_Support_Anime = 2;
					}else if(downPosition == 10){
						Foward_Support_Anime = 1;
					}
			attack_next();
				} 
				)
		);}
	}
	/// <summary>
	/// Like Jump_Down toward 15, but records no state.
	/// </summary>
	void Jump_Down_Support () {
		if(!GameOver){
		
		speed = (15 - ani.transform.position.z) * 0.075f;
		JumpEfect.SendMessage("Up_Distance" , 15f);
		Go.to ( ani.transform , speed, new GoTweenConfig()
		       .position( new Vector3( 0, ani.transform.position.y, 15), false )
		       .onComplete( (theTween) => {
			attack_next();
				} 
				)
			       );}
	}
	void Jump_Down15 () {
		if(!GameOver){
		Jump_Down (15);
		JumpEfect.SendMessage("Up_Distance",15f);
		}
	}
	void Punch_Center () {
		Camera_Pos = 0;
	}
	void Punch_Left () {
		Camera_Pos = 1;
	}
	void Punch_Right () {
		Camera_Pos = 2;
	}
	/// <summary>
	/// Raises AnimeUp by one up to 4, which shortens the rise, jump and fall times above, and
	/// rearms the one-shot ray.
	/// </summary>
	void Speed_Up () {
		if(AnimeUp <= 3)
		{
			AnimeUp++;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed" , AnimeUp);
		}
	}
	/// <summary>
	/// Lowers AnimeUp, never below 0.
	/// </summary>
	void Speed_Down () {
		if(AnimeUp > 0)
		{
			AnimeUp--;
			Camera.main.SendMessage("AnimeSpeed" , AnimeUp);
		}
	}
	/// <summary>
	/// Only sets flags. The running step finishes, and the next attack_next switches to the clear
	/// set.
	/// </summary>
	void Clear () {
		Clear_flg = true;
		Collider_Flg = false;
	}
	/// <summary>
	/// The same deferred switch, for the support set; colliders stay off until Fiver_End.
	/// </summary>
	void Fiver_Start () {

		Support = true;
		Collider_Flg = false;
	}
	/// <summary>
	/// Turns colliders back on and restarts the entry run and attack loop 3 s later.
	/// </summary>
	void Fiver_End () {
		FiverTime =false;
		Collider_Flg = true;
		wait(3, () => {
			Start_Animation();
		}
		);
	}
	/// <summary>
	/// Clear fires only on exactly the third push; later pushes do nothing more.
	/// </summary>
	void ShotBtnPush () {
		shotbtn_cnt ++;
		if(shotbtn_cnt == 3){
			Clear();
		}
	}
	void Item_Come () {
		Item_flg = true;
	}
	/// <summary>
	/// Delayed callback run as a coroutine on this component.
	/// </summary>
	void wait (float sec, System.Action cb){
		StartCoroutine (myWaitForSeconds (sec, cb));
	}
	IEnumerator myWaitForSeconds (float sec, System.Action cb){
		yield return new WaitForSeconds (sec);
		if (cb != null) {
			cb();
		}
	}
	/// <summary>
	/// The loop yields only once the ratio passes 0.4, so brightness jumps to just above 0.4 in the
	/// first frame. With sec 2 and half-rate accumulation, it then rises to full over about 2.4 s.
	/// Alpha is kept.
	/// </summary>
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			if(aTime/sec > 0.4f ){
				sprite.color = new Color(aTime/sec , aTime/sec , aTime/sec , sprite.color.a);
				yield return 0;}
		}
		if (cb != null)
		{
			cb();
		}
		yield return 0;
	}
	/// <summary>
	/// Ignores sec. aTime reaches 0.5 at half rate in about one second, taking RGB from 1 down to
	/// about 0.5 while alpha is kept.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		
		while (aTime < 0.5f)
		{
			aTime += Time.deltaTime/2;
			sprite.color = new Color(1-aTime , 1-aTime , 1-aTime , sprite.color.a);
			yield return 0;
		}
		if (cb != null)
		{
			cb();
		}
		yield return 0;
	}
}
