using UnityEngine;
using System.Collections;

public class Chara_Ellen : MonoBehaviour {
	public int Clear_Stage;

	public tk2dSprite Select2;
	public GameObject Ellen;

	public int ellen_flg;
	public GameObject Particle_;
	public GameObject Ellen_Relese;
	public GameObject BG;


	void Start () {
		Time.timeScale = 1.0f;

		//ステージを読み込む
		Clear_Stage = Crypt.GetInt("myClearStage",0);

		if(!PlayerPrefs.HasKey("Ellen_relese")) {
			PlayerPrefs.SetInt("Ellen_relese",0);
		}
		
		ellen_flg = PlayerPrefs.GetInt("Ellen_relese",0);        // (キー、取得できない時に返す値)

		if (ellen_flg == 0 && Clear_Stage >= 9)
		{
			StartCoroutine(Ellen_Relese_Particle());

			PlayerPrefs.SetInt("Ellen_relese",1);
		}
		else if(Clear_Stage >= 9)
		{
			Select2.SetSprite("select2");
			Select2.transform.collider.enabled = true;
			Ellen.transform.renderer.enabled = true;
		}
	}

	private IEnumerator Ellen_Relese_Particle()
	{
		//待つ
		yield return new WaitForSeconds(0.2f);
		
		//演出をオンにする
		Particle_.SetActive(true);
		Ellen_Relese.SetActive(true);
		BG.transform.position = new Vector3(320,2540,25);
		Ellen_Relese.collider.enabled = true;
		
		//音を鳴らす
		audio.Play();
		
		yield return new WaitForSeconds(3.0f);
	}

	private IEnumerator Particle_End()
	{
		//待つ
		yield return new WaitForSeconds(0.2f);
		
		//演出をオフにする
		Particle_.SetActive(false);
		Ellen_Relese.SetActive(false);
		BG.transform.position = new Vector3(2000,2540,25);

		//スプライトを変更する
		Select2.SetSprite("select2");
		Select2.transform.collider.enabled = true;
		Ellen.transform.renderer.enabled = true;
	}
}
