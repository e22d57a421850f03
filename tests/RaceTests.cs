using UnityEngine;
using Xunit;

public class RaceTests : HostTest
{
	[Fact]
	public void RaceTimesTheRunBetweenTheLinesAndPaysTheMedal()
	{
		LevelScene level = Level(GAME_TYPE.RACE, 1);
		RaceConfig course = level.races.raceConfigs[1];
		Assert.True(course.startLine.gameObject.activeSelf);
		Assert.False(level.races.raceConfigs[0].startLine.gameObject.activeSelf);
		Assert.Equal(course.spawnPoint.position, level.bike.transform.position);

		// Only the first run counts: 250 frames of 0.02 s give 0:05.0, under 0:20, so 3 medals and
		// 500$. The later 10-frame run does not replace it.
		level.Cross("startLine");
		Host.Frames(250);
		level.Cross("finishLine");
		Host.Frames(10);
		level.Cross("startLine");
		Host.Frames(10);
		level.Cross("finishLine");

		Assert.Equal("0:05.0", level.timerLabel.Text);
		Assert.Equal(new Vector2(3, 500), level.gc.trophy);
		Assert.Equal(500, CritV.ggmdbz());
		Assert.Equal(3, LevelsManager.getMedal(0, GAME_TYPE.RACE, 1));
	}
}
