/*
 * Drives a boss character through scripted attack sequences: each script is a list of method names
 * in this class, and attack_next runs them one at a time through Invoke. Every step ends by
 * calling attack_next again, from a tween's onComplete, a wait callback, a coroutine or a frame
 * event raised by the tk2d sprite animators, so the chain moves on only when the current motion
 * has finished. Steps set Foward_Support_Anime to record the pose they end in, and that index
 * picks the filler list used when a fever (Support) or clear (Clear_flg) flag interrupts the
 * chain. Punches, jumps, boomerangs and the charged attack read Armin's x position to pick a lane,
 * show Warning markers, briefly enable hit colliders, spawn mud and smoke, and may ask the Manager
 * for an item drop. Start needs ani, jumpefect and Flash supplied by the setters first, since it
 * hooks their animation events.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_35men : MonoBehaviour {
	
	//リスト変数
	Ani ani; //Ani_2Men_1.cs(人参照用）
	/// <summary>
	/// Ground shadow shown during a jump; it is scaled up while the character is in the air and
	/// hidden and reset in Jump_jimen.
	/// </summary>
	Shadow shadow; //Shadowデータ
	Ani_jump_efect jumpefect;
	/// <summary>
	/// The Flash_Big frame event of this object's animator is what ends the charged attack, through
	/// Charged_End.
	/// </summary>
	Charged_Flash Flash; //Flashスクリプト参照
	/// <summary>
	/// Effect object shown and played during Charged_Start and hidden again in Charged_End.
	/// </summary>
	Ani_Human_Efect human_efect; //斬々のEfectスクリプト参照
	
	//パラメータ
	int Attack_Num;
	/// <summary>
	/// Speed stage kept between 0 and 4 by Speed_Up and Speed_Down; most timing formulas subtract a
	/// multiple of it, so a higher stage makes moves shorter.
	/// </summary>
	int AnimeUp; //アニメのスピード段階
	/// <summary>
	/// Counts Loop_cnt frame events in Boomeran_Motion2; the third event ends the loop and resets
	/// it to 0.
	/// </summary>
	int Boomeran_Cnt; //ブーメランのループ回数
	/// <summary>
	/// 0 or 1, picked in DoublePunchStart; DoublePunch2 plays the opposite arm, so the two hits
	/// alternate sides.
	/// </summary>
	int PunchAtPos; //ダブルパンチの左右
	/// <summary>
	/// Shared tween duration, overwritten by Up, Down, Jump_Down, the support returns and
	/// Boomeran_AniBack right before each use.
	/// </summary>
	float speed;
	float speed_up;
	float jump_speed;
	float jump_yieldTime;
	/// <summary>
	/// Set by the last punch step and read again by Punch_Down or DoublePunch_Down, so the retreat
	/// speed depends on which punch ran just before it.
	/// </summary>
	float punch_yieldTime;
	float boomeran_yieldTime;
	float shadow_speed;
	float jump_change_speed;
	/// <summary>
	/// Last read position of Armin; lane choices compare its x with -1.25 and 1.25. Catch_Start
	/// uses the stored value without reading Armin again.
	/// </summary>
	Vector2 armin_pos; //アミンの座標
	Vector3 Boomeran_pos; //ブーメランの初期座標
	
	//オブジェクト
	public GameObject Manager; //Managerを入れる
	/// <summary>
	/// Receives Wire_Action when a fever filler list finishes.
	/// </summary>
	public GameObject Helper_Manager; //Helper_Managerを入れる
	/// <summary>
	/// Receives Jump_while on a jump landing, and CatchTime and CatchFlgTrue during a catch.
	/// </summary>
	public GameObject Armin_Controller; //Armin_Controllerを入れる
	/// <summary>
	/// Its x position decides the lane of punches, jump landings, side boomerangs and item drops.
	/// </summary>
	public GameObject Armin;
	
	/// <summary>
	/// Receives Up_Distance, Renderer_True and Transparent_Start messages from the jump steps and
	/// the dust frame event.
	/// </summary>
	public GameObject JumpEfect;
	
 	/*.Colliderプレイヤー.*/
	public GameObject Collider_C; //中段当たり判定用
	/// <summary>
	/// Upper hit colliders Collider_C, Collider_L and Collider_R for the center, left and right
	/// lanes; punches, jump landings and side boomerangs enable one or two of them for a short
	/// window.
	/// </summary>
	public GameObject Collider_L; //左当たり判定用
	public GameObject Collider_R; //右当たり判定用
	
	/// <summary>
	/// Bottom colliders, opened all at once by the spinning boomerang and one after another by the
	/// charged attack; Collider_False turns all six colliders off.
	/// </summary>
	public GameObject Collider_C_Bottom; //中段当たり判定用
	public GameObject Collider_L_Bottom; //左当たり判定用
	public GameObject Collider_R_Bottom; //右当たり判定用	
	
	
 	/*.エフェクト.*/
	public GameObject Mud; //泥プレハブ参照用
	/// <summary>
	/// Mud is shown at lane impacts with Mud_Punishing; Mud2 only at the spinning boomerang impact
	/// with Mud_Punishing2.
	/// </summary>
	public GameObject Mud2; //地面泥プレハブ参照用
	public GameObject Smoke; //煙プレハブ参照用
	/// <summary>
	/// Its color is reset to opaque white before every smoke burst.
	/// </summary>
	public tk2dSprite SmokeSprite;//煙のスプライト参照
	
 	/*.攻撃ボタン.*/
	public GameObject Shoot_Btn; //弾発射処理条件
	public GameObject Efect_Ray; //レイの当たり判定
	public GameObject Boomeran; //ブーメラン
	public GameObject Boomeran_R; //ブーメラン
	/// <summary>
	/// In-hand sprites shown between the Throw_OnDisp and Throw_Hidden frame events: Throw for the
	/// single and left throws, Throw_R for the right throw.
	/// </summary>
	public GameObject Throw; //投げようとしているプレハブ
	public GameObject Throw_R; //投げようとしているプレハブ
	/// <summary>
	/// Indexes 0, 1 and 2 are the left, center and right lane markers whose renderers are toggled;
	/// index 3 only receives OnSound and OffSound, so the array needs at least four entries.
	/// </summary>
	public GameObject[] Warning; //警告表示とパンチ音
       
 	/*.斬々.*/
	public tk2dSprite Ani_Human;
	/// <summary>
	/// Ani_Human, Fook and Ani_Human_Back are positioned and tweened only by Charged_Start and
	/// Charged_End.
	/// </summary>
	public GameObject Fook;
	public GameObject Ani_Human_Back;
	/// <summary>
	/// Receives OnHidden_Catch when a catch ends, through either Repeated_Plus or Cautch_Next.
	/// </summary>
	public GameObject Rrepeated_Btn; //連打ボタン
	
 	/*.サウンド.*/
	public AudioClip sound_jump;
	/// <summary>
	/// Clips are swapped into the single AudioSource before each Play; Catch_Start turns looping on
	/// for the hold sound and both catch endings turn it off.
	/// </summary>
	public AudioClip sound_fall;
	public AudioClip sound_hand;
	public AudioClip sound_come;
	public AudioClip sound_attack;
	public AudioClip soundfook;
	public AudioClip soundflash;
	public AudioClip soundcatch;
	public AudioClip soundhold;
	public AudioClip soundrelese;
	 
   	/// <summary>
   	/// Private setters filling the script references, including ani, the sprite every step moves
   	/// and animates; Start dereferences ani, jumpefect and Flash, so these must have run before it.
   	/// </summary>
   	void setAni(Ani o){ani = o;} //Ani
	void setShadow(Shadow o){shadow = o;} //Shadow
	void setAni_jump_efect(Ani_jump_efect o){jumpefect = o;} //Ani_jump_efect ジャンプ時の土煙
	void setCharged_Flash(Charged_Flash o){Flash = o;} //Chaged_Flash;
	void setAni_Human_Efect(Ani_Human_Efect o){human_efect = o;} //Ani_Human_Efect
	
	/// <summary>
	/// Hooks the three tk2d animators' frame events to this class's handlers and starts the loop;
	/// the first attack begins about 4 s later through Start_Animation.
	/// </summary>
	void Start () {
		// Sets the global time scale to normal speed, which every WaitForSeconds used by the steps
		// below depends on.
		Time.timeScale = 1;
		
		// Must exist before attack_setup first clears it.
		attack_set_array = new ArrayList(); //ArrayList()配列作っておく
		
		//AnimationEvent Sprite5
		ani.AniSpriteAnimator.AnimationEventTriggered = this.HandledAnimationEvent;
		//AnimationEvent Eeefect
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = this.EfectAnimationEvent;
		//AnimationEvent Flash
		Flash.FlashAnimator.AnimationEventTriggered = this.FlashAnimationEvent;
		Boomeran_pos = Boomeran.transform.position; //ブーメラン座標をブーメラン袋に入れておく
		// Entry point of the attack loop: Start_Animation ends by calling ani_attack.
		Start_Animation(); //Start時のアニメを動かす
	}

	/// <summary>
	/// Checked at the top of most steps and event handlers; when true they return without calling
	/// attack_next, so the chain halts.
	/// </summary>
	bool GameOver = false;
	/// <summary>
	/// Blocks Up and UpPlayer while true; Fiver_End clears it.
	/// </summary>
	bool FiverTime = false;
	/// <summary>
	/// Set by Fiver_Start; the next attack_next call swaps the running script for a filler list
	/// from attacks_no.
	/// </summary>
	bool Support = false;
	/// <summary>
	/// True while the fever filler list runs; when that list ends, attack_next sends Wire_Action
	/// instead of starting a new script.
	/// </summary>
	bool Support_Anime = false;
	/// <summary>
	/// Armed by Speed_Up; the next Ray_Cast frame event fires Efect_Ray once and disarms it.
	/// </summary>
	bool Ray_flg = false;
	/// <summary>
	/// Index 0 to 4 into attacks_no and attacks_clear, recording the pose left by the last finished
	/// step: 0 after rising, Down10 or a punch end, 1 after a jump landing or Jump_Down10, 2 after
	/// Jump_Down15, boomerangs or the charged attack, 3 after Down15 or a punch retreat, 4 after
	/// Stay.
	/// </summary>
	int Foward_Support_Anime; //モーション終了から何秒後に再生するかの時間

	//ゲーム開始ここから
	void Start_Animation() //Startアニメーション
	{
		// Brightens the sprite, waits 1 s, moves it to z = 15 over 2 s, then after one more second
		// starts the first script, so the first attack begins about 4 s after the call.
		if (GameOver != true)
		{
			ani.AniSpriteAnimator.Play("Run15");
			// The callback is empty; the brightness ramp runs alongside the moves below.
			StartCoroutine(GoRGBA255(ani.AniSprite, 2f, () => {
			}));
			
			wait(1f, () => { //wait(1f)の間に配列を作って
				//そして移動開始
				Go.to (ani.transform, 2.0f, new GoTweenConfig()
				       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f))
				       .onComplete (delegate (AbstractGoTween theTween) {
					wait (1f, () => {
						ani_attack();
					});
				}));

			});
		}
	}
	
	/// <summary>
	/// Same retreat as Clear_Animation, back to z = 43 while darkening, but without the clear
	/// message and without touching Collider_Flg.
	/// </summary>
	void FeverEnd_Animation()  //Startアニメーション
	{
		if (GameOver != true)
		{
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f,() =>
			{ //wait(1f)の間に配列を作って
				
				//そして３秒後、移動開始
				Go.to (ani.transform, 2.0f, new GoTweenConfig()
				       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43f)));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () => {
				}));
			});
		}
	}

	/// <summary>
	/// Set by Clear; the next attack_next call hands control to attack_setup, which swaps in an
	/// attacks_clear list and clears this flag.
	/// </summary>
	bool Clear_flg = false;
	/// <summary>
	/// True while the clear list runs; when it ends, attack_next plays Clear_Animation instead of
	/// starting a new script.
	/// </summary>
	bool Clear_Anime = false;
	bool Clear_Logo = false;

	void Clear_Animation()  //Startアニメーション //クリア時
	{
		if (GameOver != true)
		{
			
			// Stops any later step from enabling hit colliders during the exit.
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1f,() =>
			     {
				Go.to (ani.transform, 2.0f, new GoTweenConfig()
				       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 43f)));
				StartCoroutine(GoRGBA40(ani.AniSprite, 2f, () => {
				}));
				// Clear_moji is sent 3 s after the call: 1 s before the move plus these 2 s.
				wait(2f,() =>
				     {
					this.Manager.SendMessage("Clear_moji");
				});
			});
		}
	}
	

	void ani_attack() //あにーめーしょんかいし
	{
		if (GameOver != true)
		{
			attack_setup();
			// The fever and clear branches of attack_setup already call attack_next, which moves
			// now_attack_point past 0; this check stops the first step from being started a second
			// time.
			if (now_attack_point == 0) attack_next();
		}
	}

	bool Attack_StartFlg = false;
	/// <summary>
	/// Index of the next entry in attack_set_array; attack_next invokes the entry and then
	/// increments, and reaching Count marks the script as finished.
	/// </summary>
	public int now_attack_point; //現在の配列の置いてある位置
	/// <summary>
	/// Normal attack scripts, run one entry per attack_next call. Each string must name a
	/// parameterless method of this class because attack_next runs it through Invoke, so renaming a
	/// step method means editing these strings too.
	/// </summary>
	string[][] attacks0 = new string[][] {
		new string[] {"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","UpPlayer","Jump_Second","Jump_Down10","Charged_Animetion","DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
		new string[] {"UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
		new string[] {"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Jump_Second","Jump_Down10","Charged_Animetion","UpPlayer","Catch","Down15"},
		new string[] {"DoubleBoomeran","Stay_wait05f","DoubleBoomeran","UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Jump","Jump_Down15","Boomeran_Animetion"},
		new string[] {"UpPlayer","Jump_Second","Jump_Down15","DoubleBoomeran","Stay_wait05f","DoubleBoomeran","UpPlayer","Jump_Second","Jump_Down5","DoublePunch","DoublePunch2","DoublePunch_Down"},
		new string[] {"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Boomeran_Animetion","UpPlayer","Jump_Second","Jump_Down10","Jump_Second","Jump_Down15","Charged_Animetion"},
		new string[] {"UpPlayer","Jump","Jump_Down5","Jump_Second","Jump_Down10","Charged_Animetion","UpPlayer","Punch4","Punch4","Punch_Down","Boomeran_Animetion","Stay_wait05f"},
		new string[] {"UpPlayer","Stay_wait05f","Punch4","Punch4","Punch_Down","Boomeran_Animetion","UpPlayer","Jump","Jump_Down10","UpPlayer","Punch4","Punch_Down","Charged_Animetion"},
		new string[] {"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump","Jump_Down15","DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
		new string[] {"UpPlayer","Jump","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","Stay_wait05f","Jump_Second","Jump_Down5","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch_Down","Boomeran_Animetion"},
		new string[] {"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15","Boomeran_Animetion","Stay_wait05f"},
		new string[] {"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15","UpPlayer","Punch4","Punch4","Punch_Down","Charged_Animetion","UpPlayer","Jump","Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15","Boomeran_Animetion","Stay_wait05f"}
	};
	
	/// <summary>
	/// Fever filler lists indexed by Foward_Support_Anime; each one first returns from the recorded
	/// pose where needed, then waits about 5 s.
	/// </summary>
	string[][] attacks_no = new string[][] {
		new string[] {"Down_Support","Stay_wait5f"},
		new string[] {"Jump_Down_Support","Stay_wait5f"},
		new string[] {"Stay_wait5f"},
		new string[] {"Stay_wait5f_Down"},
		new string[] {"Stay_wait05f_bug"}//バグ対策
	};
	
	/// <summary>
	/// Clear filler lists with the same index layout as attacks_no but with 0.5 s or 0.1 s waits,
	/// so the exit starts sooner.
	/// </summary>
	string[][] attacks_clear = new string[][] {
		new string[] {"Down_Support","Stay_wait01f"},
		new string[] {"Jump_Down_Support","Stay_wait01f"},
		new string[] {"Stay_wait01f"},
		new string[] {"Stay_wait01f_Down"},
		new string[] {"Stay_wait01f_bug"}
	};
    
	/// <summary>
	/// Holds the running script as strings copied from one of the tables above; cleared at every
	/// attack_setup.
	/// </summary>
	public ArrayList attack_set_array; //まとめ記憶用の<ArrayList> 攻撃初期化開始用

	int attack_number_first; //配列の番号を憶える
	/// <summary>
	/// Keeps the previous script index so the same script is never picked twice in a row; it starts
	/// at 0, so the first pick is never script 0.
	/// </summary>
	int attack_number_second; //配列の番号を憶える
	
	void attack_setup() //配列をセットする
	{
		if (GameOver != true)
		{
			// Resetting here lets ani_attack and attack_next test now_attack_point against a fresh
			// list.
			attack_set_array.Clear(); //攻撃配列記憶用を0に
			now_attack_point=0; //現在の場所を初期化
			if(Clear_flg == false)
			{//クリアフラグが立っていなかったら、攻撃をする
				if(Support == false)
				{//サポートが入っていなかったら、攻撃さする
					// Speed_Up and Speed_Down keep AnimeUp at 0 or above, so this test passes.
					if(AnimeUp>=0)
					{
						// Random.Range with int bounds excludes the upper bound, giving 0 to 11
						// for the twelve scripts; the loop redraws until the index differs from
						// the last one, which ends because more than one script exists.
						attack_number_first = Random.Range(0, attacks0.Length);
						while (attack_number_first == attack_number_second)
						{
							attack_number_first = Random.Range(0, attacks0.Length);
						}
						
						attack_number_second = attack_number_first;
						
						foreach (string atk_name in attacks0[attack_number_first])
						{//配列の番号を参照して配列の中を、一つずつチェックしていく
							attack_set_array.Add(atk_name);//ArrayListに登録
						}
					}
				}
				else
				{//フィーバーの時
					// Clearing Support first makes the attack_next call below take its normal
					// branch and start the filler list instead of coming back here.
					Support = false;
					Support_Anime = true;
					Debug.Log(Foward_Support_Anime);
					// The filler follows the pose the interrupted step recorded; for example a
					// jump landing sets 1, giving Jump_Down_Support then Stay_wait5f.
					foreach (string atk_name in attacks_no[Foward_Support_Anime])
					{//配列の番号を参照して配列の中を、一つずつチェックしていく
						attack_set_array.Add(atk_name);//ArrayListに登録
					}
					attack_next(); //配列リストにある番号の次のATTACKを再生する
					return; //return終了しないと配列が重なり、バグる。
				}
			}
			else//クリアフラグが立っていた時
			{
				// Same pattern as the fever branch: the flag is cleared before attack_next so that
				// it runs the list rather than re-entering attack_setup.
				Clear_flg = false;
				Clear_Anime = true;
				foreach (string atk_name in attacks_clear[Foward_Support_Anime])
				{//配列の番号を参照して配列の中を、一つずつチェックしていく
					attack_set_array.Add(atk_name);//ArrayListに登録
				}
				attack_next(); //配列リストにある番号の次のATTACKを再生する
				return; //return終了しないと配列が重なり、バグる。
			}
		}
	}


	/// <summary>
	/// Central dispatcher called at the end of every step. With no pending flags it runs the next
	/// name in the script; at the end of a normal script it builds a new one through ani_attack,
	/// ends a fever list with Wire_Action, or ends a clear list with Clear_Animation.
	/// </summary>
	void attack_next() //配列にある、名前のメソッドを実行する後に、こいつを常に呼ぶことによって、再生と同時に配列を一つ進める
	{
		if (GameOver != true)
		{
			if(Clear_flg == false)
			{
				//フィーバー時以外
				if(Support == false)
				{
					// Reaching Count means the last step has already finished, since each step
					// calls attack_next only once it is done.
					if(now_attack_point == attack_set_array.Count)
					{//最後だったら、解析しない
						if(Clear_Anime != true)
						{
							//フィーバー時以外
							if(Support_Anime != true)
							{
								ani_attack(); //終わったら攻撃開始様子に戻る
							}
							else
							{
								//これは、フィーバー後にフィーバーが起ってしまうので、ここでStop
								this.Helper_Manager.SendMessage("Wire_Action");
								// No ani_attack here, so the loop stops after the fever list until
								// something restarts it, such as Fiver_End calling
								// Start_Animation.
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
						// Invoke runs the named method on this component; the pointer is advanced
						// right after scheduling, so a step that calls attack_next later already
						// sees the next index.
						string methodName = (string)attack_set_array[now_attack_point]; //名前にATTACKNEXTにあるstringで帰ってくる配列リスト位置のメソッド名
						Invoke(methodName, 0);//そのメソッドをInvoke
						now_attack_point ++; //現在の場所をプラス１
					}
				}
				else
				{
					//フィーバー時
					attack_setup();
				}
			}
			else
			{//クリアフラグが立っているとき
				// Clear takes priority over fever, because attack_setup also tests Clear_flg
				// before Support.
				attack_setup();
				return;
			}
		}
	}
	

	/// <summary>
	/// Turns off all six hit colliders; called a short time after a hit window opens to close it.
	/// </summary>
	void Collider_False() //死んだ時の当たりを連動
	{
		Collider_C_Bottom.collider.enabled = false;
		Collider_L_Bottom.collider.enabled = false;
		Collider_R_Bottom.collider.enabled = false;

		Collider_C.collider.enabled = false;
		Collider_L.collider.enabled = false;
		Collider_R.collider.enabled = false;
	}

	/// <summary>
	/// Cleared by Clear and Fiver_Start and set again by Fiver_End; each collider enable checks it
	/// while the disables do not, so clearing it stops new hits but still lets open windows close.
	/// </summary>
	bool Collider_Flg = true;

	/// <summary>
	/// Tweens the character forward to z = upkyori, then records pose 0 and continues the script.
	/// Duration is (z - upkyori) × 0.023076924 / (1.5 + 0.25 × AnimeUp): from z = 15 to 2 that is
	/// 0.3 / 1.5 = 0.2 s at stage 0 and 0.3 / 2.5 = 0.12 s at stage 4.
	/// </summary>
	void Up(float upkyori) //上昇処理いち
	{
		if (GameOver != true && FiverTime != true)
		{
			speed_up = AnimeUp * 0.25f + 1.5f;
			speed = (ani.transform.position.z - upkyori) * 0.023076924f / speed_up; //上昇スピード
			Go.to (ani.transform, speed, new GoTweenConfig()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, upkyori)) //upkyoriにある数字まで移動する
				.onComplete (delegate (AbstractGoTween theTween) {
					Foward_Support_Anime = 0;
					attack_next (); //リストを見て再生
				})
			);
		}
	}
	
	/// <summary>
	/// Only plays the approach sound and a run clip; the clip's Up_Start or Up_Start_Stay frame
	/// event calls Up(2), which is what advances the script. Run_Up is used at z 15 or farther,
	/// Run_Stay otherwise.
	/// </summary>
	void UpPlayer() //上昇処理に二つ目
	{
		if (GameOver != true && FiverTime != true)
		{
			audio.clip = sound_come; //ここにもなる音
			audio.Play();
			if(ani.transform.position.z >= 15f)
			{//今いる場所が１５だったら５にアニメーションが移動する
				ani.AniSpriteAnimator.Play ("Run_Up");
			}
			else
			{
				ani.AniSpriteAnimator.Play ("Run_Stay");
			}
		}
	}

	/// <summary>
	/// Tweens back to downPosition in (downPosition - z) / 13 seconds; from z = 0.1 after a catch,
	/// Down10 takes about 0.76 s and Down15 about 1.15 s. Only 15 and 10 record a pose; other
	/// targets leave Foward_Support_Anime as it was.
	/// </summary>
	void Down(float downPosition) //下降処理
	{
		if (GameOver != true)
		{
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			Go.to (ani.transform, speed, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, downPosition))
			       .onComplete (delegate (AbstractGoTween theTween) {

				if(downPosition == 15)
				{
					Foward_Support_Anime = 3; //3ならStay.wait5f_Downの番号を示す
				}
				else if(downPosition == 10)
				{					
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}
	
	/// <summary>
	/// Fever and clear filler for pose 0: runs back to z = 15 at the same 1/13 s per unit as Down,
	/// so from z = 2 it takes 1 s, and records no pose.
	/// </summary>
	void Down_Support() //下降処理
	{
		if (GameOver != true)
		{
			speed = (15f - ani.transform.position.z) * 0.07692308f;
			ani.AniSpriteAnimator.Play ("Run_Back");
			Go.to (ani.transform, speed, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f))
			       .onComplete (delegate (AbstractGoTween theTween) {
				
				attack_next();
			}));
		}
	}

	/// <summary>
	/// Records pose 3 on arrival through Down.
	/// </summary>
	void Down15() //下降処理
	{
		if (GameOver != true)
		{
			Down (15f);
			ani.AniSpriteAnimator.Play ("Run_Back");
		}
	}
	/// <summary>
	/// Records pose 0 on arrival through Down.
	/// </summary>
	void Down10() //下降処理
	{
		if (GameOver != true)
		{
			Down (10f);
			ani.AniSpriteAnimator.Play ("Run5");
		}
	}
	
	
	/// <summary>
	/// Holds position for wait_num seconds, playing Run15 only when z is exactly 15 and Run5
	/// otherwise, then records pose 4 and continues.
	/// </summary>
	void Stay(float wait_num) //そのまま棒立ち状態で待機、何秒後にStayという処理
	{
		if (GameOver != true)
		{
			if(ani.transform.position.z== 15f)
			{
				ani.AniSpriteAnimator.Play ("Run15");
			}
			else
			{
				ani.AniSpriteAnimator.Play ("Run5");
			}
			wait (wait_num, delegate {
				Foward_Support_Anime = 4; //リスト番号
				attack_next(); //攻撃雰囲気停止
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
	/// Stay replays Run15 or Run5 right after this, chosen by z.
	/// </summary>
	void Stay_wait5f()
	{
		ani.AniSpriteAnimator.Play ("Run15");
		Stay(5f);
	}

	
	void Stay_wait5f_Down()
	{
		Stay(5f);
	}

	/// <summary>
	/// Waits 0.5 s after forcing Run15.
	/// </summary>
	void Stay_wait01f()
	{
		ani.AniSpriteAnimator.Play ("Run15");
		Stay(0.5f);
	}

	void Stay_wait01f_Down()
	{
		Stay(0.5f);
	}

	/// <summary>
	/// Clear filler for pose 4: drifts to z = 15.1 over 0.1 s, then records pose 2 and continues
	/// without changing the animation clip.
	/// </summary>
	void Stay_wait01f_bug()
	{
		Go.to (ani.transform, 0.1f, new GoTweenConfig()
		       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f)));
		wait (0.1f, delegate {
			Foward_Support_Anime = 2; //リスト番号
			attack_next(); //攻撃雰囲気停止
		});
	}

	/// <summary>
	/// Fever filler for pose 4: the same drift to z = 15.1, stretched over 5 s, then pose 2 and the
	/// next entry.
	/// </summary>
	void Stay_wait05f_bug()
	{
		Go.to (ani.transform, 5f, new GoTweenConfig()
		       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15.1f)));
		wait (5f, delegate {
			Foward_Support_Anime = 2; //リスト番号
			attack_next(); //攻撃雰囲気停止
		});
	}

	/// <summary>
	/// Frame-event router for the main sprite animator, hooked in Start. It branches on the clip
	/// name and then on the frame's eventInfo string, so an event acts only when both its clip and
	/// its label match a case here; UpPlayer, the punches and the boomerangs advance only through
	/// these events.
	/// </summary>
	void HandledAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip,int frameNo){
		if(GameOver != true)
		{
			if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Up_Start")
				{
					Up (2f);
				}
			
				if(frame.eventInfo == "Up_Start_Stay")
				{
					ani.AniSpriteAnimator.Play ("Run5"); //5fと15fで変更させる
					Up (2f);
				}

				// Ray_flg makes this fire once per Speed_Up call rather than on every Ray_Cast
				// frame.
				if(frame.eventInfo == "Ray_Cast" && Ray_flg == true)
				{
					Efect_Ray.SendMessage("EfectRay_Enabled_True"); //レイの照射場所スタート
					Ray_flg = false;
				}

				if(frame.eventInfo == "Shock_H0")
				{
					this.Manager.SendMessage("Back_shock_once");
				}
				
				if(frame.eventInfo == "Shock_H1")
				{
					this.Manager.SendMessage("Back_shock_once");
				}

				if(frame.eventInfo == "Sound0")
				{
					this.Manager.SendMessage("Sound_PlayAshi");
				}
			}
			
			// First half of a single punch: Punch_diverging picks the lane from Armin's x and
			// lights its marker, then punch_change hides the markers and plays the strike clip for
			// that lane.
			if (clip.name == "Punch" || clip.name == "Punch2" || clip.name == "Punch3" || clip.name == "Punch4")
			{//攻撃時の場所決定
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Punch_diverging")
				{
					armin_pos = Armin.transform.position; //アミン_コントローラー取ってきて
					
					Warning[3].SendMessage("OnSound"); //パンチの音鳴らす
					// Lane test: -1.25 < x < 1.25 is center (0, Warning[1]), x < -1.25 is left (1,
					// Warning[0]), x of 1.25 or more is right (2, Warning[2]); for example x = -2
					// gives lane 1.
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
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
				
				if(frame.eventInfo == "punch_change")
				{
					Warning[3].SendMessage("OffSound"); //パンチの音止める
					
					// Hides the three lane markers before striking; index 3 is the sound object
					// and is left out.
					for(var i = 0; i <= 2; i++)
					{
						Warning[i].transform.renderer.enabled = false;
					}
					
				
					// A center strike picks its clip from Camera_Pos: 0 plays Punch_C, 1 plays
					// Punch_R and 2 plays Punch_L; the side lanes ignore the camera.
					if(Attack_Pos == 0)
					{
						if(Camera_Pos == 0)//カメラが真ん中の状態で、パンチを打とうとすると起こる現象
						{
							ani.AniSpriteAnimator.Play ("Punch_C");
						}
						else if(Camera_Pos == 1)//カメラが左の時のパンチ
						{
							ani.AniSpriteAnimator.Play ("Punch_R");
						}
						else if(Camera_Pos == 2)//カメラが右の時のパンチ
						{
							ani.AniSpriteAnimator.Play ("Punch_L");
						}
						
												
						// The collider stays on until the 0.25 s callback in Punch_jimen turns the
						// upper colliders off.
						if(Collider_Flg == true)
						{
							Collider_C.collider.enabled = true;
						}
						Punch_jimen(0); //音と土を鳴らす
					}
					else if(Attack_Pos == 1)
					{
						ani.AniSpriteAnimator.Play ("Punch_L");
						if(Collider_Flg == true)
						{
							Collider_L.collider.enabled = true;
						}
						Punch_jimen(1); //音と土を鳴らす
					}
					else if(Attack_Pos == 2)
					{
						ani.AniSpriteAnimator.Play ("Punch_R");
						if(Collider_Flg == true)
						{
							Collider_R.collider.enabled = true;
						}
						Punch_jimen(2); //音と土を鳴らす
					}
				}
			}

			// Strike and return clips: punch_back starts the return clip and punch_end resumes the
			// script with pose 0.
			if(clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);

				if(frame.eventInfo == "Back_shock_once")
				{
					this.Manager.SendMessage("Back_shock_once");
				}
				
				if(frame.eventInfo == "punch_back")
				{
					ani.AniSpriteAnimator.Play ("Punch_Back");
				}
				
				if(frame.eventInfo == "punch_end")
				{
					Punch_end();
				}

			}

			// Double punch arms: the same lane choice as the single punch, then punch_change plays
			// the R or L arm variant for that lane.
			if(clip.name == "Double_RPunch" || clip.name == "Double_LPunch" || clip.name == "Double_RPunch2" || clip.name == "Double_LPunch2")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Punch_diverging")
				{
					armin_pos = Armin.transform.position; //アミン_コントローラー取ってきて
					
					Warning[3].SendMessage("OnSound"); //パンチの音鳴らす
					if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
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
				
				if(frame.eventInfo == "punch_change")
				{
					Warning[3].SendMessage("OffSound"); //パンチの音止める
					
					for(var i = 0; i <= 2; i++)
					{
						Warning[i].transform.renderer.enabled = false;
					}

					if(clip.name == "Double_RPunch" || clip.name == "Double_RPunch2")
					{
						// Same camera mapping as the single punch, using this arm's own clip
						// names.
						if(Attack_Pos == 0)
						{
							if(Camera_Pos == 0)//カメラが真ん中の状態で、パンチを打とうとすると起こる現象
							{
								ani.AniSpriteAnimator.Play ("Double_RPunch_C");
							}
							else if(Camera_Pos == 1)//カメラが左の時のパンチ
							{
								ani.AniSpriteAnimator.Play ("Double_RPunch_R");
							}
							else if(Camera_Pos == 2)//カメラが右の時のパンチ
							{
								ani.AniSpriteAnimator.Play ("Double_RPunch_L");
							}

						
							if(Collider_Flg == true)
							{
								Collider_C.collider.enabled = true;
							}
							Punch_jimen(0); //音と土を鳴らす
						}
						else if(Attack_Pos == 1)
						{
							ani.AniSpriteAnimator.Play ("Double_RPunch_L");
							if(Collider_Flg == true)
							{
								Collider_L.collider.enabled = true;
							}
							Punch_jimen(1); //音と土を鳴らす
						}
						else if(Attack_Pos == 2)
						{
							ani.AniSpriteAnimator.Play ("Double_RPunch_R");
							if(Collider_Flg == true)
							{
								Collider_R.collider.enabled = true;
							}
							Punch_jimen(2); //音と土を鳴らす
						}
					}
					
					if(clip.name == "Double_LPunch" || clip.name == "Double_LPunch2")
					{
						if(Attack_Pos == 0)
						{
							if(Camera_Pos == 0)//カメラが真ん中の状態で、パンチを打とうとすると起こる現象
							{
								ani.AniSpriteAnimator.Play ("Double_LPunch_C");
							}
							else if(Camera_Pos == 1)//カメラが左の時のパンチ
							{
								ani.AniSpriteAnimator.Play ("Double_LPunch_R");
							}
							else if(Camera_Pos == 2)//カメラが右の時のパンチ
							{
								ani.AniSpriteAnimator.Play ("Double_LPunch_L");
							}
							
							
							if(Collider_Flg == true)
							{
								Collider_C.collider.enabled = true;
							}
							Punch_jimen(0); //音と土を鳴らす
						}
						else if(Attack_Pos == 1)
						{
							ani.AniSpriteAnimator.Play ("Double_LPunch_L");
							if(Collider_Flg == true)
							{
								Collider_L.collider.enabled = true;
							}
							Punch_jimen(1); //音と土を鳴らす
						}
						else if(Attack_Pos == 2)
						{
							ani.AniSpriteAnimator.Play ("Double_LPunch_R");
							if(Collider_Flg == true)
							{
								Collider_R.collider.enabled = true;
							}
							Punch_jimen(2); //音と土を鳴らす
						}
					}
				}
			}

			// punch_back picks the return clip by arm: the three Double_LPunch strikes return
			// through DoublePunch_L_Back, every other clip here through DoublePunch_R_Back.
			if(clip.name == "Double_RPunch_C" || clip.name == "Double_RPunch_L" || clip.name == "Double_RPunch_R" || clip.name == "DoublePunch_R_Back" || clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R" || clip.name == "DoublePunch_L_Back")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Back_shock_once")
				{
					this.Manager.SendMessage("Back_shock_once");
				}
				
				if(frame.eventInfo == "punch_back") //戻りモーション開始
				{
					if(clip.name == "Double_LPunch_C" || clip.name == "Double_LPunch_L" || clip.name == "Double_LPunch_R")
					{
						ani.AniSpriteAnimator.Play ("DoublePunch_L_Back");
					}
					else
					{
						ani.AniSpriteAnimator.Play ("DoublePunch_R_Back");
					}
				}
				
				if(frame.eventInfo == "punch_end")
				{
					Punch_end();
				}
				
			}
			
			//ブーメランモーション

			if(clip.name == "Boomeran_Motion1")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				// Switches to the throwing loop and shows the boomerang held in hand.
				if(frame.eventInfo == "Go_Motion2")
				{
					ani.AniSpriteAnimator.Play("Boomeran_Motion2"); //次のアニメ　ブーメラン投球中
					Boomeran.transform.renderer.enabled = true; //ブーメランだすのでここからコライダーON状態で稼働だからここから
					Boomeran.SendMessage("OnSound"); //ブーメラン音出る
				}
			}

			if(clip.name == "Boomeran_Motion2")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				// Each boopos label puts the held boomerang at a fixed point so it follows the
				// hand frame by frame.
				if(frame.eventInfo == "boopos0")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
				}
				if(frame.eventInfo == "boopos1")
				{
					Boomeran.transform.position = new Vector3(-1.0f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos2")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos3")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14f);
				}
				if(frame.eventInfo == "boopos4")
				{ 
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14f);
				}
				if(frame.eventInfo == "boopos5")
				{ 
					Boomeran.transform.position = new Vector3(-1.05f,-1.30f,14f);
				}
				
				// Counts loops: at counts 0 and 1 it increments, and on the third event it plays
				// Boomeran_Motion3 and resets the count and the boomerang's position, roll and
				// scale for the throw.
				if(frame.eventInfo == "Loop_cnt")
				{ 
					if(Boomeran_Cnt < 2)
					{
						Boomeran_Cnt ++;
					}
					else
					{
						//ここでまたループは終わる
						ani.AniSpriteAnimator.Play("Boomeran_Motion3"); //ブーメランしまうモーション
						Boomeran_Cnt = 0;
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3(0f,-2f,14f);
						Boomeran.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,115f));
						Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
					}
				}
			}

			if(clip.name == "Boomeran_Motion3")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Throw_OnDisp")
				{
					Throw.transform.renderer.enabled = true;
					
				}
				
				// Launch point: the in-hand sprite hides, the thrown boomerang appears, and
				// Boomeran_Rotation and Boomeran_AniBack start together; the rotation coroutine is
				// what resumes the script.
				if(frame.eventInfo == "Throw_Hidden")
				{
					//ここにブーメラン出して車回し
					Boomeran.SendMessage("OnSound2"); //投げの音出る
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					StartCoroutine(Boomeran_Rotation()); //プレハブのブーメラン回転開始
					StartCoroutine(Boomeran_AniBack()); //プレハブのブーメラン回転開始
				}
			}
			// Side throws: the L or R event label picks which boomerang object is shown and which
			// M2 clip follows.
			if(clip.name == "DoubleBoomeran_L-M1" || clip.name == "DoubleBoomeran_R-M1")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "Go_MotionL2")
				{
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M2");//次のアニメ　ブーメラン投球中
					Boomeran.transform.renderer.enabled = true; //ブーメランだすのでここからコライダーON状態で稼働だからここから
					Boomeran.SendMessage("OnSound"); //ブーメラン音出る
				}
				if(frame.eventInfo == "Go_MotionR2")
				{
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2"); //次のアニメ　ブーメラン投球中
					Boomeran_R.transform.renderer.enabled = true; //ブーメランだすのでここからコライダーON状態で稼働だからここから
					// The sound is sent to Boomeran for both sides; Boomeran_R only has its
					// renderer turned on here.
					Boomeran.SendMessage("OnSound"); //ブーメラン音出る
				}
			}
			
			if(clip.name == "DoubleBoomeran_L-M2")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "boopos0")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
				}
				if(frame.eventInfo == "boopos1")
				{
					Boomeran.transform.position = new Vector3(-1.0f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos2")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos3")
				{
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14f);
				}
				if(frame.eventInfo == "boopos4")
				{ 
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14f);
				}
				if(frame.eventInfo == "boopos5")
				{ 
					Boomeran.transform.position = new Vector3(-1.05f,-1.30f,14f);
				}
				
				if(frame.eventInfo == "Go_MotionL3")
				{ 
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3"); //ブーメランしまうモーション
					Boomeran.transform.renderer.enabled = false;
					Boomeran.transform.position = new Vector3(0f,-2f,14f);
					Boomeran.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,115f));
					Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1f);
				}
			}
			
			// Mirror of the left table with positive x, moving Boomeran_R instead.
			if(clip.name == "DoubleBoomeran_R-M2")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				if(frame.eventInfo == "boopos0")
				{
					Boomeran_R.transform.position = new Vector3(1.05f,-0.19f,14f);
				}
				if(frame.eventInfo == "boopos1")
				{
					Boomeran_R.transform.position = new Vector3(1.0f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos2")
				{
					Boomeran_R.transform.position = new Vector3(1.05f,-1.25f,14f);
				}
				if(frame.eventInfo == "boopos3")
				{
					Boomeran_R.transform.position = new Vector3(1.05f,-0.85f,14f);
				}
				if(frame.eventInfo == "boopos4")
				{ 
					Boomeran_R.transform.position = new Vector3(1.05f,-1.35f,14f);
				}
				if(frame.eventInfo == "boopos5")
				{ 
					Boomeran_R.transform.position = new Vector3(1.05f,-1.30f,14f);
				}
				
				
				// Resets Boomeran_R with a 255° roll instead of the 115° used for the left one.
				if(frame.eventInfo == "Go_MotionR3")
				{ 
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3"); //ブーメランしまうモーション
					Boomeran_R.transform.renderer.enabled = false;
					Boomeran_R.transform.position = new Vector3(0f,-2f,14f);
					Boomeran_R.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,255f));
					Boomeran_R.transform.localScale = new Vector3(1.5f,1.5f,1f);
				}
			}

			if(clip.name == "DoubleBoomeran_R-M3" || clip.name == "DoubleBoomeran_L-M3")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				
				// BoomeranAtPos decides which of Throw or Throw_R shows, matching the side of the
				// throw.
				if(frame.eventInfo == "Throw_OnDisp")
				{
					if(BoomeranAtPos == 0)
					{
						Throw.transform.renderer.enabled = true;
					}
					else
					{
						Throw_R.transform.renderer.enabled = true;
					}
					
				}
				
				if(frame.eventInfo == "Throw_Hidden")
				{
					
					Boomeran.SendMessage("OnSound2"); //投げの音出る
					
					// Launches the side boomerang whose coroutine resumes the script;
					// Boomeran_AniBack runs alongside it.
					if(BoomeranAtPos == 0)
					{
						Throw.transform.renderer.enabled = false;
						Boomeran.transform.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_L()); //プレハブのブーメラン回転開始
					}
					else
					{
						Throw_R.transform.renderer.enabled = false;
						Boomeran_R.transform.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_R()); //プレハブのブーメラン回転開始
					}
					
					
					StartCoroutine(Boomeran_AniBack()); //プレハブのブーメラン回転開始
				}
			}
		}
	}

	/// <summary>
	/// Handles frame events from the jump dust animator: on Jump_Stand the main sprite stops and
	/// plays Jump_Stand, and the dust is told to fade.
	/// </summary>
	void EfectAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip,int frameNo)
	{
		if(GameOver != true)
		{
			if(clip.name == "Jump_Efect")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Jump_Stand")
				{
					ani.AniSpriteAnimator.Stop(); //斬々動きとまって
					ani.AniSpriteAnimator.Play("Jump_Stand"); //ボイン
					JumpEfect.SendMessage("Transparent_Start"); //着地時、土煙をスケールアップさせ、Alphaを０にさせる
				}
			}
		}
	}
	
	/// <summary>
	/// Starts JumpStart; the script continues only when the landing reaches Jump_jimen.
	/// </summary>
	void Jump() //ジャンプ
	{
		if (GameOver != true)
		{
			StartCoroutine (JumpStart ());
		}
	}
	
	/// <summary>
	/// Full jump: a 0.2 s pause, a forward hop of +6 in z, a crouch to y = -4, a rise to y = 20,
	/// then a landing aimed at Armin's side. At stage 0 the hop takes 0.2 s; at stage 4
	/// jump_yieldTime is 0, so the hop is instant.
	/// </summary>
	IEnumerator JumpStart() {
		if (GameOver != true)
		{
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.2f);
			Go.to (ani.transform, jump_yieldTime, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, ani.transform.position.z + 6))//ジャンプ前に飛ばす
			       );
			
			yield return new WaitForSeconds (jump_yieldTime);//wait(n秒)  ｎ秒後に起動
			audio.clip = sound_jump; //ジャンプ音
			audio.Play();
			
			ani.AniSpriteAnimator.Play ("Jump_Before"); //走りモーションジャンプ前
		
			// Time budget: at stage 0, 0.5 s is split into 0.5 / 26 × 2 ≈ 0.038 s of crouch and ≈
			// 0.462 s of rise; at stage 4, 0.4 s splits into ≈ 0.031 s and ≈ 0.369 s.
			jump_speed = 0.5f - AnimeUp * 0.025f;
		
			jump_change_speed = jump_speed / 26f * 2;  //ジャンプ画射程
		
			jump_speed = jump_speed - jump_change_speed;

			Go.to (ani.transform, jump_change_speed, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, - 4, ani.transform.position.z))
			       .onComplete (delegate (AbstractGoTween theTween) {
				//ここでスタートの座標ジャンプ始まり
				ani.AniSpriteAnimator.Play ("Jump_Start");
			}));

			yield return new WaitForSeconds (jump_change_speed);
			Go.to (ani.transform, jump_speed, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, 20f, ani.transform.position.z))
			       .onComplete (delegate (AbstractGoTween theTween) {
				//着地音鳴らしておく
				audio.clip = sound_fall;
				audio.Play();
			
				armin_pos = Armin.transform.position; //アミン_コントローラー取ってきて
				
				// Landing side: a centered Armin gets 3 or 4 at random, since the upper bound of
				// Random.Range is excluded; x < -1.25 gives 4 (left), x of 1.25 or more gives 3
				// (right).
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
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
				
				// The shadow grows 3.5 times over 0.5 s at stage 0 down to 0.3 s at stage 4.
				shadow_speed = 0.5f - AnimeUp * 0.05f;
				
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed,shadow.transform.lossyScale * 3.5f);
				
				Warning[3].SendMessage("OnSound"); //パンチの音鳴らす
				
				if(Attack_Pos == 3) //出てくる場所左右
				{
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);			
					// Moves the character above the chosen side at y = 15, z = -1, ready to fall.
					ani.transform.position = new Vector3(1f,15f,-1f); //Animeの現在地を移動させる
				}
				else if(Attack_Pos == 4)
				{
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f); //Animeの現在地を移動させる
				}
					
					// The fall starts after 0.6 s at stage 0, down to 0.3 s at stage 4.
					jump_yieldTime = 0.6f - AnimeUp * 0.075f;
				
					wait (jump_yieldTime, delegate  {
						anim_fall();
					});
			}));
			yield return 0;
		}
	}

	/// <summary>
	/// Same rise and landing as Jump, but with a 0.1 s lead and without the forward hop or the
	/// Jump_Before clip.
	/// </summary>
	void Jump_Second() //ジャンプ
	{
		if (GameOver != true)
		{
			StartCoroutine (JumpStart_Second()); //元に戻し
		}
	}
	
	IEnumerator JumpStart_Second() {
		if (GameOver != true)
		{
			jump_yieldTime = 0.2f - AnimeUp * 0.05f;
			yield return new WaitForSeconds (0.1f);

			jump_speed = 0.5f - AnimeUp * 0.025f;
			
			jump_change_speed = jump_speed / 26f * 2;  //ジャンプ画射程
			
			jump_speed = jump_speed - jump_change_speed;
			
			audio.clip = sound_jump; //ジャンプ音
			audio.Play();
			Go.to (ani.transform, jump_change_speed, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, - 4, ani.transform.position.z))
			       .onComplete (delegate (AbstractGoTween theTween) {
				//ここでスタートの座標ジャンプ始まり
				ani.AniSpriteAnimator.Play ("Jump_Start");
			}));
			
			yield return new WaitForSeconds (jump_change_speed);
			Go.to (ani.transform, jump_speed, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, 20f, ani.transform.position.z))
			       .onComplete (delegate (AbstractGoTween theTween) {
				//着地音鳴らしておく
				audio.clip = sound_fall;
				audio.Play();
				
				armin_pos = Armin.transform.position; //アミン_コントローラー取ってきて
				
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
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
				
				shadow_speed = 0.5f - AnimeUp * 0.05f;
				
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed,shadow.transform.lossyScale * 3.5f);
				
				Warning[3].SendMessage("OnSound"); //パンチの音鳴らす
				
				if(Attack_Pos == 3) //出てくる場所左右
				{
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(1f,shadow.transform.position.y,shadow.transform.position.z);			
					ani.transform.position = new Vector3(1f,15f,-1f); //Animeの現在地を移動させる
				}
				else if(Attack_Pos == 4)
				{
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					shadow.transform.position = new Vector3(-1f,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1f,15f,-1f); //Animeの現在地を移動させる
				}
				
				jump_yieldTime = 0.6f - AnimeUp * 0.075f;
				
				wait (jump_yieldTime, delegate  {
					anim_fall();
				});
			}));
			yield return 0;
		}
	}

	/// <summary>
	/// Lane code forwarded to mud, smoke and item drops: 0 to 2 for lanes, 3 or 4 for jump sides, 5
	/// for the spinning boomerang; drops after a catch, boomerang or charged attack use 0 for an
	/// off-center Armin and 1 or 2 at random for a centered one.
	/// </summary>
	int Send_Pos = 0; //どこにブーストを飛ばすかの処理
	/// <summary>
	/// Hides the markers, then drops to y = -6 in 0.2 s. After landing, dust and the script resume
	/// come 0.05 s later and the two colliders open at 0.245 s; Jump_jimen closes them 0.3 s after
	/// it runs, at 0.35 s, so the hit window is about 0.105 s.
	/// </summary>
	void anim_fall()
	{
		if(GameOver != true)
		{
			Warning[3].SendMessage("OffSound"); //パンチの音止める
			
			for(var i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = false;
			}
			
			ani.AniSpriteAnimator.Play ("Jump_Foot1"); //足を踏み抜くモーション
			
			Go.to (ani.transform, 0.2f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, -6f, ani.transform.position.z))
			       .onComplete (delegate (AbstractGoTween theTween) {
				ani.AniSpriteAnimator.Play ("Jump_Foot2");
				
				wait (0.05f, delegate  {
					Jump_jimen(); //音と、土霧を後から遅延させる。
				});

				wait (0.245f, delegate  {
					// Side 3 hits center and right, side 4 center and left, matching the markers
					// lit before the fall.
					if(Attack_Pos == 3)
					{
						if(Collider_Flg == true)
						{
							Collider_C.collider.enabled = true;
							Collider_R.collider.enabled = true;
						}
					}
					
					if(Attack_Pos == 4)
					{
						if(Collider_Flg == true)
						{
							Collider_C.collider.enabled = true;
							Collider_L.collider.enabled = true;
						}
					}
				});

				}));
		}
	}

	/// <summary>
	/// Landing impact: resets and shows mud and smoke at y = -7, passes the side to them, hides and
	/// resets the shadow, sends shake messages to Armin_Controller, the camera and the Manager, and
	/// drops an item if one is pending.
	/// </summary>
	void Jump_jimen() //泥と煙を鳴らす
	{
		if(GameOver != true)
		{
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7f,0f);

			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,-1f);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;

			Send_Pos = Attack_Pos;

			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo(1f,1f);//大きさ1で元にもどしておく
			
			Armin_Controller.SendMessage("Jump_while");
			Camera.main.SendMessage("GoUp");
			this.Manager.SendMessage("Back_shock_H");
			
			JumpEfect.SendMessage("Renderer_True");
			
			// Item_flg allows one drop per Item_Come; Bulet_gold switches the message to
			// Bullet_Lift_Came2 once ShotBtnPush has counted three presses.
			if(Item_flg == true)
			{
				if(Bulet_gold != true)
				{
					this.Manager.SendMessage("Bullet_Lift_Came", Send_Pos); //ブーストを左か右に出す
					Item_flg = false;
				}
				else
				{
					this.Manager.SendMessage("Bullet_Lift_Came2", Send_Pos); //ブーストを左か右に出す
					Item_flg = false;
				}
			}

			// The script resumes here, before the hit window closes, so the next step can start
			// while the landing colliders are still on.
			Foward_Support_Anime = 1;
			attack_next(); //処理停止中のattack_nextを再生
			wait (0.3f, delegate {
				Collider_False();
			});
		}
	}
	
	/// <summary>
	/// Returns to x = 0 and z = downPosition at 0.075 s per unit; from the landing z of -1 that is
	/// 1.2 s to z = 15, 0.825 s to 10 and 0.45 s to 5. Only 15 and 10 record a pose.
	/// </summary>
	void Jump_Down(float downPosition) //下降処理
	{
		if (GameOver != true)
		{
			speed = (downPosition - ani.transform.position.z) * 0.075f;
			
			Go.to (ani.transform, speed, new GoTweenConfig()
				.position (new Vector3 (0f, ani.transform.position.y, downPosition))
				.onComplete (delegate (AbstractGoTween c) {

				if(downPosition == 15)
				{
					Foward_Support_Anime = 2;
				}
				else if(downPosition == 10)
				{
					Foward_Support_Anime = 1;
				}
				attack_next ();
			}));
		}
	}
	
	/// <summary>
	/// Fever and clear filler for pose 1: the same return to x = 0, z = 15 as Jump_Down15, without
	/// recording a pose.
	/// </summary>
	void Jump_Down_Support() //下降処理
	{
		if (GameOver != true)
		{
			speed = (15f - ani.transform.position.z) * 0.075f;
			
			JumpEfect.SendMessage("Up_Distance",15f); //Skyに移動させるか否か
			
			Go.to (ani.transform, speed, new GoTweenConfig()
			      .position (new Vector3 (0f, ani.transform.position.y, 15f))
			      .onComplete (delegate (AbstractGoTween c) {
				attack_next ();
			})
			);
		}
	}
	
	void Jump_Down15() //下降処理
	{
		if (GameOver != true)
		{
			Jump_Down(15f);
			JumpEfect.SendMessage("Up_Distance",15f); //Skyに移動させるか否か
		}
	}
	void Jump_Down10() //下降処理
	{
		if (GameOver != true)
		{
			Jump_Down(10f);
			JumpEfect.SendMessage("Up_Distance",10f);
		}
	}
	
	void Jump_Down5() //下降処理
	{
		if (GameOver != true)
		{
			Jump_Down(5f);
			JumpEfect.SendMessage("Up_Distance",5f);
		}
	}
	
	/// <summary>
	/// 0 center, 1 left, 2 right, set by the three Punch_ receivers below and read when a
	/// center-lane strike picks its clip.
	/// </summary>
	int Camera_Pos; //カメラの場所を把握しておく
	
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

	/// <summary>
	/// Counts calls to Repeated_Plus during a catch; Relese_Zero and the release at 12 reset it.
	/// </summary>
	int catch_cnt; //連打回数

	void Relese_Zero() //回数を初期化しておく
	{
		catch_cnt = 0;
	}
	
	//IEnumeratorで記述すれば,同時刻に複数回このメソッドを呼び出してもエラーを起こさないで描画する事が出来る
	IEnumerator Repeated_Plus() {
		
		// Each call adds one; only the twelfth call releases, earlier calls just count.
		catch_cnt ++;
		
		//たくさん押した時
		if(catch_cnt == 12)
		{
			// The hold sound was set to loop in Catch_Start, so looping must be turned off before
			// switching clips.
			audio.loop = false; //投げたときloopさせてたの消しておく
			audio.Stop();
			
			ani.AniSpriteAnimator.Play ("Relese");
			
			audio.clip = soundrelese;
			audio.Play();
			
			Rrepeated_Btn.SendMessage("OnHidden_Catch"); //持続ボタン隠す
			// Backs off to z = 3 in 0.17 s before the item drop and the script resume.
			Go.to (ani.transform, 0.17f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f))
			       );
			
			yield return new WaitForSeconds (0.17f);
			
			if(Item_flg == true)
			{
				armin_pos = Armin.transform.position; //アミン_コントローラー取ってきて
				
				if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
				{
					Send_Pos = Random.Range(1,3);
				}
				else
				{
					Send_Pos = 0;
				}	
				
				if(Bulet_gold != true)
				{
					this.Manager.SendMessage("Bullet_Lift_Came", Send_Pos); //ブーストを左か右に出す
					Item_flg = false;
				}
				else
				{
					this.Manager.SendMessage("Bullet_Lift_Came2", Send_Pos); //ブーストを左か右に出す
					Item_flg = false;
				}
			}
			
			// Pose 0 means a fever or clear interruption would next pick Down_Support.
			catch_cnt = 0;
			//こっからスタート れり～す
			Foward_Support_Anime = 0;
			attack_next(); //処理停止中のattack_nextを再生
			yield break;
		}
	}

	/// <summary>
	/// Ends a catch without the release clip, sound or item drop: stops the hold sound, hides the
	/// button, backs off to z = 3 and resumes the script with pose 0.
	/// </summary>
	IEnumerator Cautch_Next() //捕まえる処理
	{
		audio.loop = false; //投げたときloopさせてたの消しておく
		audio.Stop();
		
		Rrepeated_Btn.SendMessage("OnHidden_Catch"); //持続ボタン隠す
		Go.to (ani.transform, 0.17f, new GoTweenConfig()
		       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f))
		       );
					
					yield return new WaitForSeconds (0.17f);

					//こっからスタート れり～す
					Foward_Support_Anime = 0;
					attack_next(); //処理停止中のattack_nextを再生
					yield break;
				
	}
	

	/// <summary>
	/// Catch step; the script does not continue until Repeated_Plus reaches twelve or Cautch_Next
	/// runs, since Catch_Start itself never calls attack_next.
	/// </summary>
	void Catch()
	{
		if (GameOver != true)
		{
			StartCoroutine (Catch_Start());
		}
	}
	
	/// <summary>
	/// Timeline: after 0.2 s all three markers turn on and the lane goes to Armin_Controller as
	/// CatchTime; 0.4 s later the Catch clip plays and the markers hide while the character lunges
	/// to z = 0.1 in 0.2 s; 0.6 s later the looping hold sound, smoke and CatchFlgTrue follow.
	/// </summary>
	IEnumerator Catch_Start() {
		if (GameOver != true)
		{
			yield return new WaitForSeconds (0.2f);
			
			Warning[3].SendMessage("OnSound"); //パンチの音鳴らす
			
			//監獄表示する
			for(var i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = true;
			}
			
			var maypos = 0;
			
			// Uses the armin_pos stored by an earlier step; Armin's position is not read here.
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
			{
				maypos = 0;
			}
			else if(armin_pos.x < -1.25)
			{
				maypos = 1;
			}
			else if(armin_pos.x > -1.25)
			{
				maypos = 2;
			}
			
			Armin_Controller.SendMessage("CatchTime" , maypos); //アミン側で待機時間をもらってそれでウォーニングを消す。
			
			yield return new WaitForSeconds (0.4f);
			ani.AniSpriteAnimator.Play ("Catch");
			
			Warning[3].SendMessage("OffSound"); //パンチの音止める
			
			audio.clip = soundcatch;
			audio.Play();
			
			//監獄表示を消す
			for(var i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = false;
			}
			
			Go.to (ani.transform, 0.2f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 0.1f))
			       );
			
			yield return new WaitForSeconds (0.6f);

			audio.loop = true; //捕まえた時のSEを止めないようにするためにIoopを掛ける
			audio.clip = soundhold;
			audio.Play();

			Smoke.transform.localPosition = new Vector3(0f,-7f,-1.8f);
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			Smoke.transform.renderer.enabled = true;
			// Send_Pos is whatever value the last impact left.
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			Armin_Controller.SendMessage("CatchFlgTrue");

		}
	}
	
	/// <summary>
	/// Punch through Punch4 only start the motion; the Punch clips' frame events pick the lane and
	/// strike, and the return clip's punch_end resumes the script.
	/// </summary>
	void Punch() //パンチ
	{
		if (GameOver != true)
		{
			StartCoroutine (PunchStart());
		}
	}
	
	void Punch2() //あにめアップ
	{
		if (GameOver != true)
		{
			StartCoroutine (PunchStart2());
		}
	}
	
	void Punch3() //パンチの速度アップ
	{
		if (GameOver != true)
		{
			StartCoroutine (PunchStart3());
		}
	}
	void Punch4() //パンチの速度アップ
	{
		if (GameOver != true)
		{
			
			StartCoroutine (PunchStart4());
		}
	}
	
	/// <summary>
	/// Plays Punch2 after 0.5 s and chains three z moves: to 1 in 0.05 s, to 3 in punch_yieldTime,
	/// to 8 in punch_yieldTime - 0.6; at stage 0 that is 0.72 s and 0.12 s.
	/// </summary>
	public IEnumerator PunchStart () //パンチ
	{
		if (GameOver != true)
		{
			punch_yieldTime = 0.72f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0.5f);
			
			ani.AniSpriteAnimator.Play ("Punch2");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f), false));
			//後ろに
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f), false));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.6f , new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 8f), false));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play ();
		}
	}
	
	/// <summary>
	/// At stage 0 the chain is 0.05 s, 0.6 s and 0.1 s, ending at z = 4.
	/// </summary>
	public IEnumerator PunchStart2 () //高速パンチ・下
	{
		if (GameOver != true)
		{
			punch_yieldTime = 0.6f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0.2f);
			
			ani.AniSpriteAnimator.Play ("Punch2");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f), false));
			//後ろに
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f), false));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.5f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4f), false));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play ();
		}
	}
	
	
	/// <summary>
	/// At stage 0 the chain is 0.05 s, 0.4 s and 0.1 s, ending at z = 4.
	/// </summary>
	public IEnumerator PunchStart3 () //高速パンチ・下
	{
		if (GameOver != true)
		{
			punch_yieldTime = 0.4f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0f);
			
			ani.AniSpriteAnimator.Play ("Punch3");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f), false));
			//後ろに
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f), false));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4f), false));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play ();
		}
	}
	
	/// <summary>
	/// At stage 0 punch_yieldTime is 0.52, so the chain is 0.05 s to z = 1, 0.52 s to z = 2 and
	/// 0.22 s to z = 4; at stage 4 the last two are 0.32 s and 0.02 s. Punch_Down later reuses
	/// punch_yieldTime.
	/// </summary>
	public IEnumerator PunchStart4 () //高速パンチ・下
	{
		if (GameOver != true)
		{
			punch_yieldTime = 0.52f - AnimeUp * 0.05f;
			
			yield return new WaitForSeconds (0f);
			
			ani.AniSpriteAnimator.Play ("Punch4");
			
			GoTween retreat1 = Go.to (ani.transform, 0.05f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f), false));
			//後ろに
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 2f), false));
			
			GoTween retreat3 = Go.to (ani.transform, punch_yieldTime - 0.3f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 4f), false));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play ();
		}
	}
	
	void DoublePunch () //ダブルパンチ
	{
		if (GameOver != true)
		{
			StartCoroutine (DoublePunchStart());
		}
	}
		
	/// <summary>
	/// After 0.01 s picks an arm at random and plays its clip, then chains z to 1 in 0.03 s and to
	/// 3 in 0.4 s; the punch_yieldTime of 0.3 is fixed, not stage-based.
	/// </summary>
	IEnumerator DoublePunchStart ()
	{
		if (GameOver != true)
		{
			punch_yieldTime = 0.3f;

			yield return new WaitForSeconds (0.01f);

			PunchAtPos = Random.Range(0,2);
			
			if(PunchAtPos == 0)
			{
				ani.AniSpriteAnimator.Play ("Double_RPunch2");
			}
			else
			{
				ani.AniSpriteAnimator.Play ("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to (ani.transform, 0.03f, new GoTweenConfig()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f), false));
			//後ろに
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig()
			                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f), false));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2);
			chain.play ();
		}
	}
	
	/// <summary>
	/// Plays the other arm: when PunchAtPos is 0 the first hit was R, so this plays L, and 1 gives
	/// L then R. Sets punch_yieldTime to 0.2, which DoublePunch_Down turns into a 0.4 s retreat.
	/// </summary>
	void DoublePunch2 () //ダブルパンチ2
	{
		if (GameOver != true)
		{
			punch_yieldTime = 0.2f;
			
			if(PunchAtPos == 1)
			{
				ani.AniSpriteAnimator.Play ("Double_RPunch2");
			}
			else
			{
				ani.AniSpriteAnimator.Play ("Double_LPunch2");
			}
			
			GoTween retreat1 = Go.to (ani.transform, 0.02f, new GoTweenConfig()
										.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 1f), false));
				//後ろに
			GoTween retreat2 = Go.to (ani.transform, punch_yieldTime + 0.1f, new GoTweenConfig()
				                          .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 3f), false));
			
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2);
			chain.play ();
		}
	}
	

	/// <summary>
	/// Lane or side of the current attack: 0 center, 1 left, 2 right for punches and side
	/// boomerangs, 3 right and 4 left for jump landings. Shared by event handlers and coroutines,
	/// so it holds whatever the last attack chose.
	/// </summary>
	int Attack_Pos = 0; //行動場所を記憶するためのint
	
	/// <summary>
	/// The parameter hides the Attack_Pos field, so Send_Pos takes the value passed by the strike.
	/// Mud and smoke appear at once; 0.25 s later any pending item drops and the three upper
	/// colliders close.
	/// </summary>
	void Punch_jimen(int Attack_Pos) //パンチ発射時に雪を発射する処理
	{
		if(GameOver != true)
		{
			audio.clip = sound_hand; //未発射時に手でタクトを落とす音
			audio.Play();
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7f,1f);

			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,0f);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			wait (0.25f, delegate {
				if(Item_flg == true)
				{
					if(Bulet_gold != true)
					{
						this.Manager.SendMessage("Bullet_Lift_Came", Send_Pos); //ブーストを左か右に出す
						Item_flg = false;
					}
					else
					{
						this.Manager.SendMessage("Bullet_Lift_Came2", Send_Pos); //ブーストを左か右に出す
						Item_flg = false;
					}
				}
				
				Collider_C.collider.enabled = false;
				Collider_L.collider.enabled = false;
				Collider_R.collider.enabled = false;
			});
		}
	}
	
	/// <summary>
	/// Reached from the punch_end frame event of the strike return clips.
	/// </summary>
	void Punch_end() //パンチ終了し、頭が下がる処理
	{
		if (GameOver != true)
		{
			Foward_Support_Anime = 0; //モーション終了から何秒後に再生するかの時間
			attack_next(); //処理停止中のattack_nextを再生
		}
	}
	
	/// <summary>
	/// Retreats to z = 15 in punch_yieldTime - 0.2 s, for example 0.32 s after Punch4 at stage 0,
	/// then records pose 3.
	/// </summary>
	void Punch_Down() //パンチの下げ処理
	{
		if (GameOver != true)
		{
			ani.AniSpriteAnimator.Play ("Punch_Run_Back");

			Go.to (ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig()
			       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f))
			       .onComplete (delegate (AbstractGoTween theTween) {
					Foward_Support_Anime = 3; //モーション終了から何秒後に再生するかの時間
					attack_next ();
				})
			);
		}
	}
	
	/// <summary>
	/// Uses punch_yieldTime + 0.2; after DoublePunch2 that is 0.4 s.
	/// </summary>
	void DoublePunch_Down() //ダウルパンチの下げ処理
	{
		if (GameOver != true)
		{
			ani.AniSpriteAnimator.Play ("Punch_Run_Back");
			
			Go.to (ani.transform, punch_yieldTime + 0.2f, new GoTweenConfig()
				.position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f))
				.onComplete (delegate (AbstractGoTween theTween) {
					Foward_Support_Anime = 3; //モーション終了から何秒後に再生するかの時間
					attack_next();
				})
			);
		}
	}
	
	/// <summary>
	/// Starts the single boomerang; the chain continues through the Boomeran_Motion frame events
	/// and ends in Boomeran_Rotation.
	/// </summary>
	void Boomeran_Animetion() //ブーメラン
	{
		if (GameOver != true)
		{
			StartCoroutine (Boomeran_Start());
		}
	}
	
	/// <summary>
	/// Plays Boomeran_Motion1 after 0.2 s; the rest of the throw follows from its frame events.
	/// </summary>
	public IEnumerator Boomeran_Start() {
		
		yield return new WaitForSeconds (0.2f);
		
		ani.AniSpriteAnimator.Play ("Boomeran_Motion1"); //ブーメランモーション１
		
	}

	//ブーメランを投げて帰ってくるまでのアニメ
	public IEnumerator Boomeran_AniBack() {

		// Pulls the character back to z = 21 in 0.45 s, then returns it to z = 15 in 0.15 s; runs
		// alongside the throw and does not touch the script.
		speed = 0.45f;
		
		Go.to (ani.transform, speed, new GoTweenConfig()
		       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 21f),false)
		       );
		
		yield return new WaitForSeconds (speed);
		
		speed=0.15f;
		
		ani.AniSpriteAnimator.Play ("Run15"); //15F
		
		Go.to (ani.transform, speed, new GoTweenConfig()
		       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 15f),false)
		       );
		
	}
		

	/// <summary>
	/// Spinning boomerang aimed at all lanes: three legs of boomeran_yieldTime each, 0.22 s at
	/// stage 0 and 0.20 s at stage 4. The first grows it and swings it down, the second lands it at
	/// z = 1 and opens all three bottom colliders, the third flies it out to z = -5.5, resets it
	/// and resumes with pose 2.
	/// </summary>
	public IEnumerator Boomeran_Rotation() {
		
		Warning[3].SendMessage("OnSound"); //パンチの音鳴らす
		
		//監獄表示する
		for(var i = 0; i <= 2; i++)
		{
			Warning[i].transform.renderer.enabled = true;
		}
		
		boomeran_yieldTime = 0.22f - AnimeUp * 0.005f;
		
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		       .position (new Vector3 (0f,-4f, 7.5f),false)
		       .rotation (new Vector3 (0f,0f,147.5f),false)
		       .scale (new Vector3 (2.0f, 2.0f, 1.0f),false)
		       );
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		       .position (new Vector3 (0f,-6f, 1f),false)
		       .rotation (new Vector3 (0f,0f,180f),false)
		       .onComplete (delegate (AbstractGoTween c) {
			
			Warning[3].SendMessage("OffSound"); //パンチの音止める
			for(var i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = false;
			}
			
			if(Collider_Flg == true)
			{
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
			
				// 5 marks the full-width boomerang impact for the mud and smoke receivers.
				Send_Pos =5; //ブーメランの処理

				Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
				SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				Mud2.SendMessage("Mud_Punishing2", Send_Pos);
				Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
				// The bottom colliders close 0.25 s after they open; a pending item drop then uses
				// a fresh read of Armin's position.
				wait (0.25f, delegate {
					Collider_False();
				
					if(Item_flg == true)
					{
						armin_pos = Armin.transform.position; //アミン_コントローラー取ってきて
						
						if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
						{
							 Send_Pos = Random.Range(1,3);
						}
						else
						{
							Send_Pos = 0;
						}	
					
						if(Bulet_gold != true)
						{
							this.Manager.SendMessage("Bullet_Lift_Came", Send_Pos); //ブーストを左か右に出す
							Item_flg = false;
						}
						else
						{
							this.Manager.SendMessage("Bullet_Lift_Came2", Send_Pos); //ブーストを左か右に出す
							Item_flg = false;
						}
					}
				});
			}
		}));
		
		// Starts the outgoing leg as the landing leg ends, without waiting for its callback.
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		       .position (new Vector3 (0f ,-8f, -5.5f),false)
		       .onComplete (delegate (AbstractGoTween c) {
					
			Boomeran.SendMessage("OffSound"); //ブーメラン音止める
					
			Boomeran.renderer.enabled = false;
			Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
			
			Boomeran.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,70f));
			
			Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1f);
			Foward_Support_Anime = 2; //モーション終了から何秒後に再生するかの時間
			attack_next ();
		}));
	}

	/// <summary>
	/// 0 for a left throw using Boomeran and Throw, 1 for a right throw using Boomeran_R and
	/// Throw_R; read by the M3 frame events.
	/// </summary>
	int BoomeranAtPos = 0; //左投げか右投げかの処理

	/// <summary>
	/// Side boomerang step; the M1 to M3 frame events lead to Boomeran_Rotation_L or
	/// Boomeran_Rotation_R, which resumes the script.
	/// </summary>
	void DoubleBoomeran() //射程が早いブーメラン
	{
		if (GameOver != true)
		{
			StartCoroutine (DoubleBoomeran_Start());
		}
	}

	public IEnumerator DoubleBoomeran_Start() {

		BoomeranAtPos = Random.Range(0,2);
		BoomeranAtPos = 1;
		if(BoomeranAtPos == 0)
		{
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M1"); //ブーメラン左アニメ
		}
		else
		{
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M1"); //ブーメラン右アニメ
		}

		yield return new WaitForSeconds (0.2f);
	}

	/// <summary>
	/// Flips BoomeranAtPos and plays the opposite side's opening clip.
	/// </summary>
	public IEnumerator DoubleBoomeran_Start2() {
		
		if(BoomeranAtPos == 0)
		{
			BoomeranAtPos = 1;
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_R-M1"); //ブーメラン右アニメ
		}
		else
		{
			BoomeranAtPos = 0;
			ani.AniSpriteAnimator.Play ("DoubleBoomeran_L-M1"); //ブーメラン左アニメ
		}
		
		yield return new WaitForSeconds (0.2f);
	}
	
	/// <summary>
	/// x where a side boomerang lands, chosen per lane in Boomeran_Rotation_L and
	/// Boomeran_Rotation_R.
	/// </summary>
	float BoomeranPos; //ブーメランのポジションを取る処理

	/// <summary>
	/// Aims the left boomerang at Armin's lane: center lands at x = 0.55, left at -1.5, right at
	/// 1.5. Three 0.15 s legs: swing to z = 7.5 at scale 2, land at z = 1 and open that lane's
	/// upper collider with mud and smoke, then leave to z = -5.5, reset, and resume with pose 2.
	/// </summary>
	public IEnumerator Boomeran_Rotation_L() {

		Warning[3].SendMessage("OnSound");
	
		armin_pos = Armin.transform.position; //アミン_座標取ってきて
		
		if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
		{
			Attack_Pos = 0;
			Warning[1].transform.renderer.enabled = true;
			BoomeranPos = .55f; ///ちょっとだけ左にずらして
		}
		else if(armin_pos.x < -1.25)
		{
			Attack_Pos = 1;
			Warning[0].transform.renderer.enabled = true;
			BoomeranPos = -1.5f; ///ちょっとだけ左にずらして
		}
		else if(armin_pos.x > -1.25)
		{
			Attack_Pos = 2;
			Warning[2].transform.renderer.enabled = true;
			BoomeranPos = 1.5f; ///ちょっとだけ左にずらして
		}		
		
		boomeran_yieldTime = 0.15f;
		
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		       .position (new Vector3 (BoomeranPos,-4f, 7.5f),false)
		       .rotation (new Vector3 (0f,0f,105f),false)
		       .scale (new Vector3 (2.0f, 2.0f, 1.0f),false)
		       );
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		       .position (new Vector3 (BoomeranPos,-4f, 1f),false)
		       .onComplete (delegate (AbstractGoTween c) {
			
			Warning[3].SendMessage("OffSound");
			//監獄表示を消す
			for(var i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = false;
			}
			
			if(Attack_Pos == 0)
			{
				if(Collider_Flg == true)
				{
					Collider_C.collider.enabled = true;
				}
			}
			else if(Attack_Pos == 1)
			{
				if(Collider_Flg == true)
				{
					Collider_L.collider.enabled = true;
				}
			}
			else if(Attack_Pos == 2)
			{
				if(Collider_Flg == true)
				{
					Collider_R.collider.enabled = true;
				}
			}
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7f,1f);
						
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,0f);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			// All colliders close 0.15 s after landing; a pending item drops at the same lane.
			wait (0.15f, delegate {
				Collider_False();
				
				if(Item_flg == true)
				{
					if(Bulet_gold != true)
					{
						this.Manager.SendMessage("Bullet_Lift_Came", Send_Pos); //ブーストを左か右に出す
						Item_flg = false;
					}
					else
					{
						this.Manager.SendMessage("Bullet_Lift_Came2", Send_Pos); //ブーストを左か右に出す
						Item_flg = false;
					}
				}
			});
		}));
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to (Boomeran.transform, boomeran_yieldTime, new GoTweenConfig()
		       .position (new Vector3 (BoomeranPos ,-4f, -5.5f),false)
		       .onComplete (delegate (AbstractGoTween c) {
			
			Boomeran.SendMessage("OffSound");
			
			Boomeran.renderer.enabled = false;
			
			Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14f);
			
			Boomeran.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,70f));
			
			Boomeran.transform.localScale = new Vector3(1f,1f,1f);
			Foward_Support_Anime = 2; //モーション終了から何秒後に再生するかの時間
			attack_next ();
		}));
	}


	
	/// <summary>
	/// Mirror of Boomeran_Rotation_L moving Boomeran_R; only the center offset differs in sign
	/// (-0.55), while the side lanes use the same -1.5 and 1.5.
	/// </summary>
	public IEnumerator Boomeran_Rotation_R() {
		
		Warning[3].SendMessage("OnSound");
		
		armin_pos = Armin.transform.position; //アミン_座標取ってきて
		
		if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
		{
			Attack_Pos = 0;
			Warning[1].transform.renderer.enabled = true;
			BoomeranPos = -.55f; ///ちょっとだけ左にずらして
		}
		else if(armin_pos.x < -1.25)
		{
			Attack_Pos = 1;
			Warning[0].transform.renderer.enabled = true;
			BoomeranPos = -1.5f; ///ちょっとだけ左にずらして
		}
		else if(armin_pos.x > -1.25)
		{
			Attack_Pos = 2;
			Warning[2].transform.renderer.enabled = true;
			BoomeranPos = 1.5f; ///ちょっとだけ左にずらして
		}		
		
		boomeran_yieldTime = 0.15f;
		
		Go.to (Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
		       .position (new Vector3 (BoomeranPos,-4f, 7.5f),false)
		       .rotation (new Vector3 (0f,0f,245f),false)
		       .scale (new Vector3 (2.0f, 2.0f, 1.0f),false)
		       );
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to (Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
			.position (new Vector3 (BoomeranPos,-4f, 1f),false)
			.onComplete (delegate (AbstractGoTween c) {
			
			Warning[3].SendMessage("OffSound");
			//監獄表示を消す
			for(var i = 0; i <= 2; i++)
			{
				Warning[i].transform.renderer.enabled = false;
			}
			
			if(Attack_Pos == 0)
			{
				if(Collider_Flg == true)
				{
					Collider_C.collider.enabled = true;
				}
			}
			else if(Attack_Pos == 1)
			{
				if(Collider_Flg == true)
				{
					Collider_L.collider.enabled = true;
				}
			}
			else if(Attack_Pos == 2)
			{
				if(Collider_Flg == true)
				{
					Collider_R.collider.enabled = true;
				}
			}
			
			Send_Pos = Attack_Pos;
			
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7f, 1f);
			Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7f,0f);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing", Send_Pos);
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
			wait (0.15f, delegate {
				Collider_False();
				if(Item_flg == true)
				{
					if(Bulet_gold != true)
					{
						this.Manager.SendMessage("Bullet_Lift_Came", Send_Pos); //ブーストを左か右に出す
						Item_flg = false;
					}
					else
					{
						this.Manager.SendMessage("Bullet_Lift_Came2", Send_Pos); //ブーストを左か右に出す
						Item_flg = false;
					}
				}
			});
			
		}));
		
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to (Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig()
		       .position (new Vector3 (BoomeranPos ,-4f, -5.5f),false)
		       .onComplete (delegate (AbstractGoTween c) {
			
			// The sound stop goes to Boomeran, as in the throw events, not to Boomeran_R.
			Boomeran.SendMessage("OffSound");
			
			Boomeran_R.renderer.enabled = false;
			Boomeran_R.transform.position = new Vector3(-1.05f,-0.19f,14f);
			
			Boomeran_R.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,290f));
			
			Boomeran_R.transform.localScale = new Vector3(1f,1f,1f);
			Foward_Support_Anime = 2; //モーション終了から何秒後に再生するかの時間
			attack_next ();
		}));
	}


	/// <summary>
	/// Set once ShotBtnPush counts three presses and not cleared anywhere in this class; from then
	/// on item drops use Bullet_Lift_Came2.
	/// </summary>
	bool Bulet_gold = false; //ゴールドダストになっている場合、trueとなりそのあと強アイテムが通る
	
	/// <summary>
	/// Flash animator hook: the Flash_Big frame of Charged_Flash starts Charged_End, which is how
	/// the charged attack resumes the script.
	/// </summary>
	void FlashAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip,int frameNo){
		if(GameOver != true)
		{
			if(clip.name == "Charged_Flash")
			{
				tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
				if(frame.eventInfo == "Flash_Big")
				{
					StartCoroutine( Charged_End() );
				}
			}
		}
	}
	
	void Charged_Animetion() //チャージ
	{
		if (GameOver != true)
		{
			StartCoroutine (Charged_Start());
		}
	}

	/// <summary>
	/// Timeline: move to z = 11 in 0.1 s and pick a side at random, dash to x = ±9, z = 2, light
	/// all markers, slide Fook to center, sweep three bottom colliders 0.08 s each across the
	/// field, drop any pending item, then play the flash whose frame event ends the attack.
	/// </summary>
	IEnumerator Charged_Start() {

		audio.clip = sound_come; //ここにもなる音
		audio.Play();

		ani.AniSpriteAnimator.Play ("Jump_Before");

		int charged_attackdirection = Random.Range(0, 2);

		Go.to (ani.transform, 0.1f, new GoTweenConfig()
		       .position (new Vector3 (ani.transform.position.x, ani.transform.position.y, 11f))
		       .onComplete (delegate (AbstractGoTween theTween) {
			if(charged_attackdirection == 0)
			{
				ani.AniSpriteAnimator.Play ("Charged_Fead");
			}
			else
			{
				ani.AniSpriteAnimator.Play ("Charged_Fead_left");
			}
		}));

		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		// Direction 0 starts Fook and Ani_Human at positive x with no yaw, dashes to x = 9 and
		// later slides them to negative x; direction 1 mirrors all of this with a 180° yaw.
		if(charged_attackdirection == 0)
		{
			Fook.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,0f));
			Ani_Human.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,0f));
			Fook.transform.localPosition = new Vector3(1.2f,-0.6f,1.5f); //1.5
			Ani_Human.transform.localPosition = new Vector3(1f,-0.45f,1.25f); //1.25
			charged_attack = 9f;
			charged_attacknum = 0;
			charged_attack_human = -1f;
			charged_attack_fook = -2f;
		}
		else
		{
			Fook.transform.rotation = Quaternion.Euler (new Vector3(0f,180f,0f));
			Ani_Human.transform.rotation = Quaternion.Euler (new Vector3(0f,180f,0f));
			Fook.transform.localPosition = new Vector3(-1.2f,-0.6f,1.5f); //1.5
			Ani_Human.transform.localPosition = new Vector3(-1f,-0.45f,1.25f); //1.25
			charged_attack = -9f;
			charged_attacknum = 1;
			charged_attack_human = 1f;
			charged_attack_fook = 2f;
		}


		yield return new WaitForSeconds(0.1f);//0.1

		Go.to (ani.transform, 0.3f, new GoTweenConfig()
		       .position (new Vector3 (charged_attack, ani.transform.position.y, 2f))
		);

		yield return new WaitForSeconds(0.4f);

		ani.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,0f));

		Warning[3].SendMessage("OnSound"); //パンチの音鳴らす

		//監獄表示する
		for(var i = 0; i <= 2; i++)
		{
			Warning[i].transform.renderer.enabled = true;
		}

		yield return new WaitForSeconds(0.3f);

		Go.to (Fook.transform, 0.2f, new GoTweenConfig()
		       .localPosition (new Vector3 (0f,-0.6f,1.5f)));

		Warning[3].SendMessage("OffSound"); //パンチの音止める

		audio.clip = soundfook;
		audio.Play();

		yield return new WaitForSeconds(0.3f);

		//監獄表示を消す
		for(var i = 0; i <= 2; i++)
		{
			Warning[i].transform.renderer.enabled = false;
		}

		Go.to (Ani_Human.transform, 0.5f, new GoTweenConfig()
		       .localPosition (new Vector3 (charged_attack_human,-0.45f,1.25f))
		       ); //1.25
		
		yield return new WaitForSeconds(0.1f);
		
		Go.to (Fook.transform, 0.5f, new GoTweenConfig()
		       .localPosition (new Vector3 (charged_attack_fook,-0.6f,1.5f))
		       ); //1.5

		// Direction 0 sweeps right, center, left; direction 1 sweeps left, center, right. Each
		// bottom collider is on for 0.08 s, so the sweep lasts 0.24 s, and each disable runs
		// whatever Collider_Flg is.
		if(charged_attacknum == 0)
		{
			{
				Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
				SmokeSprite.color = new Color (1f, 1f, 1f, 1f);
			}
			
			yield return new WaitForSeconds(0.08f);//0.1
			
			if(Collider_Flg == true)
			{
				Collider_R_Bottom.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.08f);//0.1

			Collider_R_Bottom.collider.enabled = false;
			if(Collider_Flg == true)
			{
				Collider_C_Bottom.collider.enabled = true;
			}

			Smoke.transform.renderer.enabled = true;
			// Send_Pos is whatever value the last impact left.
			Smoke.SendMessage("Scale_Bigger", Send_Pos);
			
		 	Ani_Human.SetSprite ("アニ斬り2"); //しゃがんだ状態

			human_efect.transform.rotation = Quaternion.Euler (new Vector3(0f,0f,0f));
			human_efect.transform.localPosition = new Vector3(0f,-0.06f,0.1f);
			human_efect.transform.renderer.enabled = true; //斬裏の気を見えるように

			human_efect.Ani_EfectSpriteAnimator.Play ("Charged_Attack"); //斬裏の気を放つ

			yield return new WaitForSeconds(0.08f);//0.1

			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg == true)
			{
				Collider_L_Bottom.collider.enabled = true;
			}
		
			yield return new WaitForSeconds(0.08f);//0.1

			Collider_L_Bottom.collider.enabled = false;

			Ani_Human_Back.transform.position = new Vector3(-5f ,0f, 0f);
		}
		else
		{
			yield return new WaitForSeconds(0.08f);//0.1

			if(Collider_Flg == true)
			{
				Collider_L_Bottom.collider.enabled = true;
			}
			
			audio.clip = sound_attack;
			audio.Play();
			
			yield return new WaitForSeconds(0.08f);//0.1
			
			Collider_L_Bottom.collider.enabled = false;
			if(Collider_Flg == true)
			{
				Collider_C_Bottom.collider.enabled = true;
			}

			Smoke.transform.renderer.enabled = true;

			Smoke.SendMessage("Scale_Bigger", Send_Pos);

			Ani_Human.SetSprite ("アニ斬り2"); //しゃがんだ状態
			
			human_efect.transform.rotation = Quaternion.Euler (new Vector3(0f,180f,0f));
			human_efect.transform.localPosition = new Vector3(0f,0f,0.1f);
			human_efect.transform.renderer.enabled = true; //斬裏の気を見えるように
			
			human_efect.Ani_EfectSpriteAnimator.Play ("Charged_Attack"); //斬裏の気を放つ

			yield return new WaitForSeconds(0.08f);//0.1
			
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg == true)
			{
				Collider_R_Bottom.collider.enabled = true;
			}
			
			yield return new WaitForSeconds(0.08f);//0.1
			
			Collider_R_Bottom.collider.enabled = false;

			Ani_Human_Back.transform.position = new Vector3(5f,0f, 0f);
		}

		yield return new WaitForSeconds(0.08f);//0.1

		// The first test picks the drop lane from a fresh read of Armin, the second sends the
		// drop; both need Item_flg.
		if(Item_flg == true)
		{
			armin_pos = Armin.transform.position; //アミン_コントローラー取ってきて
			
			if(armin_pos.x < 1.25 && armin_pos.x > -1.25)
			{
				Send_Pos = Random.Range(1,3);
			}
			else
			{
				Send_Pos = 0;
			}	
		}
		
		if(Item_flg == true)
		{
			if(Bulet_gold != true)
			{
				this.Manager.SendMessage("Bullet_Lift_Came", Send_Pos); //ブーストを左か右に出す
				Item_flg = false;
			}
			else
			{
				this.Manager.SendMessage("Bullet_Lift_Came2", Send_Pos); //ブーストを左か右に出す
				Item_flg = false;
			}
		}

		Go.to (Ani_Human_Back.transform, 1f, new GoTweenConfig()
		       .position (new Vector3 (0f,-4f, 15f))
		       );

		// The flash starts 0.9 s after Ani_Human_Back's 1 s move begins.
		yield return new WaitForSeconds(0.9f);

		Flash.transform.renderer.enabled = true;
		Flash.FlashAnimator.Play ("Charged_Flash");
		
		audio.clip = soundflash;
		audio.Play();
	}

	/// <summary>
	/// Restores the sprite, hides the effect, stretches the flash to double width over 0.2 s, then
	/// hides and resets it, snaps the character to (0, -6, 15) on Run15, and resumes with pose 2.
	/// </summary>
	IEnumerator Charged_End() {
		
		Ani_Human.SetSprite ("アニ斬り1");
		human_efect.transform.renderer.enabled = false;

		Ani_Human_Back.transform.position = new Vector3(5f ,0f, 0f); //実体を元に戻す
		
		Go.to (Flash.transform, 0.2f, new GoTweenConfig()
		       .scale (new Vector3 (2.0f, 1.0f, 1.0f))
		       );
		
		yield return new WaitForSeconds(0.2f);
		
		//タクトライト消す
		Flash.transform.renderer.enabled = false;
		
		Flash.transform.scaleTo(1f,1f); //ライトのサイズを1に戻しておく
		
		ani.transform.position = new Vector3(0f ,-6f, 15f);
		ani.AniSpriteAnimator.Play ("Run15");
		
		Foward_Support_Anime = 2; //モーション終了から何秒後に再生するかの時間
		
		attack_next ();
	}
	
	/// <summary>
	/// Raises the stage only from 3 or below, capping AnimeUp at 4, arms the ray for the next
	/// Ray_Cast event and sends the new stage to the main camera.
	/// </summary>
	void Speed_Up() //スピードアップ
	{
		if(AnimeUp <=3)
		{
			AnimeUp ++;
			Ray_flg = true;
			
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}

	/// <summary>
	/// Lowers the stage but not below 0.
	/// </summary>
	void Speed_Down() //スピードダウンの
	{
		if(AnimeUp >0)
		{
			AnimeUp --;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	/// <summary>
	/// Takes effect at the next attack_next call, when the current step finishes; colliders stay
	/// off from now on.
	/// </summary>
	void Clear() //クリア時
	{
		Clear_flg = true;
 		Collider_Flg = false;
	}
	
	
	/// <summary>
	/// Like Clear, waits for the current step to finish; attack_setup then runs a filler from
	/// attacks_no and the loop stops with Wire_Action.
	/// </summary>
	void Fiver_Start() //フィーバー時
	{
		Support = true;
		Collider_Flg = false;
	}
	
	/// <summary>
	/// Re-enables colliders and restarts the loop through Start_Animation after 3 s, so the first
	/// attack follows about 7 s after this call.
	/// </summary>
	void Fiver_End()
	{
		
		FiverTime = false;
		Collider_Flg = true;
		
		wait (3f, delegate {
			Start_Animation ();
		});
	}
	
	/// <summary>
	/// Counts presses reported through ShotBtnPush.
	/// </summary>
	int shotbtn_cnt = 0; //始めにボタンを押した回数を数える
	
	/// <summary>
	/// Only the third press changes anything; later presses just keep counting.
	/// </summary>
	void ShotBtnPush()
	{
		
		shotbtn_cnt ++;
		if(shotbtn_cnt == 3)
		{
			Bulet_gold = true;
		}
	}
	
	/// <summary>
	/// Starts true, so the first impact can drop an item; each drop clears it and Item_Come sets it
	/// again.
	/// </summary>
	bool Item_flg = true;
	
	void Item_Come()
	{
		Item_flg = true;
	}

	/// <summary>
	/// Runs cb after sec seconds as a coroutine on this component; a null cb just waits. Several
	/// waits can run at once, and myWaitForSeconds itself does not check GameOver.
	/// </summary>
	void wait(float sec, System.Action cb) { //待機するメソッド
		StartCoroutine(myWaitForSeconds(sec, cb));
	}
	
	IEnumerator myWaitForSeconds(float sec, System.Action cb) {
		yield return new WaitForSeconds(sec);
		
		if (cb != null)
			cb();
	}

	

 	//blink:点滅
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb) {
		// aTime grows by half of each frame's deltaTime; the color channels follow aTime/sec with
		// alpha unchanged, frames are yielded only once that ratio passes 0.4, and cb runs when it
		// reaches 1.
		float aTime = 0;
		while(aTime < sec) {
			aTime += Time.deltaTime/2.0f;
			
			if(aTime/sec>0.4f) //0.4の時点から
			{
				sprite.color = new Color(aTime/sec, aTime/sec,aTime/sec, sprite.color.a);
				yield return 0;
			}
		}
		if (cb != null)
			cb();
		yield return 0;
	} 

	/// <summary>
	/// Darkens the sprite from full brightness toward 0.5 while keeping alpha: aTime grows by half
	/// of deltaTime per frame until it reaches 0.5, so the fade lasts about one second.
	/// </summary>
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb) {
		float aTime = 0;
		while(aTime < 0.5f) {
			aTime += Time.deltaTime/2.0f;
			sprite.color = new Color(1f-aTime, 1f-aTime,1f-aTime, sprite.color.a);
			yield return 0;
		}
		if (cb != null)
			cb();
		yield return 0;
	} 
}
