/*
 * Checks the ride on levels from LevelScene: touch buttons that pedal, brake and lean, the ground
 * speed cap, forks that follow their suspensions, energy use and refill, figures in the air and
 * falls. The arithmetic below counts a frame as 0.02 seconds. The tests set wheel contact,
 * positions and body velocities by hand.
 */
using System;
using UnityEngine;
using Xunit;

public class RideTests : HostTest
{
	/// <summary>
	/// The wheel body's rotation rate about z; pedalling is expected to make it negative.
	/// </summary>
	static float Spin(Wheel w) { return w.physics.angularVelocity.z; }

	// Degrees between the object's forward axis and the direction to the target.
	static float Aim(Transform t, Transform target)
	{
		// -Vector3.back is (0, 0, 1), so f is the rotated forward axis; clamping keeps rounding
		// from giving Acos a value past ±1, which would return NaN. Facing the target gives 0.
		Vector3 f = t.rotation * -Vector3.back, d = (target.position - t.position).normalized;
		return (float)(Math.Acos(Mathf.Clamp(f.x * d.x + f.y * d.y + f.z * d.z, -1, 1)) * Mathf.Rad2Deg);
	}

	[Fact]
	public void TouchButtonsPedalBrakeLeanAndHoldTheSpeed()
	{
		// PPEnc.setSPPI gets 8000 plus the MAX_SPEED skill number and 5 before the level is built;
		// the ground speed is then expected to be capped at 16.
		PPEnc.setSPPI(8000 + (int)SkillsManager.SKILL_TYPE.MAX_SPEED, 5);
		LevelScene level = Level(GAME_TYPE.RACE);
		// With the wheels in the air, pedalling spins nothing and uses no energy.
		LevelScene.Press(level.accelerateBtn);
		Host.Frames(3);
		Assert.Equal(0, Spin(level.backWheel));
		Assert.Equal(100, level.energySlider.Value);

		level.WheelsOnGround();
		Host.Frames(3);
		Assert.True(Spin(level.backWheel) < 0 && Spin(level.frontWheel) < 0);
		Assert.True(level.energySlider.Value < 100);

		LevelScene.Release(level.accelerateBtn);
		LevelScene.Press(level.brakeBtn);
		Host.Frames(2);
		// FreezeRotationZ is the constraint under which Rigidbody.Freeze zeroes angularVelocity.z,
		// which is why the spin reads 0; release clears it.
		Assert.True(level.backWheel.IsOnBreak && level.frontWheel.IsOnBreak);
		Assert.Equal(RigidbodyConstraints.FreezeRotationZ, level.backWheel.physics.constraints);
		Assert.Equal(0, Spin(level.backWheel));
		LevelScene.Release(level.brakeBtn);
		Host.Frame();
		Assert.False(level.backWheel.IsOnBreak);
		Assert.Equal(RigidbodyConstraints.None, level.frontWheel.physics.constraints);

		LevelScene.Press(level.leanBackBtn);
		Host.Frames(10);
		Assert.InRange(level.bike.transform.eulerAngles.z, 0.1f, 90);

		// On the ground a speed of 20 is expected to drop to 16 in one frame; in the air 20 is
		// left alone.
		level.bike.rigidbody.velocity = new Vector3(20, 0, 0);
		Host.Frame();
		Assert.Equal(16, level.bike.rigidbody.velocity.magnitude, 3);
		level.WheelsInTheAir();
		level.bike.rigidbody.velocity = new Vector3(20, 0, 0);
		Host.Frame();
		Assert.Equal(20, level.bike.rigidbody.velocity.x);
	}

