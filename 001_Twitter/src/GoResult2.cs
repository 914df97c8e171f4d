using UnityEngine;

public class GoResult2 : MonoBehaviour
{
	void Awake () {
		//リザルトに行く
		Application.LoadLevel("Result2");
	}
}
