// The start: does the Unity host's part for one level and rides it, then prints what the game
// shows. Usage: GAME_TYPE CHALLENGE FRAMES, e.g. RACE 0 250.
using System;
using UnityEngine;

public static class Program
{
	static readonly string[] medals = { "none", "bronze", "silver", "gold" };

	public static int Main(string[] args)
	{
		GAME_TYPE type;
		int challenge = 0, frames = 250;
		if (args.Length < 1 || !Enum.TryParse(args[0], false, out type) || !Enum.IsDefined(typeof(GAME_TYPE), type)
			|| (args.Length > 1 && !int.TryParse(args[1], out challenge)) || (args.Length > 2 && !int.TryParse(args[2], out frames))
			|| challenge < 0 || challenge >= LevelScene.Challenges(type) || frames < 0)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- GAME_TYPE [CHALLENGE] [FRAMES]");
			Console.Error.WriteLine("GAME_TYPE: " + string.Join(", ", Enum.GetNames(typeof(GAME_TYPE))));
			Console.Error.WriteLine("CHALLENGE: " + string.Join(", ", Array.ConvertAll((GAME_TYPE[])Enum.GetValues(typeof(GAME_TYPE)),
				t => t + " 0" + (LevelScene.Challenges(t) > 1 ? " to " + (LevelScene.Challenges(t) - 1) : ""))));
			Console.Error.WriteLine("FRAMES: 0 or more");
			return 2;
		}

		Host.Reset();
		// A player who has taken the free first pilot and bike.
		PilotSkins.setUnlocked(PilotSkins.PILOT_SKIN.CANADIAN);
		BikeSkins.setUnlocked(BikeSkins.BIKE_SKIN.RED);
		LevelsManager.gameType = type;
		LevelsManager.gameNb = challenge;
		Application.loadedLevelName = LevelScene.LevelName;
		LevelScene level = LevelScene.Build();

		// Ride up to the start line with the accelerate button held and the wheels on the ground.
		LevelScene.Press(level.accelerateBtn);
		level.WheelsOnGround();
		Host.Frames(25);
		level.Cross("startLine");
		Host.Frames(frames);
		level.Cross("finishLine");
		Host.Frame();

		Console.WriteLine(type + " challenge " + challenge + " on " + LevelsManager.getLevelName(LevelsManager.getLevelValueByLoadedLevel()));
		if (level.timerSprite.IsVisible) Console.WriteLine("timer: " + level.timerLabel.Text);
		if (type == GAME_TYPE.FREESTYLE_POINTS) Console.WriteLine("points: " + level.pointsLabel.Text);
		if (type == GAME_TYPE.FREESTYLE_TRICKS) Console.WriteLine("tricks left: " + level.trickListLabel.Text.Replace("\n", ", "));
		Console.WriteLine("medal: " + medals[(int)level.gc.trophy.x]);
		Console.WriteLine("cash won: " + level.gc.trophy.y + "$");
		level.moneyLabel.GetComponent<gdsimple>().RefreshD();
		Console.WriteLine("balance: " + level.moneyLabel.Text + "$");
		return 0;
	}
}