	[Fact]
	public void ForksFollowAndAimAtTheSuspensions()
	{
		LevelScene level = Level(GAME_TYPE.RACE);
		GameObject susp = new GameObject("Susp"), fork = new GameObject("Fork"), back = new GameObject("Back"), mod = new GameObject("Mod");
		fork.transform.localPosition = new Vector3(0, 1, 0);
		back.transform.localPosition = mod.transform.localPosition = new Vector3(-2, 1, 0);
		BikeFork f = fork.AddComponent<BikeFork>();
		f.fork = fork; f.suspension = susp;
		BikeBackFork b = back.AddComponent<BikeBackFork>();
		b.fork = back; b.suspension = susp;
		BikeBackForkMod m = mod.AddComponent<BikeBackForkMod>();
		m.backFork = mod.transform; m.suspension = susp;
		// One frame runs with the starting layout before anything moves.
		Host.Frame();

		// Every suspension moves by the same offset; the free fork at (0, 1, 0) is expected to end
		// at (0.1, 0.8, 0).
		Vector3 move = new Vector3(0.1f, -0.2f, 0);
		Vector3 forkAt = level.fork.localPosition;
		level.frontSuspension.transform.localPosition += move;
		level.backSuspension.transform.localPosition += move;
		susp.transform.localPosition += move;
		Host.Frame();

		Assert.Equal(forkAt + move, level.fork.localPosition);
		Assert.Equal(new Vector3(0.1f, 0.8f, 0), fork.transform.localPosition);
		// Back forks are expected to aim off their suspension by their BackForkXModifayer degrees;
		// BikeBackFork has none and aims straight.
		Assert.Equal(level.bike.BackForkXModifayer, Aim(level.backFork, level.backSuspension.transform), 2);
		Assert.Equal(0, Aim(back.transform, susp.transform), 2);
		Assert.Equal(m.BackForkXModifayer, Aim(mod.transform, susp.transform), 2);
	}

	[Fact]
	public void PedallingDrainsEnergyIsRefusedWhenEmptyAndRefills()
	{
		LevelScene level = Level(GAME_TYPE.RACE);
		// use = 100 × 0.02 / 2.5 = 0.8 and refill = 100 × 0.02 / 5.45 ≈ 0.367 per frame; ten
		// frames of pedalling leave 92.
		float use = 100 * 0.02f / 2.5f, refill = 100 * 0.02f / 5.45f;
		level.WheelsOnGround();
		LevelScene.Press(level.accelerateBtn);
		Host.Frames(10);
		Assert.Equal(100 - 10 * use, level.energySlider.Value, 0.01);
		Assert.Equal(level.bike.torque, level.bike.currentTorgue);

		// After 123 frames, 100 − 98.4 = 1.6 remains; 22 more frames keep it with no torque, and a
		// refused Accelerate still adds one refill, about 1.967.
		Host.Frames(113);
		float empty = 100 - 123 * use;
		Assert.Equal(empty, level.energySlider.Value, 0.01);
		Host.Frames(22);
		Assert.Equal(empty, level.energySlider.Value, 0.01);
		Assert.Equal(0, level.bike.currentTorgue);
		Assert.False(level.controller.Accelerate(1, level.energy));
		Assert.Equal(empty + refill, level.energySlider.Value, 0.01);

		// Ten frames after release add ten more refills: 1.6 + 11 × 0.367 ≈ 5.64.
		LevelScene.Release(level.accelerateBtn);
		Host.Frames(10);
		Assert.Equal(empty + 11 * refill, level.energySlider.Value, 0.01);
	}

