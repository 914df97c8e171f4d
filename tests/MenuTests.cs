using UnityEngine;
using Xunit;

// Jobs 4 to 6 and 10: navigation, the stage map, the character select and the result.
public class MenuTests : GameTest
{
	[Fact]
	public void ScreenChangesLoadTheScenesAndCountTries()
	{
		Scene("Title", "Buttons ScreenChanges");
		Engine.Send("Buttons", "Go_Play_View2", null);
		Assert.Equal("Play_View", Application.loadedLevelName);
		// ChoiceNo is kept in plain prefs and try_count through Crypt; each of the two play
		// buttons adds one try, giving 2.
		Assert.Equal(1, PlayerPrefs.GetInt("ChoiceNo"));
		Scene("CharaSelect", "Buttons ScreenChanges");
		Engine.Send("Buttons", "Go_Play_View", null);
		Assert.Equal(0, PlayerPrefs.GetInt("ChoiceNo"));
		Assert.Equal(2, Crypt.GetInt("try_count"));
		Scene("Play_View", "Buttons ScreenChanges");
		Engine.Send("Buttons", "Go_StageSelect", null);
		Assert.Equal("Stage", Application.loadedLevelName);
	}

	[Fact]
	public void StageRetryIsPostedThenTheStageOpens()
	{
		Crypt.SetString("myHash", "1234");
		Scene("Stage", "MapArea ScreenChanges");
		Engine.Send("MapArea", "Play_View_Selsect", "7");
		Engine.Send("MapArea", "Go_Play_View_Stage", null);
		// The retry count is posted before the stage scene opens.
		Assert.Contains("server: clear_update.php myHash=1234 RetryCnt=1 aid=1007001 os=1", Output);
		Assert.Equal("Play_View7", Application.loadedLevelName);
	}

	[Fact]
	public void RankingAsksForANameFirst()
	{
		Scene("CharaSelect", "Buttons ScreenChanges");
		Engine.Send("Buttons", "Go_Ranking", null);
		Assert.Equal("Regist", Application.loadedLevelName);
		// ScreenTransition 1 records the detour, so registering then returns to Ranking, as the
		// registration tests check.
		Assert.Equal(1, PlayerPrefs.GetInt("ScreenTransition"));
		Crypt.SetString("name", "Armin");
		Scene("CharaSelect", "Buttons ScreenChanges");
		Engine.Send("Buttons", "Go_Ranking", null);
		Assert.Equal("Ranking", Application.loadedLevelName);
	}

	[Fact]
	public void EndlessRunScoreIsRegisteredAfterASecondThenResult2()
	{
		Scene("Play_View", "Manager ScoreSaver");
		Engine.Wait(0.1f);
		Engine.Send("Manager", "registScore", null);
		// Sent at 0.1 s: the scene is unchanged 0.9 s later and is Result2 by 1.1 s.
		Engine.Wait(0.9f);
		Assert.Equal("Play_View", Application.loadedLevelName);
		Engine.Wait(0.2f);
		Assert.Equal("Result2", Application.loadedLevelName);
		Scene("Play_View", "Go GoResult2");
		Engine.Wait(0.1f);
		Assert.Equal("Result2", Application.loadedLevelName);
	}

	void Map(int cleared)
	{
		Crypt.SetInt("myClearStage", cleared);
		Scene("Stage", "MapArea Map_Area ScreenChanges", "Armin Armin_Tap");
		for (int i = 0; i <= 36; i++)
			Engine.Set("Stage[" + i + "]", "position", i + " " + i * 10 + " 0");
		Engine.Wait(0.1f);
	}

	[Fact]
	public void MapLightsTheClearedStagesAndTheMarkerOpensTheNext()
	{
		Map(9);
		Assert.Contains("sprite=botan", Shown("StageSprite[9]"));
		Assert.Null(Shown("StageSprite[10]"));
		// The marker stands on the last cleared stage, in front at z = -1.1, and tapping it opens
		// the next: 9 cleared gives Play_View10.
		Assert.Equal(new Vector3(9, 90, -1.1f), GameObject.Find("Armin").transform.position);
		Assert.Equal(new Vector3(320, 1460, 0), GameObject.Find("Map").transform.position);
		Tap("Armin");
		Assert.True(GameObject.Find("Armin").audio != null);
		Engine.Wait(0.5f);
		// The tap waits between 0.5 and 0.7 s before loading.
		Assert.Equal("Stage", Application.loadedLevelName);
		Engine.Wait(0.2f);
		Assert.Equal("Play_View10", Application.loadedLevelName);
	}

	[Fact]
	public void MapAtTheStartAndAtTheEnd()
	{
		Map(0);
		Assert.Contains("sprite=botan", Shown("StageSprite[0]"));
		Assert.Null(Shown("StageSprite[1]"));
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Map").transform.position);
		// With nothing cleared the stage to open is 1; with all 36 cleared it stays 36 while the
		// marker stops on Stage[35].
		Assert.Equal(1, GameObject.Find("MapArea").GetComponent<ScreenChanges>().Stage);
		Map(36);
		Assert.Equal(new Vector3(35, 350, -1.1f), GameObject.Find("Armin").transform.position);
		Assert.Equal(36, GameObject.Find("MapArea").GetComponent<ScreenChanges>().Stage);
	}

	void CharaSelect()
	{
		Scene("CharaSelect", "Chara Chara_Ellen");
		Engine.Wait(0.5f);
	}

	[Fact]
	public void EllenUnlocksOnceAfterNineStages()
	{
		Crypt.SetInt("myClearStage", 8);
		CharaSelect();
		Assert.Null(Shown("Select2"));
		Assert.Equal(0, PlayerPrefs.GetInt("Ellen_relese"));
		Crypt.SetInt("myClearStage", 9);
		CharaSelect();
		// Reaching 9 cleared stages sets the flag and enables the unlock collider; select2 shows
		// only from the next visit.
		Assert.Equal(1, PlayerPrefs.GetInt("Ellen_relese"));
		Assert.True(GameObject.Find("Ellen_Relese").collider.enabled);
		Assert.Null(Shown("Select2"));
		CharaSelect();
		Assert.Contains("sprite=select2", Shown("Select2"));
		Assert.True(GameObject.Find("Select2").collider.enabled);
		Assert.Contains("renderer=on", Shown("Ellen"));
	}

	string Result(int localMeter)
	{
		Crypt.SetInt("local_meter", localMeter);
		Scene("Result2", "Result Result_local");
		Engine.Wait(0.1f);
		return Engine.Show();
	}

	[Fact]
	public void ResultShowsOnlyTheDigitsOfTheDistance()
	{
		// Meter[0] holds the ones digit and no leading slots are shown: 305 fills Meter[0..2] with
		// 5, 0, 3.
		string shown = Result(7);
		Assert.Contains("Meter[0] sprite=w7", shown);
		Assert.DoesNotContain("Meter[1]", shown);
		shown = Result(305);
		Assert.Contains("Meter[0] sprite=w5", shown);
		Assert.Contains("Meter[1] sprite=w0", shown);
		Assert.Contains("Meter[2] sprite=w3", shown);
		Assert.DoesNotContain("Meter[3]", shown);
		shown = Result(12345);
		Assert.Contains("Meter[4] sprite=w1", shown);
		Assert.Contains("Meter[0] sprite=w5", shown);
	}
}
