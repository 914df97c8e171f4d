using System;
using UnityEngine;
using Xunit;

// Job 14: sharing, through the tweet page, the tweet texts of str.php and LINE.
public class SharingTests : GameTest
{
	static void Result(string button)
	{
		Scene("Result", "Share " + button, "TwitterSendCheck TwitterSendCheck", "TweetMessage1 TextMesh",
			"ErrorMessage ErrorMessage", "Cancel TweetNotSendBottun");
		Engine.Wait(0.1f);
		Tap("Share");
		Engine.Wait(0.1f);
	}

	[Fact]
	public void ResultTweetTextIsFetchedIntoTheConfirmPanelAndCancelHidesIt()
	{
		Crypt.SetInt("myClearStage", 12);
		Result("EndTwitterBottun");
		// A stage result asks str.php with com=1 and the cleared stage as point; the team invite
		// uses com=0.
		Assert.Contains("server: str.php com=1 point=12", Output);
		Assert.Contains("text=I cleared stage 12! Can you beat it?", Shown("TweetMessage1"));
		// The panel shows at z = -3 and hides back at -15; the mission button's collider is off
		// while it shows.
		Assert.Equal(-3, GameObject.Find("TwitterSendCheck").transform.position.z);
		Assert.False(GameObject.Find("Mission_Btn").collider.enabled);
		Tap("Cancel");
		Assert.Equal(-15, GameObject.Find("TwitterSendCheck").transform.position.z);
		Assert.Contains("text= ", Shown("TweetMessage1"));
	}

	[Fact]
	public void AnUnreachableServerShowsTheErrorMessage()
	{
		// A proxy on a port with nothing listening makes the request fail.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + FreePort());
		Result("EndTwitterBottun");
		// The error message comes forward to z = -2 and the panel stays hidden.
		Assert.Equal(-2, GameObject.Find("ErrorMessage").transform.position.z);
		Assert.Equal(-15, GameObject.Find("TwitterSendCheck").transform.position.z);
	}

	[Fact]
	public void EndlessResultSharesTheDistance()
	{
		Crypt.SetInt("local_meter", 321);
		Scene("Result2", "Share Social_TwitterBotton2", "TwitterSendCheck Social_TwitterSendCheck", "TweetMessage1 TextMesh");
		Engine.Wait(0.1f);
		Tap("Share");
		Engine.Wait(0.1f);
		Assert.Contains("text=I ran 321 m! Can you beat it?", Shown("TweetMessage1"));
		Scene("Result2", "Share Social_Twitter");
		Engine.Wait(0.1f);
		Tap("Share");
		Assert.Contains("open: http://game-server.example/twitter/oauth-start.php?tw_flg=2&point=321", Output);
	}

	[Fact]
	public void TweetPageOpensWithTheSceneFlagAndPoint()
	{
		Crypt.SetInt("myClearStage", 3);
		Scene("Result", "Share Social_Twitter", "End TweetSendBottun_End", "Start TweetSendBottun_Start");
		Engine.Wait(0.1f);
		Tap("Share");
		Tap("End");
		Tap("Start");
		Assert.Contains("open: http://game-server.example/twitter/oauth-start.php?tw_flg=1&point=1-3", Output);
		Assert.Contains("open: http://share-server.example/shingekimegata/twitter/str.php?tw_flg=1&point=3", Output);
		Assert.Contains("open: http://share-server.example/shingekimegata/twitter/oauth-start.php?tw_flg=0", Output);
		Engine.Send("Share", "OnMouseUp", null);
		// The page opens only once: the second press adds no second URL.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "tw_flg=1&point=1-3"));
	}

	[Fact]
	public void TeamBoardSharesTheInvitationOnceChosen()
	{
		Crypt.SetString("invite_code", "100001");
		Crypt.SetString("partyname", "Scouts");
		Scene("NewRanking", "Share Social_Twitter", "Invite StartTwitter", "TwitterSendCheck Social_TwitterSendCheck", "TweetMessage1 TextMesh");
		Engine.Wait(0.1f);
		Tap("Invite");
		Engine.Wait(0.1f);
		Assert.Contains("server: str.php com=0", Output);
		Assert.Contains("text=Come and play with me!", Shown("TweetMessage1"));
		// tweet_flg stays 0 until DisplayThis3 picks the invitation; the link then carries
		// tw_flg=3, the invite code and the party name.
		Assert.Equal(0, PlayerPrefs.GetInt("tweet_flg"));
		Tap("Share");
		Assert.Contains("oauth-start.php?tw_flg=0", Output);
		Engine.Send("TwitterSendCheck", "DisplayThis3", null);
		Tap("Share");
		Assert.Contains("oauth-start.php?tw_flg=3&invite_code=100001&party_name=Scouts", Output);
	}
}
