/*
 * Drives the five challenge modes end to end through LevelScene and Host. Each test steers the
 * bike with button presses, line and letter crossings and hand-set body velocities. It then checks
 * the labels, the (medal, money) pair in level.gc.trophy, the CritV.ggmdbz total and the medal
 * LevelsManager keeps. The static helpers hold the moves the tests repeat: reload, timed run, held
 * No Hands, flip and manual.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : HostTest
{
	/// <summary>
	/// The sceneBuilder lambda captures the new LevelScene into the local, and one frame runs after
	/// LoadLevel before it is returned; if the builder never runs, the result is null.
	/// </summary>
	static LevelScene Reload()
	{
		LevelScene level = null;
		Application.sceneBuilder = name => level = LevelScene.Build();
		Application.LoadLevel(LevelScene.LevelName);
		Host.Frame();
		return level;
	}

	/// <summary>
	/// Crosses start, waits, crosses finish and returns the trophy pair; on race level 0, 15
	/// seconds is expected to give (2, 250).
	/// </summary>
	static Vector2 Run(LevelScene level, float seconds)
	{
		level.Cross("startLine");
		Host.Seconds(seconds);
		level.Cross("finishLine");
		return level.gc.trophy;
	}

	static void NoHands(LevelScene level, int frames)
	{
		LevelScene.Press(level.nohandBtn);
		Host.Frames(frames);
		LevelScene.Release(level.nohandBtn);
		Host.Frames(20);
	}

	/// <summary>
	/// 2 rad/s about z for 3.2 seconds is 6.4 radians, about 367 degrees, just over one turn; the
	/// spin is then zeroed so later steps start still.
	/// </summary>
	static void Flip(LevelScene level)
	{
		level.bike.rigidbody.angularVelocity = new Vector3(0, 0, 2);
		Host.Seconds(3.2f);
		level.bike.rigidbody.angularVelocity = Vector3.zero;
	}

	/// <summary>
	/// Only the back wheel reports touching the ground, for 30 frames; the caller lands both wheels
	/// afterwards.
	/// </summary>
	static void Manual(LevelScene level)
	{
		level.backWheel.gameObject.SendMessage("OnCollisionEnter", new Collision(level.ground));
		Host.Frames(30);
	}

	[Fact]
	public void PumpTrackHidesAccelerateAndRefusesPedalling()
	{
		LevelScene level = Level(GAME_TYPE.PUMP_AND_TRACK, 0);
		Assert.False(level.accelerateBtn.GetComponent<dfButton>().IsVisible);

		// With the wheels in the air pedalling does nothing anyway, so both wheels are put down
		// first.
		level.WheelsOnGround();
		LevelScene.Press(level.accelerateBtn);
		Host.Frames(50);

		Assert.Equal(100f, level.energySlider.Value);
		Assert.Equal(0f, level.backWheel.angularSpeed);
	}

	[Fact]
	public void RaceMedalBySilverOrBronzeTimeOrNoneKeepsTheBest()
	{
		LevelScene level = Level(GAME_TYPE.RACE, 0);
		Assert.Equal(new Vector2(2, 250), Run(level, 15));
		// Each reload is a fresh level, but money adds up and the medal keeps the best: 250 + 100
		// + 0 = 350, medal 2.
		Assert.Equal(new Vector2(1, 100), Run(Reload(), 25));
		Assert.Equal(new Vector2(0, 0), Run(Reload(), 35));

		Assert.Equal(350, CritV.ggmdbz());
		Assert.Equal(2, LevelsManager.getMedal(0, GAME_TYPE.RACE, 0));
	}

	[Fact]
	public void FreestyleAddsTrickPointsBetweenTheLinesAndPaysByPoints()
	{
		LevelScene level = Level(GAME_TYPE.FREESTYLE_POINTS);
		// Tricks before the start line are expected to score nothing.
		level.WheelsInTheAir();
		NoHands(level, 40);
		Flip(level);
		Assert.Equal("0 pts", level.pointsLabel.Text);

		level.Cross("startLine");
		LevelScene.Press(level.nohandBtn);
		Host.Frames(14);
		Assert.Equal("No Hands +500", level.trickLabel.Text);
		// Holding 32 frames in all is expected to pay 520, above the 500 shown at frame 14.
		Host.Frames(18);
		LevelScene.Release(level.nohandBtn);
		Host.Frames(20);
		Assert.Equal("520 pts", level.pointsLabel.Text);

		// The flip adds 800 (520 to 1320); landing after the manual adds 150 (1470), which pays
		// bronze.
		Flip(level);
		Assert.Equal("1320 pts", level.pointsLabel.Text);
		Manual(level);
		Assert.Equal("Manual +150", level.trickLabel.Text);
		level.WheelsOnGround();
		Host.Frame();
		Assert.Equal("1470 pts", level.pointsLabel.Text);

		level.Cross("finishLine");
		Assert.Equal(new Vector2(1, 100), level.gc.trophy);
		Assert.Equal(100, CritV.ggmdbz());
		Assert.Equal(1, LevelsManager.getMedal(0, GAME_TYPE.FREESTYLE_POINTS, 0));
	}

	[Fact]
	public void TricksListCrossesOffFigureFlipAndManualForGold()
	{
		LevelScene level = Level(GAME_TYPE.FREESTYLE_TRICKS);
		Assert.Equal("No Hands\nFlip\nManual", level.trickListLabel.Text);

		level.Cross("startLine");
		// Each finished trick is struck from the list until it reads Well Done!!.
		level.WheelsInTheAir();
		NoHands(level, 20);
		Assert.Equal("Flip\nManual", level.trickListLabel.Text);
		Flip(level);
		Assert.Equal("Manual", level.trickListLabel.Text);
		Manual(level);
		level.WheelsOnGround();
		Host.Frame();
		Assert.Equal("Well Done!!", level.trickListLabel.Text);

		level.Cross("finishLine");
		Assert.Equal(new Vector2(3, 300), level.gc.trophy);
		Assert.Equal(300, CritV.ggmdbz());
		Assert.Equal(3, LevelsManager.getMedal(0, GAME_TYPE.FREESTYLE_TRICKS, 0));
	}

	[Fact]
	public void UnfinishedTricksListPaysNothing()
	{
		LevelScene level = Level(GAME_TYPE.FREESTYLE_TRICKS);
		// This No Hands comes before the start line, so it stays on the list and the unfinished
		// list pays (0, 0).
		level.WheelsInTheAir();
		NoHands(level, 20);
		level.Cross("startLine");
		Flip(level);
		Assert.Equal("No Hands\nManual", level.trickListLabel.Text);

		level.Cross("finishLine");
		Assert.Equal(new Vector2(0, 0), level.gc.trophy);
		Assert.Equal(0, CritV.ggmdbz());
		Assert.Equal(0, LevelsManager.getMedal(0, GAME_TYPE.FREESTYLE_TRICKS, 0));
	}

	[Fact]
	public void CollectedLettersHideAndLightAndTheirCountGivesTheMedal()
	{
		LevelScene level = Level(GAME_TYPE.COLLECT_BIKE_LETTERS);
		CollectBikeConfig letters = level.collect.collectBikeConfigs[0];
		foreach (string letter in new[] { "B", "I", "K" }) level.Cross(letter);
		Assert.False(letters.KLetter.gameObject.activeSelf);
		Assert.True(letters.ELetter.gameObject.activeSelf);
		Assert.Equal(new[] { true, true, true, false }, System.Array.ConvertAll(level.letterSprites, s => s.IsVisible));
		level.Cross("finishLine");
		Assert.Equal(new Vector2(2, 150), level.gc.trophy);

		level = Reload();
		foreach (string letter in new[] { "B", "I", "K", "E" }) level.Cross(letter);
		level.Cross("finishLine");
		Assert.Equal(new Vector2(3, 300), level.gc.trophy);

		level = Reload();
		level.Cross("B"); level.Cross("E");
		level.Cross("finishLine");
		Assert.Equal(new Vector2(1, 50), level.gc.trophy);

		level = Reload();
		level.Cross("K");
		level.Cross("finishLine");
		Assert.Equal(new Vector2(0, 0), level.gc.trophy);
		// Four letters pay (3, 300), three (2, 150), two (1, 50), one nothing; 150 + 300 + 50 =
		// 500, best medal 3.
		Assert.Equal(500, CritV.ggmdbz());
		Assert.Equal(3, LevelsManager.getMedal(0, GAME_TYPE.COLLECT_BIKE_LETTERS, 0));
	}
}
