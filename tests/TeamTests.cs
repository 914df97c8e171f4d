using System;
using System.IO;
using UnityEngine;
using Xunit;

// Job 13: teams, each player with a PlayerPrefs file of their own.
public class TeamTests : GameTest
{
	/// <summary>
	/// Fixed for the whole test so the leader's prefs can be switched back to after acting as a
	/// member; each member gets a fresh temp file instead.
	/// </summary>
	readonly string leaderPrefs = Path.GetTempFileName();

	static void Player(string prefs, string hash, string name)
	{
		// Must come first: the two writes below go into whichever file PLAYERPREFS names, so
		// swapping the order would overwrite the previous player's hash and name.
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Crypt.SetString("myHash", hash);
		Crypt.SetString("name", name);
	}

	static void Create(string teamName)
	{
		TypeAndOk("Regist_Party", "RegistPartyManager", teamName);
		Engine.Send("Manager", "OnMouseYes", null);
		Engine.Wait(0.1f);
	}

	static void Join(string code)
	{
		TypeAndOk("Regist_Party", "RegistPartyCode", code);
		Engine.Wait(0.1f);
	}

	static void Board()
	{
		// The twenty name, score and delete-button slots are the board's rows 0 to 19; a team of
		// twenty fills every slot.
		Scene("NewRanking", "Manager Chara_Select RankingGetScore_party");
		for (int i = 0; i < 20; i++) {
			Engine.Add("rankingNameList[" + i + "]", "tk2dTextMesh");
			Engine.Add("rankingScoreList[" + i + "]", "tk2dTextMesh");
			Engine.Add("RegistRankingDelBtnList[" + i + "]", "RegistRankingDelBtn", "tk2dSprite");
		}
		Engine.Wait(0.1f);
	}

	/// <summary>
	/// Returns with the member's prefs still active, so callers read PLAYERPREFS here to reach that
	/// member again.
	/// </summary>
	string LeaderWithMember()
	{
		Player(leaderPrefs, "1111", "Erwin");
		Create("Scouts");
		string code = Crypt.GetString("invite_code");
		Player(Path.GetTempFileName(), "2222", "Levi");
		Join(code);
		return code;
	}

	[Fact]
	public void CreateJoinListAndRemoveAMember()
	{
		string code = LeaderWithMember();
		// The default 9 tells a stored 0 (member) apart from a missing key.
		Assert.Equal(0, Crypt.GetInt("leader", 9));
		Assert.Equal("Scouts", Crypt.GetString("partyname"));
		Assert.Contains("  label: Scouts", Engine.Show());
		// The member's file is a temp name known only through the variable, so it is captured
		// before switching back.
		string memberPrefs = Environment.GetEnvironmentVariable("PLAYERPREFS");

		Player(leaderPrefs, "1111", "Erwin");
		Assert.Equal(1, Crypt.GetInt("leader"));
		Assert.Matches("^[0-9]+$", code);
		Board();
		Assert.Contains("text=Erwin", Shown("rankingNameList[0]"));
		Assert.Contains("text=Levi", Shown("rankingNameList[1]"));
		Assert.Contains("text=Scouts", Shown("Party_Name"));
		Assert.Contains("text=" + code, Shown("InvitationNo"));
		Assert.Contains("text=0", Shown("max_meter_weeklyObj"));
		Assert.Contains("renderer=on", Shown("BreakUpBtn"));
		Assert.Contains("renderer=on", Shown("RankingDelBtn[1]"));
		// Row 0 is the leader, who has no delete button of their own.
		Assert.Null(Shown("RankingDelBtn[0]"));
		Engine.Send("Manager", "InvitationDown", null);
		Engine.Send("Manager", "InvitationDownClose", null);
		Assert.True(GameObject.Find("RankingDelBtn[1]").collider.enabled);
		Tap("RegistRankingDelBtnList[1]");
		Engine.Wait(0.2f);
		Assert.Equal("Regist_Party_Del_Leader", Application.loadedLevelName);
		Scene("Regist_Party_Del_Leader", "Manager Party_Del_Leader");
		Engine.Wait(0.1f);
		Assert.Contains("  label: Levi", Engine.Show());
		Engine.Send("Manager", "OnMouseYes", null);
		Engine.Wait(0.6f);
		Assert.Contains("server: regist_party.php version= mode=reject reject_hash=2222 partyhash=", Output);

		// Set directly rather than through Player, so the member's stored hash and name stay as
		// they were.
		Environment.SetEnvironmentVariable("PLAYERPREFS", memberPrefs);
		Board();
		Assert.Equal("", Crypt.GetString("partyhash"));
		Assert.Contains("renderer=on", Shown("NotficationBord"));

		// Rejoining with the same code puts the member back in row 1, seen the same way from both
		// sides.
		Join(code);
		Board();
		Assert.Contains("text=Levi", Shown("rankingNameList[1]"));
		Player(leaderPrefs, "1111", "Erwin");
		Board();
		Assert.Contains("text=Levi", Shown("rankingNameList[1]"));
	}

