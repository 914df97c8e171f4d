/*
 * Moves a player object between three lanes at x = -1.5, 0 and 1.5 in response to touch swipes,
 * and an upward swipe makes it jump. Update reads a swipe as the gap between the touch's Began and
 * Moved positions and turns it into a Left_turn or Right_turn request. It then resolves that
 * request against the current x into a slide state, which moves the object at Move_Speed until it
 * snaps onto a lane. Get_flg and TapFlg gate input so that one swipe gives one move, and input
 * resumes only after the slide finishes and the finger lifts. The other methods pause input, pull
 * the object back to the center lane or end play, and the controller in turn sends messages to the
 * main camera, the tutorial object and a button object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Player_Controller : MonoBehaviour{
    /// <summary>
    /// Master input switch: while false, Update skips all swipe reading and lane movement, but the
    /// y clamps and the center slides still run.
    /// </summary>
    private bool Controller_flg = true;
	/// <summary>
	/// Cleared when a swipe is taken and set again once its move or jump has finished, so no second
	/// swipe is read in between.
	/// </summary>
	private bool Get_flg = true;
	/// <summary>
	/// Cleared after a swipe or a plain tap, and set again only on a frame with no touches, so one
	/// finger contact gives at most one action.
	/// </summary>
	private bool TapFlg = true;
	/// <summary>
	/// True while airborne; it blocks another swipe jump until the object is back at y -7 or lower.
	/// </summary>
	private bool Jump_flg ;
	private bool Fall_flg ;
	public bool Jump_turn ;
	public bool Left_turn ;
	public bool Right_turn ;
	/// <summary>
	/// Slide states, each set when a turn request is resolved and cleared once the object has
	/// snapped and the touch is over: Left_Middle goes 0 to -1.5, Left_Over 1.5 to 0, Right_Middle
	/// 0 to 1.5 and Right_Over -1.5 to 0. Controller_Over marks a swipe toward an edge the object
	/// is already on.
	/// </summary>
	private bool Left_Middle ;
	private bool Left_Over ;
	private bool Right_Over ;
	private bool Right_Middle ;
	private bool Controller_Over ;
	private bool Jump_while_flg ;
	/// <summary>
	/// Set by Input_Touch_false so that Update slides the object back to the center lane before any
	/// input handling.
	/// </summary>
	private bool Fiver_Flg ;
	/// <summary>
	/// Once set by Damage_Anime, Update runs only the jump request, the clamps and the catch slide.
	/// </summary>
	private bool GameOver;
	public AudioClip move_sound ;
	public AudioClip jump_sound ;
	/// <summary>
	/// Units per second for lane slides; at 15, a 1.5-unit lane change takes about 0.1 seconds.
	/// </summary>
	private float Move_Speed ;
	/// <summary>
	/// Compared by exact equality with -1.5, 0 and 1.5, so it only matches when the object sits
	/// exactly on a lane, which the snaps in Update ensure.
	/// </summary>
	private float MyPos ;
	public GameObject Player ;
	
    public tk2dSpriteAnimator Player_A;
	
	public GameObject GussEfect ;
	public tk2dSpriteAnimator GussEfect_A ;
	public GameObject GussHamon ;
	public tk2dSpriteAnimator GussHamon_A ;
	
	/// <summary>
	/// Screen positions where the current touch began and where it last moved; both are reset to
	/// zero after each handled swipe.
	/// </summary>
	private Vector2 touch0 ;
	private Vector2 touch1 ;
	private bool tutoflg ;
	public GameObject Tuto ;
	private int choiceno;
	
	private bool catch_flg;
	
	public GameObject Rrepeated_Btn ;
    
	/// <summary>
	/// Reads the saved choice (0 when absent) before Start so the idle clip runs from the first
	/// frame; 0 picks one clip set and any other value picks the other.
	/// </summary>
	void Awake(){
		choiceno = PlayerPrefs.GetInt ("ChoiceNo", 0);
		
		if(choiceno == 0){
			Player_A.Play("Armin_A");
		}else{
			Player_A.Play("Ellen_A");
		}
	}
	
	void Start () {
		Move_Speed = 15f;
		MyPos = Player.transform.position.x ;
	}
	
	/// <summary>
	/// Plays the shot clip, then after 0.17 seconds shows both effect objects and plays their
	/// animations from a stopped state; it must be run with StartCoroutine.
	/// </summary>
	IEnumerator GussShot(){
		if(choiceno == 0){
			Player_A.Play("Armin_Endan_S");
		}else{
			Player_A.Play("Ellen_Endan_S");
		}
		yield return new WaitForSeconds (0.17f);
		GussEfect.transform.renderer.enabled = true ;
		GussHamon.transform.renderer.enabled = true ;
		GussEfect_A.Stop();
		GussHamon_A.Stop();
		GussEfect_A.Play("SmokeBullet");
		GussHamon_A.Play("Efect_hamon");
	}
	
	void Tutoreal(){
		tutoflg = true ;
	}
	
	void Tutoreal_end(){
		tutoflg = false ;
	}
	
	void Touch_Initialization(){
		touch0 = new Vector2(0,0);
		touch1 = new Vector2(0,0);
	}
	
	/// <summary>
	/// Turns input off and rounds x to a lane by its sign, so x = 0.4 gives MyPos 1.5. Update's
	/// Fiver_Flg branch then slides the object back to 0.
	/// </summary>
	void Input_Touch_false(){
		Controller_flg = false ;
		float x = Player.transform.position.x ;
		MyPos = x < 0 ? -1.5f : (x > 0 ? 1.5f : 0f) ;
		Fiver_Flg = true ;
	}
	
	void TouchFalse(){
		Controller_flg = false ;
	}
	
	void Input_Touch_true(){
		Controller_flg = true ;
	}
	
	/// <summary>
	/// Disables input and, only when catch mode is already on, drops any pending turn request;
	/// touch positions are reset either way.
	/// </summary>
	void CatchTime(int pos){
		Controller_flg = false ;
		if(catch_flg){
		Left_turn = false ;
		Right_turn = false ;
		}
		Touch_Initialization();
	}
	
	/// <summary>
	/// Enters catch mode: while catch_flg is set, Update keeps y at -6.5 or above and slides the
	/// object to x 0 if the MyPos recorded here is exactly -1.5 or 1.5.
	/// </summary>
	void CatchFlgTrue(){
		MyPos = Player.transform.position.x ;
		Camera.main.SendMessage("GoCenter");
		Rrepeated_Btn.SendMessage("OnDisplay_Catch");
		catch_flg = true ;
		
	}
	
	/// <summary>
	/// Leaves catch mode and gives input back; any slide state left set resumes on the next frame.
	/// </summary>
	void Relese(){
		Controller_flg = true ;
		catch_flg = false ;
	}
	
	void Armin_A_SpeedUp(){
		if(choiceno == 0){
			Player_A.Play("Armin_A_SpeedUp");
		}else{
			Player_A.Play("Ellen_A_SpeedUp");
		}
	}
	
	void Damage_Anime(){
		GameOver = true ;
		Player_A.Play("Damage");
	}
	
	/// <summary>
	/// Plays the jump sound and sets an upward velocity of 5.5, then re-enables swipe reading 0.2
	/// seconds later; Jump_flg stays set until landing.
	/// </summary>
	IEnumerator Jump_Action(){
		if(tutoflg){
			Tuto.SendMessage("Jump");
		}
		audio.clip = jump_sound;
		audio.Play();
		Player.transform.rigidbody.velocity = new Vector3(0,5.5f,0);
		yield return new WaitForSeconds (0.2f);
		Get_flg = true ;
	}
	
	
	/// <summary>
	/// Acts only when not airborne: it sets a smaller upward velocity of 3, steps through two clips
	/// over 0.55 seconds back to idle, and sets Jump_flg only at the end.
	/// </summary>
	IEnumerator Jump_while(){
		if(Jump_flg == false){
		Player.transform.rigidbody.velocity = new Vector3(0,3,0);
		if(choiceno == 0){
			Player_A.Play("Armin_J1");
			yield return new WaitForSeconds (0.5f);
			Player_A.Play("Armin_J2");
			yield return new WaitForSeconds (0.05f);
			Player_A.Play("Armin_A");
		}else{
			Player_A.Play("Ellen_J1");
			yield return new WaitForSeconds (0.5f);
			Player_A.Play("Ellen_J2");
			yield return new WaitForSeconds (0.05f);
			Player_A.Play("Ellen_A");
		}
		Jump_flg = true ;
		}
	}
	
	void Update () {
		// Public request flag that starts Jump_Action without the Jump_flg check made on the swipe
		// path.
		if(Jump_turn){
			StartCoroutine(Jump_Action());
			Jump_turn = false ;
		}
		
		// Floor clamp outside catch mode; landing detection further down depends on y being held
		// at exactly -7 here.
		if(catch_flg == false){
			if(Player.transform.position.y <= -7){
				Player.transform.position = new Vector3(Player.transform.position.x,-7,3);
			}
		}
		
		if(catch_flg){
			if(Player.transform.position.y < -6.5f){
				Player.transform.position = new Vector3(Player.transform.position.x,-6.5f,3);
			}
			
			// Catch slide toward x 0 at Move_Speed per second; on arrival it snaps to 0 and
			// returns, so nothing else runs that frame.
			if(MyPos == -1.5f){
				if(Player.transform.position.x < 0){
					Player.transform.position = new Vector3(Player.transform.position.x + Move_Speed * Time.deltaTime, Player.transform.position.y,3);
				}else{
					Player.transform.position = new Vector3(0,Player.transform.position.y,3);
					MyPos = Player.transform.position.x ;
					Fiver_Flg = false ;
					return;
				}
			}
				
			if(MyPos == 1.5f){
				if(Player.transform.position.x > 0){
					Player.transform.position = new Vector3(Player.transform.position.x - Move_Speed * Time.deltaTime, Player.transform.position.y,3);
				}else{
					Player.transform.position = new Vector3(0,Player.transform.position.y,3);
					MyPos = Player.transform.position.x ;
					Fiver_Flg = false ;
					return;
				}
			}
		}
		if(GameOver == false){
			
			if(Fiver_Flg){
			
				// A MyPos of 0 means the object is already centred, so there is nothing to slide.
				if(MyPos == 0){
					Fiver_Flg = false ;
					return;
				}
				
				if(MyPos == -1.5f){
					if(Player.transform.position.x < 0){
						Player.transform.position = new Vector3(Player.transform.position.x + Move_Speed * Time.deltaTime, Player.transform.position.y,3);
					}else{
						Player.transform.position = new Vector3(0,Player.transform.position.y,3);
						MyPos = Player.transform.position.x ;
						Fiver_Flg = false ;
						return;
					}
				}
				
				if(MyPos == 1.5f){
					if(Player.transform.position.x > 0){
						Player.transform.position = new Vector3(Player.transform.position.x - Move_Speed * Time.deltaTime, Player.transform.position.y,3);
					}else{
						Player.transform.position = new Vector3(0,Player.transform.position.y,3);
						MyPos = Player.transform.position.x ;
						Fiver_Flg = false ;
						return;
					}
				}
			}
			
			
			if(Controller_flg){
				if(TapFlg){
				if(Get_flg){
				if(Input.touchCount > 0){
					// Tests run on each Moved event in the order up, left, right, each against a
					// 30-pixel threshold, so a diagonal swipe that passes the up test jumps unless
					// the object is already airborne.
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						touch0 = Input.GetTouch(0).position;
					}
			
					if(Input.GetTouch(0).phase == TouchPhase.Moved){
						touch1 = Input.GetTouch(0).position;
				
						// Example: start y 100 and current y 140 passes, because 100 < 140 - 30.
						if(touch0.y < (touch1.y - 30)){
							if(Jump_flg == false){
								Get_flg = false ;
								TapFlg = false ;
								Jump_flg = true ;
							
								Player_A.Stop();
							
								if(choiceno == 0){
									Player_A.Play("Armin_A");
								}else{
									Player_A.Play("Ellen_A");
								}
							
								StartCoroutine(Jump_Action());
								Touch_Initialization();
								return;
							}
						}
						
						if(touch0.x > (touch1.x + 30)){
							audio.clip = move_sound;
							audio.Play();
							Left_turn = true ;				
							Get_flg = false ;
							TapFlg = false ;
							
							Player_A.Stop();
							
							if(choiceno == 0){
								Player_A.Play("Armin_A");
							}else{
								Player_A.Play("Ellen_A");
							}
							
							Touch_Initialization();
							return;
						}
						
						
						if(touch0.x < (touch1.x - 30)){
							audio.clip = move_sound;
							audio.Play();
							Right_turn = true ;
							Get_flg = false ;
							TapFlg = false ;
							
							Player_A.Stop();
							
							if(choiceno == 0){
								Player_A.Play("Armin_A");
							}else{
								Player_A.Play("Ellen_A");
							}
							
							Touch_Initialization();
							return;
						}
					}
					
					// A touch that ends without a swipe still clears TapFlg, so the finger must
					// lift before the next touch counts.
					if(Input.GetTouch(0).phase == TouchPhase.Ended){
						if(Right_turn == false && Left_turn == false){
							Touch_Initialization();
							TapFlg = false ;
						}
					}
				}
				}
				}else{
					if(Input.touchCount == 0){
						TapFlg = true ;
					}
				}
				
				// Landing is detected through the floor clamp above, which stops y at -7.
				if(Jump_flg){
					if(Player.transform.position.y <= -7){
						Jump_flg = false ;
					}
				}
		
				// If x is not exactly on a lane, none of the cases match, so the request stays set
				// and is retried next frame.
				if(Left_turn){
					MyPos = Player.transform.position.x ;
					if(MyPos == 0){
						Left_Middle = true ;
						Camera.main.SendMessage("GoLeft");
						if(tutoflg){
							Tuto.SendMessage("Left");
						}
						Left_turn = false ;
						Right_turn = false ;
					}
			
					if(MyPos == 1.5f){
						Camera.main.SendMessage("GoCenter");
						if(tutoflg){
							Tuto.SendMessage("Center");
						}
						Left_Over = true ;
						Left_turn = false ;
						Right_turn = false ;
					}
					
					// Already at the left edge, so there is no slide, only a wait for the touch to
					// end.
					if(MyPos == -1.5f){
						Controller_Over = true ;
						Left_turn = false ;
						Right_turn = false ;
					}
				}
			
				if(Right_turn){
					MyPos = Player.transform.position.x ;
					if(MyPos == 0){
						Right_Middle = true ;
						Camera.main.SendMessage("GoRight");
						if(tutoflg){
							Tuto.SendMessage("Right");
						}
						Right_turn = false ;
						Left_turn = false ;
					}
					
					
					if(MyPos == -1.5f){
						Camera.main.SendMessage("GoCenter");
						if(tutoflg){
							Tuto.SendMessage("Center");
						}
						Right_Over = true ;
						Right_turn = false ;
						Left_turn = false ;
					}
					
					if(MyPos == 1.5f){
						Controller_Over = true ;
						Right_turn = false ;
						Left_turn = false ;
					}
				}
			
				// Slides left until x reaches -1.5 and snaps there, then re-enables input only
				// once the touch has ended or no touch remains; a finger still held keeps it
				// waiting, and the other slide states follow the same pattern.
				if(Left_Middle){
					if(Player.transform.position.x > -1.5){
						Player.transform.position = new Vector3(Player.transform.position.x - Move_Speed * Time.deltaTime, Player.transform.position.y,3);
					}else{
						Player.transform.position = new Vector3(-1.5f,Player.transform.position.y,3);
						MyPos = Player.transform.position.x ;
						if(Input.touchCount > 0){
							if(Input.GetTouch(0).phase == TouchPhase.Ended){
								Get_flg = true ;
								Left_Middle = false ;
								Touch_Initialization();
							}
						}else{
							Get_flg = true ;
							Left_Middle = false ;
							Touch_Initialization();
						}
					}
				}
			
				if(Left_Over){
					if(Player.transform.position.x > 0){
						Player.transform.position = new Vector3(Player.transform.position.x - Move_Speed * Time.deltaTime, Player.transform.position.y,3);
					}else{
						Player.transform.position = new Vector3(0,Player.transform.position.y,3);
						MyPos = Player.transform.position.x ;
						if(Input.touchCount > 0){
							if(Input.GetTouch(0).phase == TouchPhase.Ended){
								Get_flg = true ;
								Left_Over = false ;
								Touch_Initialization();
							}
						}else{
							Get_flg = true ;
							Left_Over = false ;
							Touch_Initialization();
						}
					}
				}
			
				if(Right_Middle){
					if(Player.transform.position.x < 1.5f){
						Player.transform.position = new Vector3(Player.transform.position.x + Move_Speed * Time.deltaTime, Player.transform.position.y,3);
					}else{
						Player.transform.position = new Vector3(1.5f,Player.transform.position.y,3);;
						MyPos = Player.transform.position.x ;
						if(Input.touchCount > 0){
							if(Input.GetTouch(0).phase == TouchPhase.Ended){
								Get_flg = true ;
								Right_Middle = false ;
								Touch_Initialization();
							}
						}else{
							Get_flg = true ;
							Right_Middle = false ;
							Touch_Initialization();
						}
					}
				}
				
				
				if(Right_Over){
					if(Player.transform.position.x < 0){
						Player.transform.position = new Vector3(Player.transform.position.x + Move_Speed * Time.deltaTime, Player.transform.position.y,3);
					}else{
						Player.transform.position = new Vector3(0,Player.transform.position.y,3);
						MyPos = Player.transform.position.x ;
						if(Input.touchCount > 0){
							if(Input.GetTouch(0).phase == TouchPhase.Ended){
								Get_flg = true ;
								Right_Over = false ;
								Touch_Initialization();
							}
						}else{
							Get_flg = true ;
							Right_Over = false ;
							Touch_Initialization();
						}
					}
				}
				
				// There is no movement here; input simply returns once the touch ends or no touch
				// remains.
				if(Controller_Over){
					Touch_Initialization();
					MyPos = Player.transform.position.x ;
					if(Input.touchCount > 0){
						if(Input.GetTouch(0).phase == TouchPhase.Ended){
							Get_flg = true ;
							Controller_Over = false ;
							Touch_Initialization();
						}
					}else{
						Get_flg = true ;
						Controller_Over = false ;
						Touch_Initialization();
					}
					
				}
			}
		}
	}
}
