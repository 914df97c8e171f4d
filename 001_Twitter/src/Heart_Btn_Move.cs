/*
 * Bobs the Heart_Btn object up and down between two fixed heights and turns a press into a life
 * recovery. Start snaps this object to a height inside the range. Update then alternates between a
 * rising and a falling phase, switched by up_flg and down_flg. OnMouseDown plays a sound, notifies
 * Manager and hides the button. Herat_Btn_Enabled_True shows it again.
 */
using UnityEngine;

public class Heart_Btn_Move : MonoBehaviour
{
	
	public GameObject Manager;	
	public GameObject Herat;
	public Vector3 MyPos;
	public bool down_flg;
	public float speed;
	public bool up_flg = true;
	
	// Use this for initialization
	void Start ()
	{
		Herat = GameObject.Find("Heart_Btn");
		MyPos = transform.position;
		transform.position = new Vector3(MyPos.x, 799.555f, MyPos.z);	
	}
	
	void Herat_Btn_Enabled_True(){

		renderer.enabled = true;		
		collider.enabled = true;
	}
	
	void OnMouseDown(){
		
		audio.Play();
		// SendMessage requires a receiver by default, so Manager must handle Life_Recovery or
		// Unity reports an error.
		Manager.SendMessage("Life_Recovery");
		renderer.enabled = false;		
		collider.enabled = false;
	}
	
	
	void Update()
	{
		
		if (up_flg){
			if (MyPos.y < 799.57f){
				
				// Moves 0.001 × 50 = 0.05 units per second, so crossing the 0.03 range between
				// 799.54 and 799.57 takes about 0.6 s.
				Herat.transform.position = new Vector3(MyPos.x, MyPos.y + 0.001f * Time.deltaTime * 50f, MyPos.z);
				MyPos = Herat.transform.position;	
			}
			else{
				// Clamps to the top so overshoot does not build up, then hands over to the falling
				// phase.
				Herat.transform.position = new Vector3(MyPos.x, 799.57f, MyPos.z);
				MyPos = Herat.transform.position;
				up_flg = false;
				down_flg = true;				
			}
			
		}
		
		if (down_flg){
			
			if (MyPos.y > 799.54f){
				
				Herat.transform.position = new Vector3(MyPos.x, MyPos.y - 0.001f * Time.deltaTime * 50f, MyPos.z);
				MyPos = transform.position;	
			}
			else{
				Herat.transform.position = new Vector3(MyPos.x, 799.54f, MyPos.z);
				MyPos = Herat.transform.position;
				up_flg = true;
				down_flg = false;					
			}
			
		}	
		

	}
	

}
