using UnityEngine;
using System.Collections;

public class ScoreSaver : MonoBehaviour {
	public string nowtime;
	public string bonusnext;
	private int updateRag=-15;

	private IEnumerator registScoreBy15()
	{
		yield return 0;
	}

	private IEnumerator registScore () 
	{
		if(Application.loadedLevelName == "Play_View")
		{
			yield return new WaitForSeconds (1.0f);
			//リザルトに行く
			Application.LoadLevel("Result2");
		}
		yield return 0;
	}
}
