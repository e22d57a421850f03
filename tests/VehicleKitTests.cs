using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleKitTests : HostTest
{
	/// <summary>
	/// Sets the public field named target by reflection, so one helper serves both camera types. A
	/// type without that field makes GetField return null, and SetValue then throws.
	/// </summary>
	static T Cam<T>(Transform target) where T : MonoBehaviour
	{
		GameObject g = new GameObject(typeof(T).Name);
		g.AddComponent<Camera>();
		T cam = g.AddComponent<T>();
		typeof(T).GetField("target").SetValue(cam, target);
		return cam;
	}

	[Fact]
	public void CamerasFollowTheTargetByModeAndSaveTheMode()
	{
		Transform target = Control<Rigidbody>("bike").transform;
		AngarCamera cam = Cam<AngarCamera>(target);
		AngarCameraBackup backup = Cam<AngarCameraBackup>(target);
		BikeFollowObject follower = Control<BikeFollowObject>("follower");
		target.tag = "Player";
		Host.Frame();
		target.position = new Vector3(10, 3, 0);
		Host.Frames(2);
		// The default mode is 1, and the positions are checked after the target moved to (10, 3,
		// 0).
		Assert.Equal(1, cam.getMode());
		Assert.Equal(new Vector3(10.5f, 3.29f, -3.12f), cam.transform.position);
		Assert.Equal(new Vector3(10.5f, 3.22f, -2.9f), backup.transform.position);
		Assert.Equal(new Vector3(11, 4.4f, 0), follower.transform.position);

		// There are three modes that wrap: next goes 1 to 2 and then to 0, and previous from 0
		// goes back to 2. Each change is saved under "CameraMode".
		cam.setNextMode();
		Assert.Equal(new Vector3(11.3f, 3.2f, -4), cam.transform.position);
		cam.setNextMode();
		Assert.Equal(0, PlayerPrefs.GetInt("CameraMode"));
		Assert.Equal(new Vector3(10.7f, 3.45f, -3.12f), cam.transform.position);
		cam.setPreviousMode();
		Assert.Equal(2, PlayerPrefs.GetInt("CameraMode"));
		// The backup camera keeps its own mode: previous takes it from 1 to 0 and then wraps to 2.
		backup.setPreviousMode();
		Assert.Equal(new Vector3(11, 3.4f, -4.2f), backup.transform.position);
		backup.setPreviousMode();
		Assert.Equal(2, backup.getMode());
		Assert.Equal(new Vector3(11.3f, 3.2f, -6.2f), backup.transform.position);
	}

	/// <summary>The kit's prefabs, as the project keeps them under Resources/V2DObjects.</summary>
	static void KitPrefabs()
	{
		Resources.Put("V2DObjects/SuspensionLmitRenderer", new GameObject("Limit"));
		GameObject com = new GameObject("COM");
		com.AddComponent<MeshRenderer>();
		Resources.Put("V2DObjects/COM", com);

		// The joint is built inactive and activated only after it is registered. Its linear limit
		// of 0.5 is the value the tuning test expects to read back.
		GameObject joint = new GameObject("SuspensionJoint");
		joint.SetActive(false);
		joint.AddComponent<Rigidbody>();
		joint.AddComponent<Suspension2D>().suspensionJoint.linearLimit.limit = 0.5f;
		GameObject wheel = new GameObject("WheelModel");
		wheel.transform.SetParent(joint.transform, false);
		wheel.AddComponent<Rigidbody>();
		wheel.AddComponent<ConfigurableJoint>().connectedBody = joint.rigidbody;
		wheel.AddComponent<SphereCollider>();
		wheel.AddComponent<Wheel2D>();
		// Four vertices and six indices make two triangles per wheel. Two wheels sharing this mesh
		// give the stats 8 verts, 4 tris and a single mesh.
		wheel.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[4], triangles = new int[6] };
		wheel.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture2D() };
		Resources.Put("V2DObjects/SuspensionJoint", joint);
		joint.SetActive(true);
	}

	static Vehicle2D KitVehicle()
	{
		KitPrefabs();
		Vehicle2DConctructor.CreateVehicle2D();
		// The first vehicle is named "New Vehicle", and the vehicle built from the prefab later is
		// "New Vehicle 1". The two AddWheel calls name the wheels "Wheel" and "Wheel 1".
		Vehicle2D v = GameObject.Find("New Vehicle").GetComponent<Vehicle2D>();
		Vehicle2DConctructor.AddWheel(v);
		Vehicle2DConctructor.AddWheel(v);
		return v;
	}

	[Fact]
	public void KitBuildsNamedVehiclesWithHiddenCentreOfMassAndJoinedWheels()
	{
		Vehicle2D v = KitVehicle();
		Assert.Equal(v.serviceTransfrom, v.COM.parent);
		Assert.False(v.COM.renderer.enabled);
		Assert.Equal(new[] { "Wheel", "Wheel 1" }, v.parts.wheels.Select(w => w.name));
		Assert.Equal(new[] { "Wheel Suspension", "Wheel 1 Suspension" }, v.parts.wheels.Select(w => w.suspension.name));
		Assert.All(v.parts.wheels, w => Assert.Equal(v.physics, w.suspension.suspensionJoint.connectedBody));

		GameObject truck = new GameObject("Truck");
		truck.SetActive(false);
		truck.AddComponent<Vehicle2D>();
		truck.AddComponent<Vehicle2DParts>();
		Resources.Put("Vehicles/Truck", truck);
		truck.SetActive(true);
		Vehicle2DConctructor.CreateVehicle2DFromPrefab("Vehicles/Truck");
		Vehicle2D copy = GameObject.Find("New Vehicle 1").GetComponent<Vehicle2D>();
		Assert.False(copy.COM.renderer.enabled);
		Host.Frame();

		Vehicle2DModelStats stats = v.modelStats;
		Assert.Equal(2, stats.colliders.Length);
		Assert.Equal(2, stats.renderers.Length);
		Assert.Single(stats.meshes);
		Assert.Equal(8, stats.verts);
		Assert.Equal(4, stats.tris);
		Assert.Single(stats.materials);
		Assert.Single(stats.textures);
	}

	[Fact]
	public void TuningPanelOpensSetsEveryWheelAndShowsCompressionColours()
	{
		Vehicle2D v = KitVehicle();
		// A third wheel checks that the settings reach every wheel and not just the first two.
		Vehicle2DConctructor.AddWheel(v);
		v.torque = 40;
		v.gameObject.AddComponent<V2DGameSettingPanel>();
		Host.Frame();
		GUI.click = new Vector2(20, 20);
		Host.Frame();
		GUI.click = new Vector2(160, 20);
		Host.Frame();
		GUI.click = new Vector2(155, 150);
		Host.Frame();
		Assert.All(v.parts.wheels, w => Assert.Equal(50.5f, w.mass, 3));
		GUI.click = new Vector2(80, 300);
		Host.Frame();
		Assert.All(v.parts.wheels, w => Assert.Equal(0.5f, w.suspension.Limit));

		// Wheel heights of 0.9375, 0.5 and 0.25 show as 94%, 50% and 25%, in red, yellow and
		// green.
		v.parts.wheels[0].pos = new Vector3(0, 0.9375f, 0);
		v.parts.wheels[1].pos = new Vector3(0, 0.5f, 0);
		v.parts.wheels[2].pos = new Vector3(0, 0.25f, 0);
		v.physics.velocity = new Vector3(3, 0, 0);
		// The shown torque is 40 × 0.5 = 20, and the speed is the x velocity of 3.
		v.SetTorque(0.5f);
		GUI.click = new Vector2(260, 20);
		Host.Frame();
		List<string> texts = GUI.labels.Select(l => l.Key).ToList();
		Assert.Equal("3", texts[texts.IndexOf("Speed:") + 1]);
		Assert.Equal("20", texts[texts.IndexOf("Torgue:") + 1]);
		Assert.Contains(new KeyValuePair<string, Color>("94%", Color.red), GUI.labels);
		Assert.Contains(new KeyValuePair<string, Color>("50%", Color.yellow), GUI.labels);
		Assert.Contains(new KeyValuePair<string, Color>("25%", Color.green), GUI.labels);

		// This click closes the stats view, so no labels are drawn in that frame.
		GUI.click = new Vector2(330, 20);
		Host.Frame();
		Assert.Empty(GUI.labels);
	}

	static VehicleChoose Garage()
	{
		GameObject g = new GameObject("Garage");
		g.SetActive(false);
		VehicleChoose c = g.AddComponent<VehicleChoose>();
		GameObject[] v = new GameObject[5];
		// Vehicle i stands at x = 10·i + 10, so the Coupe's (10, 0, 0) shows that it is back at
		// its own place and not at the spawn point.
		for (int i = 0; i < 5; i++)
		{
			v[i] = new GameObject("Vehicle" + i) { transform = { position = new Vector3(10 * i + 10, 0, 0) } };
			v[i].SetActive(false);
		}
		c.Coupe = v[0]; c.PickUp = v[1]; c.BigFoot = v[2]; c.Moto = v[3]; c.Bike = v[4];
		c.spawnPoint = new GameObject("Spawn") { transform = { position = new Vector3(0, 5, 0) } };
		g.SetActive(true);
		return c;
	}

	static GameObject[] Vehicles(VehicleChoose c) { return new[] { c.Coupe, c.PickUp, c.BigFoot, c.Moto, c.Bike }; }

	[Fact]
	public void ChosenVehicleAloneStandsAtTheSpawnPointAfterTheReload()
	{
		VehicleChoose choose = null;
		// LoadLevel calls this builder, which captures the garage it builds so the test can
		// inspect the reloaded scene.
		Application.sceneBuilder = name => choose = Garage();
		try
		{
			Application.LoadLevel("Garage");
			Assert.Equal(new[] { false, false, false, false, true }, Vehicles(choose).Select(g => g.activeSelf));
			Assert.Equal(new Vector3(0, 5, 0), choose.Bike.transform.position);

			// Buttons are 130 wide and start at x = 10, so 10 + 130·3 + 5 hits the fourth button,
			// Moto. The sixth button shows every vehicle but the Bike in its own place.
			GUI.click = new Vector2(10 + 130 * 3 + 5, Screen.height - 30);
			Host.Frame();
			Assert.Equal(new[] { false, false, false, true, false }, Vehicles(choose).Select(g => g.activeSelf));
			Assert.Equal(new Vector3(0, 5, 0), choose.Moto.transform.position);

			GUI.click = new Vector2(10 + 130 * 5 + 5, Screen.height - 30);
			Host.Frame();
			Assert.Equal(new[] { true, true, true, true, false }, Vehicles(choose).Select(g => g.activeSelf));
			Assert.Equal(new Vector3(10, 0, 0), choose.Coupe.transform.position);
		}
		finally { VehicleChoose.v2D = "ShowBike"; }
	}
}
