/*
 * Fetches the weekly ranking and writes it into on-screen text meshes. Awake asks Manager to
 * registScore. GetScore caches the tk2dTextMesh components and starts GetScoreList, which needs
 * those arrays to be filled first. The reply is split on commas and ampersands into one flat list
 * that holds ten names, ten scores and the player's rank.
 */
using UnityEngine;
using System.Collections;

public class RankingGetScore : MonoBehaviour {
	
	string result;
	public string[] resultList;
	public GameObject Manager;	
	public GameObject[] rankingNameList;
	public GameObject[] rankingScoreList;
	
	public tk2dTextMesh myRank;
	public tk2dTextMesh myName;
	public tk2dTextMesh myMeter;
	
	private tk2dTextMesh[] rankingNameListText;
	private tk2dTextMesh[] rankingScoreListText;
	private tk2dTextMesh myScoreText;
	private tk2dTextMesh myRankText;

	
	private string getScoreListUrl = "http://game-server.example/shingekimegata/score_list.php";
	
	void Awake()
	{
		// Runs before Start, so the score registration request goes out as soon as the object
		// loads.
		Manager.SendMessage("registScore");
	}
	

	
	void Start()
	{
		Time.timeScale=1;
	}
	
	void GetScore()
	{
		rankingNameListText = new tk2dTextMesh[rankingNameList.Length];
		rankingScoreListText = new tk2dTextMesh[rankingScoreList.Length];
		
		for(int i=0;rankingNameList.Length>i;i++)
		{
			rankingNameListText[i] = rankingNameList[i].GetComponent<tk2dTextMesh>();
		}
		
		for(int i=0;rankingScoreList.Length>i;i++)
		{
			rankingScoreListText[i] = rankingScoreList[i].GetComponent<tk2dTextMesh>();
		}
		Debug.Log(Crypt.GetString("version"));
		StartCoroutine("GetScoreList");
	}
	
	IEnumerator GetScoreList(){
		
		string _hash = Crypt.GetString("myHash");
		// Sends the locally stored weekly best along with the player hash.
		int _weeklyscore = Crypt.GetInt("max_meter_weekly");

		WWWForm form = new WWWForm();

		form.AddField("hash", _hash);
		form.AddField("max_meter_weekly", _weeklyscore);
		
		WWW www = new WWW(getScoreListUrl,form);
		
		Handheld.StartActivityIndicator();
		yield return www;
		Handheld.StopActivityIndicator();
		// An empty reply leaves every text mesh unchanged.
		if(www.text == string.Empty){ }
		else{
			string[] splitStr=new string[]{",","&"};
			result=www.text;
			// Layout expected: parts 0–9 are names, 10–19 scores and 20 the rank, so at least 21
			// parts are needed.
			resultList = result.Split(splitStr,System.StringSplitOptions.None);
			// Drops a fixed-length prefix from the first name (5 chars), first score (6) and rank
			// (7); e.g. Substring(5) turns "abcdeBob" into "Bob".
			resultList[0] = resultList[0].Substring(5);
			resultList[10] = resultList[10].Substring(6);
			resultList[20] = resultList[20].Substring(7);
			
			// Fixed at ten, so both text arrays need at least ten entries.
			for (int i=0;10>i;i++)
			{
				rankingNameListText[i].text = resultList[i];
				rankingNameListText[i].Commit();
			}
			
			for (int i=0;10>i;i++)
			{
				rankingScoreListText[i].text = resultList[i+10];
				rankingScoreListText[i].Commit();
			}
			
			
			myRank.text = resultList[20];
			myName.text = Crypt.GetString("name");
			// Names of seven or more characters are drawn narrower, at 0.9 horizontal scale.
			if(Crypt.GetString("name").Length >= 7)
			{
				myName.scale = new Vector3(0.9f,1.5f,1);
			}
			myMeter.text = Crypt.GetInt("max_meter_weekly").ToString();
			
			myRank.Commit();
			myName.Commit();
			myMeter.Commit();
			Debug.Log(www.text);
			Debug.Log(" GetScoreList");
		}
	}
	
	
	
}
