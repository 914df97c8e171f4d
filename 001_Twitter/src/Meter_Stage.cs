/*
 * Tracks stage distance to request items and keeps the highest cleared stage. Manager and
 * Ani_Controller are found by name in Start. Send raises the distance rate by 0.25, and Speed_Down
 * lowers it only while anime_cnt is at least 1.
 */
using UnityEngine;

public class Meter_Stage : MonoBehaviour {
	private int Meter_Score;
	private int meter_i;
	private int meter_i_minas;
	private float recode;
	private float meter_f;
	private float speed_f;
	private int speed_i;
	private GameObject Manager;
	private GameObject Ani_Controller;
	private int anime_cnt;
	private float anime_speed;
	private float timer;
	private bool Timer_cnt = true;
	private bool Clear_Flg;
	private bool Item_flg = true;
	private int MyClearNo;

	public int StageNo;


	void Start () {
		Manager = GameObject.Find ("Manager");
		Ani_Controller = GameObject.Find ("Ani_Controller");
		anime_speed = 1.25f;
	}

	void Update () {

		if (Timer_cnt) {	
			speed_f += Time.deltaTime * 1.25f;
			speed_i = (int)speed_f;
		}
		
		
			meter_f += Time.deltaTime * anime_speed;
			meter_i = (int)meter_f;
		
		
		// Items come at multiples of 32 and re-arm at multiples of 33, so one comes at 32 and the
		// next at 64.
		if (Item_flg) {
						if (meter_i % 32 == 0 && meter_i != 0) {
								this.Ani_Controller.SendMessage ("Item_Come");
								Item_flg = false;
						}
				} else {
						if (meter_i % 33 == 0 && meter_i != 0) {
								Item_flg = true;
						}
				}
		
	}
	void Send(){
		Manager.SendMessage("Speed_Up");
		anime_speed +=0.25f;
	}
	void Speed_Down(){
		if (anime_cnt >= 1) {
						anime_cnt--;
						anime_speed -= 0.25f;
				}
		
	}
	void Time_Cnt_Start(){
		Timer_cnt = true;
		
	}
	void Time_Cnt_Stop(){
		Timer_cnt = false;
		
	}
	
	void Score_Save() {

		MyClearNo = Crypt.GetInt ("myClearStage");

		Debug.Log("StageNo" + StageNo);
		Debug.Log("ClearStage" + MyClearNo);

		// The stored stage number only grows; replaying an earlier stage leaves it unchanged.
		if ( MyClearNo < StageNo ) {
			
			Crypt.SetInt("myClearStage",StageNo);
		}
	
		
		
	}
}
