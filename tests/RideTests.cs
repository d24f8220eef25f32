/*
 * Exercises the ride scene through the Play, Program and Engine helpers: each test starts a ride,
 * advances frames, then reads back bike, wheel, animation, track, traffic and coin state. Ride is
 * called once per test; most tests then step Frames, and some also use RideTo or a pooled bus.
 * State is read from static GameControl fields and from Engine.sceneObjects, where pooled objects
 * stay listed while inactive.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The ride: the bike, the endless road and its traffic, and the coins.</summary>
public class RideTests
{
	/// <summary>
	/// Lane x positions used to match placed traffic and coins. PosCenter is not the midpoint of
	/// the other two: (-14.89 + -34.80) / 2 is about -24.85.
	/// </summary>
	const float PosRight = -14.89462f, PosLeft = -34.79728f, PosCenter = -24.27289f;
	/// <summary>
	/// Expected rear-wheel torque below top speed: 1000 / 4.31 ≈ 232.02, times 0.9 ≈ 208.82, times
	/// 0.3 ≈ 62.65.
	/// </summary>
	static readonly float Throttle = 1000 / 4.31f * 0.9f * 0.3f;

	[Fact]
	public void RideTakesTheChosenBikeItsLimitsAndScoresEachFrame()
	{
		Play.Ride("SuperBike");
		Assert.Null(GameObject.Find("GangBike"));
		Assert.Null(GameObject.Find("DirtBike"));
		Assert.Equal(80, GameControl.GetInstance().Speed);
		Assert.Equal(150, GameControl.GetInstance().TopSpeed);
		Assert.Single(Engine.sceneObjects, o => o.name == "SuperRiderRagdoll(Clone)" && !o.activeSelf);
		Assert.Same(Play.Bike.transform, GameObject.Find("Camera").GetComponent<CameraSmoothFollow>().target);
		Assert.Equal(Throttle, Play.Rider.RearWheel.motorTorque, 2);
		Assert.Equal(0, GameControl.score);

		// At speed 40 the score rises by one per frame (10 frames, score 10) and torque stays
		// full. At speed 100 it falls to 9% of Throttle, about 5.64.
		Program.Speed(40);
		Play.Frames(10);
		Assert.Equal(10, GameControl.score);
		Assert.Equal(Throttle, Play.Rider.RearWheel.motorTorque, 2);
		Program.Speed(100);
		Play.Frames(2);
		Assert.Equal(Throttle * 0.09f, Play.Rider.RearWheel.motorTorque, 2);
	}

	[Fact]
	public void GearsAndEnginePitchFollowTheRearWheel()
	{
		Play.Ride();
		AudioSource engine = Play.Bike.GetComponent<AudioSource>();
		// 3000 rpm gives gear 2 and pitch 2. 1000 rpm gives gear 0 and pitch 1 + 500 * 1.88 / 6000
		// ≈ 1.1567.
		Play.Rider.RearWheel.rpm = 3000;
		Play.Frames(1);
		Assert.Equal(2, Play.Rider.CurrentGear);
		Assert.Equal(2f, engine.pitch);
		Play.Rider.RearWheel.rpm = 1000;
		Play.Frames(1);
		Assert.Equal(0, Play.Rider.CurrentGear);
		Assert.Equal(1 + 500 * 1.88f / 6000, engine.pitch, 4);
	}

	[Fact]
	public void SteeringByKeysOrTiltLeansTheBikeAndPlaysTheTurns()
	{
		Play.Ride();
		Animation bike = Play.Bike.GetComponent<Animation>();
		Animation character = Play.Bike.transform.Find("character").GetComponent<Animation>();
		// Full right steer gives a 3° wheel angle and rolls the bike to 345° (−15°). Dropping the
		// steer input returns both animations to Idle after one frame.
		Engine.Steer(1);
		Play.Frames(2);
		Assert.Equal(3, Play.Rider.FrontWheel.steerAngle);
		Assert.Equal(345, Play.Bike.transform.eulerAngles.z, 1);
		Assert.True(character.IsPlaying("TurnRight") && bike.IsPlaying("SteerRight"));
		Engine.Steer(0);
		Play.Frames(1);
		Assert.True(character.IsPlaying("Idle") && bike.IsPlaying("Idle"));

		// A tilt of −0.5 gives −1.5° at first. After 600 more frames the angle has settled between
		// −0.8° and −0.7°.
		Engine.Tilt(-0.5f);
		Play.Frames(1);
		Assert.Equal(-1.5f, Play.Rider.FrontWheel.steerAngle, 2);
		Assert.True(character.IsPlaying("TurnLeft") && bike.IsPlaying("SteerLeft"));
		Play.Frames(600);
		Assert.InRange(Play.Rider.FrontWheel.steerAngle, -0.8f, -0.7f);
	}

	[Fact]
	public void LowPassFilterMixesTargetAndBufferByFactor()
	{
		Play.Ride();
		// With the flag false, y is 0.8 for this target and buffer. With it true, z comes back as
		// the target's 1.
		Assert.Equal(0.8f, Play.Rider.lowPassFilter(new Vector3(1, 1, 1), Vector3.zero, 0.8f, false).y, 4);
		Assert.Equal(1f, Play.Rider.lowPassFilter(new Vector3(1, 1, 1), Vector3.zero, 0.8f, true).z, 4);
	}

	[Fact]
	public void IndicatorsFlashYellowAndTurnRedWhileBraking()
	{
		Play.Ride();
		Renderer indicator = Play.Rider.Indicators[1].GetComponent<Renderer>();
		Assert.False(indicator.enabled);
		// The indicator is off at first, lit yellow after 31 frames and off again 31 frames later.
		// Holding the brake lights it red on the next frame.
		Play.Frames(31);
		Assert.True(indicator.enabled);
		Assert.Equal(Color.yellow, indicator.material.GetColor("_TintColor"));
		Play.Frames(31);
		Assert.False(indicator.enabled);
		Play.Touch("Break");
		Play.Frames(1);
		Assert.True(indicator.enabled);
		Assert.Equal(Color.red, indicator.material.GetColor("_TintColor"));
	}

	/// <summary>
	/// Rounds x to 2 decimals and z to 1 so float drift does not fail the match. Assert.Contains
	/// ignores order and extra vehicles, and a repeated entry only proves one match exists.
	/// </summary>
	static void AssertTraffic(float z, params (string vehicle, float x, float offset)[] expected)
	{
		var active = Engine.sceneObjects.Where(o => o.name.StartsWith("Cartoon") && o.activeInHierarchy)
			.Select(o => (o.name, Math.Round(o.transform.position.x, 2), Math.Round(o.transform.position.z, 1))).ToList();
		foreach (var v in expected)
			Assert.Contains(("Cartoon" + v.vehicle + "(Clone)", Math.Round(v.x, 2), Math.Round(z + v.offset, 1)), active);
	}

	[Fact]
	public void RoadPieceLeapfrogsAheadAndEachMovePlacesTraffic()
	{
		Play.Ride();
		Assert.Equal("Track2_2", GameControl.ActiveTrack);
		// The first road piece sits one length, 2380.2, ahead. By 280 frames its traffic is placed
		// at fixed lanes and z offsets from that position.
		Assert.Equal(2380.2f, GameObject.Find("Track2_2").transform.position.z, 1);
		Play.Frames(280);
		AssertTraffic(2380.2f, ("Car", PosLeft, -250), ("Cab", PosRight, -100), ("Bus", PosCenter, 50), ("Car", PosLeft, 250),
			("Cab", PosLeft, 450), ("Bus", PosRight, 600), ("Car", PosCenter, 750), ("Bus", PosLeft, 1000), ("Cab", PosRight, 1250));
	}

	[Fact]
	public void RoadRunsThroughAllThreeTrackPairsAndBack()
	{
		Play.Ride();
		// Each row gives the piece ridden to, the piece expected to leapfrog ahead and its new z.
		// For example, riding onto Track2_2 at 2380.2 moves Track2_1 to 4760.4, one more length
		// ahead.
		foreach (var (rideTo, moved, z) in new[] {
			("Track2_2", "Track2_1", 4760.4f), ("Track2_1", "Track2_2", 7140.6f), ("Track2_2", "Track3_1", 10641.9f),
			("Track3_1", "Track3_2", 14218.4f), ("Track3_2", "Track3_1", 17794.9f), ("Track3_1", "Track4_1", 22249.65f),
			("Track4_1", "Track4_2", 27023.95f), ("Track4_2", "Track2_1", 29798.45f), ("Track2_1", "Track2_2", 32178.65f) })
		{
			Play.RideTo(GameObject.Find(rideTo).transform.position.z);
			Assert.Equal(moved, GameControl.ActiveTrack);
			Assert.Equal(z, GameObject.Find(moved).transform.position.z, 0);
			// Exactly the two pieces of the current pair are active at any time.
			Assert.Equal(new[] { moved, rideTo }.OrderBy(n => n), Engine.sceneObjects.Where(o => o.name.StartsWith("Track") && o.activeSelf).Select(o => o.name).OrderBy(n => n));
		}
	}

	[Fact]
	public void TrackThreeTrafficPlacesEachVehicleWithItsOwnScript()
	{
		Play.Ride();
		// Rides through both Track2 pieces, with 280 frames each, so that Track3_1 reaches 10641.9
		// and its traffic has been placed by the final 150 frames.
		foreach (float z in new[] { 2380.2f, 4760.4f, 7140.6f })
		{
			Play.RideTo(z);
			Play.Frames(280);
		}
		Play.Frames(150);
		AssertTraffic(10641.9f, ("Cab", PosCenter, -1300), ("Car", PosLeft, -1100), ("Bus", PosCenter, -1100), ("Car", PosRight, -900),
			("Cab", PosLeft, -750), ("Bus", PosLeft, -550), ("Car", PosCenter, -300), ("Bus", PosRight, -100), ("Cab", PosCenter, 100),
			("Bus", PosCenter, 300), ("Cab", PosLeft, 500), ("Car", PosRight, 700), ("Car", PosLeft, 900), ("Bus", PosRight, 1100),
			("Cab", PosCenter, 1300), ("Car", PosLeft, 1500));
	}

	/// <summary>A pooled bus, placed and started once its ride's own placing is over.</summary>
	static BusAI_Script Bus(float x, float z, CarPosition position)
	{
		// Takes the first inactive pooled bus; First throws if every bus is in use. The extra
		// frame lets the bus run its own placing before the caller moves it.
		BusAI_Script bus = Engine.sceneObjects.First(o => o.name == "CartoonBus(Clone)" && !o.activeSelf).GetComponent<BusAI_Script>();
		bus.transform.position = new Vector3(x, 2.75f, z);
		bus.setPosition(position);
		Play.Frames(1);
		return bus;
	}

	[Fact]
	public void BusChangesLaneUntilItsEndAndAgainWhenPlacedAnew()
	{
		Play.Ride();
		Play.Frames(280);
		// Each row gives a lane command, the start x offset from the centre, the expected
		// front-wheel steer angle and the offset where the lane change ends. The yaw of 2° is
		// reapplied each time before a check.
		foreach (var (position, start, steer, end) in new[] {
			(CarPosition.Left, -5f, 5f, -0.3f), (CarPosition.Right, 5f, -5f, 0.3f), (CarPosition.CenterLeft, -2f, -5f, -9f) })
		{
			BusAI_Script bus = Bus(PosCenter + start, 500, position);
			bus.transform.position = new Vector3(PosCenter + start, 2.75f, 550);
			bus.transform.rotation = Quaternion.Euler(0, 2, 0);
			Play.Frames(1);
			Assert.Equal(steer, bus.FrontLeftWheel.steerAngle, 3);
			Assert.Equal(20, bus.FrontRightWheel.brakeTorque);
			// Reaching the end offset stops steering and braking and gives motor torque 40. Moving
			// back to the start does not steer again until setPosition is called once more.
			bus.transform.position = new Vector3(PosCenter + end, 2.75f, 550);
			Play.Frames(1);
			Assert.Equal(0, bus.FrontLeftWheel.steerAngle);
			Assert.Equal(0, bus.FrontRightWheel.brakeTorque);
			Assert.Equal(40, bus.FrontRightWheel.motorTorque);
			bus.transform.position = new Vector3(PosCenter + start, 2.75f, 550);
			bus.transform.rotation = Quaternion.Euler(0, 2, 0);
			Play.Frames(1);
			Assert.Equal(0, bus.FrontLeftWheel.steerAngle);

			bus.transform.position = new Vector3(PosCenter + start, 2.75f, 1000);
			bus.setPosition(position);
			bus.transform.rotation = Quaternion.Euler(0, 2, 0);
			Play.Frames(1);
			Assert.Equal(0, bus.FrontLeftWheel.steerAngle);
			bus.transform.position = new Vector3(PosCenter + start, 2.75f, 1050);
			bus.transform.rotation = Quaternion.Euler(0, 2, 0);
			Play.Frames(1);
			Assert.Equal(steer, bus.FrontLeftWheel.steerAngle, 3);
		}
	}

	[Fact]
	public void BusSleepsOutOfViewSlowsForWhatIsAheadAndIsPutAwayOncePassed()
	{
		Play.Ride();
		Play.Frames(280);
		// A bus placed 400 ahead is asleep, while one at 100 is awake. The awake bus has its z
		// speed of 10 cut to 5. With a bus 30 ahead moving at 4, it matches that speed.
		Assert.True(Bus(PosRight, 400, CarPosition.Normal).GetComponent<Rigidbody>().IsSleeping());
		Rigidbody near = Bus(PosCenter, 100, CarPosition.Normal).GetComponent<Rigidbody>();
		Assert.False(near.IsSleeping());

		Rigidbody ahead = Bus(PosCenter, 180, CarPosition.Normal).GetComponent<Rigidbody>();
		near.velocity = new Vector3(0, 0, 10);
		Play.Frames(1);
		Assert.Equal(5, near.velocity.z, 3);
		ahead.transform.position = new Vector3(PosCenter, 2.75f, 130);
		ahead.velocity = new Vector3(0, 0, 4);
		Play.Frames(1);
		Assert.Equal(4, near.velocity.z, 3);

		BusAI_Script behind = Bus(PosLeft, -10, CarPosition.Normal);
		Assert.True(behind.gameObject.activeSelf);
		// A bus still counts as active at z −10 and is deactivated once moved to −25.
		behind.transform.position = new Vector3(PosLeft, 2.75f, -25);
		Play.Frames(1);
		Assert.False(behind.gameObject.activeSelf);
	}

	[Fact]
	public void CoinsAppearAheadAndRidingIntoOneCountsAndHidesIt()
	{
		Play.Ride();
		Program.Speed(100);
		// At speed 100, coins first appear within 600 frames, while the bike is between z 600 and
		// 810, and they lie 398 to 612 ahead of it.
		for (int i = 0; i < 600 && Play.Active("Coin(Clone)").Length == 0; i++)
			Play.Frames(1);
		float z = Play.Bike.transform.position.z;
		Assert.InRange(z, 600, 810);
		GameObject[] coins = Play.Active("Coin(Clone)");
		Assert.All(coins, c => Assert.InRange(c.transform.position.z - z, 398, 612));
		// Picking up a coin counts it and hides exactly one. After a frame, HUD entry 3 shows the
		// count.
		Program.Pickup();
		Assert.Equal(1, GameControl.coins);
		Assert.Equal(coins.Length - 1, Play.Active("Coin(Clone)").Length);
		Play.Frames(1);
		Assert.Equal("1", Play.Contents()[3]);
	}

	[Fact]
	public void MirroredLinePatternPlacesSixCoinsFromRightToLeft()
	{
		Play.Ride();
		for (int i = 1; i <= 300; i++)
		{
			// Places coins at z 10000, 20000, … so each call's window of z + 400 to z + 610 holds
			// only that call's coins. It stops at the pattern whose coin at z + 420 is 4 right of
			// centre, and fails after 300 tries.
			float z = i * 10000;
			Play.Rider.placeCoins(new Vector3(0, 0, z));
			var coins = Play.Active("Coin(Clone)").Select(c => c.transform.position).Where(p => p.z >= z + 400 && p.z <= z + 610).OrderBy(p => p.z).ToList();
			if (coins.Any(p => p.z == z + 420 && Math.Round(p.x - PosCenter) == 4))
			{
				// Sorted by z, the six coins step from 8 right of centre to 12 left in steps of 4.
				Assert.Equal(new double[] { 8, 4, 0, -4, -8, -12 }, coins.Select(p => Math.Round(p.x - PosCenter)));
				return;
			}
		}
		Assert.Fail("the mirrored line was never placed");
	}
}
