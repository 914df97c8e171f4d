using UnityEngine;
using Xunit;

// Jobs 7, 9 and 15: the endless run, its pause and its tutorial.
public class EndlessRunTests : GameTest
{
	static void EndlessRun()
	{
		Scene("Play_View", "Manager Manager", "Meter Meter", "Ani_Controller Ani_Controller", "Ani Ani",
			"Shadow Shadow tk2dSprite tk2dSpriteAnimator", "JumpEfect Ani_jump_efect tk2dSprite tk2dSpriteAnimator",
			"Flash Charged_Flash tk2dSprite tk2dSpriteAnimator", "Human_Efect Ani_Human_Efect tk2dSprite tk2dSpriteAnimator",
			"Armin_Controller Player_Controller", "Shoot_Btn Shoot_Btn_Endress", "Heart_Btn Heart_Btn_Move",
			"Player Player_Trigger", "Collider_C Collider_Trigger", "Tuto TutoHandMove", "Pause PauseBtn_Endress",
			"Rrepeated_Btn Rrepeated_Btn");
		Engine.Add("Main Camera", "Camara_Main", "Sound_OnOff");
		Engine.Set("Ani_Controller", "Armin", "Player");
	}

	[Fact]
	public void EnemyAttacksHeartsTakeHitsAndTheLastHitStoresTheRun()
	{
		EndlessRun();
		// 4.3 s into the run, the enemy is in its rising clip at z = 15 and the meter shows 5.
		Engine.Wait(4.3f);
		Assert.Contains("sprite=w5", Shown("Meter0"));
		Assert.Contains("clip=Run_Up", Shown("AniSpriteAnimator"));
		Assert.Equal(15, GameObject.Find("Ani").transform.position.z, 3);
		Engine.Event("AniSpriteAnimator", "Up_Start");
		Engine.Wait(0.8f);
		Assert.Contains("clip=Punch_Second", Shown("AniSpriteAnimator"));

		// A picked-up bullet and a tap fire one shot, which shot_count counts at the end.
		Engine.Trigger("Player", "bullet");
		Tap("Shoot_Btn");
		// A picked-up life lets the heart button bring Heart1 back, so this hit costs that heart.
		Engine.Trigger("Player", "life");
		Tap("Heart_Btn");
		Assert.Contains("renderer=on", Shown("Heart1"));
		Engine.Trigger("Collider_C", "armin");
		Assert.False(Visible("Heart1"));
		Engine.Wait(0.1f);
		// The hit closed the enemy's colliders: until the next attack opens one, no hit lands.
		Engine.Trigger("Collider_C", "armin");
		Engine.Wait(1.1f);
		Assert.Equal("Play_View", Application.loadedLevelName);
		// These two events open a collider again, so the next hit lands and, with no heart left,
		// ends the run.
		Engine.Event("AniSpriteAnimator", "Punch_diverging");
		Engine.Event("AniSpriteAnimator", "punch_change");
		Engine.Trigger("Collider_C", "armin");
		Engine.Wait(1.1f);
		Assert.Equal("Result2", Application.loadedLevelName);
		// All three equal the run's 7, so no higher best was stored before it.
		Assert.Equal(7, Crypt.GetInt("local_meter"));
		Assert.Equal(7, Crypt.GetInt("max_meter_weekly"));
		Assert.Equal(7, Crypt.GetInt("max_meter_total"));
		Assert.Equal(1, Crypt.GetInt("shot_count"));
	}

	// The tutorial's first punch comes at the centre; the player dodges to one side, and the jump that
	// follows lands on the side the player is on.
	static float JumpLandsAt(string dodge)
	{
		EndlessRun();
		Engine.Wait(4.3f);
		Engine.Event("AniSpriteAnimator", "Up_Start");
		Engine.Wait(0.8f);
		Engine.Event("AniSpriteAnimator", "Punch_diverging");
		// The dodge is made while the tutorial has slowed time, as the hand test checks.
		Engine.Swipe(dodge);
		Engine.Wait(0.5f);
		Engine.Event("AniSpriteAnimator", "punch_change");
		Engine.Event("AniSpriteAnimator", "punch_end");
		Engine.Wait(0.9f);
		Engine.Event("AniSpriteAnimator", "Up_Start");
		Engine.Wait(3f);
		return GameObject.Find("Ani").transform.position.x;
	}

	[Fact]
	public void TheJumpAttackLandsOnThePlayersLane()
	{
		// The enemy lands at x = ±1, while the player's lanes are at ±1.5.
		Assert.Equal(-1, JumpLandsAt("left"));
		Assert.Equal(1, JumpLandsAt("right"));
	}

