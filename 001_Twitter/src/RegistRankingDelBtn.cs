/*
 * On press, stores this entry's name and hash under DeleteMenberName and DeleteMenberHash, pulses
 * the sprite to 1.2 scale for 0.1 seconds, then loads Regist_Party_Del_Leader.
 */
using UnityEngine;
using System.Collections;

public class RegistRankingDelBtn : MonoBehaviour {
	public string frendname;
	public string hash;
	public tk2dSprite Sprite;
	IEnumerator OnMouseDown(){
		Sprite = GetComponent<tk2dSprite>();
		Crypt.SetString("DeleteMenberName",frendname);
		Crypt.SetString("DeleteMenberHash",hash);
		Sprite.transform.localScale = new Vector3(1.2f,1.2f,1);
		yield return new WaitForSeconds(0.1f);
		Sprite.transform.localScale = new Vector3(1.0f,1.0f,1);
		Application.LoadLevel("Regist_Party_Del_Leader");
	}
}