	[Fact]
	public void FigureInTheAirRunsAndLandingPastItsFallPointIsAFallThatScoresNothing()
	{
		LevelScene level = Level(GAME_TYPE.FREESTYLE_POINTS);
		AnimationState nohand = level.pilot.animation["NOHAND"];
		level.Cross("startLine");
		level.WheelsInTheAir();
		LevelScene.Press(level.nohandBtn);
		// Five frames in the air are expected to advance NOHAND by four frames: 4 × 0.02 / 0.25 =
		// 0.32.
		Host.Frames(5);
		Assert.Equal("NOHAND", level.pilot.animation.playing);
		Assert.Equal(4 * 0.02 / 0.25, nohand.normalizedTime, 3);
		Assert.True(level.pilot.isInFigureMode());

		// Landing before +500 shows ends the figure without a fall.
		level.WheelsOnGround();
		Host.Frames(10);
		Assert.False(level.fall.getIsRogdollInstantiated());
		Assert.Equal(0, nohand.normalizedTime);
		Assert.False(level.pilot.isInFigureMode());

		// After 14 frames the figure has scored, so landing now is a fall: ragdoll, empty trick
		// label and no points.
		level.WheelsInTheAir();
		Host.Frames(14);
		Assert.Equal("No Hands +500", level.trickLabel.Text);
		level.WheelsOnGround();
		Host.Frame();
		Assert.True(level.fall.getIsRogdollInstantiated());
		Assert.Equal("", level.trickLabel.Text);
		Host.Frames(80);
		Assert.False(level.fall.getIsRogdollInstantiated());
		Assert.Equal(0, nohand.normalizedTime);
		Assert.Equal("0 pts", level.pointsLabel.Text);
	}

	[Fact]
	public void PilotHittingTheGroundFallsOnceDropsTheFigureIgnoresLinesAndRespawnsAtRest()
	{
		LevelScene level = Level(GAME_TYPE.FREESTYLE_POINTS);
		// The ragdoll goes into Resources and becomes the fall's prefab; the ground gets a
		// collider to pass to OnTriggerEnter.
		GameObject ragdoll = new GameObject("Ragdoll");
		Resources.Put("Ragdoll", ragdoll);
		level.fall.ragdollPrefab = ragdoll;
		Collider ground = level.ground.AddComponent<SphereCollider>();
		level.Cross("startLine");
		level.WheelsOnGround();
		// One frame with wheels down at (30, 2, 0) marks where the respawn should put the bike.
		level.bike.transform.position = new Vector3(30, 2, 0);
		Host.Frame();
		level.WheelsInTheAir();
		level.bike.rigidbody.velocity = new Vector3(5, -3, 0);
		level.bike.rigidbody.angularVelocity = new Vector3(0, 0, 1);
		LevelScene.Press(level.nohandBtn);
		Host.Frames(14);
		Assert.Equal("No Hands +500", level.trickLabel.Text);

		// Two trigger messages are expected to make one fall, with the ragdoll at the pilot's
		// position.
		level.pilot.gameObject.SendMessage("OnTriggerEnter", ground);
		level.pilot.gameObject.SendMessage("OnTriggerEnter", ground);
		Assert.True(level.fall.getIsRogdollInstantiated());
		Assert.Equal(level.pilot.transform.position, GameObject.Find("Ragdoll").transform.position);
		Assert.Equal("", level.trickLabel.Text);
		// A finish line crossed during the fall pays nothing; the fall lasts between 70 and 80
		// frames, 1.4 to 1.6 seconds.
		Assert.True(level.Cross("finishLine"));
		LevelScene.Release(level.nohandBtn);
		Host.Frames(70);
		Assert.Equal("0 pts", level.pointsLabel.Text);
		Assert.True(level.fall.getIsRogdollInstantiated());

		// After the fall the ragdoll is gone and the bike is back at (30, 2, 0), unrotated and at
		// rest.
		Host.Frames(10);
		Assert.False(level.fall.getIsRogdollInstantiated());
		Assert.Null(GameObject.Find("Ragdoll"));
		Assert.Equal(new Vector3(30, 2, 0), level.bike.transform.position);
		Assert.Equal(Quaternion.identity, level.bike.transform.rotation);
		Assert.Equal(Vector3.zero, level.bike.rigidbody.velocity);

		// From rest, a short No Hands scores nothing and a held one scores as usual.
		foreach (int frames in new[] { 8, 16 })
		{
			LevelScene.Press(level.nohandBtn);
			Host.Frames(frames);
			LevelScene.Release(level.nohandBtn);
			Host.Frames(20);
		}
		Assert.Equal("504 pts", level.pointsLabel.Text);
	}
}
