/*
 * Drives a boss character's attack loop. It picks scripted step lists (jump, punch, boomerang),
 * runs each step by name, and advances only when a tween, a timer or a sprite-animation frame
 * event calls attack_next. Step methods move the sprite along z with tweens, show lane warnings
 * from the Armin object's x position, briefly enable hit colliders, and send messages to the
 * manager, camera, mud and smoke objects. Shared fields carry results between steps:
 * Foward_Support_Anime records where a step left the boss, Attack_Pos holds the chosen lane, and
 * AnimeUp (0 to 4) shortens most durations. The Support and Clear flags divert the next step into
 * other lists, which end by messaging Helper_Manager or by running the exit walk.
 */
using UnityEngine;
using p = prime31;//エラー警告回避用
using System.Collections;

/**
 * Ani_Controller_4men
 * attachObject:Root
 * animation:Idle
 * integration of chapter3 chatractor
 */
public class Ani_Controller_4men : MonoBehaviour
{
	/*----------*
	 m_変数
	 *----------*/
	private Ani ani;
	/// <summary>
	/// Start reads ani.AniSpriteAnimator and jumpefect.jumpEfectAnimator, so ani and jumpefect must
	/// be assigned through these setters before Start runs; shadow is first read in the jump's
	/// top-of-arc callback.
	/// </summary>
	private void setAni(Ani o) { ani = o; }

	private Shadow shadow;
	private void setShadow(Shadow o) { shadow = o; }

	private Ani_jump_efect jumpefect;
	private void setAni_jump_efect(Ani_jump_efect o){ jumpefect = o; }

	/*----------*
	 m_変数
	 *----------*/
	public bool Collider_Flg = true;

	/// <summary>
	/// Lane for the current attack: 0, 1 or 2 for punches, and 3 or 4 for jump landings, where 3
	/// opens the centre and right colliders and 4 the centre and left.
	/// </summary>
	private int Attack_Pos; 
	private int Attack_Cnt;
	/// <summary>
	/// Lane value handed to Mud, Smoke and Manager messages; boomerang impacts send 5, and
	/// boomerang item drops send 0, 1 or 2.
	/// </summary>
	public int Send_Pos; 
	/// <summary>
	/// Speed level that Speed_Up and Speed_Down keep between 0 and 4; the Up, jump, punch and
	/// boomerang timings shrink as it rises.
	/// </summary>
	public int AnimeUp;
	private int Attack_Num;
	/// <summary>
	/// 0, 1 or 2 from Punch_Center, Punch_Left and Punch_Right; at punch_change a centre punch
	/// plays Punch_C, Punch_R or Punch_L for these values.
	/// </summary>
	private int Camera_Pos;
	/// <summary>
	/// Counts Loop_cnt frame events of Boomeran_Motion2; starting from 0, the fourth event switches
	/// to Boomeran_Motion3 and resets it.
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
	/// Indices 0 to 2 are lane markers toggled by renderer (0 for x below -1.25, 1 for the centre
	/// band, 2 above it), and index 3 receives OnSound and OffSound, so four entries are needed.
	/// </summary>
	public GameObject[] Warning;

	public AudioClip sound_jump;
	public AudioClip sound_fall;
	public AudioClip sound_hand;
	public AudioClip sound_come;

	bool GameOver = false;
	public bool FiverTime = false;
	/// <summary>
	/// Set by Fiver_Start. The next attack_next or attack_setup drops the remaining steps and runs
	/// an attacks_no row, after which the chain stops at a Wire_Action message instead of picking a
	/// new attack.
	/// </summary>
	public bool Support = false;
	public bool Support_Anime = false;
	/// <summary>
	/// Set by Speed_Up; the next Ray_Cast frame on a run clip sends EfectRay_Enabled_True once and
	/// clears it.
	/// </summary>
	public bool Ray_flg = false;
	/// <summary>
	/// Set by Clear; like Support, it diverts the sequence at the next attack_next or attack_setup,
	/// here into an attacks_clear row followed by Clear_Animation.
	/// </summary>
	public bool Clear_flg = false;
	public bool Clear_Anime = false;
	public bool Clear_Logo = false;
	/// <summary>
	/// Set by Item_Come and consumed by the next jump landing, punch impact or boomerang impact,
	/// which sends Bullet_Lift_Came with a lane value.
	/// </summary>
	public bool Item_flg = false;

