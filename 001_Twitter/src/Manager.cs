/*
 * Relays game events through SendMessage to the meter, the animation and input controllers and six
 * background layers. Update shakes the layers for 50 frames once Back_shock_H sets the flag, and
 * GunFull and Fiver_End switch fever mode on and off. Bullet_Lift_Came launches a randomly chosen
 * pickup. Life_Recovery and Damage_Cnt share dmg_cnt to drive the three heart icons and the defeat
 * step.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Prime31;
// ゲーム全般を管理するスクリプト。

public class Manager : MonoBehaviour{
    public GameObject Armin_Controller,Ani_Controller;
    public float Shock_value;
    public int Shock_cnt;
    public GameObject Middle_Back,Middle_Center,Middle_Foward,Tree_Back,Tree_Center,Tree_Foward;
    public GameObject Meter,Item,Bullet_gold,Bullet_green,Bullet_red,Bullet_silver;
    public GameObject Life;
    public GameObject Helper_Manager;
    public GameObject Heart1,Heart2,Heart3;
    public GameObject Rrepeated_Btn;
    public bool shock_w,shock_h,shock_h_once;	// 画面を揺らす時に使われてる変数。
	public Vector3 Item_Pos;
    /// <summary>
    /// Counts hearts as a negative number: -3 means all three hearts are shown, 0 means none, and 1
    /// triggers defeat.
    /// </summary>
    public int dmg_cnt = 0;
    
    public AudioClip sound_ahi,sound_dmg;

	//効果音機能
	void Sound_PlayAshi () {
        // Sound_PlayAshi and Damage_Cnt both swap the single AudioSource's clip, so the clip stays
        // as whichever of them played last.
        audio.clip = sound_ahi;
        audio.Play();
    }

	// Time.timeScaleはゲーム進行の速度の変更。
	// ゲームのポーズ等に使われる。
    void Start () {
        Time.timeScale = 1f;
		// The silver bullet's starting position becomes the spawn point used by Bullet_Lift_Came.
		Item_Pos = Bullet_silver.transform.position;
    }

	// Updateというのは内容によってフレーム毎、画面の更新毎に行われる作業のこと。
	// shock_hがtrueで
	// かつTime.timeScaleが1（通常の進行速度）だったら
		// こうなる
		// Shock_cntの指定以下だったら
			// Shock_valueにランダムで-0.2～0.2の値を代入し、
			// Middle_Back.transform.position（画面近景背景座標）のｙ座標に並行移動に、Shock_value（-0.2～0.2の値）を、配置することによって画面が微小に揺れる。
			// 他は無視
			// で、揺れる行程を行う都度Shock_cntに1ずつ足されていく。
		// Shock_cntが指定以上になると、shock_hがfalseになるので、フレームによる揺れの処理が終了する。
    void Update () {
		if(shock_h && Time.timeScale == 1){
			// Frames at any other time scale, such as during the slow-motion cut-in, are not
			// counted, so the shake pauses. After the 50th frame, the layers stay at the last
			// random height.
			if(Shock_cnt < 50){
				Shock_value = UnityEngine.Random.Range(-0.2f,0.2f);
				Middle_Back.transform.position = new Vector3(Middle_Back.transform.position.x,Shock_value,Middle_Back.transform.position.z);
				Middle_Center.transform.position = new Vector3(Middle_Center.transform.position.x,Shock_value,Middle_Center.transform.position.z);
				Middle_Foward.transform.position = new Vector3(Middle_Foward.transform.position.x,Shock_value,Middle_Foward.transform.position.z);
				
				Tree_Back.transform.position = new Vector3(Tree_Back.transform.position.x,Shock_value,Tree_Back.transform.position.z);
				Tree_Center.transform.position = new Vector3(Tree_Center.transform.position.x,Shock_value,Tree_Center.transform.position.z);
				Tree_Foward.transform.position = new Vector3(Tree_Foward.transform.position.x,Shock_value,Tree_Foward.transform.position.z);
				Shock_cnt ++;
			}else {
				Shock_cnt = 0;
				shock_h = false;
			}
		}
    }
	
	void Back_shock_H(){
		shock_h = true;
	}

	//画面が揺れる処理
	void Back_shock_once(){
		// A single random offset of up to 0.1 is applied with no reset here, so the layers stay at
		// that height until something else moves them.
		Shock_value = UnityEngine.Random.Range(-0.1f,0.1f);
		Camera.main.SendMessage("GoUp_Once");
		Middle_Back.transform.position = new Vector3(Middle_Back.transform.position.x,Shock_value,Middle_Back.transform.position.z);
		Middle_Center.transform.position = new Vector3(Middle_Center.transform.position.x,Shock_value,Middle_Center.transform.position.z);
		Middle_Foward.transform.position = new Vector3(Middle_Foward.transform.position.x,Shock_value,Middle_Foward.transform.position.z);
		
		Tree_Back.transform.position = new Vector3(Tree_Back.transform.position.x,Shock_value,Tree_Back.transform.position.z);
		Tree_Center.transform.position = new Vector3(Tree_Center.transform.position.x,Shock_value,Tree_Center.transform.position.z);
		Tree_Foward.transform.position = new Vector3(Tree_Foward.transform.position.x,Shock_value,Tree_Foward.transform.position.z);
	}

	//ゲージが満タンになった時の処理
	void GunFull(){
		// Fiver_End reverses the first three of these messages; the repeat button and the camera
		// are not restored there.
		Meter.SendMessage("Time_Cnt_Stop");
		Ani_Controller.SendMessage("Fiver_Start");
		
		Armin_Controller.SendMessage("Input_Touch_false");
		
		Rrepeated_Btn.SendMessage("OnDisplay");
		
		Camera.main.SendMessage("GoCenter");
	}

	//フィーバータイムを終了する
	void Fiver_End(){
		Meter.SendMessage("Time_Cnt_Start");
		Ani_Controller.SendMessage("Fiver_End");
		Armin_Controller.SendMessage("Input_Touch_true");
	}

	void Speed_Fever(){
		Middle_Back.SendMessage("Speed_Fever");
		Middle_Center.SendMessage("Speed_Fever");
		Middle_Foward.SendMessage("Speed_Fever");
		
		Tree_Back.SendMessage("Speed_Fever");
		Tree_Center.SendMessage("Speed_Fever");
		Tree_Foward.SendMessage("Speed_Fever");
	}

	void Speed_Fever_End(){
		Middle_Back.SendMessage("Speed_Fever_End");
		Middle_Center.SendMessage("Speed_Fever_End");
		Middle_Foward.SendMessage("Speed_Fever_End");
		
		Tree_Back.SendMessage("Speed_Fever_End");
		Tree_Center.SendMessage("Speed_Fever_End");
		Tree_Foward.SendMessage("Speed_Fever_End");
	}

	//スピードを上げる
	void Speed_Up(){
		Ani_Controller.SendMessage("Speed_Up");
		
		Middle_Back.SendMessage("Speed_Up");
		Middle_Center.SendMessage("Speed_Up");
		Middle_Foward.SendMessage("Speed_Up");
		
		Tree_Back.SendMessage("Speed_Up");
		Tree_Center.SendMessage("Speed_Up");
		Tree_Foward.SendMessage("Speed_Up");
	}
	//出現位置に応じてアイテムを配置する。
	void Bullet_Lift_Came(int Send_Pos){
		// Integer Range excludes its upper bound, so 9 of 10 draws give a bullet and 1 gives Life.
		// Within bullets, r from 0 to 11 gives silver 6/12, green 3/12, red 2/12 and gold 1/12,
		// which is about 45, 22.5, 15 and 7.5 percent overall.
		if(UnityEngine.Random.Range(0,10) <= 8){
			int r = UnityEngine.Random.Range(0,12);
			if(r <= 5){
				Item = Bullet_silver;	
			} else if(r >= 6 && r <= 8){
				Item = Bullet_green;
			} else if(r >= 9 && r <= 10){
				Item = Bullet_red;
			} else if(r >= 11){
				Item = Bullet_gold;
			}
		} else {
			Item = Life;
		}
		// Each kind is a single existing object, so spawning a kind that is still in flight moves
		// it back to the spawn point.
		Item.transform.renderer.enabled = true;
		Item.transform.collider.enabled = true;
		
		
        // Position 0 uses the spawn x with a sideways speed of -1, 0 or 1, and positions 1 to 4
        // launch from the sides toward the middle. Any other value, 5 included, shows the item
        // wherever it last was without setting its speed.
        if(Send_Pos == 0){
            Item.transform.position = new Vector3(Item_Pos.x,Item_Pos.y,Item_Pos.z);
            Item.rigidbody.velocity = new Vector3(UnityEngine.Random.Range(-1,2),8,0);
        }
        else if(Send_Pos == 1){
            Item.transform.position = new Vector3(-1.5f,Item_Pos.y,Item_Pos.z);
            Item.rigidbody.velocity = new Vector3(1,8,0);
        }
        else if(Send_Pos == 2){
            Item.transform.position = new Vector3(1.5f,Item_Pos.y,Item_Pos.z);
            Item.rigidbody.velocity = new Vector3(-1f,8,0);
        }
        else if(Send_Pos == 3){
            Item.transform.position = new Vector3(1,Item_Pos.y,Item_Pos.z);
            Item.rigidbody.velocity = new Vector3(-1.5f,8,0);
        }
        else if(Send_Pos == 4){
            Item.transform.position = new Vector3(-1,Item_Pos.y,Item_Pos.z);
            Item.rigidbody.velocity = new Vector3(1.5f,8,0);
        }
	}

	//Life（ハート）の回復
	void Life_Recovery() {
        // Only values from -2 to 0 are lowered, so at -3 the call does nothing. From 0 it goes to
        // -1 and shows Heart1, then Heart2 at -2 and Heart3 at -3.
        if(dmg_cnt <= 0 && dmg_cnt >= -2){
            dmg_cnt --;
            if(dmg_cnt == -1) Heart1.transform.renderer.enabled = true;
            else if(dmg_cnt == -2) Heart2.transform.renderer.enabled = true;
            else if(dmg_cnt == -3)  Heart3.transform.renderer.enabled = true;
        }
    }
	
	//ダメージを食らう
    void Damage_Cnt() {
        // Tracing from -3, the hits hide Heart3, Heart2 and Heart1 in turn at -2, -1 and 0. The
        // fourth hit reaches 1, restores normal speed, and sends the damage animation and the
        // score save. Later hits keep counting and only play the sound.
        if(dmg_cnt >= -3){
            dmg_cnt ++;
            audio.clip = sound_dmg;
            audio.Play();
            if(dmg_cnt == -2)Heart3.transform.renderer.enabled = false;
            else if(dmg_cnt == -1)Heart2.transform.renderer.enabled = false;
            else if(dmg_cnt == 0)Heart1.transform.renderer.enabled = false;
            else if(dmg_cnt == 1){
                Time.timeScale = 1f;
                Armin_Controller.SendMessage("Damage_Anime");
                Meter.SendMessage("Score_Save");
            }
        }
    }
	
	//クリア時の処理
	void Clear(){
        Ani_Controller.SendMessage("Clear");

        Middle_Back.SendMessage("Speed_Stop");
        Middle_Center.SendMessage("Speed_Stop");
        Middle_Foward.SendMessage("Speed_Stop");
        Tree_Back.SendMessage("Speed_Stop");
        Tree_Center.SendMessage("Speed_Stop");
        Tree_Foward.SendMessage("Speed_Stop");
    }
}
