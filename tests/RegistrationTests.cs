using UnityEngine;
using Xunit;

// Jobs 11 and 12: the name registration and the weekly ranking.
public class RegistrationTests : GameTest
{
	static void Regist(string name)
	{
		Crypt.SetString("myHash", "1111");
		TypeAndOk("Regist", "RegistManager", name);
		Engine.Send("Manager", "OnMouseYes", null);
		Engine.Wait(0.1f);
	}

	[Fact]
	public void TypedNameIsStoredSentAndNewRankingOpens()
	{
		Regist("Armin");
		Assert.Equal("Armin", Crypt.GetString("name"));
		Assert.Contains("server: regist_score.php version= hash=1111 name=Armin os=1", Output);
		Assert.Equal("NewRanking", Application.loadedLevelName);
	}

	[Fact]
	public void EmptyNameIsSentAsDefaultAndLongNamesAreCut()
	{
		Regist("");
		// An empty entry is sent under the default name rather than blank.
		Assert.Contains("name=ななし", Output);
		PlayerPrefs.SetInt("ScreenTransition", 1);
		// Names are cut to 8 characters, so "Mikasa Ackerman" is stored as "Mikasa A";
		// ScreenTransition 1 sends this one to Ranking, not NewRanking.
		Regist("Mikasa Ackerman");
		Assert.Equal("Mikasa A", Crypt.GetString("name"));
		Assert.Equal("Ranking", Application.loadedLevelName);
	}

	[Fact]
	public void NoClearsTheTypedName()
	{
		TypeAndOk("Regist", "RegistManager", "Eren");
		Engine.Wait(0.1f);
		Assert.Contains("  label: Eren", Engine.Show());
		Engine.Send("Manager", "OnMouseNo", null);
		Engine.Wait(0.1f);
		// No empties the field that showed the typed name.
		Assert.Contains("  field: \n", Engine.Show());
	}

	[Fact]
	public void WindowRegistrationGoesOnToCharacterSelect()
	{
		Scene("Regist", "Manager MemberRegist");
		Engine.Wait(0.1f);
		Engine.Type("Jean");
		Engine.Press("decideButtonTex");
		Engine.Wait(0.1f);
		Engine.Press("yesButtonTex");
		Engine.Wait(0.1f);
		// No myHash is stored in this test, so the hash goes empty.
		Assert.Contains("server: regist_score.php version= hash= name=Jean", Output);
		Assert.Equal("CharaSelect", Application.loadedLevelName);
	}

	static void Board()
	{
		Scene("Ranking", "Manager RankingManager RankingGetScore", "NameOk Click");
		// Ten name and score rows must exist before GetScore fills them.
		for (int i = 0; i < 10; i++) {
			Engine.Add("rankingNameList[" + i + "]", "tk2dTextMesh");
			Engine.Add("rankingScoreList[" + i + "]", "tk2dTextMesh");
		}
		Engine.Wait(0.1f);
		Engine.Send("Manager", "GetScore", null);
		Engine.Wait(0.1f);
	}

	[Fact]
	public void WeeklyBoardListsTheBestAndTheOwnRank()
	{
		Regist("Armin");
		Crypt.SetInt("max_meter_weekly", 120);
		Board();
		Assert.Contains("server: score_list.php hash=1111 max_meter_weekly=120", Output);
		Assert.Contains("text=Armin", Shown("rankingNameList[0]"));
		Assert.Contains("text=120", Shown("rankingScoreList[0]"));
		Assert.Contains("text=1", Shown("myRank"));
		Assert.Contains("text=Armin", Shown("myName"));
		Assert.Contains("text=120", Shown("myMeter"));
		// With a name stored, the name prompt is not placed under UICamera.
		Assert.Null(GameObject.Find("Name").transform.parent);
	}

	[Fact]
	public void NamePromptOpensWithoutANameAndOkStoresIt()
	{
		Board();
		GameObject prompt = GameObject.Find("Name");
		Assert.Equal(GameObject.Find("UICamera").transform, prompt.transform.parent);
		Engine.Type("Sasha");
		Engine.Wait(0.1f);
		Tap("NameOk");
		Assert.Equal("Sasha", Crypt.GetString("name"));
		// OK destroys the prompt, which then compares equal to null.
		Assert.True(prompt == null);
	}

	[Fact]
	public void MemberCheckLoadsRegistOrRanking()
	{
		Crypt.SetString("myHash", "1111");
		Scene("Ranking", "Manager RankingMemberCheck");
		Engine.Wait(0.1f);
		Engine.Send("Manager", "MemberCheck", null);
		Engine.Wait(0.1f);
		// No stored best gives myScore=0; without a registration the check sends to Regist.
		Assert.Contains("server: member_check.php myHash=1111 myScore=0", Output);
		Assert.Equal("Regist", Application.loadedLevelName);
		Regist("Armin");
		Scene("Ranking", "Manager RankingMemberCheck");
		Engine.Wait(0.1f);
		Engine.Send("Manager", "MemberCheck", null);
		Engine.Wait(0.1f);
		Assert.Equal("Ranking", Application.loadedLevelName);
	}
}
