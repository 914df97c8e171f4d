/*
 * Moves the camera between three lanes and plays the matching punch. GoLeft, GoCenter and GoRight
 * each send a punch message to Ani_Controller and tween the camera to x -2.5, 0 or 2.5 at y -2.0
 * with a tilt. Each also turns Ani toward that lane over 0.2 s and raises a lane flag that wait
 * clears after the same 0.2 s. AnimeSpeed sets the height that GoUp_Once toggles to.
 */
using UnityEngine;
using System.Collections;

public class Camara_Main : MonoBehaviour {
	public Vector3 Pos;
	public GameObject Ani;
	public GameObject Ani_Controller;
	public float Value;
	public bool left_flg; 
	public bool right_flg; 
	public bool center_flg; 
	public bool Up_flg; 
	// Use this for initialization

	void Start () {
		Value = -1.95f;
		Pos = this.transform.position;

	}


	void Sound_Stop(){
		audio.loop = false;
		audio.Stop();

	}

	void Sound_Start(){
		audio.loop = true;
		audio.Play();

	}
	/// <summary>
	/// Levels 0 to 4 map to heights from -1.95 up to -1.85 in steps of 0.025, so AnimeSpeed(2)
	/// gives -1.9; any other level leaves Value unchanged.
	/// </summary>
	void AnimeSpeed(int AnimeUp){
		if (AnimeUp ==0){
			Value = -1.95f;
		}
		else if(AnimeUp == 1){
			Value = -1.925f;
		}
		else if(AnimeUp ==2){
			Value = -1.9f;
		}
		else if(AnimeUp ==3){
			Value = -1.875f;
		}
		else if(AnimeUp ==4){
			Value = -1.85f;
		}

	}

	void GoLeft(){
		left_flg = true;

		Ani_Controller.SendMessage("Punch_Left");
		Go.to(this.transform , 0.2f , new GoTweenConfig() 
		      .position(new Vector3(-2.5f, -2.0f , this.transform.position.z)) 
		      .rotation(Quaternion.Euler(14.0f, 8.0f ,0)));
		Go.to(Ani.transform , 0.2f , new GoTweenConfig() 
		      .rotation(Quaternion.Euler(Ani.transform.rotation.x  , 25.0f ,Ani.transform.rotation.z )));
		wait (0.2f,() => {
			
			left_flg = false;
			
			
		});
	}

	void GoCenter(){
		center_flg = true;
		
		Ani_Controller.SendMessage("Punch_Center");
		Go.to(this.transform , 0.2f , new GoTweenConfig() 
		      .position(new Vector3(0.0f, -2.0f , this.transform.position.z)) 
		      .rotation(Quaternion.Euler(14.0f, -0f ,0)));
		Go.to(Ani.transform , 0.2f , new GoTweenConfig() 
		      .rotation(Quaternion.Euler(Ani.transform.rotation.x , 0.0f ,Ani.transform.rotation.z )));


		wait (0.2f,() => {
			
			center_flg = false;
			
			
		});
	}
	void GoRight(){
		right_flg = true;
		
		Ani_Controller.SendMessage("Punch_Right");
		Go.to(this.transform , 0.2f , new GoTweenConfig() 
		      .position(new Vector3(2.5f, -2.0f , this.transform.position.z)) 
		      .rotation(Quaternion.Euler(14.0f, 352.0f,0.0f)));
		 Go.to(Ani.transform , 0.2f , new GoTweenConfig() 
		      .rotation(Quaternion.Euler(Ani.transform.rotation.x  , 335.0f ,Ani.transform.rotation.z )));

		wait (0.2f,() => {
			
			right_flg = false;
			
			
		});
	}
	void GoUp_Once(){
		Pos = this.transform.position;
		// Exact comparison with the resting height: at -2.0 the camera moves to Value, anywhere
		// else it snaps back to -2.0, so repeated calls alternate between the two.
		if(Pos.y == -2.0f){
			this.transform.position = new Vector3(Pos.x, Value ,Pos.z);
			Pos = this.transform.position;
		}
		else{
			this.transform.position = new Vector3(Pos.x, -2.0f ,Pos.z);
			Pos =this.transform.position; 
		}
		
	}

	void GoUp(){
		GoTween Go1 = Go.to (transform, 0.05f, new GoTweenConfig().position (new Vector3 (transform.position.x, -0.0f, transform.position.z)));
		GoTween Go2 = Go.to (transform, 0.1f, new GoTweenConfig().position (new Vector3 (transform.position.x, -2.0f, transform.position.z)));
		// Go1 rises to y 0 in 0.05 s and Go2 returns to -2.0 in 0.1 s; the chain starts the drop
		// only after the rise ends.
		GoTweenChain ChainReaction = new GoTweenChain ().append (Go1).append (Go2);
		 ChainReaction.play();
	}

	/// <summary>
	/// Runs cb once after sec seconds of scaled game time, so a time scale of 0 holds it back.
	/// </summary>
	void wait(float sec , System.Action cb) 
	{
		StartCoroutine (myWaitForSeconds(sec,cb));
	}

	IEnumerator myWaitForSeconds (float sec , System.Action cb)
	{
		yield return new WaitForSeconds(sec);
		if (cb != null) 
		{
			cb();
		}
	}
}
