using UnityEngine;
using Xunit;

// Job 8: stage play.
public class StagePlayTests : GameTest
{
	static void Stage1(float seconds = 4.2f)
	{
		Scene("Play_View1", "Manager Manager_Easy", "Meter Meter_Stage", "Ani_Controller Ani_Controller_1men", "Ani Ani",
			"Shadow Shadow tk2dSprite tk2dSpriteAnimator", "JumpEfect Ani_jump_efect tk2dSprite tk2dSpriteAnimator",
			"Armin_Controller Player_Controller", "Shoot_Btn Shoot_Btn", "Player Player_Trigger", "Collider_C Collider_Trigger");
		Engine.Add("Main Camera", "Camara_Main", "Sound_OnOff");
		Engine.Set("Meter", "StageNo", "1");
		// The default 4.2 s brings the enemy to its rising clip.
		Engine.Wait(seconds);
	}

	[Fact]
	public void ThreeShotsClearStageOneAndRaiseTheClearedStage()
	{
		Stage1();
		Assert.Contains("clip=Run_Up", Shown("AniSpriteAnimator"));
		ShootThree("bullet");
		Engine.Event("AniSpriteAnimator", "Up_Start");
		Engine.Wait(5f);
		Assert.Contains("renderer=on", Shown("Clear_Logo"));
		// Clearing stage 1 raises the cleared stage to 1; 11 s after the rising event the stage
		// map loads.
		Assert.Equal(1, Crypt.GetInt("myClearStage"));
		Engine.Wait(6f);
		Assert.Equal("Stage", Application.loadedLevelName);
	}

	[Fact]
	public void ShotsDuringTheWalkInOrAFeverDuringAStayKeepTheSequence()
	{
		Stage1(2f);
		// Shots at 2 s land during the walk-in; the sequence must still reach Run15.
		ShootThree("bullet");
		Engine.Wait(8f);
		Assert.Contains("clip=Run15", Shown("AniSpriteAnimator"));

		Stage1();
		Engine.Event("AniSpriteAnimator", "Up_Start");
		Engine.Wait(6.7f);
		Engine.Send("Ani_Controller", "Fiver_Start", null);
		Engine.Wait(6f);
		// A fever during the stay must neither overrun an index nor skip Wire_Action.
		Assert.DoesNotContain("IndexOutOfRange", Output);
		Assert.Contains("Wire_Action", Output);
	}

	[Fact]
	public void AHitLoadsTheResult()
	{
		Stage1();
		Engine.Trigger("Collider_C", "armin");
		Engine.Wait(0.4f);
		Assert.Equal("Play_View1", Application.loadedLevelName);
		Engine.Wait(0.2f);
		// The result loads between 0.4 and 0.6 s after the hit.
		Assert.Equal("Result", Application.loadedLevelName);
	}

	[Fact]
	public void AnEarlierStageNeverLowersTheClearedStage()
	{
		Crypt.SetInt("myClearStage", 5);
		Stage1();
		Engine.Send("Meter", "Score_Save", null);
		// Saving stage 1 keeps the higher 5: the cleared stage only rises.
		Assert.Equal(5, Crypt.GetInt("myClearStage"));
	}
}
