using UnityEngine;

public class Chara_Tuto : MonoBehaviour {
	public tk2dSprite Disp;
	public int num = 1;

	private void Tuto_OnDisp() {
		transform.localPosition = new Vector3(320, 480, 2);
	}

	private void Tuto_OffDisp() {
		transform.localPosition = new Vector3(-1000, 480, 2);
	}

	private void Tuto_Next() {
		num++;
		if(num == 7) {
			num = 1;
		}
		Disp.SetSprite("help_endress" + num);
	}

	private void Tuto_Back() {
		num--;
		if(num == 0) {
			num = 6;
		}
		Disp.SetSprite("help_endress" + num);
	}
}
