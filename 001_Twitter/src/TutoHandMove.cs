/*
 * Runs the tutorial hints. Each Turn method slows time, shows a hand, a signpost and text for one
 * move, and sets that move's flag; Update then animates the flagged hands in a loop. Left, Right,
 * Center and Jump hide the hand and restore normal time when the move is made. Catch_Turn and
 * Relese open and close the catch hint, and Relese tells Armin_Controller the tutorial has ended.
 */
using UnityEngine;
using System.Collections;
using System;

public class TutoHandMove : MonoBehaviour
{
	public tk2dSprite Hand_R;
	public tk2dSprite Hand_L;
	public tk2dSprite Hand_Jump;
	public tk2dSprite Hand_Catch;
	public tk2dSprite SignPost_R;
	public tk2dSprite SignPost_L;
	public tk2dSprite SignPost_Jump;
	public tk2dSprite SignPost_D;
	private Vector3 Hand_R_pos;
	private Vector3 Hand_L_pos;
	private Vector3 Hand_J_pos;
	private Vector3 Hand_Catch_pos;
	private Vector3 SignPost_R_pos;
	private Vector3 SignPost_L_pos;
	private Vector3 SignPost_J_pos;
	private bool left_flg;
	private bool right_flg;
	private bool jump_flg;
	private bool jump_flg2;
	private bool center_flg;
	private bool catch_flg;
	public GameObject[] text;
	public GameObject Armin_Controller;
	private float speed = 0.01f;
	private float Lpos_x;
	private float Rpos_x;
	private int cnt_left;
	private int cnt_right;
	private int cnt_center;
	private int cnt_jump;
	private int cnt_catch;
	private int cnt;
	// Use this for initialization

	void Start(){


		// Update moves these copies and writes them back, so each field holds the hand's next
		// position even while the transform is held still.
		Hand_R_pos = this.Hand_R.transform.localPosition;
		Hand_L_pos = this.Hand_L.transform.localPosition;
		Hand_J_pos = this.Hand_Jump.transform.localPosition;
		Hand_Catch_pos = this.Hand_Catch.transform.localPosition;
		SignPost_R_pos = this.SignPost_R.transform.localPosition;
		SignPost_L_pos = this.SignPost_L.transform.localPosition;
		SignPost_J_pos =this.SignPost_Jump.transform.localPosition;

	}