	/// <summary>
	/// Records where the last step left the boss, and indexes attacks_no and attacks_clear. The
	/// code sets 0 after Up, Down10 or punch_end, 1 after a jump landing or Jump_Down10, 2 after
	/// Jump_Down15 or a boomerang, 3 after Down15 or Punch_Down, and 4 after any Stay. Index 4
	/// exists only in attacks_clear; attacks_no takes row 2 for it.
	/// </summary>
	public int Foward_Support_Anime = 0;
	public int shotbtn_cnt = 0;

	public int attack_number_first = 0;
	/// <summary>
	/// Row chosen last time. Because it starts at 0, the first random pick is always row 1 or row
	/// 2.
	/// </summary>
	public int attack_number_second = 0;
	/// <summary>
	/// Step names of the running sequence; now_attack_point indexes the next one to invoke, and
	/// attack_setup refills both.
	/// </summary>
	public ArrayList attack_set_array;
	public int now_attack_point = 0;
	/// <summary>
	/// Each string names a parameterless method of this class, run through Invoke. Each step must
	/// end with an attack_next call from a tween, timer or animation event, or the sequence goes no
	/// further. Row 0 jumps, row 1 punches, row 2 throws the boomerang.
	/// </summary>
	string[][] attacks0 = {
		new string[]{"UpPlayer","Jump","Jump_Down15","Stay_wait1f"},
		new string[]{"UpPlayer","Punch","Punch_Down","Stay_wait1f"},
		new string[]{"Boomeran_Animetion","Stay_wait2f"}
	};

	/// <summary>
	/// Support rows indexed by Foward_Support_Anime, with 4 read as 2; rows 0 and 1 first run the
	/// boss back to z 15, then each stays 5 s.
	/// </summary>
	string[][] attacks_no = {
		new string[]{"Down_Support","Stay_wait5f"},
		new string[]{"Jump_Down_Support","Stay_wait5f"},
		new string[]{"Stay_wait5f"},
		new string[]{"Stay_wait5f_Down"}
	};

	/// <summary>
	/// Clear rows, indexed the same way; row 4 is reached only after a Stay step and nudges the
	/// boss to z 15.1.
	/// </summary>
	string[][] attacks_clear = {
		new string[]{"Down_Support","Stay_wait01f"},
		new string[]{"Jump_Down_Support","Stay_wait01f"},
		new string[]{"Stay_wait01f"},
		new string[]{"Stay_wait01f_Down"},
		new string[]{"Stay_wait01f_bug"},
	};


	/*----------*
	 m_初期化
	 *----------*/
	void Start()
	{
		// Every wait here uses WaitForSeconds or Time.deltaTime, both scaled by Time.timeScale, so
		// this value sets the pace of all steps.
		Time.timeScale = 1f;

		attack_set_array = new ArrayList();

		// The Up, punch and boomerang steps advance only through these frame-event handlers.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;
		Boomeran_pos = Boomeran.transform.position;
		Start_Animation();
	}