	[Fact]
	public void ShortTeamNamesAreRefused()
	{
		Player(leaderPrefs, "1111", "Erwin");
		Create("Wal");
		Assert.Contains("renderer=on", Shown("warning_Pop"));
		// A refused name sends no register request and leaves no leader key.
		Assert.DoesNotContain("mode=regist", Output);
		Assert.False(Crypt.HasKey("leader"));
	}

	[Fact]
	public void ARefusedNameOrCodeCanBeTypedAgain()
	{
		Player(leaderPrefs, "1111", "Erwin");
		Create("Wal");
		Engine.Type("Garrison");
		Engine.Wait(0.1f);
		Engine.Send("Manager", "OnMouseOK", null);
		Engine.Send("Manager", "OnMouseYes", null);
		Engine.Wait(0.1f);
		Assert.Equal(1, Crypt.GetInt("leader"));
		string code = Crypt.GetString("invite_code");

		Player(Path.GetTempFileName(), "2222", "Levi");
		Join("424242");
		// Back returns to the code input so the right code can be typed after a wrong one.
		Engine.Send("Manager", "Back", null);
		Engine.Type(code);
		Engine.Wait(0.1f);
		Engine.Send("Manager", "OnMouseOK", null);
		Engine.Wait(0.1f);
		Assert.Equal("Garrison", Crypt.GetString("partyname"));
	}

	[Fact]
	public void WrongCodeAndFullTeamShowTheirPopups()
	{
		Player(leaderPrefs, "1111", "Erwin");
		// An unknown code is tried before any team exists, so it gets the wrong-code popup.
		Join("424242");
		Assert.Contains("sprite=endress_pop8", Shown("PoPSprite"));
		Create("Garrison");
		string code = Crypt.GetString("invite_code");
		// Members 2 to 20 join, so with the leader the team has twenty and the next join is
		// refused.
		for (int i = 2; i <= 20; i++) {
			Player(Path.GetTempFileName(), "member" + i, "M" + i);
			Join(code);
		}
		Assert.Equal(0, Crypt.GetInt("leader", 9));
		Player(Path.GetTempFileName(), "member21", "M21");
		Join(code);
		Assert.Contains("sprite=endress_pop9", Shown("PoPSprite"));
		// A refused join stores no partyhash key at all, not even an empty one.
		Assert.False(Crypt.HasKey("partyhash"));
	}

	static void Confirm(string screen)
	{
		Scene("Regist_Party_Del", "Manager " + screen);
		Engine.Wait(0.1f);
		Engine.Send("Manager", "OnMouseYes", null);
		Engine.Wait(0.1f);
	}

	[Fact]
	public void AMemberLeaves()
	{
		LeaderWithMember();
		Confirm("Party_Del_Self");
		Assert.Equal("", Crypt.GetString("partyhash"));
		Player(leaderPrefs, "1111", "Erwin");
		Board();
		Assert.Contains("text=Erwin", Shown("rankingNameList[0]"));
		Assert.DoesNotContain("Levi", Shown("rankingNameList[1]"));
	}

	[Fact]
	public void TheLeaderDisbands()
	{
		LeaderWithMember();
		string memberPrefs = Environment.GetEnvironmentVariable("PLAYERPREFS");
		Player(leaderPrefs, "1111", "Erwin");
		Confirm("Party_Del_All");
		Assert.Equal("", Crypt.GetString("partyhash"));
		Environment.SetEnvironmentVariable("PLAYERPREFS", memberPrefs);
		Board();
		// After disbanding, the member's board shows no rows.
		Assert.Null(Shown("rankingNameList[0]"));
		Assert.Equal("", Crypt.GetString("partyhash"));
		Assert.Null(Shown("DischargeBtn"));
		Assert.Contains("renderer=on", Shown("NotficationBord"));
	}

	[Fact]
	public void TeamInvitationsGoToTwitterAndLine()
	{
		LeaderWithMember();
		Scene("NewRanking", "Invite PartyTwitter LINEButton");
		Engine.Wait(0.1f);
		Tap("Invite");
		Engine.Wait(0.1f);
		Engine.Send("Invite", "Line", null);
		string code = Crypt.GetString("invite_code");
		Assert.Contains("open: https://twitter.com/intent/tweet?&text=Join+my+team+Scouts+with+the+invite+code+" + code, Output);
		Assert.Contains("open: line://msg/text/【Scouts】に招待します!!入隊ｺｰﾄﾞは【" + code + "】", Output);
	}
}
