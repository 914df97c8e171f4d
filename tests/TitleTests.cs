using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs 1 to 3: the settings download, the access check and the ads, with the player's hash of the Title scene.
public class TitleTests : GameTest
{
	[Fact]
	public void SettingsAreDownloadedAndStoredThenSkippedWithinFifteenMinutes()
	{
		Scene("Title", "Title LoadXml", "NotificationWindow NotificationWindow");
		Engine.Wait(0.1f);
		Assert.Contains("server: initadmegata.php", Output);
		Assert.Equal(30, Crypt.GetInt("nendRate"));
		Assert.Equal(20, Crypt.GetInt("imobileRate"));
		Assert.Equal(10, Crypt.GetInt("bigNendRate"));
		Assert.Equal(1, Crypt.GetInt("actadPackage"));
		Assert.Equal(40, Crypt.GetInt("actadRate"));

		// A second load within fifteen minutes skips the download, so the request appears only
		// once.
		Scene("Title", "Title LoadXml", "NotificationWindow NotificationWindow");
		Engine.Wait(0.3f);
		// The notification window shows up later on this load: it is still hidden at 0.3 s and
		// shown by 0.6 s.
		Assert.Null(Shown("NotificationWindow"));
		Engine.Wait(0.3f);
		Assert.Contains("NotificationWindow renderer=on", Shown("NotificationWindow"));
		Assert.Single(Regex.Matches(Output, "server: initadmegata.php"));
	}

	[Fact]
	public void AccessCheckOpensTheTrackerPageThatTheServerRecords()
	{
		Scene("Title", "Title AccesCheck");
		Engine.Wait(0.1f);
		Assert.Contains("webview: http://access-tracker.example/api/access_check_only_a.php?aid=YOUR_APP_ID", Output);
		Assert.Contains("server: access_check_only_a.php aid=YOUR_APP_ID", Output);
	}

	[Fact]
	public void PlayerHashIsCreatedOnceAndKept()
	{
		Scene("Title", "Title CreateMyHash");
		Engine.Wait(0.1f);
		string hash = Crypt.GetString("myHash");
		// The hash is sixteen digits, and a second run keeps it unchanged.
		Assert.Matches("^[0-9]{16}$", hash);
		Scene("Title", "Title CreateMyHash");
		Engine.Wait(0.1f);
		Assert.Equal(hash, Crypt.GetString("myHash"));
	}

	[Fact]
	public void AdsAskTheActivityForBannerAndInterstitialAndTheOfferWall()
	{
		Scene("Title", "Title DoMobManager GameFeat");
		Engine.Wait(0.1f);
		Engine.Send("Title", "loadGF", null);
		string activity = "android: com.unity3d.player.UnityPlayer.currentActivity.";
		// AdEnable is read through plain PlayerPrefs, not Crypt.
		Assert.Equal(1, PlayerPrefs.GetInt("AdEnable"));
		Assert.Contains(activity + "addBannerAd(YOUR_DOMOB_PUBLISHER_ID, YOUR_INLINE_PPID, 320x50, isBottom)", Output);
		Assert.Contains(activity + "addInterstitialAd(YOUR_DOMOB_PUBLISHER_ID, YOUR_INTERSTITIAL_PPID, 300x250)", Output);
		Assert.Contains("android: jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show(com.unity3d.player.UnityPlayer.currentActivity)", Output);
	}

	[Fact]
	public void ResultInterstitialOnlyWhileAdsAreEnabled()
	{
		Scene("Result", "Result ResultAdManager");
		Engine.Wait(0.1f);
		// With AdEnable unset, the result scene asks for no interstitial.
		Assert.DoesNotContain("addInterstitialAd", Output);
		PlayerPrefs.SetInt("AdEnable", 1);
		Scene("Result", "Result ResultAdManager");
		Engine.Wait(0.1f);
		Assert.Contains("addInterstitialAd", Output);
	}
}