	/// <summary>
	/// Entrance: the sprite brightens (about 2.4 s, see GoRGBA255), then after 1 s walks to z 15
	/// over 2 s, and after another 1 s starts the first attack.
	/// </summary>
	void Start_Animation()
	{
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			 
			StartCoroutine(GoRGBA255(ani.AniSprite,2f,() => {

				wait(1f, () => {
					Go.to(ani.transform,2f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false).onComplete(theTween => {
						wait(1f, () =>
						{
							ani_attack();
						});
					}));
				});
			}));
		}

	}

	/// <summary>
	/// Follows the same walk to z 43 and dimming as Clear_Animation, but 1 s after the walk begins
	/// it starts a new attack instead of showing the clear text.
	/// </summary>
	void FeverEnd_Animation()
	{
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f,()=> {
				Go.to(ani.transform,2f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43),false));
				StartCoroutine(GoRGBA40(ani.AniSprite,2f,() => {
				}));

				wait(1f, () => {
					ani_attack();
				});
			});
		}
	}


	void Clear_Animation()
	{
		if(!GameOver){
			// Collisions stay off for the whole walk-off; the tween to z 43 starts 1 s later, and
			// Clear_moji is sent 2 s after that.
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f, () => {
				Go.to(ani.transform,2f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43),false));
				StartCoroutine(GoRGBA40(ani.AniSprite,2f,() => {
				}));
				wait(2f, () => {
					Manager.SendMessage("Clear_moji");
				});
			});
		}
	}

	void ani_attack()
	{
		if(!GameOver){
			attack_setup();
			// In the Support and Clear branches attack_setup has already called attack_next, which
			// moved the pointer to 1, so this check keeps the first step from starting twice.
			if (now_attack_point == 0) attack_next();
		}
	}

	void attack_setup()
	{
		if(!GameOver){
			// Clearing first drops any unfinished steps of the old sequence.
			attack_set_array.Clear();
			now_attack_point = 0;

			if (!Clear_flg) {
				if (!Support) {
					if (AnimeUp >= 0) {
						// Random.Range with ints excludes the upper bound, so this draws 0 to 2
						// and redraws until the row differs from the previous one; each draw
						// succeeds with probability 2/3.
						attack_number_first = Random.Range (0, attacks0.Length);
						while (attack_number_first == attack_number_second) {
							attack_number_first = Random.Range (0, attacks0.Length);
						}
						attack_number_second = attack_number_first;
						
						string[] atacks = attacks0 [attack_number_first];
						foreach (string s in atacks) {
							attack_set_array.Add (s);
						}
					}
				} else {
					// The flag is cleared before attack_next, because attack_next re-enters
					// attack_setup while Support is still set.
					Support = false;
					Support_Anime = true;
					// Stay sets 4, which has no attacks_no row, so it falls back to row 2, a plain
					// 5 s stay.
					string[] atacks = attacks_no [Foward_Support_Anime == 4 ? 2 : Foward_Support_Anime];
					foreach (string s in atacks) {
						attack_set_array.Add (s);
					}
					attack_next ();
					
					return;
				}
			} else {

				// Cleared before attack_next for the same reason as Support above.
				Clear_flg = false;
				Clear_Anime = true;

				string[] atacks = attacks_clear [Foward_Support_Anime];
				foreach (string s in atacks) {
					attack_set_array.Add (s);
				}
				attack_next ();
				return;
			}
		}
	}

	void attack_next()
	{
		if (!GameOver)
		{

			// A pending Clear or Support request is checked before each step, so either can cut
			// into the middle of a sequence.
			if (!Clear_flg) {
				if (!Support) {
					// Sequence finished: a normal one loops into a new random attack, a support
					// one hands over to Helper_Manager and stops, and a clear one runs the exit
					// walk.
					if (now_attack_point == attack_set_array.Count) {
						 
						if (!Clear_Anime) {
							if (!Support_Anime) {
								ani_attack ();
							} else {
								Helper_Manager.SendMessage ("Wire_Action");
							Support_Anime = false;
							}
						} else {
							Clear_Animation ();
							Clear_Anime = false;
						}

						return;
					}


					string point = (string)attack_set_array [now_attack_point];
					// Invoke calls the named method of this component by string, so table entries
					// must name parameterless methods here.
					Invoke (point, 0f);

					// The pointer moves here so that the step's own later attack_next call reads
					// the next entry.
					now_attack_point++;
				} else {
					attack_setup ();
					return;
				}
			} else {
				attack_setup ();
				return;
			}
		}
	}

	/// <summary>
	/// Switches off all six hit colliders at once; the boomerang impact calls it 0.25 s after
	/// impact, and Jump_jimen 0.3 s after landing.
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

	/*----------*
	 m_アニメーション
	 *下から前へ
	 *----------*/
	void Up(float upkyori)
	{

		if (!GameOver && !FiverTime) {
			// Example at level 0, from z 15 to 2: speed_up is 1.5 and 13 × 0.023076924 = 0.3, so
			// the approach takes 0.2 s; at level 4 speed_up is 2.5 and it takes 0.12 s.
			speed_up = AnimeUp * 0.25f + 1.5f;
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up;

			Go.to (ani.transform, speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori), false).onComplete (theTween => {
				// Ending at the front is recorded as 0, so a support or clear row 0 runs the boss
				// back to z 15.
				Foward_Support_Anime = 0;
				attack_next (); 
			}));
		}

	}

	void UpPlayer(){
		if(!GameOver && !FiverTime){
			// Does not advance the sequence itself; the advance comes from the Up_Start or
			// Up_Start_Stay frame event, which calls Up, whose tween then calls attack_next.
			audio.clip = sound_come;
			audio.Play();
			// From z 15 or beyond the boss plays Run_Up; nearer than 15 it plays Run_Stay instead.
			if (ani.transform.position.z >= 15f) {
				ani.AniSpriteAnimator.Play ("Run_Up");
			} else {
				ani.AniSpriteAnimator.Play ("Run_Stay");
			}
		}
	}

	//10 or 15 downに来た際
	void Down(float downPosition){
		if(!GameOver){
			// One second per 13 units of z: from z 2 to 15 it takes 1 s, to 10 about 0.62 s; the
			// callback then records 3 for z 15 or 0 for z 10.
			speed = (downPosition - ani.transform.position.z) * 0.076923080f;
		
			Go.to(ani.transform,speed,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,downPosition),false).onComplete(theTween => {
				if(downPosition == 15f){
					Foward_Support_Anime = 3;
				}else if(downPosition == 10f){
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}

	//15downに来て次からgettingスタートの為一気に15へ
	void Down_Support(){
		if(!GameOver){
			// Same rate as Down but always to z 15, and Foward_Support_Anime is left unchanged.
			speed = (15 - ani.transform.position.z) * 0.076923080f;

			ani.AniSpriteAnimator.Play("Run_Back");
			
			Go.to(ani.transform,speed,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15f),false).onComplete(theTween => {
				attack_next();
			}));
		}
	}

	void Down15(){
	
		if(!GameOver){
			Down (15f);
		    ani.AniSpriteAnimator.Play("Run_Back");
		}
	}

	void Down10(){
		if(!GameOver){
			Down (10f);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}

	void Stay(float wait_num){
	
	
		if(!GameOver){
			// Exact float comparison: only z of exactly 15 plays Run15, so after
			// Stay_wait01f_bug's z 15.1 the boss plays Run5.
			if (ani.transform.position.z == 15f) {
				ani.AniSpriteAnimator.Play ("Run15");
			} else {
				ani.AniSpriteAnimator.Play ("Run5");
			}
			wait (wait_num, () => {
				// Sets 4, which attacks_clear indexes and attacks_no reads as row 2.
				Foward_Support_Anime = 4;
				attack_next();
			});
		}

	}

	void Stay_wait03f(){
		Stay (0.3f);
	}

	void Stay_wait05f(){
		Stay (0.5f);
	}

	void Stay_wait1f(){
		Stay (1f);
	}

	void Stay_wait2f(){
		Stay (2f);
	}
	/// <summary>
	/// Run15 is overridden at once, because Stay replays Run15 or Run5 by its exact z test.
	/// </summary>
	void Stay_wait5f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay (5f);
	}

	void Stay_wait5f_Down(){
		Stay (5f);
	}

	/// <summary>
	/// Waits 0.5 s; the clear rows use this and Stay_wait01f_Down where the support rows stay 5 s.
	/// </summary>
	void Stay_wait01f(){
		ani.AniSpriteAnimator.Play("Run15");
		Stay (0.5f);
	}

	void Stay_wait01f_Down(){
		Stay (0.5f);
	}

	void Stay_wait01f_bug(){
		// Moves the boss to z 15.1 over 0.1 s and advances after the same 0.1 s, without a Stay
		// and without changing Foward_Support_Anime.
		Go.to(ani.transform,0.1f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15.1f),false));
		wait (0.1f, () => {
			attack_next();
		});
	}
	/*----------*
	 m_AnimetionEvent
	 *アナウンスによるアニメーションイベント
	 *----------*/
	void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		// Filters first by clip name, then by the frame's eventInfo string, so renaming a clip or
		// event in the animation data disables the matching branch without any error.
		if(!GameOver){
			if(clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay"  ){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Up_Start") {
					// Up_Start brings the boss to z 2; the attack continues when Up's tween
					// completes.
					Up(2f);
				}
				if(frame.eventInfo == "Up_Start_Stay") {
					ani.AniSpriteAnimator.Play("Run5");
					Up(2f);
				}
				if(frame.eventInfo == "Ray_Cast" && Ray_flg == true){
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg = false;
				}
				if(frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1" ){
					Manager.SendMessage("Back_shock_once");
				}
				if(frame.eventInfo == "Sound0"){
					Manager.SendMessage("Sound_PlayAshi");
				}
			}

			if(clip.name == "Punch"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Punch_diverging") { //ジャンプが上下に分かれる瞬間
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					// Lane from Armin's x: strictly between -1.25 and 1.25 gives 0 with
					// Warning[1], below -1.25 gives 1 with Warning[0], and anything else 2 with
					// Warning[2]; x of exactly -1.25 matches no branch and keeps the previous
					// Attack_Pos.
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
						Attack_Pos = 0;
						Warning[1].transform.renderer.enabled = true;
					}else if(armin_pos.x < -1.25 ){
						Attack_Pos = 1;
						Warning[0].transform.renderer.enabled = true;
					}else if(armin_pos.x > -1.25 ){
						Attack_Pos = 2;
						Warning[2].transform.renderer.enabled = true;
					}
				}

				if(frame.eventInfo == "punch_change"){ 
					Warning[3].SendMessage("OffSound");
					// Hides the three lane markers before the strike; index 3 only has its sound
					// turned off.
					for(int i=0;i<=2;i++){
						Warning[i].transform.renderer.enabled = false;
					}
					if(Attack_Pos == 0){
						// Only a centre punch depends on Camera_Pos; side punches always play
						// their own clip.
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play("Punch_C");
						}else if(Camera_Pos == 1){
							ani.AniSpriteAnimator.Play("Punch_R");
						}else if(Camera_Pos == 2){
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						// Collider_Flg is false during fever and clear, so punches there animate
						// and throw mud but cannot hit.
						if(Collider_Flg){
							Collider_C.transform.collider.enabled = true;
						}
						Punch_jimen(0);
					}else if(Attack_Pos == 1){
						ani.AniSpriteAnimator.Play("Punch_L");
						if(Collider_Flg){
							Collider_L.transform.collider.enabled = true;
						}
						Punch_jimen(1);
					}else if(Attack_Pos == 2){
						ani.AniSpriteAnimator.Play("Punch_R");
						if(Collider_Flg){
							Collider_R.transform.collider.enabled = true;
						}
						Punch_jimen(2);
					}
				}
			}

			if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Back_shock_once") {
					Manager.SendMessage("Back_shock_once");
				}
				if(frame.eventInfo == "punch_back") {
					ani.AniSpriteAnimator.Play("Punch_Back");
				}
				// punch_end is the only point where a punch advances the sequence.
				if(frame.eventInfo == "punch_end") {
					Punch_end();
				}
			}

			if(clip.name == "Boomeran_Motion1")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Go_Motion2"){
					ani.AniSpriteAnimator.Play("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}

			if(clip.name == "Boomeran_Motion2")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
				}
				if(frame.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1.00f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14f);
				}
				if(frame.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14f);
				}
				if(frame.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.30f,14f);
				}
				if(frame.eventInfo == "Loop_cnt"){
					// From 0, three events count up to 3 and the fourth switches to
					// Boomeran_Motion3, so Motion2 passes Loop_cnt four times; the boomerang is
					// then hidden and posed for the throw.
					if(Boomeran_Cnt < 3){
						Boomeran_Cnt += 1;
					}
					else{
						ani.AniSpriteAnimator.Play("Boomeran_Motion3");
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3(0f,-2f,14f);
						Boomeran.transform.rotation = Quaternion.Euler(0f,0f,115f);
						Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
					}
				}
			}

			if(clip.name == "Boomeran_Motion3")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Throw_OnDisp"){
					Throw.transform.renderer.enabled = true;
				}
				if(frame.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					// The throw and the boss's step back run as two coroutines side by side; only
					// Boomeran_Rotation advances the sequence.
					StartCoroutine(Boomeran_Rotation());
					StartCoroutine(Boomeran_AniBack());
				}
			}
		}
	}

	void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if(!GameOver){
			if(clip.name == "Jump_Efect"){
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				// At the Jump_Stand frame of the jump effect, the boss switches to Jump_Stand and
				// the effect starts fading through Transparent_Start.
				if(frame.eventInfo == "Jump_Stand") {
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}
	/*----------*
	 m_jump
	 *----------*/
	// ジャンプ
	void Jump()
	{
		if(!GameOver){
			StartCoroutine(JumpStart());
		}
	}

	// ジャンプ開始
	IEnumerator JumpStart()
	{
		if(!GameOver){
			// The lunge takes 0.2 s at AnimeUp 0 and 0 s at 4, after a 3 s hold.
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(3);
			Go.to (ani.transform, jump_yieldTime , new GoTweenConfig().position (new Vector3(ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6), false));
			yield return new WaitForSeconds(jump_yieldTime);
			ani.AniSpriteAnimator.Play("Jump_Before");
			jump_speed = 0.5f - AnimeUp * 0.025f;
			// The crouch takes 2/26 of the jump time and the rise the rest: at AnimeUp 0, 0.5 s
			// splits into about 0.038 s down to y -4 and 0.462 s up to y 20.
			jump_change_speed = jump_speed / 26f * 2f;
			jump_speed = jump_speed - jump_change_speed;
			audio.clip = sound_jump;
			audio.Play();
			Go.to (ani.transform, jump_change_speed , new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, -4, ani.transform.position.z), false).onComplete (c => {
				ani.AniSpriteAnimator.Play("Jump_Start");
			}));
			
			yield return new WaitForSeconds (jump_change_speed);
			Go.to (ani.transform, jump_speed, new GoTweenConfig ().position (new Vector3 (ani.transform.position.x, 20, ani.transform.position.z), false).onComplete (c => {
				audio.clip = sound_fall;
				audio.Play();
				armin_pos = Armin.transform.position;
				// Landing lane: the centre band picks 3 or 4 at random (upper bound excluded), x
				// below -1.25 gives 4, and anything else 3.
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25){
					Attack_Pos = Random.Range(3,5);
				}else if(armin_pos.x < -1.25 ){
					Attack_Pos = 4;
				}else if(armin_pos.x > -1.25 ){
					Attack_Pos = 3;
				}
	
				shadow_speed = 0.5f - AnimeUp * 0.05f;
				
				shadow.transform.renderer.enabled = true;
				// The shadow grows to 3.5 times its world scale over 0.5 s at level 0 (0.3 s at
				// 4); Jump_jimen hides it and tweens it back to scale 1.
				Go.to (shadow.transform, shadow_speed , new GoTweenConfig().scale(shadow.transform.lossyScale * 3.5f,false));
				
				Warning[3].SendMessage("OnSound");
				
				if(Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);
					// The boss is placed above its landing spot at x ±1, y 15, z -1, which is
					// where anim_fall's drop starts.
					ani.transform.position = new Vector3(1f,15f,-1f);
				}else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f);
				}
				
				// Hang time before the fall: 0.6 s at AnimeUp 0, 0.3 s at 4.
				jump_yieldTime = 0.6f - AnimeUp * 0.075f;
				wait(jump_yieldTime, () => {
					anim_fall ();
				});
			}));

			yield return 0;
		}
	}

	void anim_fall()
	{
		if(!GameOver){
			Warning[3].SendMessage("OffSound");
			
			
			for(int i=0;i<=2;i++){
				Warning[i].transform.renderer.enabled = false;
			}

			ani.AniSpriteAnimator.Play("Jump_Foot1");
			
			// Falls to y -6 in 0.2 s. After landing, Jump_jimen runs at 0.05 s and the lane
			// colliders open at 0.245 s, while Jump_jimen's 0.3 s timer closes them at 0.35 s, a
			// hit window of about 0.1 s.
			Go.to(ani.transform,0.2f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,-6,ani.transform.position.z),false).onComplete(c=>{
				ani.AniSpriteAnimator.Play("Jump_Foot2");
				wait(0.05f, () => {
					Jump_jimen();
				});
				wait(0.245f, () =>
				{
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
			}));
		}
	}

	void Jump_jimen()
	{
		if(!GameOver){
			Mud.transform.position = new Vector3(Mud.transform.position.x, -6, 0);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1,1,1,1);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -7, -1);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;

			// Passes on the lane (3 or 4) so the mud and smoke follow the landing side.
			Send_Pos = Attack_Pos;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);

			shadow.transform.renderer.enabled = false;
			Go.to (shadow.transform, 1f , new GoTweenConfig().scale(1f,false));

			Armin_Controller.SendMessage("Jump_while");
							
			Camera.main.SendMessage("GoUp");

			Manager.SendMessage("Back_shock_H");

			JumpEfect.SendMessage("Renderer_True");
			if(Item_flg == true){
				Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
				Item_flg = false;
			}
			// Recorded as 1, so a support or clear request runs Jump_Down_Support; attack_next
			// runs right away, and Jump_Down15 starts while the dust settles.
			Foward_Support_Anime = 1;
			attack_next();
			wait(0.3f,()=>{
				Collider_False();
			});

		}
	}
	
	void Jump_Down(float downPosition){
		if(!GameOver){
			// 0.075 s per z unit, and x is recentred to 0: from the landing z of -1 to 15 takes
			// 1.2 s.
			speed = (downPosition - ani.transform.position.z) * 0.075f;
			Go.to(ani.transform,speed,new GoTweenConfig().position(new Vector3(0,ani.transform.position.y,downPosition),false).onComplete(c => {
				if(downPosition == 15f){
					Foward_Support_Anime = 2;
				}else if(downPosition == 10f){
					Foward_Support_Anime = 1;
				}
				attack_next();
			}));
		}
	}

	//15downに来て次からgettingスタートの為一気に15へ
	void Jump_Down_Support(){
		if(!GameOver){
			speed = (15f - ani.transform.position.z) * 0.075f;

			// Sends the jump effect the target distance, as Jump_Down15 and Jump_Down10 do.
			JumpEfect.SendMessage("Up_Distance",15f);

			Go.to(ani.transform,speed,new GoTweenConfig().position(new Vector3(0,ani.transform.position.y,15),false).onComplete(c => {
				attack_next();
			}));
		}
	}

	void Jump_Down15(){
		if(!GameOver){
			Jump_Down(15f);
			JumpEfect.SendMessage("Up_Distance",15f);
		}
	}

	void Jump_Down10(){
		if(!GameOver){
			Jump_Down(10f);
			JumpEfect.SendMessage("Up_Distance",10f);
		}
	}
	/*----------*
	 m_punch
	 *エフェクトstart
	 *----------*/
	// パンチ　位置修正、アーミン位置算出
	void Punch_Center()
	{
		// These only store the value; it is applied at the next punch_change frame.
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
		if(!GameOver){
			StartCoroutine(PunchStart());
		}
	}
	 
	public IEnumerator PunchStart()
	{
		if(!GameOver){
			// At AnimeUp 0 the chain retreats to z 1 in 0.05 s, to 3 in 0.95 s and to 10 in 0.35
			// s; at 4 the last two take 0.75 s and 0.15 s. Punch_Down reuses punch_yieldTime, so
			// it has to run after this.
			punch_yieldTime = 0.95f - AnimeUp * 0.05f;
			yield return new WaitForSeconds(1);
			ani.AniSpriteAnimator.Play("Punch");
			
			GoTween retreat1 = Go.to (ani.transform,0.05f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1),false));
			GoTween retreat2 = Go.to (ani.transform,punch_yieldTime,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,3),false));
			GoTween retreat3 = Go.to (ani.transform,punch_yieldTime - 0.6f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,10),false));
			
			GoTweenChain chain = new GoTweenChain();
			chain.append(retreat1);
			chain.append(retreat2);
			chain.append(retreat3);
			
			chain.play();
		}
		
		
	}

	/// <summary>
	/// The parameter hides the Attack_Pos field; its value of 0, 1 or 2 comes from punch_change.
	/// </summary>
	void Punch_jimen(int Attack_Pos)
	{
		if(!GameOver){
			audio.clip = sound_hand;
			audio.Play();
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x, -6, 1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color(1,1,1,1);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x, -6, -1);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);

			// 0.25 s after impact the punch colliders close and a pending item is delivered to the
			// punched lane.
			wait (0.25f, () => {
				if(Item_flg == true){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg = false;
				}
				Collider_C.transform.collider.enabled = false;
				Collider_L.transform.collider.enabled = false;
				Collider_R.transform.collider.enabled = false;
			});
			
		}
	}

	void Punch_end()
	{
		if(!GameOver){
			// Recorded as 0 (still in front), so Punch_Down or a support row 0 takes the boss
			// back.
			Foward_Support_Anime = 0;
			attack_next();
		}
	}

	void Punch_Down()
	{
		if(!GameOver){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");

			// Runs back to z 15 in punch_yieldTime minus 0.2 s: 0.75 s at AnimeUp 0.
			Go.to(ani.transform,punch_yieldTime - 0.2f,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false).onComplete(theTween => {
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}
	/*----------*
	 m_boomeran
	 *----------*/
	// ブーメラン開始
	void Boomeran_Animetion()
	{
		if(!GameOver){
			StartCoroutine(Boomeran_Start());
		}
	}

	public IEnumerator Boomeran_Start()
	{
		// Only starts Boomeran_Motion1 after 1 s; the rest of the throw is driven by that clip's
		// frame events.
		yield return new WaitForSeconds(1);
		
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");
	}
	//ブーメランアニメーション戻り
	public IEnumerator Boomeran_AniBack()
	{
		speed = 0.45000002f;

		// The boss steps back to z 21 in 0.45 s, then returns to z 15 in 0.15 s.
		Go.to(ani.transform,speed,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,21),false));
		yield return new WaitForSeconds(speed);

		speed = 0.15f;

		ani.AniSpriteAnimator.Play("Run15");

		Go.to(ani.transform,speed,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15),false));

	}

	public IEnumerator Boomeran_Rotation()
	{
		Warning[3].SendMessage("OnSound");

		for(int i=0;i<=2;i++){
			Warning[i].transform.renderer.enabled = true;
		}

		// Each of the three flight legs takes 0.4 s at AnimeUp 0 and 0.38 s at 4.
		boomeran_yieldTime = 0.4f - AnimeUp * 0.005f;

		// The first leg flies toward the camera and grows, the second drops to y -6 for the
		// impact, and the third flies past to z -5.5.
		Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig().position(new Vector3(0f,-4f,7.5f),false).rotation(new Vector3(0f,0f,147.5f),false).scale(new Vector3(2f,2f,1f),false));

		yield return new WaitForSeconds(boomeran_yieldTime);

		Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig().position(new Vector3(0f,-6f,1f),false).rotation(new Vector3(0f,0f,180f),false).onComplete(c=> {
			Warning[3].SendMessage("OffSound");

			for(int i=0;i<=2;i++){
				Warning[i].transform.renderer.enabled = false;
			}

			// Only while Collider_Flg is true do the bottom colliders, Mud2, the smoke and an item
			// delivery take place.
			if(Collider_Flg)
			{
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				
				Send_Pos = 5;
				
				Mud2.transform.renderer.enabled = true;
				
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
				SmokeSprite.color = new Color(1,1,1,1);
				Smoke.transform.renderer.enabled = true;
				
				Mud2.SendMessage("Mud_Punishing2",Send_Pos);
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				
				wait (0.25f, () => {
					Collider_False();
					if(Item_flg == true){
						armin_pos = Armin.transform.position;
						if(armin_pos.x < 1.25 && armin_pos.x > -1.25){

							// Boomerang item lane: the centre band gives 1 or 2 at random,
							// anywhere else 0.
							Send_Pos = Random.Range (1,3);
						}else{
							Send_Pos = 0;
						}
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg = false;
					}
				});
			}
		}));

		yield return new WaitForSeconds(boomeran_yieldTime);

		// Starts once the impact leg's time has passed; at its end the boomerang is reset to the
		// boopos0 pose and the sequence moves on, recorded as 2.
		Go.to(Boomeran.transform,boomeran_yieldTime,new GoTweenConfig().position(new Vector3(0f,-8f,-5.5f),false).onComplete(c=> {
			Boomeran.SendMessage("OffSound");
			Boomeran.renderer.enabled = false;
			Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
			Boomeran.transform.rotation = Quaternion.Euler(0f,0f,70f);
			Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1f);
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}

	void Speed_Up()
	{
		// Caps AnimeUp at 4, arms the one-shot ray effect and sends the camera the new level.
		if(AnimeUp <= 3)
		{
			AnimeUp += 1;
			Ray_flg = true;
		
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}

	void Speed_Down()
	{
		if(AnimeUp > 0)
		{
			AnimeUp -= 1;

			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}

	void Clear()
	{
		// Both flags take effect at the next attack_next or attack_setup; collisions stay off from
		// here on.
		Clear_flg = true;
		Collider_Flg = false;
	}

	void Fiver_Start()
	{
		// Support is consumed by attack_setup; colliders stay off until Fiver_End.
		Support = true;
		Collider_Flg = false; 
	}

	void Fiver_End()
	{
		FiverTime = false;
		Collider_Flg = true;
		// Collisions return at once; the full entrance, fade-in included, restarts 3 s later.
		wait(3f,()=>{
			Start_Animation();
		});
	}

	void ShotBtnPush()
	{
		shotbtn_cnt++;
		// Only the third push triggers Clear; later pushes keep counting and do nothing.
		if(shotbtn_cnt == 3){
			Clear();
		}
	}

	void Item_Come()
	{
		Item_flg = true;
	}
	/*----------*
	 m_汎化メソッド
	 *----------*/
	void wait(float sec, System.Action cb) {
		// Runs cb after sec seconds of scaled time as a coroutine on this component, so the
		// callback does not run if the object is deactivated first.
		StartCoroutine(myWaitForSeconds(sec, cb));
	}
	
	IEnumerator myWaitForSeconds(float sec, System.Action cb) {
		yield return new WaitForSeconds(sec);
		if (cb != null) {
			cb();
		}
	}
	
	//だんだん明るくする
	public IEnumerator GoRGBA255( tk2dSprite sprite, float sec, System.Action cb ) {
		float aTime = 0f;
		while( aTime < sec ) {
			// aTime grows by half the frame time, so the fade runs at half speed: sec 2 spans
			// about 4 s of game time.
			aTime += Time.deltaTime / 2;
			// The loop yields only once the ratio passes 0.4, so the first 40 % passes within one
			// frame and the colour starts near 0.4 grey; the rest takes about 2.4 s with sec 2.
			// Alpha is kept.
			if(aTime/sec > 0.4f){
				sprite.color = new Color(aTime / sec,aTime / sec ,aTime / sec , sprite.color.a);
			
				yield return 0;
			}
		}
		
		if( cb != null ) {
			cb();
		}
		
		yield return 0;
	}
	//だんだん暗くする
	public IEnumerator GoRGBA40( tk2dSprite sprite, float sec, System.Action cb ) {
		float aTime = 0f;
		// Length is fixed by the 0.5 bound: about 1 s at half speed, ending near 0.5 brightness
		// with alpha kept.
		while( aTime < 0.5f ) {
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(1 - aTime, 1 - aTime ,1 - aTime, sprite.color.a);
			
			yield return 0;
		}
		
		if( cb != null ) {
			cb();
		}
		
		yield return 0;
	}
}