	IEnumerator Jump(){
		if(jump_flg){
			Hand_Jump.transform.renderer.enabled = false;
			this.text[1].transform.renderer.enabled = false;
			cnt_jump = 0;
			Time.timeScale = 1.0f;
		}
		// jump_flg2 is set by the second Jump_Turn; in that case the hand and text are hidden
		// again and the coroutine waits 0.5 s of scaled time before it ends.
		if(jump_flg2){
			Hand_Jump.transform.renderer.enabled = false;
			this.text[1].transform.renderer.enabled = false;
			yield return new WaitForSeconds(0.5f);
		}

	}
	void Center(){
		if(center_flg){
			Hand_R.transform.renderer.enabled = false;
			Hand_L.transform.renderer.enabled = false;
			cnt_center = 0;
			Time.timeScale = 1.0f;
		}

	}
	/// <summary>
	/// Handles a left move: an active left hint is hidden, the hand resets to x 0.2 and time
	/// returns to normal. An active centre hint is also ended here, as it is in Right.
	/// </summary>
	void Left(){
		if(left_flg){
			Hand_L.transform.renderer.enabled = false;
			SignPost_L.transform.renderer.enabled = false;
			this.text[4].transform.renderer.enabled = false;
			left_flg = false;
			Hand_L_pos.x = 0.2f;
			Hand_L.transform.localPosition = new Vector3(Hand_L_pos.x,Hand_L_pos.y,Hand_L_pos.z);
			cnt_left = 0;
			Time.timeScale = 1.0f;
		}if(center_flg){
			Hand_R.transform.renderer.enabled = false;
			Hand_L.transform.renderer.enabled = false;
			SignPost_D.transform.renderer.enabled = false;
			this.text[2].transform.renderer.enabled = false;
			center_flg = false;
			Time.timeScale = 1.0f;
		}

	}
	void Right(){
		if(right_flg){
			Hand_R.transform.renderer.enabled = false;
			SignPost_R.transform.renderer.enabled = false;
			this.text[3].transform.renderer.enabled = false;
			right_flg = false;
			Hand_R_pos.x = -0.2f;
			Hand_R.transform.localPosition = new Vector3(Hand_R_pos.x,Hand_R_pos.y,Hand_R_pos.z);
			cnt_right = 0;
			Time.timeScale = 1.0f;
		}
		if(center_flg){
			Hand_R.transform.renderer.enabled = false;
			Hand_L.transform.renderer.enabled = false;
			SignPost_D.transform.renderer.enabled = false;
			this.text[2].transform.renderer.enabled = false;
			center_flg = false;
			Time.timeScale = 1.0f;
		}	
	}
	// Update is called once per frame
	void Update ()
	{
		
	
		// Hands move by fixed steps per frame, not by deltaTime, so they animate at full pace even
		// while the Turn methods slow time to 0.1.
		if(left_flg)
		{
			// The field moves every frame, but the transform follows it only while still at or
			// right of -0.2. From a reset at 0.2 that takes about 40 frames; after 20 more held
			// frames the hand snaps back to 0.2.
			Hand_L_pos.x -= speed;
			if(Hand_L.transform.localPosition.x >= -0.2f) 
			{
				Hand_L.transform.localPosition = new Vector3(Hand_L_pos.x,Hand_L_pos.y,Hand_L_pos.z);   
			}
			else
			{
				cnt_left ++;
				if(cnt_left == 20)
				{
					Hand_L_pos.x = 0.2f;
					Hand_L.transform.localPosition = new Vector3(Hand_L_pos.x, Hand_L_pos.y, Hand_L_pos.z);
					cnt_left = 0;
				}
			}
		}
		if(right_flg)
		{
			Hand_R_pos.x += speed;
			if(Hand_R.transform.localPosition.x <= 0.2f) 
			{
				Hand_R.transform.localPosition = new Vector3(Hand_R_pos.x,Hand_R_pos.y,Hand_R_pos.z);   
			}
			else
			{
				cnt_right ++;
				if(cnt_right == 20)
				{
					Hand_R_pos.x = -0.2f;
					Hand_R.transform.localPosition = new Vector3(Hand_R_pos.x, Hand_R_pos.y, Hand_R_pos.z);
					cnt_right = 0;
				}
			}
		}
		// Both hands spread out from ±0.05, but only the left one is checked, so the pair stops
		// once it passes -0.3, about 25 frames in, and restarts 20 frames later.
		if(center_flg)
		{
			Hand_L_pos.x -= speed;
			Hand_R_pos.x += speed;
			if(Hand_L.transform.localPosition.x >= -0.3f) 
			{
				Hand_L.transform.localPosition = new Vector3(Hand_L_pos.x,Hand_L_pos.y,Hand_L_pos.z);   
				Hand_R.transform.localPosition = new Vector3(Hand_R_pos.x,Hand_R_pos.y,Hand_R_pos.z);
			}
			else
			{
				cnt_center ++;
				if(cnt_center == 20)
				{
					Hand_R_pos.x = 0.05f;
					Hand_L_pos.x = -0.05f;
					Hand_R.transform.localPosition = new Vector3(Hand_R_pos.x, Hand_R_pos.y, Hand_R_pos.z);
					Hand_L.transform.localPosition = new Vector3(Hand_L_pos.x, Hand_L_pos.y, Hand_L_pos.z);
					cnt_center = 0;
				}
			}
		}
		if(jump_flg)
		{
			Hand_J_pos.y += speed;
			if(Hand_Jump.transform.localPosition.y <= 0.4f) 
			{
				Hand_Jump.transform.localPosition = new Vector3(Hand_J_pos.x,Hand_J_pos.y,Hand_J_pos.z);   
			}
			else
			{
				cnt_jump ++;
				if(cnt_jump == 20)
				{
					Hand_J_pos.y = 0.15f;
					Hand_Jump.transform.localPosition = new Vector3(Hand_J_pos.x, Hand_J_pos.y, Hand_J_pos.z);
					cnt_jump = 0;
				}
			}
		}
		if(catch_flg)
		{
			// The catch hand falls 0.008 per frame, slower than the others, from -0.08 until it
			// passes -0.25.
			Hand_Catch_pos.y -= speed-0.002f;
			if(Hand_Catch.transform.localPosition.y >= -0.25f) 
			{
				Hand_Catch.transform.localPosition = new Vector3(Hand_Catch_pos.x,Hand_Catch_pos.y,Hand_Catch_pos.z);   
			}
			else
			{
				cnt_catch ++;
				if(cnt_catch == 20)
				{
					Hand_Catch_pos.y = -0.08f;
					Hand_Catch.transform.localPosition = new Vector3(Hand_Catch_pos.x,Hand_Catch_pos.y,Hand_Catch_pos.z);
					cnt_catch = 0;
				}
			}
		}
	}	
	IEnumerator Center_Turn(){
		// The hands are set to ±0.05 before they are shown, so the centre loop starts closed; at
		// time scale 0.1 the 0.8 s wait takes about 8 real seconds unless Center restores the
		// speed first.
		Time.timeScale = 0.1f;
		Hand_R_pos.x = 0.05f;
		Hand_L_pos.x = -0.05f;
		Hand_R.transform.localPosition = new Vector3(Hand_R_pos.x, Hand_R_pos.y, Hand_R_pos.z);
		Hand_L.transform.localPosition = new Vector3(Hand_L_pos.x, Hand_L_pos.y, Hand_L_pos.z);
		this.text[1].transform.renderer.enabled = true;
		Hand_R.transform.renderer.enabled = true;
		Hand_L.transform.renderer.enabled = true;
		SignPost_D.transform.renderer.enabled = true;
		center_flg = true;
		yield return new WaitForSeconds(0.8f);
		Hand_R.transform.renderer.enabled = false;
		Hand_L.transform.renderer.enabled = false;
		SignPost_D.transform.renderer.enabled = false;
		this.text[1].transform.renderer.enabled = false;
	}
	IEnumerator Left_Turn(){

		Time.timeScale = 0.1f;
		// The left and right hints turn touch input back on; the centre and jump hints do not.
		Armin_Controller.SendMessage("Input_Touch_true");
		Hand_L.transform.renderer.enabled = true;
		SignPost_L.transform.renderer.enabled = true;
		this.text[4].transform.renderer.enabled = true;
		left_flg = true;
		yield return new WaitForSeconds(0.6f);
		Hand_L.transform.renderer.enabled = false;
		SignPost_L.transform.renderer.enabled = false;
		this.text[4].transform.renderer.enabled = false;
	}
	IEnumerator Right_Turn(){
		Time.timeScale = 0.1f;
		Armin_Controller.SendMessage("Input_Touch_true");
		Hand_R.transform.renderer.enabled = true;
		SignPost_R.transform.renderer.enabled = true;
		this.text[3].transform.renderer.enabled = true;
		right_flg = true;
		yield return new WaitForSeconds(0.6f);
		Hand_R.transform.renderer.enabled = false;
		SignPost_R.transform.renderer.enabled = false;
		this.text[3].transform.renderer.enabled = false;
	}
	
