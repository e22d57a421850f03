// The engine stand-in is one static world, so the tests run one at a time, each on a fresh host.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest
{
	protected HostTest()
	{
		Host.Reset();
		LevelsManager.gameType = GAME_TYPE.RACE;
		LevelsManager.gameNb = 0;
		LevelsManager.setLevelNumber(0);
		Application.loadedLevelName = LevelScene.LevelName;
	}

	/// <summary>
	/// Builds the level for a game type and challenge and runs its first frame, as a player who has
	/// taken the free first pilot and bike.
	/// </summary>
	protected static LevelScene Level(GAME_TYPE type, int nb = 0)
	{
		PilotSkins.setUnlocked(PilotSkins.PILOT_SKIN.CANADIAN);
		BikeSkins.setUnlocked(BikeSkins.BIKE_SKIN.RED);
		LevelsManager.gameType = type;
		LevelsManager.gameNb = nb;
		LevelScene level = LevelScene.Build();
		Host.Frame();
		return level;
	}

	/// <summary>A GUI control of type T on a new active object.</summary>
	protected static T Control<T>(string name = "control") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}
}
