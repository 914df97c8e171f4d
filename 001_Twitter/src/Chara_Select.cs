using UnityEngine;

public class Chara_Select : MonoBehaviour {
	public tk2dTextMesh NameObj;
	public tk2dTextMesh shoot_countObj;
	public tk2dTextMesh max_meter_weeklyObj;
	public tk2dTextMesh max_meter_totalObj;

	public GameObject[] MyScoreBord;
	public GameObject NotficationBord;
	public GameObject[] NotficationBtn;
	
	public GameObject Description_Bord;
	public tk2dSprite Description_Bord_Sprite;
	public GameObject[] DescriptionBtn;
	public int DescriptionCnt = 1;
	
	public GameObject QA_Bord;
	public tk2dSprite QA_Bord_Sprite;
	public GameObject[] QABtn;
	public int QACnt = 1;

	public GameObject RankingBord;
	public GameObject RankingCollider;
	public GameObject RankingBord_back;
	public GameObject RankingBord_Position;
	public GameObject RankingBord_Rank;

	public GameObject BreakUpBtn;
	public GameObject DischargeBtn;
	public GameObject InvitationBtn;
	public GameObject TweetBtn;
	public GameObject[] RankingDelBtn;

	public GameObject[] InvitationBord;
	
	public tk2dTextMesh[] RankingName;
	
	public int shoot_cnt;
	public int leader;

	private int del_btncnt;

	void Start () {
		Time.timeScale = 1.0f;
	}

	private void DispStart()
	{
		if(Crypt.GetString("partyhash", string.Empty)==string.Empty)
		{
			NotficationBord.transform.renderer.enabled = true;
			
			for(int i=0;i<=3;i++)
			{
				NotficationBtn[i].transform.renderer.enabled = true;
				NotficationBtn[i].transform.collider.enabled = true;
			}
			
			max_meter_weeklyObj.text = Crypt.GetInt("max_meter_weekly").ToString();
			max_meter_weeklyObj.Commit();

		}else{
			RankingBord.transform.renderer.enabled = true;
			RankingBord_back.transform.renderer.enabled = true;
			RankingCollider.transform.collider.enabled = true;
			RankingBord_Position.transform.renderer.enabled = true;
			RankingBord_Rank.transform.renderer.enabled = true;
			InvitationBtn.transform.renderer.enabled = true;
			InvitationBtn.transform.collider.enabled = true;

			if(Crypt.GetInt("leader",0)==1)
			{
				BreakUpBtn.transform.renderer.enabled = true;
				BreakUpBtn.transform.collider.enabled = true;
			}else{
				DischargeBtn.transform.renderer.enabled = true;
				DischargeBtn.transform.collider.enabled = true;
			}

		}

		NameObj.text = Crypt.GetString("name");
		shoot_countObj.text = Crypt.GetInt("shot_count").ToString();
		max_meter_totalObj.text = Crypt.GetInt("max_meter_total").ToString();
		NameObj.Commit();
		shoot_countObj.Commit();
		max_meter_totalObj.Commit();
	}

	private void InvitationDown() //招待を押したら
	{
		for(int i=0;i<=3;i++)
		{
			InvitationBord[i].transform.renderer.enabled = true;
		}
		
		InvitationBord[2].transform.collider.enabled = true;
		InvitationBord[3].transform.collider.enabled = true;

		RankingCollider.transform.collider.enabled = false;

		for(int i=0;i<=9;i++)
		{
			RankingDelBtn[i].transform.collider.enabled = false;
		}

		InvitationBtn.transform.renderer.enabled = false;
		InvitationBtn.transform.collider.enabled = false;
		
		TweetBtn.transform.renderer.enabled = true;
		TweetBtn.transform.collider.enabled = true;
		
		if(Crypt.GetInt("leader",0)==1)
		{
			BreakUpBtn.transform.renderer.enabled = false;
			BreakUpBtn.transform.collider.enabled = false;
		}else{
			DischargeBtn.transform.renderer.enabled = false;
			DischargeBtn.transform.collider.enabled = false;
		}
	}
	
	private void InvitationDownClose()	//招待の×を押したら
	{
		for(int i=0;i<=3;i++)
		{
			InvitationBord[i].transform.renderer.enabled = false;
		}
		
		InvitationBord[2].transform.collider.enabled = false;
		InvitationBord[3].transform.collider.enabled = false;
		
		RankingCollider.transform.collider.enabled = true;
		
		InvitationBtn.transform.renderer.enabled = true;
		InvitationBtn.transform.collider.enabled = true;
		
		TweetBtn.transform.renderer.enabled = false;
		TweetBtn.transform.collider.enabled = false;
		
		if(Crypt.GetInt("leader",0)==1)
		{
			BreakUpBtn.transform.renderer.enabled = true;
			BreakUpBtn.transform.collider.enabled = true;
			for(int i=0;i<=del_btncnt;i++)
			{
				if(i != leader)
				{
					RankingDelBtn[i].transform.collider.enabled = true;
				}
			}
		}else{
			DischargeBtn.transform.renderer.enabled = true;
			DischargeBtn.transform.collider.enabled = true;
		}
	}
	
	private void DescriptionDown() //遊び方を押したら
	{
		Description_Bord.transform.renderer.enabled = true;
		NotficationBord.transform.renderer.enabled = false;	//メッセージのやつを非表示
		
		for(int i=0;i<=2;i++)	//次へのボタン入れる
		{
			DescriptionBtn[i].transform.renderer.enabled = true;
			DescriptionBtn[i].transform.collider.enabled = true;
		}

		DescriptionBtn[0].transform.renderer.enabled = false;	//戻るボタンを消去
		DescriptionBtn[0].transform.collider.enabled = false;
		
		for(int i=0;i<=3;i++)	//メッセージのやつを非表示
		{
			NotficationBtn[i].transform.renderer.enabled = false;
			NotficationBtn[i].transform.collider.enabled = false;
		}
		
		for(int i=0;i<=6;i++)	//期間を非表示
		{
			MyScoreBord[i].transform.renderer.enabled = false;
		}
		MyScoreBord[6].transform.collider.enabled = false;
	}
	