	IEnumerator Jump_Turn(){
		// cnt counts jump hints, so the second call also sets jump_flg2 for Jump.
		cnt ++;
		Time.timeScale = 0.1f;
		this.text[2].transform.renderer.enabled = true;
		Hand_Jump.transform.renderer.enabled = true;
		SignPost_Jump.transform.renderer.enabled = true;
		jump_flg = true;
		if(cnt == 2){
			jump_flg2 = true;
		}
		yield return new WaitForSeconds(0.6f);
		this.text[2].transform.renderer.enabled = false;
		Hand_Jump.transform.renderer.enabled = false;
		SignPost_Jump.transform.renderer.enabled = false;
		
	}
	
	void Catch_Turn(){

		// Catch slows time only to 0.3 and has no timed hide; Relese ends it.
		Time.timeScale = 0.3f;
		this.text[5].renderer.enabled = true;
		Hand_Catch.transform.renderer.enabled = true;
		catch_flg = true;
	}
	
	void Relese(){
		Time.timeScale = 1.0f;
		Hand_Catch.transform.renderer.enabled = false;
		this.text[5].renderer.enabled = false;
		this.text[6].renderer.enabled = false;
		catch_flg = false;
		Armin_Controller.SendMessage("Tutoreal_end");
	}
	public IEnumerator GoAlpha0(tk2dSprite sprite , float sec , Action cb ) 
	{

		
		// Alpha runs from sec down by 0.01 each frame, so sec 1 takes 100 frames whatever the time
		// scale, and cb runs after that.
		float aTime = 0;
		while (aTime< sec )
		{
			aTime += 0.01f;
			sprite.color = new Color (sprite.color.r, sprite.color.g , sprite.color.b , (sec-aTime));
			
			
			yield return 0;
		}
		if (cb != null) 
		{	
			cb();
		}
		yield return 0;
	}

}