	[Fact]
	public void ARunNeverLowersTheBestsAndAddsItsShots()
	{
		Crypt.SetInt("max_meter_weekly", 50);
		Crypt.SetInt("max_meter_total", 3);
		Crypt.SetInt("shot_count", 4);
		Crypt.SetInt("local_meter", 60);
		EndlessRun();
		Engine.Wait(4f);
		Engine.Send("Meter", "Shoot_Cnt", "2");
		// The scores are stored at the hit itself, with no wait; only the scene load waits.
		Engine.Trigger("Collider_C", "armin");
		// local_meter is replaced, 60 to 5; weekly keeps max(50, 5) = 50; total takes max(3, 5) =
		// 5; shots add, 4 + 2 = 6.
		Assert.Equal(5, Crypt.GetInt("local_meter"));
		Assert.Equal(50, Crypt.GetInt("max_meter_weekly"));
		Assert.Equal(5, Crypt.GetInt("max_meter_total"));
		Assert.Equal(6, Crypt.GetInt("shot_count"));
	}

	[Fact]
	public void SwipesMoveThePlayerBetweenLanes()
	{
		Crypt.SetInt("local_meter", 60);
		EndlessRun();
		Engine.Wait(0.5f);
		Engine.Swipe("left");
		Engine.Wait(0.5f);
		Assert.Equal(-1.5f, GameObject.Find("Player").transform.position.x);
		Engine.Swipe("right");
		Engine.Wait(0.5f);
		Assert.Equal(0f, GameObject.Find("Player").transform.position.x);

		// A fever that begins while the player slides between lanes brings the player back to the centre.
		Engine.Swipe("left");
		// 0.05 s leaves the player mid-slide when the third gold shot starts the fever.
		Engine.Wait(0.05f);
		ShootThree("bullet_gold");
		Engine.Wait(0.5f);
		Assert.Equal(0f, GameObject.Find("Player").transform.position.x);
	}

	[Fact]
	public void TheFirstSpeedUpRaisesTheSpeedByOneStep()
	{
		Crypt.SetInt("local_meter", 60);
		EndlessRun();
		Engine.Wait(81f);
		Assert.Equal(-1.925f, GameObject.Find("Main Camera").GetComponent<Camara_Main>().Value);
	}

	[Fact]
	public void ThreeShotsFillTheGunAndStartTheFever()
	{
		Crypt.SetInt("local_meter", 60);
		EndlessRun();
		Engine.Wait(0.5f);
		ShootThree("bullet_gold");
		Assert.False(Visible("Gun[2]"));
		Assert.Contains("renderer=on", Shown("Rrepeated_Btn"));
		Assert.Contains("renderer=on", Shown("SpriteLogo"));
	}

	[Fact]
	public void PauseFreezesTheRunUntilPlayAndRetryLeaves()
	{
		EndlessRun();
		Engine.Wait(2f);
		Engine.Pause(true);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("renderer=on", Shown("Play_Btn"));
		string meter = Shown("Meter0");
		Engine.Wait(2f);
		// An unchanged meter over 2 s of waiting shows that the run itself is frozen.
		Assert.Equal(meter, Shown("Meter0"));
		Engine.Send("Pause", "play_btnpush", null);
		Assert.False(Visible("Stop_BG"));
		Engine.Wait(1f);
		Assert.NotEqual(meter, Shown("Meter0"));
		Tap("Pause");
		Engine.Send("Pause", "retry_btnpush", null);
		// Retry puts the time scale back to 1 before leaving, so the next scene does not start
		// frozen.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("CharaSelect", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialHandShowsTheMoveAndWaitsForIt()
	{
		EndlessRun();
		Engine.Wait(4.3f);
		Engine.Event("AniSpriteAnimator", "Up_Start");
		Engine.Wait(0.8f);
		Engine.Event("AniSpriteAnimator", "Punch_diverging");
		// The tutorial slows time to a tenth and shows the hand until the player swipes.
		Assert.Equal(0.1f, Time.timeScale);
		Assert.Contains("renderer=on", Shown("Hand_R"));
		Engine.Swipe("left");
		Engine.Wait(0.2f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Visible("Hand_R"));
	}

	[Fact]
	public void TutorialTextPulsesAndHelpPagesWrap()
	{
		Scene("CharaSelect", "Help Chara_Tuto", "Text TutoTextAlpha");
		Engine.Wait(1f);
		TutoTextAlpha text = GameObject.Find("Text").GetComponent<TutoTextAlpha>();
		Assert.True(text.alpha0);
		Engine.Wait(1.5f);
		Assert.True(text.alpha255);
		// At 2.5 s the text is mid-pulse, its alpha between 0.3 and 0.7.
		Assert.InRange(text.colorsprite.a, 0.3f, 0.7f);
		// Back from the first page wraps to page 6, and Next from page 6 wraps to page 1.
		Engine.Send("Help", "Tuto_Back", null);
		Assert.Contains("sprite=help_endress6", Shown("Disp"));
		Engine.Send("Help", "Tuto_Next", null);
		Assert.Contains("sprite=help_endress1", Shown("Disp"));
		Engine.Send("Help", "Tuto_Next", null);
		Assert.Contains("sprite=help_endress2", Shown("Disp"));
	}
}