	private void DescriptionNext() //次へを押したら
	{
		if(DescriptionCnt < 5)
		{
			DescriptionCnt = DescriptionCnt + 1;
			Description_Bord_Sprite.SetSprite("endress_tai_help" + DescriptionCnt);
			DescriptionBtn[0].transform.renderer.enabled = true;
			DescriptionBtn[0].transform.collider.enabled = true;
		}
		
		if(DescriptionCnt == 5)
		{
			DescriptionBtn[2].transform.renderer.enabled = false;
			DescriptionBtn[2].transform.collider.enabled = false;
		}
	}
	
	private void DescriptionBack() //戻るを押したら
	{
		if(DescriptionCnt > 1)
		{
			DescriptionCnt = DescriptionCnt - 1;
			Description_Bord_Sprite.SetSprite("endress_tai_help" + DescriptionCnt);
			
			if(DescriptionCnt == 4)
			{
				DescriptionBtn[2].transform.renderer.enabled = true;
				DescriptionBtn[2].transform.collider.enabled = true;
			}
		}
		
		if(DescriptionCnt == 1)
		{
			DescriptionBtn[0].transform.renderer.enabled = false;
			DescriptionBtn[0].transform.collider.enabled = false;
		}
	}

	private void DescriptionClose() //詳しくの×を押したら
	{
		Description_Bord.transform.renderer.enabled = false;
		NotficationBord.transform.renderer.enabled = true;	//メッセージのやつを表示
		
		DescriptionCnt = 1;	//ページを初期値1にする
		
		for(int i=0;i<=2;i++)	//次へのボタン消去
		{
			DescriptionBtn[i].transform.renderer.enabled = false;
			DescriptionBtn[i].transform.collider.enabled = false;
		}
		
		for(int i=0;i<=3;i++)	//メッセージのやつを表示
		{
			NotficationBtn[i].transform.renderer.enabled = true;
			NotficationBtn[i].transform.collider.enabled = true;
		}
		
		for(int i=0;i<=6;i++)	//期間を表示
		{
			MyScoreBord[i].transform.renderer.enabled = true;
		}
		MyScoreBord[6].transform.collider.enabled = true;

	}

	private void QADown() //よくあるしつもんを押したら
	{
		QA_Bord.transform.renderer.enabled = true;
		NotficationBord.transform.renderer.enabled = false;	//メッセージのやつを非表示
		
		for(int i=1;i<=2;i++)	//すすむと戻るを表示
		{
			QABtn[i].transform.renderer.enabled = true;
			QABtn[i].transform.collider.enabled = true;
		}
		
		for(int i=0;i<=3;i++)	//メッセージのやつを非表示
		{
			NotficationBtn[i].transform.renderer.enabled = false;
			NotficationBtn[i].transform.collider.enabled = false;
		}
		
		for(int i=0;i<=6;i++)	//期間を非表示
		{
			MyScoreBord[i].transform.renderer.enabled = false;
		}
		MyScoreBord[6].transform.collider.enabled = false;
		
	}
	
	private void QANext() //すすむを押したら
	{
		QACnt = QACnt + 1;
		QA_Bord_Sprite.SetSprite("endress_tai_q_a" + QACnt);
		QABtn[0].transform.renderer.enabled = true;//戻るボタンを表示
		QABtn[0].transform.collider.enabled = true;
		QABtn[2].transform.renderer.enabled = false;//すすむを非表示
		QABtn[2].transform.collider.enabled = false;

	}
	
	private void QABack() //戻るを押したら
	{
		QACnt = QACnt - 1;
		QA_Bord_Sprite.SetSprite("endress_tai_q_a" + QACnt);
		QABtn[0].transform.renderer.enabled = false;//戻るボタンを非表示
		QABtn[0].transform.collider.enabled = false;
		QABtn[2].transform.renderer.enabled = true;//すすむを表示
		QABtn[2].transform.collider.enabled = true;
	}

	private void QAClose() //よくある質問の×を押したら
	{
		QA_Bord.transform.renderer.enabled = false;
		QACnt = 1;
		QA_Bord_Sprite.SetSprite("endress_tai_q_a" + QACnt);
		NotficationBord.transform.renderer.enabled = true;	//メッセージのやつを表示
		
		for(int i=0;i<=2;i++)	//すすむと戻るを非表示
		{
			QABtn[i].transform.renderer.enabled = false;
			QABtn[i].transform.collider.enabled = false;
		}
		
		for(int i=0;i<=3;i++)	//メッセージのやつを表示
		{
			NotficationBtn[i].transform.renderer.enabled = true;
			NotficationBtn[i].transform.collider.enabled = true;
		}
		
		for(int i=0;i<=6;i++)	//期間を表示
		{
			MyScoreBord[i].transform.renderer.enabled = true;
		}
		MyScoreBord[6].transform.collider.enabled = true;
	}

	private void Leader(int i)
	{
		leader = i - 40;
		Debug.Log(leader + "leader");
	}

	private void DelBtn_True(int cnt)
	{
		del_btncnt = cnt - 1;
		Debug.Log(del_btncnt);

		if(Crypt.GetInt("leader",0) == 1)
		{
			for(int i=0;i<=del_btncnt;i++)
			{
				if(i != leader)
				{
					RankingDelBtn[i].transform.renderer.enabled = true;
					RankingDelBtn[i].transform.collider.enabled = true;
				}
			}
		}
	}

}
