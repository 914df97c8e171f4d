using UnityEngine;
using System.Collections;
using System;

public class RankingGetScore_party : MonoBehaviour
{
	public string Frend;
	public string[] FrendList;

	public GameObject Manager;
	
	public GameObject[] rankingNameList;
	public GameObject[] rankingScoreList;
	
	public tk2dTextMesh max_meter_weeklyObj;
	public RegistRankingDelBtn[] RegistRankingDelBtnList;

	public tk2dTextMesh Party_Name;
	public tk2dTextMesh Party_No;
	public tk2dTextMesh InvitationNo;
	
	private tk2dTextMesh[] rankingNameListText;
	private tk2dTextMesh[] rankingScoreListText;
	
	private int cnt;
	
	private string PartyUrl="http://game-server.example/shingekimegata/score_list_party.php";
	
	void Awake()
	{
		PartyUrl="http://game-server.example/shingekimegata/score_list_party.php";

		StartCoroutine(FrendGetScore());
	}
	
	private IEnumerator FrendGetScore()
	{
		if(!Crypt.HasKey("partyhash")){
			Crypt.SetString("partyhash", string.Empty);
		}
		
		string _hashParty = Crypt.GetString("partyhash",string.Empty);
		
		rankingNameListText = new tk2dTextMesh[rankingNameList.Length];
		rankingScoreListText = new tk2dTextMesh[rankingScoreList.Length];
		
		for(int i = 0; rankingNameList.Length > i; i++)
		{
			rankingNameListText[i] = rankingNameList[i].GetComponent<tk2dTextMesh>();
		}
		
		for(int i = 0; rankingScoreList.Length > i; i++)
		{
			rankingScoreListText[i] = rankingScoreList[i].GetComponent<tk2dTextMesh>();
		}
		WWWForm form = new WWWForm();
		string d = "hash="+Crypt.GetString("myHash")+"&partyhash="+_hashParty+"&include=1";
		form.AddField( "d", Crypt.Encrypt(d));

		Debug.Log(Crypt.Encrypt(d));
		
		WWW www=new WWW(PartyUrl +"?version="+Crypt.GetString("version"), form);
		yield return www;

		Debug.Log(www.text);

		if (www.text == String.Empty) //受け取りに失敗している
		{
			Manager.SendMessage("DispStart");
		}else{
			
			if (www.text == "rejected")
			{
				Crypt.SetString("partyhash", string.Empty);
				Crypt.SetString("invite_code",string.Empty);
				Crypt.SetString("partyname",string.Empty);
				Manager.SendMessage("DispStart");
				yield break;
			}
			
			Party_Name.text = Crypt.GetString("partyname");
			Party_No.text = Crypt.GetString("invite_code");
			InvitationNo.text = Crypt.GetString("invite_code");

			Party_Name.Commit();
			Party_No.Commit();
			InvitationNo.Commit();

		string[] splitStr = new string[]{",","&"};
		Frend = www.text;
		FrendList = Frend.Split(splitStr, StringSplitOptions.None);
		FrendList[0] = FrendList[0].Substring(5);
		FrendList[20] = FrendList[20].Substring(6);
		FrendList[40] = FrendList[40].Substring(5);
				
			//名前とスコアをいれる+自分の行と1位を取得
			for(int i = 40; 60 > i; i++)
			{
				if(FrendList[i] == Crypt.GetString("myHash"))
				{
					Manager.SendMessage("Leader",i);
					max_meter_weeklyObj.text = FrendList[i-20];
					int max_meter_weekly = int.Parse(FrendList[i-20]);
					Crypt.SetInt("max_meter_weekly",max_meter_weekly);
					max_meter_weeklyObj.Commit();
				}
			}
			
			for(int i = 0; 20 > i; i++)
			{
				rankingNameListText[i].text = FrendList[i];
				rankingNameListText[i].Commit();
				if(FrendList[i] != string.Empty)
				{
					cnt++;
				}
				
				rankingScoreListText[i].text = FrendList[i+20]+" m";
				rankingScoreListText[i].Commit();
				
				//TwitterBtnやDeleteのボタンの値を渡す
				RegistRankingDelBtnList[i].frendname = FrendList[i];
				RegistRankingDelBtnList[i].hash = FrendList[i+40];
			}
			
			Manager.SendMessage("DispStart");
			Manager.SendMessage("DelBtn_True",cnt);			//誰が参加しているか(ボタン用)
		}
	}
}
