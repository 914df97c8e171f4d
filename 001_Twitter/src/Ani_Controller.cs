/*
 * Drives the enemy Ani through scripted attack sequences. Each sequence is an array of step names:
 * attack_setup copies one into attack_set_array, and attack_next runs the steps one at a time by
 * calling the named method with Invoke. Every step ends by calling attack_next again, through a
 * tween callback, a wait, a coroutine or a tk2d frame event handled by HandledAnimationEvent,
 * EfectAnimationEvent or FlashAnimationEvent, so the list moves on only when the running step
 * finishes. The table used depends on tutorial progress and the speed level AnimeUp; when a
 * support or clear request is pending it depends instead on Foward_Support_Anime, which each step
 * sets to record where it left Ani. Attacks pick a lane from Armin's x position, show Warning
 * markers, move Ani along z, open hit colliders for short windows and send messages to Manager,
 * Mud, Smoke and other objects, while Collider_Flg decides whether colliders may open and Item_flg
 * lets one Bullet_Lift_Came message through per Item_Come.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller : MonoBehaviour {
/// <summary>
/// When false, attacks still play but the colliders that check it stay closed; Clear and
/// Fiver_Start clear it and Fiver_End sets it back.
/// </summary>
private bool Collider_Flg = true;
/// <summary>
/// Set by Item_Come and cleared by whichever attack next sends Bullet_Lift_Came to Manager, so each
/// Item_Come produces at most one such message.
/// </summary>
private bool Item_flg = true;

	/// <summary>
	/// Helper components supplied by the private setters below.
	/// </summary>
	private Ani ani;
	private Shadow shadow;
	private Ani_jump_efect jumpefect;
	private Charged_Flash Flash;
	private Ani_Human_Efect human_efect;

	/// <summary>
	/// Lane of the current hit: 0 centre and 1 or 2 for the sides, chosen from Armin's x, while
	/// jumps use 3 or 4. The same value picks the Warning marker, the collider and the Send_Pos
	/// handed to Mud and Smoke.
	/// </summary>
	private int Attack_Pos = 0;//攻撃位置
	private int PunchAtPos = 0;//パンチの攻撃位置

	private int BoomeranAtPos = 0;//ブーメランの攻撃位置
	private float BoomeranPos = 0;

	private int Attack_Cnt = 0;

	/// <summary>
	/// Value passed with Mud_Punishing, Scale_Bigger and Bullet_Lift_Came: the lane 0 to 4, 5 for
	/// the boomerang floor hit, or 0 to 2 when an item message follows a catch, a boomerang or a
	/// charged attack.
	/// </summary>
	private int Send_Pos = 0;//攻撃位置 送信用

	/// <summary>
	/// Speed level from 0 to 4. Speed_Up raises it only while it is 3 or less, and Speed_Down
	/// lowers it only while it is above 0. It selects the attack table and shortens waits and tween
	/// times throughout.
	/// </summary>
	private int AnimeUp = 0;//速度変更
	private int Attack_Num = 0;//攻撃番号
	/// <summary>
	/// Set to 0, 1 or 2 by Punch_Center, Punch_Left and Punch_Right; read only when a punch hits
	/// the centre lane, to choose the _C, _R or _L clip.
	/// </summary>
	private int Camera_Pos = 0;//カメラのポジション
	/// <summary>
	/// Counts Loop_cnt events during Boomeran_Motion2; the handler resets it when it switches to
	/// the throw.
	/// </summary>
	private int Boomeran_Cnt=0;//ブーメランの回転回数

	private float speed = 0f;//上に行くスピード
	private float speed_up = 0f;//上にいくのに減算するスピード

	private float jump_speed;//ジャンプのスピード
	private float jump_yieldTime;//次のMONまで
	
	private float punch_yieldTime;//次のMONまで
	
	private float boomeran_yieldTime;//次のMONまで
	
	private float shadow_speed;//影のスピード
	
	private float jump_change_speed;//ジャンプの変化のスピード

	private Vector2 armin_pos;
	
	public GameObject Manager;		//Managerオブジェクト
	public GameObject Helper_Manager;		//Helper_Manager
	public GameObject Armin_Controller;		//Armin_Controllerオブジェクト
	public GameObject Armin;		//Arminオブジェクト
	
	public GameObject JumpEfect;

	public GameObject Collider_C;		//コライダー
	public GameObject Collider_L;		//コライダー
	public GameObject Collider_R;		//コライダー

	public GameObject Collider_C_Bottom;		//コライダー
	public GameObject Collider_L_Bottom;		//コライダー
	public GameObject Collider_R_Bottom;		//コライダー

	public GameObject Mud;		//地面オブジェクト
	public GameObject Mud2;		//地面オブジェクト
	
	public GameObject Smoke;		//け
	public tk2dSprite SmokeSprite;		//けのスプライト

	public GameObject Shoot_Btn;
	public GameObject Efect_Ray;		//レイエフェクト

	public GameObject Boomeran;		//ブーメラン
	public GameObject Boomeran_R;		//ブーメラン
	
	public GameObject	Throw;		//投げるモーションオブジェクト
	public GameObject	Throw_R;		//投げるモーションオブジェクト InRightView
	
	/// <summary>
	/// Warning[1] marks lane 0, Warning[0] lane 1 and Warning[2] lane 2, while Warning[3] is only
	/// sent OnSound and OffSound, so the array needs at least four entries.
	/// </summary>
	public GameObject[]	Warning;		//警告オブジェクト
	
	public tk2dSprite Ani_Human;		
	public GameObject Fook;		//フック
	public GameObject Ani_Human_Back;		
	public GameObject Rrepeated_Btn;

	public AudioClip sound_jump; //jump
	public AudioClip sound_fall; //fall
	public AudioClip sound_hand; //hand
	public AudioClip sound_come; //come
	public AudioClip sound_attack; //attack
	public AudioClip soundfook; //fook
	public AudioClip soundflash; //flash
	public AudioClip soundcatch; //catch
	public AudioClip soundhold; //hold
	public AudioClip soundrelese; //relese
	
	private bool GameOver = false;//ゲームオーバー
	private bool FiverTime = false;//フィーバータイム
	private bool Support = false;//サポート
	private bool Support_Anime = false;//サポートのアニメフラグ
	private bool Ray_flg=false;//レイ生成フラグ
	private bool Clear_flg = false;//クリア
	private bool Clear_Anime = false;//クリアのフラグ
	/// <summary>
	/// Records where the last finished step left Ani and indexes attacks_no and attacks_clear, so
	/// it must stay within 0 to 4. It is set to 0 after Up, Down10, a punch end or a catch release;
	/// to 1 after a jump landing or Jump_Down10; to 2 after Jump_Down15, a boomerang, a charged
	/// attack or Stay_wait05f_bug; to 3 after returning to z 15 on foot; and to 4 after a plain
	/// Stay.
	/// </summary>
	private int Foward_Support_Anime = 0;//ストップの前にすぐにサポートがこないように調整
	
	private int shotbtn_cnt;
	
	//攻撃32通り以上ある
	private int attack_number_first;
	/// <summary>
	/// Index of the previous random pick. attack_setup rerolls until the new index differs from it,
	/// so the same entry never runs twice in a row. It starts at 0, so the first random pick after
	/// the tutorial also avoids entry 0.
	/// </summary>
	private int attack_number_second;//かぶったらはい〜
	/// <summary>
	/// Presses counted by Repeated_Plus during a catch hold; set back to 0 on release or by
	/// Relese_Zero.
	/// </summary>
	private int catch_cnt=0;//キャッチ回数カウント
	
	//リストの攻撃
	private ArrayList attack_set_array;
	//攻撃カウント
	private int now_attack_point;
	
	//メモリ数
	private int MaxMeter;
	
	//チュートリアルフラグ
	private bool tutoflg;
	/// <summary>
	/// True during the tutorial. It adds Tuto hint messages, starts the catch hold sooner and
	/// forces the left double boomerang; Repeated_Plus clears it when the tutorial catch is
	/// released.
	/// </summary>
	public bool tutoattackflg;
	
	//チュートリアルオブジェクト
	public GameObject Tuto;
	public GameObject Text;

	//攻撃普通
		private string[][] attackstuto ={
		new string[]{"UpPlayer","Punch","Punch_Down","Stay_wait05f"}, new string[]{"UpPlayer","Jump","Jump_Down15","Stay_wait05f"},
		new string[]{"Boomeran_Animetion","Stay_wait1f"},
		new string[]{"Stay_wait05f","Charged_Animetion","Stay_wait05f"},
		new string[]{"DoubleBoomeran","Stay_wait05f"},
		new string[]{"UpPlayer","Catch","Down15","Stay_wait05f"},
	};			
	/// <summary>
	/// Tables for AnimeUp 0 to 4. Each entry is one sequence of step names, and every name must
	/// match a parameterless method of this class because attack_next calls it by name. Each table
	/// needs at least two entries, or the reroll loop in attack_setup cannot end.
	/// </summary>
	private string[][] attacks0 ={
		new string[]{"Boomeran_Animetion","Stay_wait05f"},
		new string[]{"DoubleBoomeran","Stay_wait05f"},
		new string[]{"UpPlayer","Jump","Jump_Down15","Stay_wait05f"},
		new string[]{"UpPlayer","Punch","Punch_Down","Stay_wait05f"},
        new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down"},
		new string[]{"Stay_wait05f","Charged_Animetion","Stay_wait05f"},
		new string[]{"UpPlayer","Catch","Down15","Stay_wait05f"},

	};
			
	/// <summary>
	/// In every entry, DoublePunch_Down directly follows DoublePunch2. This order matters because
	/// its return time reuses the punch_yieldTime that DoublePunch2 leaves behind.
	/// </summary>
	private string[][] attacks1 ={
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Stay_wait05f","DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
		new string[]{"UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Stay_wait05f"},
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","Stay_wait05f"},
		new string[]{"DoubleBoomeran","Stay_wait05f","Charged_Animetion",
		"UpPlayer","Catch","Down15"},
		new string[]{"Stay_wait05f","Charged_Animetion","DoubleBoomeran","Stay_wait05f",
		"UpPlayer","Catch","Down10","Jump_Second","Jump_Down15"},
		new string[]{"UpPlayer","Jump","Jump_Down15","Stay_wait05f"},
		new string[]{"UpPlayer","Jump","Jump_Down10","Jump_Second",
		"Jump_Down15","Stay_wait05f"},
		new string[]{"UpPlayer","Punch","Punch_Down","Stay_wait05f"},
		new string[]{"UpPlayer","Punch2","Punch3","Punch_Down","Stay_wait05f"},
		new string[]{"Boomeran_Animetion","Stay_wait05f",
		"Boomeran_Animetion","Stay_wait05f"},
			
			
			

	};
	private string[][] attacks2 ={
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Stay_wait05f","Charged_Animetion"},
		new string[]{"UpPlayer","Catch","Down10","Jump_Second","Jump_Down15",
		"DoubleBoomeran","Charged_Animetion"},
		new string[]{"UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Stay_wait05f","Charged_Animetion"},
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down"},
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Stay_wait05f","Charged_Animetion","Stay_wait05f"},
		new string[]{"DoubleBoomeran","UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Jump","Jump_Down15","Stay_wait05f"},
		new string[]{"Stay_wait05f","Charged_Animetion","UpPlayer","Catch","Down10",
		"Jump_Second","Jump_Down15","DoubleBoomeran","Stay_wait05f"},
		new string[]{"UpPlayer","Jump","Jump_Down15","Stay_wait05f"},
		new string[]{"UpPlayer","Jump","Jump_Down10","Jump_Second",
		"Jump_Down15","DoubleBoomeran"},
		new string[]{"UpPlayer","Jump","Jump_Down5","Jump_Second",
		"Jump_Down10","Jump_Second","Jump_Down15","Stay_wait05f"},
		new string[]{"UpPlayer","Punch2","Punch_Down","Stay_wait05f"},
		new string[]{"UpPlayer","Punch2","Punch3","Punch_Down","Stay_wait05f"},
		new string[]{"UpPlayer","Punch2","Punch3","Punch3","Punch_Down","Stay_wait05f"},
		new string[]{"Boomeran_Animetion","Stay_wait05f",
		"Boomeran_Animetion","Stay_wait05f"},
			
			
			
			
			

	};
	private string[][] attacks3 ={
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"UpPlayer","Jump_Second","Jump_Down10","Charged_Animetion",
		"DoubleBoomeran","Stay_wait05f","DoubleBoomeran"},
		new string[]{"UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"DoubleBoomeran","Stay_wait05f"},
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Jump_Second","Jump_Down10","Charged_Animetion",
		"UpPlayer","Catch","Down15"},
		new string[]{"DoubleBoomeran","UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Jump","Jump_Down15","Boomeran_Animetion"},
		new string[]{"UpPlayer","Jump_Second","Jump_Down15","DoubleBoomeran",
		"UpPlayer","Jump_Second","Jump_Down5","DoublePunch","DoublePunch2","DoublePunch_Down"},
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Boomeran_Animetion","UpPlayer","Jump_Second","Jump_Down10","Jump_Second","Jump_Down15","Charged_Animetion"},
		new string[]{"UpPlayer","Jump","Jump_Down5","Jump_Second","Jump_Down10",
		"Charged_Animetion","UpPlayer","Punch4","Punch4","Punch_Down","Boomeran_Animetion","Stay_wait05f"},
		new string[]{"UpPlayer","Stay_wait05f","Punch4","Punch4","Punch_Down","Boomeran_Animetion",
		"UpPlayer","Jump","Jump_Down10","UpPlayer","Punch4","Punch_Down","Charged_Animetion"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second",
		"Jump_Down10","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump",
		"Jump_Down15","DoubleBoomeran"},
		new string[]{"UpPlayer","Jump","Jump_Down15","Charged_Animetion",
		"Boomeran_Animetion","Boomeran_Animetion","Stay_wait05f",
		"Jump_Second","Jump_Down5","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch_Down","Boomeran_Animetion"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second",
		"Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion",
		"UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second",
		"Jump_Down15","Boomeran_Animetion","Stay_wait05f"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15",
		"UpPlayer","Punch4","Punch4","Punch_Down","Charged_Animetion","UpPlayer","Jump",
		"Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion",
		"UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15",
		"Boomeran_Animetion","Stay_wait05f"}
	};
	private string[][] attacks4 ={
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
            "Charged_Animetion","UpPlayer","Punch4","Punch4","Punch_Down",
            "Charged_Animetion","DoubleBoomeran"},
		new string[]{"UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"DoubleBoomeran"},
		new string[]{"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Jump_Second","Jump_Down10","Charged_Animetion","Catch","Down15","Boomeran_Animetion"},
		new string[]{"DoubleBoomeran","UpPlayer","Catch","Down10","UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down",
		"Jump","Jump_Down15","DoubleBoomeran"},
		new string[]{"UpPlayer","Jump_Second","Jump_Down5","UpPlayer","Catch","Down15",
		"UpPlayer","DoublePunch","DoublePunch2","DoublePunch_Down","DoubleBoomeran","Charged_Animetion","Stay_wait05f"},
		new string[]{"UpPlayer","Jump","Jump_Down5","Jump_Second","Jump_Down5",
		"Charged_Animetion","UpPlayer","Punch4","Punch4","Punch_Down","Boomeran_Animetion","Stay_wait05f"},
		new string[]{"UpPlayer","Stay_wait05f","Punch4","Punch4","Punch_Down","Boomeran_Animetion",
		"UpPlayer","Jump","Jump_Down10","UpPlayer","Punch4","Punch_Down","Charged_Animetion"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second",
		"Jump_Down10","UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump",
		"Jump_Down15","Boomeran_Animetion"},
		new string[]{"UpPlayer","Jump","Jump_Down15","Charged_Animetion",
		"Boomeran_Animetion","Boomeran_Animetion","Stay_wait05f",
		"Jump_Second","Jump_Down5","Jump_Second","Jump_Down10","UpPlayer","Punch4","Punch_Down","Boomeran_Animetion"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second",
		"Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion",
		"UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second",
		"Jump_Down15","Boomeran_Animetion","Stay_wait05f"},
		new string[]{"UpPlayer","Punch4","Punch_Down","Jump_Second","Jump_Down15",
		"UpPlayer","Punch4","Punch4","Punch_Down","Charged_Animetion","UpPlayer","Jump",
		"Jump_Down15","Charged_Animetion","Boomeran_Animetion","Boomeran_Animetion",
		"UpPlayer","Punch4","Punch4","Punch4","Punch4","Punch_Down","Jump_Second","Jump_Down15",
		"Boomeran_Animetion","Stay_wait05f"}
			
			
			
			
			
			
			
			

	};

	/// <summary>
	/// Support sequences indexed by Foward_Support_Anime. Entry 0 runs back from a forward
	/// position, 1 drops back after a jump, 2 and 3 only wait, and 4 eases to z 15.1. Each entry
	/// ends with 5 seconds of waiting, after which attack_next sends Wire_Action to Helper_Manager.
	/// </summary>
	private string[][] attacks_no ={
		new string[]{"Down_Support","Stay_wait5f"},
		new string[]{"Jump_Down_Support","Stay_wait5f"},
		new string[]{"Stay_wait5f"},
		new string[]{"Stay_wait5f_Down"},
		new string[]{"Stay_wait05f_bug"}
	};
	
	/// <summary>
	/// Same index and shape as attacks_no but with short waits: Stay_wait01f steps wait 0.5 s and
	/// the easing step takes 0.1 s. When the list finishes, attack_next runs Clear_Animation.
	/// </summary>
	private string[][] attacks_clear ={
		new string[]{"Down_Support","Stay_wait01f"},
		new string[]{"Jump_Down_Support","Stay_wait01f"},
		new string[]{"Stay_wait01f"},
		new string[]{"Stay_wait01f_Down"},
		new string[]{"Stay_wait01f_bug","Stay_wait01f"}
			
	};

	//アニの移動
	private void setAni(Ani o){
		// Start uses ani, jumpefect and Flash right away, so setAni, setAni_jump_efect and
		// setCharged_Flash must have run before Start.
		ani = o;
	}
	
	//影の移動
	private void setShadow(Shadow o){
		shadow = o;
	}
	//ジャンプエフェクト
	private void setAni_jump_efect(Ani_jump_efect o){
		jumpefect = o;
	}
	//チャージのフラッシュ
	private void setCharged_Flash(Charged_Flash o){
		Flash = o;
	}
	//アニのバック
	private void setAni_Human_Efect(Ani_Human_Efect o){
		human_efect = o;
	}

	// Use this for initialization	
	void Start (){
		// The tutorial runs while the stored best is at most 50. Above 50 Tuto is destroyed.
		MaxMeter = Crypt.GetInt("local_meter", 0);
		
		// In tutorial mode attack_setup walks attackstuto in order; the hint Text renderer is
		// enabled and Armin_Controller is sent Tutoreal.
		if(MaxMeter<=50){
			tutoflg = true;
			tutoattackflg = true;
			Text.transform.renderer.enabled = true;
			Armin_Controller.SendMessage("Tutoreal");
		}
		// Every WaitForSeconds and tween in this class runs on scaled time, so the scale is reset
		// to 1 first.
		Time.timeScale = 1;//タイムスケール
		attack_set_array = new ArrayList();//てゆうかなげえなこれ
		
		// Routes the animators' frame events to the three handlers. Steps such as UpPlayer, the
		// punches, the boomerangs and the charged attack only start a clip, so the sequence
		// advances solely through these handlers.
		ani.AniSpriteAnimator.AnimationEventTriggered = HandledAnimationEvent;//アニメイベント
		jumpefect.jumpEfectAnimator.AnimationEventTriggered = EfectAnimationEvent;//アニメイベント
		Flash.FlashAnimator.AnimationEventTriggered = FlashAnimationEvent;//アニメイベント
		// The intro run ends by calling ani_attack about four seconds later: a 1 s wait, a 2 s
		// tween and another 1 s wait.
		Start_Animation();//始まり
		
		if(MaxMeter>50){
			Destroy(GameObject.Find("Tuto"));
		}
	}
	//始まりのモーション
	private void Start_Animation(){
		// Plays Run15 and fades the sprite in, then moves Ani to z 15 and starts the first attack
		// set. Fiver_End reuses this method to restart the attack loop.
		if(GameOver==false){
			ani.AniSpriteAnimator.Play("Run15");
			// GoRGBA255 with sec 2 advances its timer by half the frame time, so the brightening
			// takes about four seconds of real time.
			StartCoroutine(GoRGBA255(ani.AniSprite,2, () => {}));
			wait(1.0f, () => {
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 15), false).onComplete(theTween => {
					wait(1.0f, () => {
						ani_attack();
			   		});
				}));
			});
		}
	}
	//フィーバー終わりノモーション
	private void FeverEnd_Animation(){
		// Runs Ani back to z 43 over 2 s while darkening the sprite; this method does not resume
		// the attack sequence.
		if(GameOver==false){
			ani.AniSpriteAnimator.Play("Run15");
			wait(0.5f,  () => {
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 43), false));
				StartCoroutine(GoRGBA40(ani.AniSprite,2, () => {}));
			});
		}
	}
	//クリアモーション
	private void Clear_Animation(){
		if(GameOver==false){
			// Colliders are switched off first so nothing can hit during the exit run. Manager
			// gets Clear_moji about 3 s after the call: a 1 s wait, then a 2 s wait started
			// alongside the tween.
			Collider_Flg = false;
			ani.AniSpriteAnimator.Play("Run15");
			wait(1.0f, () => {
				Go.to(ani.transform, 2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 43), false));
				StartCoroutine(GoRGBA40(ani.AniSprite,2, () => {}));
				wait(2f, () => {
					Manager.SendMessage("Clear_moji");
			   	});
			});
		}
	}
	//攻撃の始まり
	private void ani_attack(){
		if(GameOver==false){
			attack_setup();
			// For tutorial and random lists attack_setup leaves the cursor at 0, so the first step
			// is started here.
			if (now_attack_point == 0) attack_next();
		}
	}
	//アニの攻撃の準備
	private void attack_setup(){
		if(GameOver==false){
			// Each setup throws away the previous list and resets the cursor.
			attack_set_array.Clear();
			now_attack_point=0;
			
			if(tutoflg){
				// Tutorial mode runs the six attackstuto entries in order, one per setup.
				// attack_number_first goes from 0 to 5, and the increment to 6 clears tutoflg, so
				// the next setup draws from the random tables.
				string[] tmp = attackstuto[attack_number_first];
				foreach( string s in tmp )
				{
					attack_set_array.Add(s);
				}
				attack_number_first ++;
				if(attack_number_first==6){
					tutoflg = false;
				}
			}else{
			
				if(Clear_flg == false){
					if(Support == false){
						//攻撃0のアニメのときここ
						if(AnimeUp==0){
							// Random.Range with int arguments excludes the upper bound. Example
							// with attacks0 (7 entries) and a previous pick of 3: indices 0 to 6
							// are drawn until one is not 3, and that index is then remembered for
							// the next setup.
							attack_number_first = Random.Range(0, attacks0.Length);
							while(attack_number_first == attack_number_second){
								attack_number_first = Random.Range(0, attacks0.Length);
							}
							attack_number_second = attack_number_first;
							string[] tmp = attacks0[attack_number_first];
							foreach( string s in tmp )
							{
								attack_set_array.Add(s);
							}
						}
						//攻撃1のアニメのときここ
						if(AnimeUp==1){
							// Same pick, reroll and copy for AnimeUp 1; the blocks for levels 2 to
							// 4 repeat it with their own tables.
							attack_number_first = Random.Range(0, attacks1.Length);
							while(attack_number_first == attack_number_second){
								attack_number_first = Random.Range(0, attacks1.Length);
							}
							attack_number_second = attack_number_first;
							string[] tmp = attacks1[attack_number_first];
							foreach( string s in tmp )
							{
								attack_set_array.Add(s);
							}
						}
						//攻撃2のアニメのときここ
						if(AnimeUp==2){
							attack_number_first = Random.Range(0, attacks2.Length);
							while(attack_number_first == attack_number_second){
								attack_number_first = Random.Range(0, attacks2.Length);
							}
							attack_number_second = attack_number_first;
							string[] tmp = attacks2[attack_number_first];
							foreach( string s in tmp )
							{
								attack_set_array.Add(s);
							}
						}
						//攻撃3のアニメのときここ
						if(AnimeUp==3){
							attack_number_first = Random.Range(0, attacks3.Length);
							while(attack_number_first == attack_number_second){
								attack_number_first = Random.Range(0, attacks3.Length);
							}
							attack_number_second = attack_number_first;
							string[] tmp = attacks3[attack_number_first];
							foreach( string s in tmp )
							{
								attack_set_array.Add(s);
							}
						}
						//攻撃4のアニメのときここ
						if(AnimeUp==4){
							attack_number_first = Random.Range(0, attacks4.Length);
							while(attack_number_first == attack_number_second){
								attack_number_first = Random.Range(0, attacks4.Length);
							}
							attack_number_second = attack_number_first;
							string[] tmp = attacks4[attack_number_first];
							foreach( string s in tmp )
							{
								attack_set_array.Add(s);
							}
						}
						
					}else{
						// A pending support request is used up here. Support_Anime marks the
						// running list as the support sequence, so when it ends attack_next sends
						// Wire_Action instead of drawing a new attack.
						Support = false;
						Support_Anime = true;
						// The entry matches Ani's current position. For example, after Jump_Down10
						// the index is 1, so the list becomes Jump_Down_Support then Stay_wait5f.
						string[] tmp = attacks_no[Foward_Support_Anime];
						foreach( string s in tmp )
						{
							attack_set_array.Add(s);
						}
						// Starts the support or clear list at once and returns. ani_attack sees the
						// list started and does not call attack_next again.
						attack_next();
						return;
					}
				}else {
					// Clear is checked before support. Clear_flg is used up here, and Clear_Anime
					// makes attack_next run Clear_Animation when this list ends.
					Clear_flg = false;
					Clear_Anime = true;
					// Uses the same index as the support table, so a clear after a plain Stay
					// (index 4) runs Stay_wait01f_bug and then Stay_wait01f.
					string[] tmp = attacks_clear[Foward_Support_Anime];
					foreach( string s in tmp )
					{
						attack_set_array.Add(s);
					}
					attack_next();
					return;
					
				}
			}
		}
	}
	//次の攻撃へ
	private void attack_next(){
		if(GameOver==false){
			// A clear or support request set in the middle of a sequence cuts the current list
			// short: the next call goes to attack_setup, which replaces the list and starts it.
			if(Clear_flg==false){
				if(Support==false){
					//攻撃が終わったらもう一回セットアップ
					if(now_attack_point == attack_set_array.Count){
						if(Clear_Anime == false){
							if(Support_Anime==false){
								// Normal end: draw and start the next attack set.
								ani_attack();
							}else{
								// End of a support list: control passes to Helper_Manager, and the
								// loop stays idle until a later call such as Fiver_End's
								// Start_Animation restarts it.
								Helper_Manager.SendMessage("Wire_Action");
								Support_Anime=false;
							}
                            }else{
							// End of a clear list: the exit run starts and the flag is reset.
							Clear_Animation();
							Clear_Anime = false;
						}
					}else{
						// Invoke schedules the named method on this component and the cursor moves
						// past it; the step itself calls attack_next again when it finishes.
						string str = (string) attack_set_array[now_attack_point];
						Invoke( str, 0.0f);
						now_attack_point++;
					}
				}else{
					attack_setup();
					return;
				}
			}else{
				attack_setup();
				return;
			}
		}
	}
	
	private void Collider_False(){
		// Switches off all six hit colliders; the jump, single boomerang and double boomerang hits
		// call it to close their window.
		Collider_C_Bottom.collider.enabled = false;
		Collider_L_Bottom.collider.enabled = false;
		Collider_R_Bottom.collider.enabled = false;
		Collider_C.collider.enabled = false;
		Collider_L.collider.enabled = false;
		Collider_R.collider.enabled = false;
	}
	
	//上に行く総合
	private void Up(float upkyori){
		if(GameOver==false&&FiverTime==false){
			// Higher levels shorten the approach. From z 15 to 2 at AnimeUp 0, speed_up is 1.75
			// and the time is 13 * 0.023076924 / 1.75, about 0.17 s; at AnimeUp 4 it is about 0.15
			// s.
			speed_up = (AnimeUp*0.05f)+1.75f;
			
			speed = (ani.transform.position.z - upkyori) * 0.023076924f/speed_up;
			
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori), false).onComplete(theTween => {
				// Reaching the forward position sets index 0 for a support list that may start
				// next.
				Foward_Support_Anime = 0;
				attack_next();
			}));
		}
	}
	//上に移動開始
	private void UpPlayer(){
		if(GameOver==false&&FiverTime==false){
			base.audio.clip = sound_come;
			base.audio.Play();
			// UpPlayer neither moves Ani nor advances the list. When the playing Run clip fires
			// Up_Start or Up_Start_Stay, HandledAnimationEvent calls Up(2), and Up's completion
			// calls attack_next. The clip is Run_Up when z is at least 15 and Run_Stay otherwise.
			if(ani.transform.position.z>=15){
				ani.AniSpriteAnimator.Play("Run_Up");
			}else{
				ani.AniSpriteAnimator.Play("Run_Stay");
			}
		}
	}
	//下に行く
	private void Down(float downPosition){
		if(GameOver==false){
			// The time is proportional to distance: from z 2 back to 15 it is 13 * 0.07692308 =
			// 1.0 s.
			speed = (downPosition - ani.transform.position.z) * 0.07692308f;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition), false).onComplete(theTween => {
				// Only targets 15 and 10 update Foward_Support_Anime (to 3 and 0); any other
				// target keeps the previous value.
				if(downPosition == 15){
					Foward_Support_Anime = 3;
				}else if(downPosition == 10){
					Foward_Support_Anime = 0;
				}
				attack_next();
			}));
		}
	}
	//下に行くサポート

	private void Down_Support(){
		if(GameOver==false){
			// Same rate as Down and always back to z 15, which is the first step of support entry
			// 0.
			speed = (15 - ani.transform.position.z) * 0.07692308f;
			ani.AniSpriteAnimator.Play("Run_Back");
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15), false).onComplete(theTween => {
				attack_next();
			}));
		}
	}
	private void Down15(){
		if(GameOver==false){
			// Down15 pairs the full retreat with Run_Back; Down10 pairs the halfway stop with
			// Run5.
			Down(15);
			ani.AniSpriteAnimator.Play("Run_Back");
		}
	}
	private void Down10(){
		if(GameOver==false){
			Down(10);
			ani.AniSpriteAnimator.Play("Run5");
		}
	}
	
	//ストップ
	private void Stay(float wait_num){
		if(GameOver==false){
			// The comparison is exact: only z equal to 15 plays Run15, and any other z, including
			// the 15.1 left by the _bug steps, plays Run5.
			if(ani.transform.position.z==15){
				ani.AniSpriteAnimator.Play("Run15");
			}else{
				ani.AniSpriteAnimator.Play("Run5");
			}
			wait(wait_num, () => {
				// Marks a plain wait, so a support list started next uses entry 4.
				Foward_Support_Anime = 4;
				attack_next();
	   		});
		}
	}
	private void Stay_wait03f(){
		Stay(0.3f);
	}
	private void Stay_wait05f(){
		Stay(0.5f);
	}
	private void Stay_wait1f(){
		Stay(1f);
	}
	private void Stay_wait2f(){
		Stay(2f);
	}
	private void Stay_wait5f(){
		// Plays Run15 before calling Stay, and Stay replays Run15 only when z is exactly 15,
		// otherwise switching to Run5.
		ani.AniSpriteAnimator.Play("Run15");
		Stay(5f);
	}
	private void Stay_wait5f_Down(){
		Stay(5f);
	}
	private void Stay_wait01f(){
		ani.AniSpriteAnimator.Play("Run15");
        // Waits 0.5 s like Stay_wait05f, but forces Run15 first as Stay_wait5f does.
        Stay(0.5f);
	}
	private void Stay_wait01f_Down(){
        Stay(0.5f);
	}
	private void Stay_wait01f_bug(){
		// Eases Ani to z 15.1 over 0.1 s and advances without changing Foward_Support_Anime.
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 15.1f), false));
		wait(0.1f, () => {
			attack_next();
	   	});
	}
	
	private void Stay_wait05f_bug(){
		// Same easing over 5 s. Afterwards Foward_Support_Anime is 2, so a further support list
		// would start with Stay_wait5f.
		Go.to(ani.transform, 5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 15.1f), false));
		wait(5f, () => {
			Foward_Support_Anime = 2;
			attack_next();
	   	});
	}
	
	


/// アニのイベント
	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		// Each block checks the clip name, reads the frame's eventInfo and acts on it. Several
		// steps advance only through these events, so the clip and event strings here must match
		// the animation data exactly or the sequence stops.
		if(GameOver==false){
			//アニのイベント
			if( clip.name=="Run_Up"|| clip.name=="Run_Back"|| clip.name=="Run5" || clip.name=="Run15" || clip.name=="Run_Stay"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//上行く開始
				if( info.eventInfo == "Up_Start"){
					// Ani runs forward to z 2, and Up's completion calls attack_next.
					Up(2);
				}
				//ストップからスタートするとき
				if(info.eventInfo == "Up_Start_Stay"){
					// When starting from a standstill, the clip switches to Run5 before the same
					// approach starts.
					ani.AniSpriteAnimator.Play("Run5");
					Up(2);
				}
				//レイのエフェクト生成
				if(info.eventInfo == "Ray_Cast" && Ray_flg==true){
					Efect_Ray.SendMessage("EfectRay_Enabled_True");
					Ray_flg=false;
				}
				//一発だけシェイク
				if(info.eventInfo == "Shock_H0"||info.eventInfo == "Shock_H1"){
					Manager.SendMessage("Back_shock_once");
				}
				//音
				if(info.eventInfo == "Sound0"){
					Manager.SendMessage("Sound_PlayAshi");
				}
			}
			//パンチのアニメーションイベント
			if( clip.name=="Punch_Second"|| clip.name=="Punch2"|| clip.name=="Punch3" || clip.name=="Punch4" || clip.name=="Punch5 "){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//アニが移動開始
				if( info.eventInfo == "Punch_diverging"){
					//アニの現在の場所を取得
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					// Armin strictly between -1.25 and 1.25 is the centre lane 0 (Warning[1]);
					// below -1.25 is lane 1 (Warning[0]); the remaining branch is lane 2
					// (Warning[2]). For example, x = 2 gives lane 2. In the tutorial, Tuto is also
					// told which way to turn.
					if( armin_pos.x < 1.25 && armin_pos.x >-1.25){
						Attack_Pos = 0;//真ん中
						Warning[1].transform.renderer.enabled = true;
						if(tutoattackflg){
							Tuto.SendMessage("Center_Turn");
						}
					}else if(armin_pos.x < -1.25){
						Attack_Pos = 1;//右
						Warning[0].transform.renderer.enabled = true;
						if(tutoattackflg){
							Tuto.SendMessage("Right_Turn");
						}
					}else if(armin_pos.x > -1.25){
						Attack_Pos = 2;//左
						Warning[2].transform.renderer.enabled = true;
						if(tutoattackflg){
							Tuto.SendMessage("Left_Turn");
						}
					}
				}
				//攻撃する位置を取得したらanimeを変更
				if( info.eventInfo == "punch_change"){
					Warning[3].SendMessage("OffSound");
					for(int i = 0;i <= 2;i++){
						Warning[i].transform.renderer.enabled = false;
					}
					// Centre hits choose the clip from Camera_Pos, while side hits ignore it. The
					// collider opens only when Collider_Flg allows it, and Punch_jimen closes all
					// three front colliders 0.25 s later.
					if(Attack_Pos == 0){
						if(Camera_Pos == 0){
							ani.AniSpriteAnimator.Play("Punch_C");
						}else if(Camera_Pos == 1){
							ani.AniSpriteAnimator.Play("Punch_R");
						}else if(Camera_Pos == 2){
							ani.AniSpriteAnimator.Play("Punch_L");
						}
						if(Collider_Flg==true){
							Collider_C.collider.enabled = true;
						}
						Punch_jimen(0);
					}else if (Attack_Pos == 1){
						ani.AniSpriteAnimator.Play("Punch_L");
						if(Collider_Flg==true){
							Collider_L.collider.enabled = true;
						}
						Punch_jimen(1);
					}else if (Attack_Pos == 2){
						ani.AniSpriteAnimator.Play("Punch_R");
						if(Collider_Flg==true){
							Collider_R.collider.enabled = true;
						}
						Punch_jimen(2);
					}
				}
			}
			//アタックした後
			if( clip.name=="Punch_C"|| clip.name=="Punch_L"|| clip.name=="Punch_R" || clip.name=="Punch_Back"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//揺らす
				if( info.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}
				//戻る
				if( info.eventInfo == "punch_back"){
					ani.AniSpriteAnimator.Play("Punch_Back");
				}
				//終わる
				if( info.eventInfo == "punch_end"){
					Punch_end();
				}
			}
			//アニメーションイベント
			if( clip.name=="Double_RPunch"|| clip.name=="Double_LPunch" || clip.name=="Double_RPunch2" || clip.name=="Double_LPunch2"){
				// Double punches use the same lane rules without tutorial hints, and the R and L
				// clips lead to separate sets of directional clips.
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//アニが移動開始
				if( info.eventInfo == "Punch_diverging"){
					//アニの現在の場所を取得
					armin_pos = Armin.transform.position;
					Warning[3].SendMessage("OnSound");
					if( armin_pos.x < 1.25 && armin_pos.x >-1.25){
						Attack_Pos = 0;//真ん中
						Warning[1].transform.renderer.enabled = true;
					}else if(armin_pos.x < -1.25){
						Attack_Pos = 1;//右
						Warning[0].transform.renderer.enabled = true;
					}else if(armin_pos.x > -1.25){
						Attack_Pos = 2;//左
						Warning[2].transform.renderer.enabled = true;
					}
				}
				//攻撃する位置を取得したらanimeを変更
				if( info.eventInfo == "punch_change"){
					Warning[3].SendMessage("OffSound");
					for(int i = 0;i <= 2;i++){
						Warning[i].transform.renderer.enabled = false;
					}
					// For the R clips, lane 1 plays the _L clip and lane 2 the _R clip, the same
					// mapping as the single punch.
					if(clip.name=="Double_RPunch" || clip.name=="Double_RPunch2"){
						if(Attack_Pos == 0){
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_RPunch_C");
							}else if(Camera_Pos == 1){
								ani.AniSpriteAnimator.Play("Double_RPunch_R");
							}else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play("Double_RPunch_L");
							}
							if(Collider_Flg==true){
								Collider_C.collider.enabled = true;
							}
							Punch_jimen(0);
						}else if (Attack_Pos == 1){
							ani.AniSpriteAnimator.Play("Double_RPunch_L");
							if(Collider_Flg==true){
								Collider_L.collider.enabled = true;
							}
							Punch_jimen(1);
						}else if (Attack_Pos == 2){
							ani.AniSpriteAnimator.Play("Double_RPunch_R");
							if(Collider_Flg==true){
								Collider_R.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
					if(clip.name=="Double_LPunch" || clip.name=="Double_LPunch2"){
						if(Attack_Pos == 0){
							if(Camera_Pos == 0){
								ani.AniSpriteAnimator.Play("Double_LPunch_C");
							}else if(Camera_Pos == 1){
								ani.AniSpriteAnimator.Play("Double_LPunch_R");
							}else if(Camera_Pos == 2){
								ani.AniSpriteAnimator.Play("Double_LPunch_L");
							}
							if(Collider_Flg==true){
								Collider_C.collider.enabled = true;
							}
							Punch_jimen(0);
						}else if (Attack_Pos == 1){
							ani.AniSpriteAnimator.Play("Double_LPunch_L");
							if(Collider_Flg==true){
								Collider_L.collider.enabled = true;
							}
							Punch_jimen(1);
						}else if (Attack_Pos == 2){
							ani.AniSpriteAnimator.Play("Double_LPunch_R");
							if(Collider_Flg==true){
								Collider_R.collider.enabled = true;
							}
							Punch_jimen(2);
						}
					}
				}
			}
			//アタックした後
			if( clip.name=="Double_RPunch_C"|| clip.name=="Double_RPunch_L"|| clip.name=="Double_RPunch_R" || clip.name=="DoublePunch_R_Back"
			    || clip.name=="Double_LPunch_C"|| clip.name=="Double_LPunch_L"|| clip.name=="Double_LPunch_R" || clip.name=="DoublePunch_L_Back"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//揺らす
				if( info.eventInfo == "Back_shock_once"){
					Manager.SendMessage("Back_shock_once");
				}
				//戻る
				if( info.eventInfo == "punch_back"){
					// The return clip keeps the punch's side: any L clip returns with
					// DoublePunch_L_Back, and any other clip with DoublePunch_R_Back.
					if(clip.name=="Double_LPunch_C" || clip.name=="Double_LPunch_L"|| clip.name=="Double_LPunch_R"){
						ani.AniSpriteAnimator.Play("DoublePunch_L_Back");
					}else{
						ani.AniSpriteAnimator.Play("DoublePunch_R_Back");
					}
				}
				//終わる
				if( info.eventInfo == "punch_end"){
					Punch_end();
				}
			}
		///// ブーメランアタック
		
			//ブーメランモーションの１
			if( clip.name=="Boomeran_Motion1"){
				// The single boomerang runs as three clips: Motion1 shows the boomerang, Motion2
				// spins it in the hand and Motion3 throws it.
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//次へ
				if( info.eventInfo == "Go_Motion2"){
					ani.AniSpriteAnimator.Play("Boomeran_Motion2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			//ブーメランモーションの２
			if( clip.name=="Boomeran_Motion2"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//ポジション
				if( info.eventInfo == "boopos0"){
					// The boopos events place the boomerang at Ani's hand frame by frame; the
					// right-hand copy uses the same values with x mirrored.
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
				}
				if( info.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1f,-1.25f,14);
				}
				if( info.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14);
				}
				if( info.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14);
				}
				if( info.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14);
				}
				if( info.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.3f,14);
				}
				//回転動きがループ
				if( info.eventInfo == "Loop_cnt"){
					int loop_cnt = 0;
					
					// Boomeran_Cnt rises by one per Loop_cnt event until it equals loop_cnt, and
					// the next event switches to Motion3. At AnimeUp 0 the counts go 1, 2, 3 and
					// the fourth event throws; at higher levels the third event throws.
					if(AnimeUp==0){
						loop_cnt = 3;
					}else{
						loop_cnt = 2;
					}
					if(Boomeran_Cnt<loop_cnt){
						Boomeran_Cnt++;
					}else{
						ani.AniSpriteAnimator.Play("Boomeran_Motion3");
						Boomeran_Cnt=0;
						// The hand boomerang is hidden and reset to the throw's start pose;
						// Throw_Hidden shows it again and Boomeran_Rotation flies it from there.
						Boomeran.transform.renderer.enabled = false;
						Boomeran.transform.position = new Vector3(0f,-2f,14f);
						Boomeran.transform.rotation=Quaternion.Euler(0.0f,0.0f,115f);
						Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1);
					}
				}
			}
			//ブーメランモーションの３
			if( clip.name=="Boomeran_Motion3"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//投げるモーションを見せる
				if( info.eventInfo == "Throw_OnDisp"){
					// The Throw sprite fills the gap between hiding the hand boomerang and
					// launching the flying one.
					Throw.transform.renderer.enabled = true;
				}
				//投げるモーションを隠す
				if( info.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					Throw.transform.renderer.enabled = false;
					Boomeran.transform.renderer.enabled = true;
					// Two coroutines run side by side: Boomeran_Rotation flies the boomerang and
					// advances the list when its last leg ends, while Boomeran_AniBack moves Ani
					// out and back to z 15.
					StartCoroutine(Boomeran_Rotation());
					StartCoroutine(Boomeran_AniBack());
				}
			}
		/// ダブルブーメランアタック
			if( clip.name=="DoubleBoomeran_L-M1" || clip.name=="DoubleBoomeran_R-M1"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//左に投げるなら
				if( info.eventInfo == "Go_MotionL2"){
					// The L and R variants show different boomerang objects (Boomeran or
					// Boomeran_R), but both play the sound through Boomeran.
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M2");
					Boomeran.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
				//右に投げるなら
				if( info.eventInfo == "Go_MotionR2"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M2");
					Boomeran_R.transform.renderer.enabled = true;
					Boomeran.SendMessage("OnSound");
				}
			}
			//ブーメランが左ポジション
			if( clip.name=="DoubleBoomeran_L-M2"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//ポジション
				if( info.eventInfo == "boopos0"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
				}
				if( info.eventInfo == "boopos1"){
					Boomeran.transform.position = new Vector3(-1f,-1.25f,14);
				}
				if( info.eventInfo == "boopos2"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.25f,14);
				}
				if( info.eventInfo == "boopos3"){
					Boomeran.transform.position = new Vector3(-1.05f,-0.85f,14);
				}
				if( info.eventInfo == "boopos4"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.35f,14);
				}
				if( info.eventInfo == "boopos5"){
					Boomeran.transform.position = new Vector3(-1.05f,-1.3f,14);
				}
				//回転動きがループ
				if( info.eventInfo == "Go_MotionL3"){
					// Unlike the single throw, this Motion2 moves on through its own event,
					// without a loop count.
					ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M3");
					Boomeran.transform.renderer.enabled = false;
					Boomeran.transform.position = new Vector3(0f,-2f,14f);
					Boomeran.transform.rotation=Quaternion.Euler(0.0f,0.0f,115f);
					Boomeran.transform.localScale = new Vector3(1.5f,1.5f,1);
				}
			}
			//ブーメランが右ポジション
			if( clip.name=="DoubleBoomeran_R-M2"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//ポジション
				if( info.eventInfo == "boopos0"){
					Boomeran_R.transform.position = new Vector3(1.05f,-0.19f,14);
				}
				if( info.eventInfo == "boopos1"){
					Boomeran_R.transform.position = new Vector3(1f,-1.25f,14);
				}
				if( info.eventInfo == "boopos2"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.25f,14);
				}
				if( info.eventInfo == "boopos3"){
					Boomeran_R.transform.position = new Vector3(1.05f,-0.85f,14);
				}
				if( info.eventInfo == "boopos4"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.35f,14);
				}
				if( info.eventInfo == "boopos5"){
					Boomeran_R.transform.position = new Vector3(1.05f,-1.3f,14);
				}
				//回転動きがループ
				if( info.eventInfo == "Go_MotionR3"){
					ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M3");
					Boomeran_R.transform.renderer.enabled = false;
					Boomeran_R.transform.position = new Vector3(0f,-2f,14f);
					// Boomeran_R starts its throw turned to 255 degrees, mirroring the left copy's
					// 115.
					Boomeran_R.transform.rotation=Quaternion.Euler(0.0f,0.0f,255f);
					Boomeran_R.transform.localScale = new Vector3(1.5f,1.5f,1);
					
				}
			}
			//ブーメングモーションの３
			if( clip.name=="DoubleBoomeran_R-M3" || clip.name=="DoubleBoomeran_L-M3"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//投げるモーションを見せる
				if( info.eventInfo == "Throw_OnDisp"){
					//左
					if(BoomeranAtPos==0){
						// BoomeranAtPos, set in DoubleBoomeran_Start, decides which throw sprite
						// and which flight coroutine run.
						Throw.transform.renderer.enabled = true;
					}else{
						Throw_R.transform.renderer.enabled = true;
					}
				}
				//投げるモーションを隠す
				if( info.eventInfo == "Throw_Hidden"){
					Boomeran.SendMessage("OnSound2");
					//左
					if(BoomeranAtPos==0){
						Throw.transform.renderer.enabled = false;
						Boomeran.transform.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_L());
					}else{
						Throw_R.transform.renderer.enabled = false;
						Boomeran_R.transform.renderer.enabled = true;
						StartCoroutine(Boomeran_Rotation_R());
					}
					StartCoroutine(Boomeran_AniBack());
				}
			}
		}
	}
	
	private void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		//GameOverではないとき
		if(GameOver==false){
			//アニメーションイベントのクリップの名前が指定に合っているか
			if(clip.name=="Jump_Efect"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				//ジャンプストップ
				if( info.eventInfo == "Jump_Stand"){
					// Stops the current clip before playing Jump_Stand, then tells JumpEfect to
					// start Transparent_Start.
					ani.AniSpriteAnimator.Stop();
					ani.AniSpriteAnimator.Play("Jump_Stand");
					JumpEfect.SendMessage("Transparent_Start");
				}
			}
		}
	}

/// ジャンプ攻撃
	private void Jump(){
		if(GameOver==false){
			// The jump runs as a coroutine: pause, lunge, crouch, rise off screen, move above a
			// lane, hang, fall and land. The landing in Jump_jimen advances the list.
			StartCoroutine(JumpStart());
		}
	}
	private IEnumerator JumpStart() {
		if(GameOver==false){
			//休憩
			if(AnimeUp==0){
				// The lead-in pause shrinks with level: 2, 1, 0.75, 0.5 or 0.3 s.
				yield return new WaitForSeconds (2.0f);
			}else if(AnimeUp==1){
				yield return new WaitForSeconds (1.0f);
			}else if(AnimeUp==2){
				yield return new WaitForSeconds (0.75f);
			}else if(AnimeUp==3){
				yield return new WaitForSeconds (0.5f);
			}else if(AnimeUp==4){
				yield return new WaitForSeconds (0.3f);
			}
			//前にティン
			jump_yieldTime = 0.2f;
			// Ani lunges 6 units forward in z over 0.2 s before crouching.
			Go.to(ani.transform, jump_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,(ani.transform.position.z)+6), false));
			yield return new WaitForSeconds (jump_yieldTime);

			ani.AniSpriteAnimator.Play("Jump_Before");//前かがみ
			jump_speed = 0.5f - (AnimeUp*0.02f);
			// The jump time is split into a crouch part and a rise part. At AnimeUp 0, jump_speed
			// is 0.5, the crouch is 0.5 / 26 * 2 ≈ 0.038 s and the rise ≈ 0.462 s; at AnimeUp 4
			// the values are 0.42, ≈ 0.032 s and ≈ 0.388 s.
			jump_change_speed = jump_speed/26*2 ;
			jump_speed = jump_speed - jump_change_speed;
			
			//音
			base.audio.clip = sound_jump;
			base.audio.Play();
			//跳煮ろ
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,-4, ani.transform.position.z), false).onComplete(theTween => {
				ani.AniSpriteAnimator.Play("Jump_Start");//跳ねる
			}));
			// After the crouch, Ani tweens up to y 20, and the lane is chosen in that tween's
			// callback at the top of the jump.
			yield return new WaitForSeconds (jump_change_speed);//待って次へ
            //跳ねる
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,20, ani.transform.position.z), false).onComplete(theTween => {
				//音
				base.audio.clip = sound_fall;
				base.audio.Play();
				
				//アニの現在の場所を取得
				armin_pos = Armin.transform.position;
				//攻撃する位置をランダムで取得
				if( armin_pos.x < 1.25 && armin_pos.x >-1.25){//当たったら
					// Random.Range(3,5) gives 3 or 4, so a centred Armin is attacked from either
					// side, while an off-centre Armin gets a fixed lane. Lane 3 later opens the
					// centre and right colliders, and lane 4 the centre and left ones.
					Attack_Pos = Random.Range (3,5);
				}else if(armin_pos.x < -1.25){//左に当たりました
					Attack_Pos = 4;
				}else if(armin_pos.x > -1.25){//右に当たりました
					Attack_Pos = 3;
				}
				
				//影の　初期化
				shadow_speed = 0.5f;
				// The shadow scales up to 3.5 times its current size over 0.5 s, marking where Ani
				// will land.
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale*3.5f, false);//落ちる速さ+ちっさくなる
				
				//barrrrm'
				Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					if(tutoattackflg){
							Tuto.SendMessage("Left_Turn");
					}
					shadow.transform.position = new Vector3(1,shadow.transform.position.y,shadow.transform.position.z);
					// Ani is placed straight above the lane (x 1 for lane 3, x -1 for lane 4) at y
					// 15 and z -1, ready to fall.
					ani.transform.position = new Vector3(1,15f,-1);
				}else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					if(tutoattackflg){
							Tuto.SendMessage("Right_Turn");
					}
					shadow.transform.position = new Vector3(-1,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1,15F,-1);
				}
				// Hang time before the fall: 0.6 s at AnimeUp 0, down to 0.58 s at AnimeUp 4.
				jump_yieldTime = 0.6f - (AnimeUp*0.005f);
				//次アニメ
				wait(jump_yieldTime, () => {
					anim_fall();
				});				
            }));
			
			yield return 0;
		}
	}
	
/// 2JAMPジャンプ攻撃
	private void Jump_Second(){
		if(GameOver==false){
            StartCoroutine(JumpStart_Second());
		}
	}
	private IEnumerator JumpStart_Second() {
		if(GameOver==false){
			//前にティン
			jump_yieldTime = 0.1f - (AnimeUp*0.02f);
			yield return new WaitForSeconds (jump_yieldTime);

			ani.AniSpriteAnimator.Play("Jump_Before");//前かがみ
			jump_speed = 0.6f - (AnimeUp*0.005f);
			jump_change_speed = jump_speed/26*2 ;
			jump_speed = jump_speed - jump_change_speed;
			
			//音
			base.audio.clip = sound_jump;
			base.audio.Play();
			//跳煮ろ
			Go.to(ani.transform, jump_change_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,-4, ani.transform.position.z), false).onComplete(theTween => {
				ani.AniSpriteAnimator.Play("Jump_Start");//跳ねる
			}));
			yield return new WaitForSeconds (jump_change_speed);//待って次へ
            //跳ねる
			Go.to(ani.transform, jump_speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,20, ani.transform.position.z), false).onComplete(theTween => {
				//音
				base.audio.clip = sound_fall;
				base.audio.Play();
				
				//アニの現在の場所を取得
				armin_pos = Armin.transform.position;
				//攻撃する位置をランダムで取得
				if( armin_pos.x < 1.25 && armin_pos.x >-1.25){//当たったら
					Attack_Pos = Random.Range (3,5);
				}else if(armin_pos.x < -1.25){//左に当たりました
					Attack_Pos = 4;
				}else if(armin_pos.x > -1.25){//右に当たりました
					Attack_Pos = 3;
				}
				
				//影の　初期化
				shadow_speed = 0.5f;
				shadow.transform.renderer.enabled = true;
				shadow.transform.scaleTo(shadow_speed, shadow.transform.lossyScale*3.5f, false);//落ちる速さ+ちっさくなる
				
				//barrrrm'
				Warning[3].SendMessage("OnSound");
				if(Attack_Pos == 3){
					Warning[1].transform.renderer.enabled = true;
					Warning[2].transform.renderer.enabled = true;
					if(tutoattackflg){
							Tuto.SendMessage("Left_Turn");
					}
					shadow.transform.position = new Vector3(1,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(1,15f,-1);
				}else if(Attack_Pos == 4){
					Warning[0].transform.renderer.enabled = true;
					Warning[1].transform.renderer.enabled = true;
					if(tutoattackflg){
							Tuto.SendMessage("Right_Turn");
					}
					shadow.transform.position = new Vector3(-1,shadow.transform.position.y,shadow.transform.position.z);
					ani.transform.position = new Vector3(-1,15F,-1);
				}
				
				jump_yieldTime = 0.6f - (AnimeUp*0.005f);
				//次アニメ
				wait(jump_yieldTime, () => {
					anim_fall();
				});				
            }));
			
			yield return 0;
		}
	}
	
	
	private void anim_fall(){
		if(GameOver==false){
			// The warnings turn off as the fall starts, and Ani drops to y -6 in 0.2 s.
			Warning[3].SendMessage("OffSound");
			for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			ani.AniSpriteAnimator.Play("Jump_Foot1");//準備をする
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,-6, ani.transform.position.z), false).onComplete(theTween => {
				ani.AniSpriteAnimator.Play("Jump_Foot2");//殴る
				wait(0.05f, () => {
					// Timeline after touchdown: at 0.05 s, Jump_jimen spawns the ground effects
					// and schedules Collider_False 0.3 s later; at 0.245 s, the lane's colliders
					// open. The hit window is therefore about 0.245 to 0.35 s.
					Jump_jimen();
				});	
				wait(0.245f, () => {
					if(Attack_Pos == 3 && Collider_Flg==true){
						Collider_C.collider.enabled = true;
						Collider_R.collider.enabled = true;
					}
					if(Attack_Pos == 4 && Collider_Flg==true){
						Collider_C.collider.enabled = true;
						Collider_L.collider.enabled = true;
					}
				});	
			}));
		}
	}
	
	private void Jump_jimen(){
		if(GameOver==false){
			//地面にエフェクトを設置
			Mud.transform.position = new Vector3(Mud.transform.position.x,-6,0f);
			// Mud and Smoke are reused across attacks, so their position, scale and colour are
			// reset each time before they are shown.
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color (1,1,1,1);//色を戻す
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,-1f);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled= true;
			// Send_Pos copies the jump lane (3 or 4) for Mud, Smoke and any pending item message.
			Send_Pos = Attack_Pos;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			//影を消す
			shadow.transform.renderer.enabled = false;
			shadow.transform.scaleTo(1f, 1f, false);//もとのサイズに戻す
			
			Armin_Controller.SendMessage("Jump_while");
			Camera.main.SendMessage("GoUp");//カメラを上げる
			Manager.SendMessage("Back_shock_H");//揺らす
			JumpEfect.SendMessage("Renderer_True");
			if(Item_flg==true){
				Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
				Item_flg=false;
			}
			// The list advances at landing while the collider window is still open, so the
			// following Jump_Down step starts during the hit.
			Foward_Support_Anime = 1;
			attack_next();
			
			//次コライダーの処理
			wait(0.3f, () => {
				Collider_False();
			});
		}
	}
	
	//アタックが終わったら下に行く総合
	private void Jump_Down(float downPosition){
		if(GameOver==false){
			//最初の方　あんま早すぎるのあかーん
			float quick = 0f;
			// Rate per z unit by level, from 0.085 down to 0.045. After a jump Ani sits at z -1,
			// so Jump_Down15 takes 16 * 0.085 = 1.36 s at AnimeUp 0 and 16 * 0.045 = 0.72 s at
			// AnimeUp 4.
			if(AnimeUp==0){
				quick = 0.085f;
			}else if(AnimeUp==1){
				quick = 0.075f;
			}else if(AnimeUp==2){
				quick = 0.065f;
			}else if(AnimeUp==3){
				quick = 0.055f;
			}else if(AnimeUp==4){
				quick = 0.045f;
			}
			
			speed = (downPosition - ani.transform.position.z) * quick;
			
			// x is also tweened to 0, bringing Ani back to the centre from the ±1 jump position.
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(0, ani.transform.position.y, downPosition), false).onComplete( c => {
				// Targets 15 and 10 set index 2 and 1; Jump_Down5 keeps the earlier value.
				if(downPosition == 15){
					Foward_Support_Anime = 2;
				}else if(downPosition == 10){
					Foward_Support_Anime = 1;
				}
				attack_next();
			}));
		}
	}
	
	//サポート中
	private void Jump_Down_Support(){
		if(GameOver==false){
			// Fixed rate of 0.075 per z unit back to z 15 with x recentred; only the support and
			// clear tables list this step.
			speed = (15 - ani.transform.position.z) * 0.075f;
			
			//JumpエフェクトのZを変更
			JumpEfect.SendMessage("Up_Distance", 15f);
			
			Go.to( ani.transform, speed, new GoTweenConfig().position(new Vector3(0f, ani.transform.position.y, 15), false).onComplete(c => {
				attack_next();
			}));
		}
	}
	//落ちる
	private void Jump_Down15(){
		if(GameOver==false){
			// JumpEfect is sent the same target z through Up_Distance.
			Jump_Down(15);
			JumpEfect.SendMessage("Up_Distance", 15f);
		}
	}
	private void Jump_Down10(){
		if(GameOver==false){
			Jump_Down(10);
			JumpEfect.SendMessage("Up_Distance", 10f);
		}
	}
	private void Jump_Down5(){
		if(GameOver==false){
			Jump_Down(5);
			JumpEfect.SendMessage("Up_Distance", 5f);
		}
	}

/// パンチアタック
	private void Punch_Center(){
		// These messages set Camera_Pos to 0, 1 or 2; it only affects the clip chosen for
		// centre-lane punches.
		Camera_Pos = 0;
	}
	private void Punch_Left(){
		Camera_Pos = 1;
	}
	private void Punch_Right(){
		Camera_Pos = 2;
	}

	//捕まえるのリリースの
	private void Relese_Zero(){
        // Clears the press count so the next catch starts from zero.
        catch_cnt = 0;
	}
	
	//捕まえるの処理(リプレイボタンが表示された後に連打を促す)
	private IEnumerator Repeated_Plus()
	{
		// Each call counts one press during a hold. The release happens at 8 presses while
		// tutoattackflg is set, and at 12 presses otherwise.
		catch_cnt ++;
		if(tutoattackflg && catch_cnt==8){
			base.audio.loop = false;
			base.audio.Stop();
			
			Tuto.SendMessage("Relese");
			ani.AniSpriteAnimator.Play("Relese");
			base.audio.clip = soundrelese;
			base.audio.Play();
			Rrepeated_Btn.SendMessage("OnHidden_Catch");
			// Ani is pushed back to z 3 over 0.17 s, and the coroutine waits for that before
			// sending the item message and advancing.
			Go.to(ani.transform, 0.17f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
			yield return new WaitForSeconds (0.17f);
			if(Item_flg==true){
				armin_pos = Armin.transform.position;
				// A centred Armin gets a random side, 1 or 2; otherwise the value is 0.
				if(armin_pos.x<1.25 && armin_pos.x>-1.25){
					Send_Pos = Random.Range (1,3);
				}else{
					Send_Pos = 0;
				}
				Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
				Item_flg=false;
			}
			// Releasing the tutorial catch also ends the tutorial hints for later attacks.
			tutoattackflg=false;
			catch_cnt = 0;
			Foward_Support_Anime = 0;
			attack_next();			
			yield break;
		}else if(catch_cnt==12){
			base.audio.loop = false;
			base.audio.Stop();
			ani.AniSpriteAnimator.Play("Relese");
			base.audio.clip = soundrelese;
			base.audio.Play();
			Rrepeated_Btn.SendMessage("OnHidden_Catch");
			Go.to(ani.transform, 0.17f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
			yield return new WaitForSeconds (0.17f);
			if(Item_flg==true){
				armin_pos = Armin.transform.position;
				if(armin_pos.x<1.25 && armin_pos.x>-1.25){
					Send_Pos = Random.Range (1,3);
				}else{
					Send_Pos = 0;
				}
				Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
				Item_flg=false;
			}
			catch_cnt = 0;
			Foward_Support_Anime = 0;
			attack_next();
		}
	}
	//次へ
	private IEnumerator Cautch_Next()
	{		
		// A release without the release clip, the release sound or an item message: it stops the
		// hold sound, returns Ani to z 3 and advances the list with index 0.
		base.audio.loop = false;
		base.audio.Stop();
		Rrepeated_Btn.SendMessage("OnHidden_Catch");
		Go.to(ani.transform, 0.17f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 3), false));
		
		
		yield return new WaitForSeconds (0.17f);
		Foward_Support_Anime = 0;
		attack_next();
	}
	
	//捕まえる攻撃
	private void Catch(){
		if(GameOver==false){
			// The catch does not finish by itself: after the grab, the list waits until
			// Repeated_Plus reaches its count or Cautch_Next runs.
			StartCoroutine(Catch_Start());
		}
	}
	private IEnumerator Catch_Start() {
		if(GameOver==false){
			yield return new WaitForSeconds (0.2f);
			Warning[3].SendMessage("OnSound");
			for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = true;
			}
			// maypos is computed from the stored armin_pos using the same lane codes as the
			// punches.
			int maypos = 0;//c
			if( armin_pos.x < 1.25 && armin_pos.x >-1.25){
				maypos = 0;
			}else if(armin_pos.x < -1.25){
				maypos = 1;
			}else if(armin_pos.x > -1.25){
				maypos = 2;
			}
			// Armin_Controller is told the lane at the start of the 0.4 s warning.
			Armin_Controller.SendMessage("CatchTime",maypos);
			yield return new WaitForSeconds (0.4f);
			ani.AniSpriteAnimator.Play("Catch");//つかむ
			Warning[3].SendMessage("OffSound");
			base.audio.clip = soundcatch;
			base.audio.Play();
			for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			
			// Ani lunges to z 0.1 over 0.2 s as the grab clip plays.
			Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 0.1f), false));
			
			yield return new WaitForSeconds (0.2f);
			// In the tutorial the hold starts at once and Tuto gets Catch_Turn; otherwise 0.4 s
			// more pass before the looping hold sound, the smoke and CatchFlgTrue.
			if(tutoattackflg){
				base.audio.loop = true;
				base.audio.clip = soundhold;
				base.audio.Play();
				Smoke.transform.localPosition = new Vector3(0,-7f,-1.8f);
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
				Smoke.transform.renderer.enabled = true;
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				Armin_Controller.SendMessage("CatchFlgTrue");
				Tuto.SendMessage("Catch_Turn");
			}else{
				yield return new WaitForSeconds (0.4f);
				base.audio.loop = true;
				base.audio.clip = soundhold;
				base.audio.Play();
				Smoke.transform.localPosition = new Vector3(0,-7f,-1.8f);
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
				Smoke.transform.renderer.enabled = true;
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				Armin_Controller.SendMessage("CatchFlgTrue");
			}
		}
	}
	
	//いわゆる　ノーマルパンチ
	private void Punch(){
		if(GameOver==false){
			// The punch variants differ only in lead-in delay, clip and retreat distances; each
			// one relies on its clip's events to choose the lane and to finish.
			StartCoroutine(PunchStart());
		}
	}
	private void Punch2(){
		if(GameOver==false){
			StartCoroutine(PunchStart2());
		}
	}
	private void Punch3(){
		if(GameOver==false){
			StartCoroutine(PunchStart3());
		}
	}
	private void Punch4(){
		if(GameOver==false){
			StartCoroutine(PunchStart4());
		}
	}
	private void Punch5(){
		if(GameOver==false){
			StartCoroutine(PunchStart5());
		}
	}
	
	public IEnumerator PunchStart() {
		if(GameOver==false){
			punch_yieldTime = 0.795f;
			yield return new WaitForSeconds (0.5f);
			ani.AniSpriteAnimator.Play("Punch_Second");
			// Three tweens are chained: a snap to z 1 in 0.05 s, an ease to z 3 in 0.795 s, then a
			// move to z 10 in 0.495 s. Each target keeps the x and y read when the tween was
			// created.
			var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1), false));
			var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 3), false));
			var retreat3 = Go.to(ani.transform, punch_yieldTime-0.3f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 10), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}
	}
	public IEnumerator PunchStart2() {
		if(GameOver==false){
			punch_yieldTime = 0.72f;
			// PunchStart2 ends at z 6 after legs of 0.72 and 0.22 s. PunchStart3 to PunchStart5
			// start without delay and end at z 4.
			yield return new WaitForSeconds (0.2f);
			ani.AniSpriteAnimator.Play("Punch2");
			var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1), false));
			var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 3), false));
			var retreat3 = Go.to(ani.transform, punch_yieldTime-0.5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 6), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}
	}
	public IEnumerator PunchStart3() {
		if(GameOver==false){
			punch_yieldTime = 0.6f;
			yield return new WaitForSeconds (0f);
			ani.AniSpriteAnimator.Play("Punch3");
			var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1), false));
			var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 3), false));
			var retreat3 = Go.to(ani.transform, punch_yieldTime-0.5f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 4), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}
	}
	public IEnumerator PunchStart4() {
		if(GameOver==false){
			punch_yieldTime = 0.52f;
			yield return new WaitForSeconds (0f);
			ani.AniSpriteAnimator.Play("Punch4");
			var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1), false));
			var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 2), false));
			var retreat3 = Go.to(ani.transform, punch_yieldTime-0.3f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 4), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}
	}
	public IEnumerator PunchStart5() {
		if(GameOver==false){
			punch_yieldTime = 0.52f;
			yield return new WaitForSeconds (0f);
			ani.AniSpriteAnimator.Play("Punch5");
			var retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1), false));
			var retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 2), false));
			var retreat3 = Go.to(ani.transform, punch_yieldTime-0.3f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 4), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2).append(retreat3);
			chain.play();
		}
	}

	private void DoublePunch(){
		if(GameOver==false){
			StartCoroutine(DoublePunchStart());
		}
	}
	private IEnumerator DoublePunchStart() {
		if(GameOver==false){
			punch_yieldTime = 0.3f;
			yield return new WaitForSeconds (0.01f);
			// Random.Range(0,2) gives 0 or 1. With 0 the first hit plays the R clip and
			// DoublePunch2 then plays L; with 1 the order is reversed.
			PunchAtPos = Random.Range(0,2);
			
			if(PunchAtPos==0){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			
			var retreat1 = Go.to(ani.transform, 0.03f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1), false));
			var retreat2 = Go.to(ani.transform, punch_yieldTime+0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 3), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2);
			chain.play();
		}
	}
	
	private void DoublePunch2(){
		if(GameOver==false){
			punch_yieldTime = 0.2f;
			// punch_yieldTime is left at 0.2 here, so DoublePunch_Down's return takes 0.4 s.
			if(PunchAtPos==1){
				ani.AniSpriteAnimator.Play("Double_RPunch2");
			}else{
				ani.AniSpriteAnimator.Play("Double_LPunch2");
			}
			
			var retreat1 = Go.to(ani.transform, 0.02f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 1), false));
			var retreat2 = Go.to(ani.transform, punch_yieldTime+0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 3), false));
			GoTweenChain chain = new GoTweenChain().append(retreat1).append(retreat2);
			chain.play();
		}
	}
	
	
	
	//アニの攻撃のおまけ地面に
	private void Punch_jimen(int Attack_Pos){
		if(GameOver==false){
			//SendMessageの初期化
			base.audio.clip = sound_hand;
			base.audio.Play();
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x,-8,1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color (1,1,1,1);//色を戻す
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,0);
			
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			
			//呼び出す
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			//次コライダーの処理
			wait(0.25f, () => {
				// 0.25 s after impact the three front colliders close and any pending item message
				// is sent with this punch's lane.
				if(Item_flg==true){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg=false;
				}
				Collider_C.collider.enabled = false;
				Collider_L.collider.enabled = false;
				Collider_R.collider.enabled = false;
			});
		}
	}
	//アニの攻撃終わり
	private void Punch_end(){
		if(GameOver==false){
			// Called from the punch_end frame event; it sets index 0 because Ani is still forward.
			Foward_Support_Anime = 0;
			attack_next();
		}
	}
	
	//アニの攻撃総合終わり　下に戻る
	private void Punch_Down(){
		if(GameOver==false){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			if(AnimeUp==0){
				punch_yieldTime = 0.085f;
			}else if(AnimeUp==1){
				punch_yieldTime = 0.075f;
			}else if(AnimeUp==2){
				punch_yieldTime = 0.065f;
			}else if(AnimeUp==3){
				punch_yieldTime = 0.055f;
			}else if(AnimeUp==4){
				punch_yieldTime = 0.045f;
			}
			// Fixed time whatever the distance: 4 * 0.085 = 0.34 s at AnimeUp 0, down to 0.18 s at
			// AnimeUp 4.
			speed = 4*punch_yieldTime;
			Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 15), false).onComplete(theTween => {
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}
	
	private void DoublePunch_Down(){
		if(GameOver==false){
			ani.AniSpriteAnimator.Play("Punch_Run_Back");
			// The return takes punch_yieldTime plus 0.2 s, which is 0.4 s after DoublePunch2.
			Go.to(ani.transform, punch_yieldTime+0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 15), false).onComplete(theTween => {
				Foward_Support_Anime = 3;
				attack_next();
			}));
		}
	}
	

/// ブーメランアタック
	//ブーメランアタック総合
	private void Boomeran_Animetion(){
		if(GameOver==false){
			StartCoroutine(Boomeran_Start());
		}
	}
	public IEnumerator Boomeran_Start() {
		// The throw continues through Boomeran_Motion1's Go_Motion2 event, not from this
		// coroutine.
		yield return new WaitForSeconds (0.2f);
		ani.AniSpriteAnimator.Play("Boomeran_Motion1");//ブーメランモーション１
	}
	
	//回転が終わったらアニが戻る
	public IEnumerator Boomeran_AniBack() {
		// Ani moves out to z 21 in 0.45 s, then back to z 15 in 0.15 s; this coroutine does not
		// advance the list.
		speed = 0.45000002f;
		
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 21), false));
		
		yield return new WaitForSeconds (speed);
		
		speed = 0.15f;
		ani.AniSpriteAnimator.Play("Run15");
		Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 15), false));
	}
	
	//アタックが終わったら一段階下に行くプログラム
	public IEnumerator Boomeran_Rotation() {
		Warning[3].SendMessage("OnSound");
		for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = true;
		}
		if(tutoattackflg){
			Tuto.SendMessage("Jump_Turn");
		}
		//投げる時間ちゅらい
		if(AnimeUp==0){
			boomeran_yieldTime = 0.3f;
		}else if(AnimeUp==1){
			boomeran_yieldTime = 0.27f;
		}else if(AnimeUp==2){
			boomeran_yieldTime = 0.24f;
		}else if(AnimeUp==3){
			boomeran_yieldTime = 0.21f;
		}else if(AnimeUp==4){
			boomeran_yieldTime = 0.18f;
		}
		
		
		// Time per leg by level: 0.3 s at AnimeUp 0, 0.03 s less per level, 0.18 s at AnimeUp 4.
		// The boomerang flies three legs: down and larger to z 7.5, to the floor at z 1, then on
		// to z -5.5.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0,-4,7.5f), false).rotation(new Vector3(0,0,147.5f),false).scale(new Vector3(2,2,1), false));
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0,-6,1), false).rotation(new Vector3(0,0,180),false).onComplete(c => {
			Warning[3].SendMessage("OffSound");
			for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			// The floor hit opens all three bottom colliders for 0.25 s and sends Send_Pos 5 to
			// Mud2 and Smoke. With Collider_Flg false, the effects and the item message are
			// skipped too.
			if(Collider_Flg==true){
				Collider_C_Bottom.collider.enabled = true;
				Collider_L_Bottom.collider.enabled = true;
				Collider_R_Bottom.collider.enabled = true;
				Send_Pos = 5;
				Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
				SmokeSprite.color = new Color (1,1,1,1);//色を戻す
				Mud2.transform.renderer.enabled = true;
				Smoke.transform.renderer.enabled = true;
				Mud2.SendMessage("Mud_Punishing2",Send_Pos);
				Smoke.SendMessage("Scale_Bigger",Send_Pos);
				wait(0.25f, () => {
					Collider_False();
					if(Item_flg==true){
						armin_pos = Armin.transform.position;

						if(armin_pos.x<1.25 && armin_pos.x>-1.25){
							Send_Pos = Random.Range (1,3);
						}else{
							Send_Pos = 0;
						}
						Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
						Item_flg=false;
					}
				});
			}
		}));
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		// After the third leg the boomerang is hidden, reset to the hand pose and the list
		// advances with index 2; at AnimeUp 0 this is about 0.9 s after the throw.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(0,-8,-5.5f), false).onComplete(c => {
			Boomeran.SendMessage("OffSound");
			Boomeran.renderer.enabled = false;
			
			Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
			Boomeran.transform.rotation=Quaternion.Euler(0.0f,0.0f,70f );
			Boomeran.transform.localScale = new Vector3(1.2f,1.2f,1);
			
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}
	
/// ダブルブーメランアタック
	//真ん中
	private void DoubleBoomeran(){
		if(GameOver==false){
			StartCoroutine(DoubleBoomeran_Start());
		}
	}
	//右
	private void DoubleBoomeran2(){
		if(GameOver==false){
			StartCoroutine(DoubleBoomeran_Start2());
		}
	}
	
	public IEnumerator DoubleBoomeran_Start() {
		// The value kept is 1 outside the tutorial and 0 during it, so the R motion plays except
		// in the tutorial.
		BoomeranAtPos = Random.Range(0,2);
		BoomeranAtPos = 1;
		//チュートリアルのとき
		if(tutoattackflg){
			BoomeranAtPos = 0;
		}
		if(BoomeranAtPos==0){
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");//Lモーション
		}else{
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");//Rモーション
		}
		yield return new WaitForSeconds (0.2f);
	}
	public IEnumerator DoubleBoomeran_Start2() {
		// Throws from the side opposite to the last double throw.
		if(BoomeranAtPos==0){
			BoomeranAtPos=1;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_R-M1");//Rモーション
		}else{
			BoomeranAtPos=0;
			ani.AniSpriteAnimator.Play("DoubleBoomeran_L-M1");//Lモーション
		}
		yield return new WaitForSeconds (0.2f);
	}
	
	//左投げ
	public IEnumerator Boomeran_Rotation_L() {
		Warning[3].SendMessage("OnSound");
		armin_pos = Armin.transform.position;
		// Picks the lane and the x the boomerang flies to: 0.55 for the centre, -1.5 for lane 1
		// and 1.5 for lane 2. The right-hand version uses -0.55 for the centre.
		if( armin_pos.x < 1.25 && armin_pos.x >-1.25){
			Attack_Pos = 0;//真ん中
			BoomeranPos = 0.55f;
			Warning[1].transform.renderer.enabled = true;
			if(tutoattackflg){
				Tuto.SendMessage("Center_Turn");
			}
		}else if(armin_pos.x < -1.25){
			Attack_Pos = 1;//右
			BoomeranPos = -1.5f;
			Warning[0].transform.renderer.enabled = true;
			if(tutoattackflg){
				Tuto.SendMessage("Right_Turn");
			}
		}else if(armin_pos.x > -1.25){
			Attack_Pos = 2;//左
			BoomeranPos = 1.5f;
			Warning[2].transform.renderer.enabled = true;
			if(tutoattackflg){
				Tuto.SendMessage("Left_Turn");
			}
		}
		
		boomeran_yieldTime = 0.2f;
		
		
		// Each leg takes 0.2 s at every level: out to z 7.5 while turning and growing, to z 1
		// where the hit happens, then on to z -5.5.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos,-4,7.5f), false).rotation(new Vector3(0,0,105),false).scale(new Vector3(2,2,1), false));
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos,-4,1), false).onComplete(c => {
			Warning[3].SendMessage("OffSound");
			for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			// Only the chosen lane's collider opens, for 0.2 s before Collider_False, and the item
			// message carries the lane.
			if(Attack_Pos == 0&&Collider_Flg==true){
				Collider_C.collider.enabled = true;
			}else if(Attack_Pos == 1&&Collider_Flg==true){
				Collider_L.collider.enabled = true;
			}else if(Attack_Pos == 2&&Collider_Flg==true){
				Collider_R.collider.enabled = true;
			}
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7,1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color (1,1,1,1);//色を戻す
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			//次コライダー処理
			wait(0.2f, () => {
				Collider_False();
				if(Item_flg==true){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg=false;
				}
			});
		}));
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		// The reset scale here is 1, not the 1.2 of the single throw; the list then advances with
		// index 2.
		Go.to(Boomeran.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos,-4,-5.5f), false).onComplete(c => {
			Boomeran.SendMessage("OffSound");
			Boomeran.renderer.enabled = false;
			
			Boomeran.transform.position = new Vector3(-1.05f,-0.19f,14);
			Boomeran.transform.rotation=Quaternion.Euler(0.0f,0.0f,70f );
			Boomeran.transform.localScale = new Vector3(1f,1f,1);
			
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}
	
	//右投げ
	public IEnumerator Boomeran_Rotation_R() {
		// Mirror of Boomeran_Rotation_L for Boomeran_R, without the tutorial messages.
		Warning[3].SendMessage("OnSound");
		armin_pos = Armin.transform.position;
if( armin_pos.x < 1.25 && armin_pos.x >-1.25){
			Attack_Pos = 0;//真ん中
			BoomeranPos = -0.55f;
			Warning[1].transform.renderer.enabled = true;
			
		}else if(armin_pos.x < -1.25){
			Attack_Pos = 1;//右
			BoomeranPos = -1.5f;
			Warning[0].transform.renderer.enabled = true;
			
		}else if(armin_pos.x > -1.25){
			Attack_Pos = 2;//左
			BoomeranPos = 1.5f;
			Warning[2].transform.renderer.enabled = true;
			
		}
		
		boomeran_yieldTime = 0.2f;
		
		
		Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos,-4,7.5f), false).rotation(new Vector3(0,0,245),false).scale(new Vector3(2,2,1), false));
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos,-4,1), false).onComplete(c => {
			Warning[3].SendMessage("OffSound");
			for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = false;
			}
			if(Attack_Pos == 0&&Collider_Flg==true){
				Collider_C.collider.enabled = true;
			}else if(Attack_Pos == 1&&Collider_Flg==true){
				Collider_L.collider.enabled = true;
			}else if(Attack_Pos == 2&&Collider_Flg==true){
				Collider_R.collider.enabled = true;
			}
			Send_Pos = Attack_Pos;
			Mud.transform.position = new Vector3(Mud.transform.position.x,-7,1);
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color (1,1,1,1);//色を戻す
			Smoke.transform.position = new Vector3(Smoke.transform.position.x,-7,0);
			Mud.transform.renderer.enabled = true;
			Smoke.transform.renderer.enabled = true;
			Mud.SendMessage("Mud_Punishing",Send_Pos);
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			//次コライダー処理
			wait(0.2f, () => {
				Collider_False();
				if(Item_flg==true){
					Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
					Item_flg=false;
				}
			});
		}));
		yield return new WaitForSeconds (boomeran_yieldTime);
		
		Go.to(Boomeran_R.transform, boomeran_yieldTime, new GoTweenConfig().position(new Vector3(BoomeranPos,-4,-5.5f), false).onComplete(c => {
			Boomeran.SendMessage("OffSound");
			Boomeran_R.renderer.enabled = false;
			
			Boomeran_R.transform.position = new Vector3(-1.05f,-0.19f,14);
			Boomeran_R.transform.rotation=Quaternion.Euler(0.0f,0.0f,290f );
			Boomeran_R.transform.localScale = new Vector3(1,1,1);
			
			Foward_Support_Anime = 2;
			attack_next();
		}));
	}
	
	
	private void FlashAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		//GameOverではないとき
		if(GameOver==false){
			//アニメーションイベントのクリップの名前が指定に合っているか
			if(clip.name=="Charged_Flash"){
				tk2dSpriteAnimationFrame info = clip.GetFrame(frameNo);
				// Flash_Big hands off to Charged_End, which restores the scene and resumes the
				// sequence.
				if( info.eventInfo == "Flash_Big"){
					StartCoroutine(Charged_End());
				}
			}
		}
	}
	private void Charged_Animetion(){
		if(GameOver==false){
			// Charged attack: Ani leaps aside and warns, the hook and the human sprite sweep
			// across, the bottom colliders fire in turn, then a flash plays whose event calls
			// Charged_End.
			StartCoroutine(Charged_Start());
		}
	}
	//アニの左右の手で攻撃チャートッと
	private IEnumerator Charged_Start() {
		base.audio.clip = sound_come;
		base.audio.Play();
		ani.AniSpriteAnimator.Play("Jump_Before");//跳ねる
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 11), false).onComplete(theTween => {
			ani.AniSpriteAnimator.Play("Charged_Fead");//跳ねる
		}));
		yield return new WaitForSeconds (0.1f);
		
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		//どっちにくるか
		if(Random.Range(0,2)==0){
			// Random side: 0 keeps the rotation and sends Ani to x 9, while 1 turns it 180 degrees
			// about y and sends it to x -9. The four charged_ values mirror with the side.
			ani.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
			Fook.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
			Ani_Human.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
			Fook.transform.localPosition = new Vector3(1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(1,-0.45f,1.25f);
			
			charged_attack = 9;
			charged_attacknum = 0;
			charged_attack_human = -1f;
			charged_attack_fook = -2f;
		}else{
			ani.transform.rotation=Quaternion.Euler(0.0f,180f,0f );
			Fook.transform.rotation=Quaternion.Euler(0.0f,180f,0f );
			Ani_Human.transform.rotation=Quaternion.Euler(0.0f,180f,0f );
			Fook.transform.localPosition = new Vector3(-1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1,-0.45f,1.25f);
			
			charged_attack = -9;
			charged_attacknum = 1;
			charged_attack_human = 1f;
			charged_attack_fook = 2f;
		}
		// Ani slides to z 2 over 0.3 s, and its rotation is reset after 0.4 s.
		Go.to(ani.transform, 0.3f, new GoTweenConfig().position(new Vector3(charged_attack,ani.transform.position.y,2), false));
		yield return new WaitForSeconds (0.4f);
		
		//アニ戻す
		ani.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
		
		//警告
		Warning[3].SendMessage("OnSound");
		// All three markers show for 0.3 s before the hook moves in.
		for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = true;
		}
		yield return new WaitForSeconds (0.3f);
		Go.to(Fook.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(0,-0.6f,1.5f), false));
		Warning[3].SendMessage("OffSound");
		base.audio.clip = soundfook;
		base.audio.Play();
		
		
		// The tutorial adds 0.3 s and a Jump_Turn hint.
		if(tutoattackflg){
			yield return new WaitForSeconds (0.3f);
			Tuto.SendMessage("Jump_Turn");
		}
		yield return new WaitForSeconds (0.4f);
		
		for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = false;
		}
		
		
		// The human sprite and, 0.1 s later, the hook sweep to the other side over 0.6 s.
		Go.to(Ani_Human.transform, 0.6f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human,-0.45f,1.25f), false));
		yield return new WaitForSeconds (0.1f);
		Go.to(Fook.transform, 0.6f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook,-0.6f,1.5f), false));

		// Side 0 sweeps the bottom colliders right, centre, left and side 1 sweeps left, centre,
		// right, each open 0.1 s. Example for side 0: R opens at 0.1 s, C at 0.2 s and L at 0.3 s,
		// and all are closed at 0.4 s.
		if(charged_attacknum == 0){

			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color (1,1,1,1);//色を戻す
			yield return new WaitForSeconds (0.1f);
			if(Collider_Flg==true){
				Collider_R_Bottom.collider.enabled = true;
			}
			base.audio.clip = sound_attack;
			base.audio.Play();
			yield return new WaitForSeconds (0.1f);
			Collider_R_Bottom.collider.enabled = false;
			if(Collider_Flg==true){
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
			human_efect.transform.localPosition = new Vector3(0,-0.06f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds (0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg==true){
				Collider_L_Bottom.collider.enabled = true;
			}
			yield return new WaitForSeconds (0.1f);
			Collider_L_Bottom.collider.enabled = false;
			// Ani_Human_Back is placed at x -5 for side 0 and at x 5 for side 1 before it glides
			// in.
			Ani_Human_Back.transform.position = new Vector3(-5,0,0);
		}else{
			yield return new WaitForSeconds (0.1f);
			if(Collider_Flg==true){
				Collider_L_Bottom.collider.enabled = true;
			}
			base.audio.clip = sound_attack;
			base.audio.Play();
			yield return new WaitForSeconds (0.1f);
			Collider_L_Bottom.collider.enabled = false;
			if(Collider_Flg==true){
				Collider_C_Bottom.collider.enabled = true;
			}
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation=Quaternion.Euler(0.0f,180f,0f );
			human_efect.transform.localPosition = new Vector3(0,0f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds (0.1f);
			Collider_C_Bottom.collider.enabled = false;
			if(Collider_Flg==true){
				Collider_R_Bottom.collider.enabled = true;
			}
			yield return new WaitForSeconds (0.1f);
			Collider_R_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(5,0,0);
		}
		// After 1 s any pending item message goes out, with 1 or 2 for a centred Armin and 0
		// otherwise.
		yield return new WaitForSeconds (1.0f);
		
		//マッスルを見たら逃げる
		if(Item_flg==true){
			armin_pos = Armin.transform.position;
			if(armin_pos.x<1.25 && armin_pos.x>-1.25){
				Send_Pos = Random.Range (1,3);
			}else{
				Send_Pos = 0;
			}
			Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
			Item_flg=false;
		}
		
		// The back sprite glides to (0, -4, 15) over 1.5 s, and the flash starts 1.4 s in.
		Go.to(Ani_Human_Back.transform, 1.5f, new GoTweenConfig().position(new Vector3(0,-4,15), false));
		yield return new WaitForSeconds (1.4f);
		Flash.transform.renderer.enabled = true;
		Flash.FlashAnimator.Play("Charged_Flash");
		base.audio.clip = soundflash;
		base.audio.Play();
	}
	//チャージを押した最後のエフェクト終わったらもとに戻る
	private IEnumerator Charged_End() {
		// Restores the sprites and hides the effect, widens then hides the flash over 0.2 s, puts
		// Ani at (0, -6, 15) and advances with index 2.
		Ani_Human.SetSprite("アニ斬り1");
		human_efect.transform.renderer.enabled = false;
		Ani_Human_Back.transform.position = new Vector3(5,0,0);//アニのバック戻す
		Go.to(Flash.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2,1,1), false));
		yield return new WaitForSeconds (0.2f);
		
		Flash.transform.renderer.enabled = false;
		Flash.transform.scaleTo(1f, 1f, false);//もとのサイズに戻す
		
		ani.transform.position = new Vector3(0,-6,15);//Animeのポジションを戻す
		//動きに合えぜて足動かす
		ani.AniSpriteAnimator.Play("Run15");
		
		Foward_Support_Anime = 2;
		attack_next();
	}
	private void Charged_Animetion2(){
		if(GameOver==false){
			StartCoroutine(Charged_Start2());
		}
	}
	//2回斬り
	private IEnumerator Charged_Start2() {
		// Faster two-cut version: the slide takes 0.2 s, the hook move 0.2 s and the sweep 0.5 s,
		// the collider steps are 0.08 s, and the glide takes 1 s with the flash 0.9 s in.
		base.audio.clip = sound_come;
		base.audio.Play();
		ani.AniSpriteAnimator.Play("Jump_Before");//跳ねる
		Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y, 11), false).onComplete(theTween => {
			ani.AniSpriteAnimator.Play("Charged_Fead");//跳ねる
		}));
		yield return new WaitForSeconds (0.1f);
		
		float charged_attack;
		int charged_attacknum;
		float charged_attack_human;
		float charged_attack_fook;
		//どっちにくるか
		if(Random.Range(0,2)==0){
			ani.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
			Fook.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
			Ani_Human.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
			Fook.transform.localPosition = new Vector3(1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(1,-0.45f,1.25f);
			
			charged_attack = 9;
			charged_attacknum = 0;
			charged_attack_human = -1f;
			charged_attack_fook = -2f;
		}else{
			ani.transform.rotation=Quaternion.Euler(0.0f,180f,0f );
			Fook.transform.rotation=Quaternion.Euler(0.0f,180f,0f );
			Ani_Human.transform.rotation=Quaternion.Euler(0.0f,180f,0f );
			Fook.transform.localPosition = new Vector3(-1.2f,-0.6f,1.5f);
			Ani_Human.transform.localPosition = new Vector3(-1,-0.45f,1.25f);
			
			charged_attack = -9;
			charged_attacknum = 1;
			charged_attack_human = 1f;
			charged_attack_fook = 2f;
		}
		
		Go.to(ani.transform, 0.2f, new GoTweenConfig().position(new Vector3(charged_attack,ani.transform.position.y,2), false));//taget変更
		yield return new WaitForSeconds (0.4f);//taget変更
		
		//アニ戻す
		ani.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
		
		//警告
		Warning[3].SendMessage("OnSound");
		for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = true;
		}
		yield return new WaitForSeconds (0.3f);
		Go.to(Fook.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(0,-0.6f,1.5f), false));//タゲちぇん
		Warning[3].SendMessage("OffSound");
		base.audio.clip = soundfook;
		base.audio.Play();
		yield return new WaitForSeconds (0.3f);
		
		for(int i = 0;i <= 2;i++){
				Warning[i].transform.renderer.enabled = false;
		}
		
		
		Go.to(Ani_Human.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_human,-0.45f,1.25f), false));
		yield return new WaitForSeconds (0.1f);
		Go.to(Fook.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(charged_attack_fook,-0.6f,1.5f), false));
		//あたり判定
		if(charged_attacknum == 0){
			//けのスケール戻す
			Smoke.transform.localScale = new Vector3(0.15f,0.15f,1);
			SmokeSprite.color = new Color (1,1,1,1);//色を戻す
			yield return new WaitForSeconds (0.08f);
			Collider_R_Bottom.collider.enabled = true;
			base.audio.clip = sound_attack;
			base.audio.Play();
			yield return new WaitForSeconds (0.08f);
			Collider_R_Bottom.collider.enabled = false;
			Collider_C_Bottom.collider.enabled = true;
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation=Quaternion.Euler(0.0f,0.0f,0f );
			human_efect.transform.localPosition = new Vector3(0,-0.06f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds (0.08f);
			Collider_C_Bottom.collider.enabled = false;
			Collider_L_Bottom.collider.enabled = true;
			yield return new WaitForSeconds (0.08f);
			Collider_L_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(-5,0,0);
		}else{
			yield return new WaitForSeconds (0.08f);
			Collider_L_Bottom.collider.enabled = true;
			base.audio.clip = sound_attack;
			base.audio.Play();
			yield return new WaitForSeconds (0.08f);
			Collider_L_Bottom.collider.enabled = false;
			Collider_C_Bottom.collider.enabled = true;
			
			Smoke.transform.renderer.enabled = true;
			Smoke.SendMessage("Scale_Bigger",Send_Pos);
			
			Ani_Human.SetSprite("アニ斬り2");
			human_efect.transform.rotation=Quaternion.Euler(0.0f,180f,0f );
			human_efect.transform.localPosition = new Vector3(0,0f,0.1f);
			human_efect.transform.renderer.enabled = true;
			human_efect.Ani_EfectSpriteAnimator.Play("Charged_Attack");
			
			yield return new WaitForSeconds (0.08f);
			Collider_C_Bottom.collider.enabled = false;
			Collider_R_Bottom.collider.enabled = true;
			yield return new WaitForSeconds (0.08f);
			Collider_R_Bottom.collider.enabled = false;
			Ani_Human_Back.transform.position = new Vector3(5,0,0);
		}
		yield return new WaitForSeconds (0.08f);
		
		//マッスルを見たら逃げる
		if(Item_flg==true){
			armin_pos = Armin.transform.position;
			if(armin_pos.x<1.25 && armin_pos.x>-1.25){
				Send_Pos = Random.Range (1,3);
			}else{
				Send_Pos = 0;
			}
			Manager.SendMessage("Bullet_Lift_Came",Send_Pos);
			Item_flg=false;
		}
		Go.to(Ani_Human_Back.transform, 1f, new GoTweenConfig().position(new Vector3(0,-4,15), false));
		yield return new WaitForSeconds (0.9f);
		Flash.transform.renderer.enabled = true;
		Flash.FlashAnimator.Play("Charged_Flash");
		base.audio.clip = soundflash;
		base.audio.Play();
	
	}
/// 余分
	private void Speed_Up(){
		// Each level up arms one ray effect and sends the new level to the main camera.
		if(AnimeUp<=3){
			AnimeUp ++;
			Ray_flg = true;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	private void Speed_Down(){
		if(AnimeUp>0){
			AnimeUp --;
			Camera.main.SendMessage("AnimeSpeed",AnimeUp);
		}
	}
	
	private void Clear(){
		// Takes effect at the next attack_next call, which replaces the list with attacks_clear.
		Clear_flg = true;
		Collider_Flg = false;
	}
	
	private void Fiver_Start(){
		// The support list starts at the next attack_next call, and hits stay disabled until
		// Fiver_End.
		Support = true;
		Collider_Flg = false;
	}
	
	private void Fiver_End(){
		// Re-enables hits and restarts from the intro run 1 s later.
		FiverTime = false;
		Collider_Flg = true;
		wait(1.0f, () => {
			Start_Animation();
		});
	}
	
	private void ShotBtnPush(){
		shotbtn_cnt ++;
	}
	
	private void Item_Come(){
		// Arms one Bullet_Lift_Came message for the next attack that sends one.
		Item_flg = true;

	}
	private void wait(float sec, System.Action cb)
	{
		// Runs cb after sec seconds through a coroutine on this component; a null cb is skipped.
		StartCoroutine(myWaitForSeconds(sec, cb));
		
	}
	
	IEnumerator myWaitForSeconds(float sec, System.Action cb)
	{
		yield return new WaitForSeconds(sec);
		if(cb != null) cb();
	}
	
	public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb) {
		// Brightens RGB and keeps alpha. aTime gains half the frame time, so with sec 2 it takes
		// about 4 s. The colour is written and a frame yielded only once aTime/sec passes 0.4, and
		// the fraction then reaches 1, leaving full brightness.
		float aTime = 0f;
		
		while ( aTime < sec ) {
			aTime += Time.deltaTime/2;
			if(aTime/sec>0.4f){
				sprite.color = new Color(aTime/sec,aTime/sec,aTime/sec, sprite.color.a);
				yield return 0;
			}
		}
		if(cb != null) cb();
		yield return 0;
	}
	public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb) {
		float aTime = 0f;
		// Runs about 1 s: aTime gains half the frame time until it reaches 0.5, darkening RGB from
		// 1 to about 0.5 with alpha kept, and cb runs at the end.
		while ( aTime < 0.5f ) {
			aTime += Time.deltaTime/2;
			sprite.color = new Color(1-aTime,1-aTime,1-aTime, sprite.color.a);
			yield return 0;
		}
		if(cb != null) cb();
		yield return 0;
	}
}
