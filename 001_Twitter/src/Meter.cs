/*
 * Counts the run distance, shows it with digit sprites and stores it when the run ends. Update
 * adds 1.25 per second to the shown distance and the saved distance. While Time_Cnt_Start and
 * Time_Cnt_Stop allow it, it also advances a speed timer that sends Speed_Up to Manager.
 * ScoreBonasu and ScoreShoot add points on top, and Score_Save freezes the count, records the
 * bests and the shot total, then loads Result2.
 */
using UnityEngine;
using System.Collections;

public class Meter : MonoBehaviour {
	public int Meter_Score;

	public tk2dSprite Meter_2;
	public tk2dSprite Meter_1;
	public tk2dSprite Meter0;
	public tk2dSprite Meter1;
	public tk2dSprite Meter2;
	public tk2dSprite Meter3;
	public tk2dSprite Meter4;
	public tk2dSprite Meter5;

	//表示用の距離
	public int meter_i;
	//表示用の距離
	public float meter_f;
	//プレイ保存用の距離
	public int meter_i_save;
	//プレイ保存用の距離
	public float meter_f_save;
	//小数点の距離
	public int meter_i_minas;
	public float recode;
	public float speed_f;
	public int speed_i;
	public GameObject Manager;
	public GameObject Ani_Controller;
	public GameObject Middle_Center;
	public int anime_cnt;
	public int Shoot;
	public int OldShoot_count;
	public int max_meter_weekly;
	public int max_meter_total;
	public int meterlist;

	bool Timer_cnt = true;
	bool GameOver;
	bool Item_flg = true;

	void Update () {

		if (GameOver == false) {
		if (Timer_cnt)  {	
			speed_f += Time.deltaTime * 1.25f;
			speed_i = (int)speed_f;
		}
		meter_f += Time.deltaTime * 1.25f;
		meter_i = (int)meter_f;
		//Meterのプレイ保存を行います。
		meter_f_save += Time.deltaTime * 1.25f;
		meter_i_save = (int)(meter_f_save+8150f);
		// An item is requested at each multiple of 30 and re-armed at the next multiple of 31, so
		// one comes at 30 and the next at 60; a bonus that jumps past a multiple skips that item.
		if (Item_flg) {
						if (meter_i % 30 == 0 && meter_i != 0) {
								this.Ani_Controller.SendMessage ("Item_Come");
								Item_flg = false;
						}
				} else {
						if (meter_i % 31 == 0 && meter_i != 0) {
								Item_flg = true;
						}
				}
		// Splits the whole part into six digits, so 1234 sets Meter3 to w1, Meter2 to w2, Meter1
		// to w3 and Meter0 to w4; meter_f times 100 gives the two decimals, and 12.34 shows 3 and
		// 4.
		if (meter_i != 0){
			Meter5.SetSprite("w"+meter_i/100000%10);
			Meter4.SetSprite("w"+meter_i/10000%10);
			Meter3.SetSprite("w"+meter_i/1000%10);
			Meter2.SetSprite("w"+meter_i/100%10);
			Meter1.SetSprite("w"+meter_i/10%10);
			Meter0.SetSprite("w"+meter_i/1%10);
			meter_i_minas = (int)(meter_f*100);
			Meter_1.SetSprite("w"+meter_i_minas/10%10);
			Meter_2.SetSprite("w"+meter_i_minas/1%10);
		}
		

		// Here a higher digit appears only when the count lands exactly on 10, 100 and so on; the
		// score methods use >= because their jumps can pass those values.
		if(meter_i == 10){
			Meter1.renderer.enabled = true;

		}
		if (meter_i == 100){
			Meter2.renderer.enabled = true;
		}
		if(meter_i == 1000){
			Meter3.renderer.enabled = true;
		}
		if(meter_i == 10000){
			Meter4.renderer.enabled = true;
		}
		if(meter_i == 100000){
			Meter5.renderer.enabled = true;
		}
			// When the speed timer reaches 100, about 80 seconds, Manager gets Speed_Up and the
			// timer restarts. The first block zeroes speed_i so the second cannot fire in the same
			// frame, and anime_cnt caps the total at four.
			if (anime_cnt ==0 && speed_i == 100.0f){
				Send();
				speed_f = 0.0f;
				speed_i = 0;
				anime_cnt ++;
				}
			if (anime_cnt <4 && speed_i == 100.0f)
			{
				Send();
				speed_f = 0.0f;
				anime_cnt ++;
			}

	}
		
			
	}
	void Send(){
		Manager.SendMessage("Speed_Up");

	}
	void Time_Cnt_Start(){
		Timer_cnt = true;
			
	}
	void Time_Cnt_Stop(){
		Timer_cnt = false;
		
	}
	void Shoot_Cnt(int shoot_cnt){
		Shoot = shoot_cnt;
	}
	void ScoreBonasu(int ScoreCnt){
		meter_f += ScoreCnt *10;	
		meter_f_save += ScoreCnt *10;	
		if(meter_f >= 10f){
			Meter1.renderer.enabled = true;
			
		}
		if(meter_f >= 100f){
			Meter2.renderer.enabled = true;
			
		}
		if(meter_f >= 1000f){
			Meter3.renderer.enabled = true;
			
		}
		if(meter_f>= 10000f){
			Meter4.renderer.enabled = true;
			
		}
		if(meter_f >= 100000f){
			Meter5.renderer.enabled = true;
			
		}
	}
	void ScoreShoot(int color){
		meter_f += color * 10;
		meter_f_save += color *10;	
		if(meter_f >= 10f){
			Meter1.renderer.enabled = true;
			
		}
		if(meter_f >= 100f){
			Meter2.renderer.enabled = true;
			
		}
		if(meter_f >= 1000f){
			Meter3.renderer.enabled = true;
			
		}
		if(meter_f>= 10000f){
			Meter4.renderer.enabled = true;
			
		}
		if(meter_f >= 100000f){
			Meter5.renderer.enabled = true;
			
		}
	}
	/// <summary>
	/// GameOver is set first so Update stops counting; each best is raised only when beaten, and
	/// the scene loads after one second of scaled time.
	/// </summary>
	IEnumerator Score_Save() {
		GameOver = true;
		Crypt.SetInt("local_meter",meter_i);
		max_meter_weekly = Crypt.GetInt("max_meter_weekly");
		if(meter_i > max_meter_weekly){
			Crypt.SetInt("max_meter_weekly",meter_i);
		}
		max_meter_total = Crypt.GetInt("max_meter_total");
		if(meter_i > max_meter_total){
			Crypt.SetInt("max_meter_total",meter_i);
		}
		OldShoot_count = Crypt.GetInt("shot_count");
		Crypt.SetInt("shot_count",OldShoot_count + Shoot);
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel ("Result2");
	}

}
