// The host's part of one level scene, built in code as the scene file would wire the game's
// classes: the game controller with the challenges, the bike with its wheels and suspensions, the
// pilot, the skins, the lines, the letters, the touch buttons and the labels. Art is blank.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every object and component Build makes, so a caller can press buttons, fake contacts and
/// read the labels afterwards.
/// </summary>
public class LevelScene
{
	/// <summary>
	/// Must equal an entry of LevelsManager's scene names. As "Level1" it is index 0, so once
	/// Program sets the loaded level name to it, the level is reported as "Green Hills".
	/// </summary>
	public const string LevelName = "Level1";

	public GameObject root, ground;
	public GameController gc;
	public Races races;
	public Freestyle freestyle;
	public TricksList tricksList;
	public CollectBike collect;
	public InputController input;
	public EnergyManager energy;
	public BikeControl bike;
	public V2DInputController controller;
	public Wheel frontWheel, backWheel;
	public Suspension frontSuspension, backSuspension;
	public Transform fork, backFork;
	public pilotAnimation pilot;
	public fallHandler fall;
	public FrontWheelTrigger frontTrigger;
	public MultiTouchButton accelerateBtn, brakeBtn, leanBackBtn, leanFrontBtn, bbBtn, nohandBtn, supermanBtn, nothingBtn;
	public dfLabel timerLabel, pointsLabel, trickLabel, trickListLabel, moneyLabel;
	public dfSprite timerSprite;
	public dfSlider energySlider;
	public dfSprite[] letterSprites;
	public AudioSource bikeAudio;
	public SkinnedMeshRenderer pilotRenderer;
	public MeshRenderer frameRenderer, triangleRenderer;
	/// <summary>
	/// Fixed at three, one per skin value. Build fills each slot and hands these same arrays to the
	/// GameController.
	/// </summary>
	public PilotSkins[] pilotSkins = new PilotSkins[3];
	public BikeSkins[] bikeSkins = new BikeSkins[3];

	/// <summary>Builds the level inactive, wires it, then activates it, as loading a scene does.</summary>
	public static LevelScene Build()
	{
		LevelScene s = new LevelScene();
		s.root = new GameObject("Level");
		// Kept inactive while wiring, so no component below wakes before its references are set.
		// The whole tree comes alive with the activation at the end.
		s.root.SetActive(false);
		Transform r = s.root.transform;
		// Registered under this resource path before any suspension is built below.
		Resources.Put("V2DObjects/SuspensionLmitRenderer", new GameObject("SuspensionLimitRenderer"));

		s.ground = Make("Ground", r);

		// GUI
		s.timerSprite = Make("Timer", r).AddComponent<dfSprite>();
		s.timerLabel = Make("TimerLabel", r).AddComponent<dfLabel>();
		s.pointsLabel = Make("PointsLabel", r).AddComponent<dfLabel>();
		s.trickListLabel = Make("TrickList", r).AddComponent<dfLabel>();
		s.energySlider = Make("Energy", r).AddComponent<dfSlider>();
		s.moneyLabel = Make("Money", r).AddComponent<dfLabel>();
		// Program calls RefreshD on this component to fill the balance label.
		s.moneyLabel.gameObject.AddComponent<gdsimple>();
		GameObject trickPanel = Make("TricksDisplay", r);
		s.trickLabel = trickPanel.AddComponent<dfLabel>();
		TricksDisplayPanel tricksDisplay = trickPanel.AddComponent<TricksDisplayPanel>();
		// The panel and Freestyle point at each other; the other half of the link is set with the
		// freestyle challenge.
		tricksDisplay.trickLabel = s.trickLabel;
		BIKECollectUI collectUI = Make("CollectUI", r).AddComponent<BIKECollectUI>();
		s.letterSprites = new dfSprite[4];
		for (int i = 0; i < 4; i++)
		{
			// Adding a char to a string concatenates, so the names run "BSprite" to "ESprite".
			// Index order matches the BIKE_LETTER values that enableLetter uses, and each sprite
			// stays hidden until its letter is shown.
			s.letterSprites[i] = Make("BIKE"[i] + "Sprite", collectUI.transform).AddComponent<dfSprite>();
			s.letterSprites[i].Hide();
		}
		collectUI.letterSprites = s.letterSprites;
		s.accelerateBtn = Button("Accelerate", r);
		s.brakeBtn = Button("Brake", r);
		s.leanBackBtn = Button("LeanBack", r);
		s.leanFrontBtn = Button("LeanFront", r);
		s.bbBtn = Button("BigBrother", r);
		s.nohandBtn = Button("NoHand", r);
		s.supermanBtn = Button("Superman", r);
		s.nothingBtn = Button("Nothing", r);

		// The bike, its wheels and suspensions, and the pilot
		GameObject bikeGO = Make("Bike", r);
		bikeGO.tag = "Bike";
		Rigidbody body = bikeGO.AddComponent<Rigidbody>();
		// The bike moves only in the XY plane and turns only about Z, which is the angle
		// GameController sums to detect flips.
		body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		body.mass = 20;
		s.bike = bikeGO.AddComponent<BikeControl>();
		// Read back, not added: the object must already carry a BikeParts once BikeControl is on
		// it, or setting its wheels below throws.
		BikeParts parts = bikeGO.GetComponent<BikeParts>();
		s.controller = bikeGO.AddComponent<V2DInputController>();
		s.bike.torque = 20;
		s.bike.tiltPower = 30;
		s.bike.COM = Make("COM", bikeGO.transform).transform;
		s.bikeAudio = bikeGO.AddComponent<AudioSource>();
		BikeSounds sounds = bikeGO.AddComponent<BikeSounds>();
		sounds.source = s.bikeAudio;
		sounds.suspensionSound = new AudioClip();
		// The suspensions sit mirrored 0.55 either side of the bike's origin, the front one
		// towards +x where the lines lie. They must exist before the wheels, which are their
		// children and are joined to their bodies.
		s.frontSuspension = Suspension("ForwardSuspension", bikeGO.transform, body, new Vector3(0.55f, -0.1f, 0), SuspensionType.FRONT);
		s.backSuspension = Suspension("BackSuspension", bikeGO.transform, body, new Vector3(-0.55f, -0.1f, 0), SuspensionType.BACK);
		s.frontWheel = Wheel("ForwardWheel", s.frontSuspension, WheelType.FRONT, sounds);
		s.backWheel = Wheel("BackWheel", s.backSuspension, WheelType.BACK, sounds);
		parts.wheels = new List<Wheel2D> { s.frontWheel, s.backWheel };
		// GameController reads these two wheels' contact states for manuals and for the respawn
		// point.
		s.controller.frontWheel = s.frontWheel;
		s.controller.backWheel = s.backWheel;
		s.fork = Make("Fork", bikeGO.transform).transform;
		s.fork.localPosition = new Vector3(0.5f, 0.3f, 0);
		s.bike.Fork = s.fork;
		s.backFork = Make("BackFork", bikeGO.transform).transform;
		s.backFork.localPosition = new Vector3(-0.2f, 0.1f, 0);
		s.bike.backFork = s.backFork;
		BikeSkinManager bikeSkin = bikeGO.AddComponent<BikeSkinManager>();
		s.frameRenderer = bikeSkin.frameRenderer = Make("Frame", bikeGO.transform).AddComponent<MeshRenderer>();
		s.triangleRenderer = bikeSkin.triangleRenderer = Make("Triangle", bikeGO.transform).AddComponent<MeshRenderer>();

		GameObject pilotGO = Make("Pilot", bikeGO.transform);
		pilotGO.tag = "Player";
		pilotGO.transform.localPosition = new Vector3(0, 0.8f, 0);
		pilotGO.AddComponent<Animation>();
		PilotSkinsManager pilotSkin = pilotGO.AddComponent<PilotSkinsManager>();
		s.pilotRenderer = pilotSkin.pilotRenderer = pilotGO.AddComponent<SkinnedMeshRenderer>();
		s.pilot = pilotGO.AddComponent<pilotAnimation>();
		// The fall handler must sit on the pilot's object, because GameController finds it through
		// pilot.GetComponent each frame.
		s.fall = pilotGO.AddComponent<fallHandler>();
		pilotGO.AddComponent<SphereCollider>().isTrigger = true;
		pilotGO.AddComponent<piloteCollisions>().killPilotScriptObject = s.fall;

		// Parented to the front wheel, so lines count as crossed by the front wheel; Cross sends
		// its trigger message here.
		GameObject trigger = Make("FrontWheelTrigger", s.frontWheel.transform);
		trigger.AddComponent<SphereCollider>().isTrigger = true;
		s.frontTrigger = trigger.AddComponent<FrontWheelTrigger>();
		s.frontTrigger.fh = s.fall;

		// The game controller and the challenges
		GameObject gcGO = Make("GameController", r);
		s.gc = gcGO.AddComponent<GameController>();
		s.races = gcGO.AddComponent<Races>();
		s.freestyle = gcGO.AddComponent<Freestyle>();
		s.tricksList = gcGO.AddComponent<TricksList>();
		s.collect = gcGO.AddComponent<CollectBike>();
		s.input = gcGO.AddComponent<InputController>();
		s.energy = gcGO.AddComponent<EnergyManager>();
		// The controller gets the V2DInputController, not BikeControl: that is the type whose
		// wheels and brake calls it uses.
		s.gc.bike = s.controller;
		s.gc.pilot = s.pilot;
		s.gc.pilotSkinsManager = pilotSkin;
		s.gc.bikeSkinManager = bikeSkin;
		s.gc.pilotSkins = s.pilotSkins;
		s.gc.bikeSkins = s.bikeSkins;
		Transform skins = Make("Skins", r).transform;
		for (int i = 0; i < 3; i++)
		{
			s.pilotSkins[i] = Make("PilotSkin" + i, skins).AddComponent<PilotSkins>();
			// The loop index is cast to the skin enum; for bikes, 0, 1 and 2 give RED, BLUE and
			// GREEN.
			s.pilotSkins[i].pilotSkin = (PilotSkins.PILOT_SKIN)i;
			s.pilotSkins[i].pilotTexture = new Texture2D();
			s.bikeSkins[i] = Make("BikeSkin" + i, skins).AddComponent<BikeSkins>();
			s.bikeSkins[i].bikeSkin = (BikeSkins.BIKE_SKIN)i;
			s.bikeSkins[i].bikeFrameTexture = new Texture2D();
			s.bikeSkins[i].bikeBackTexture = new Texture2D();
		}
		s.fall.gc = s.gc;
		s.energy.energySlider = s.energySlider;
		s.input.gc = s.gc;
		s.input.accelerateBtn = s.accelerateBtn;
		s.input.brakeBtn = s.brakeBtn;
		s.input.leanBackBtn = s.leanBackBtn;
		s.input.leanFrontBtn = s.leanFrontBtn;
		s.input.bbBtn = s.bbBtn;
		s.input.nohandBtn = s.nohandBtn;
		s.input.supermanBtn = s.supermanBtn;
		s.input.nothingBtn = s.nothingBtn;

		// Finds the dfButton that Button adds before the MultiTouchButton.
		s.races.accelerateBtn = s.accelerateBtn.GetComponent<dfButton>();
		s.races.timerSp = s.timerSprite;
		s.races.timerLabel = s.timerLabel;
		// Two plain races, then one pump track, built by Race with rising gold times.
		s.races.raceConfigs = new RaceConfig[] {
			Race(r, 0, 10, false), Race(r, 1, 20, false), Race(r, 2, 15, true)
		};

		tricksDisplay.freestyle = s.freestyle;
		s.freestyle.trickUIPanel = tricksDisplay;
		s.freestyle.pointsLabel = s.pointsLabel;
		// Each config makes its own start and finish objects, so several objects share each line
		// tag.
		s.freestyle.freestyleConfigs = new FreestyleConfig[] { new FreestyleConfig {
			spawnPoint = Make("FreestyleSpawn", r).transform,
			startLine = Line("startLine", r, 5), finishLine = Line("finishLine", r, 200),
			goldMedal = new FreestyleMedal { points = 3000, cash = 400 },
			silverMedal = new FreestyleMedal { points = 1500, cash = 200 },
			bronzeMedal = new FreestyleMedal { points = 500, cash = 100 },
			toDisableParts = new Transform[0], challengeTitle = "Show Off" } };

		s.tricksList.trickListUI = s.trickListLabel;
		s.tricksList.tricksConfigs = new TricksConfig[] { new TricksConfig {
			spawnPoint = Make("TricksSpawn", r).transform,
			startLine = Line("startLine", r, 5), finishLine = Line("finishLine", r, 200),
			tricks = new TRICK[] { TRICK.NOHAND, TRICK.FLIP, TRICK.MANUAL }, cash = 300,
			toDisableParts = new Transform[0], challengeTitle = "Trick List" } };

		s.collect.collectUI = collectUI;
		// Letters lie along x at 20, 40, 60 and 80, all before the finish line at 200; this config
		// has no start line.
		s.collect.collectBikeConfigs = new CollectBikeConfig[] { new CollectBikeConfig {
			spawnPoint = Make("CollectSpawn", r).transform,
			finishLine = Line("finishLine", r, 200),
			BLetter = Letter("B", r, 20), ILetter = Letter("I", r, 40), KLetter = Letter("K", r, 60), ELetter = Letter("E", r, 80),
			goldMedal = new CollectMedal { cash = 300 }, silverMedal = new CollectMedal { cash = 150 }, bronzeMedal = new CollectMedal { cash = 50 },
			toDisableParts = new Transform[0], challengeTitle = "B-I-K-E" } };

		s.root.SetActive(true);
		return s;
	}

	/// <summary>The challenges that Build holds for a game type: races 0 and 1, pump track 0, one of each other.</summary>
	public static int Challenges(GAME_TYPE type) { return type == GAME_TYPE.RACE ? 2 : 1; }

	/// <summary>A course: the spawn point, the start line at 5 and the finish line further on.</summary>
	static RaceConfig Race(Transform r, int n, int goldTime, bool pump)
	{
		// Worked example: Race(r, 1, 20, false) gives medal times 20, 40 and 60 for 500, 250 and
		// 100 cash, lines at x 5 and 100, and the title "Race 1". A pump track keeps its index, so
		// the third config is titled "Pump Track 2".
		return new RaceConfig {
			spawnPoint = Make("RaceSpawn" + n, r).transform,
			startLine = Line("startLine", r, 5), finishLine = Line("finishLine", r, 100),
			goldMedal = new RaceMedal { time = goldTime, cash = 500 },
			silverMedal = new RaceMedal { time = goldTime * 2, cash = 250 },
			bronzeMedal = new RaceMedal { time = goldTime * 3, cash = 100 },
			isPumpAndTrack = pump, avalancheParts = new Transform[0], toDisableParts = new Transform[0],
			challengeTitle = (pump ? "Pump Track " : "Race ") + n };
	}

	/// <summary>
	/// Makes a named child whose local placement starts at the parent's origin. It ends
	/// self-active, so it is active in the hierarchy only once every parent is.
	/// </summary>
	static GameObject Make(string name, Transform parent)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.transform.SetParent(parent, false);
		g.SetActive(true);
		return g;
	}

	/// <summary>
	/// The dfButton goes on first so Races can find it with GetComponent; the MultiTouchButton
	/// carries the pressed state.
	/// </summary>
	static MultiTouchButton Button(string name, Transform parent)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<dfButton>();
		return g.AddComponent<MultiTouchButton>();
	}

	/// <summary>
	/// The tag is also the object's name. The trigger sphere sits on the x axis at the given
	/// distance from the parent's origin.
	/// </summary>
	static Collider Line(string tag, Transform parent, float x)
	{
		GameObject g = Make(tag, parent);
		g.tag = tag;
		g.transform.localPosition = new Vector3(x, 0, 0);
		Collider c = g.AddComponent<SphereCollider>();
		c.isTrigger = true;
		return c;
	}

	static Transform Letter(string letter, Transform parent, float x)
	{
		// A letter is a line tagged with its own letter and renamed "LetterB" and so on. The
		// caller gets the transform, which is what the config fields take.
		Collider c = Line(letter, parent, x);
		c.name = "Letter" + letter;
		return c.transform;
	}

	static Suspension Suspension(string name, Transform bike, Rigidbody body, Vector3 at, SuspensionType type)
	{
		GameObject g = Make(name, bike);
		g.transform.localPosition = at;
		g.AddComponent<Rigidbody>();
		Suspension s = g.AddComponent<Suspension>();
		s.type = type;
		s.SetConnectedBody(body);
		// SoftJointLimit is a struct, so the limit is copied, changed and written back; changing
		// the copy alone would leave the joint as it was.
		SoftJointLimit limit = s.suspensionJoint.linearLimit;
		limit.limit = 0.5f;
		s.suspensionJoint.linearLimit = limit;
		return s;
	}

	static Wheel Wheel(string name, Suspension suspension, WheelType type, BikeSounds sounds)
	{
		// The wheel hangs under its suspension, joined by a ConfigurableJoint to the Rigidbody
		// that Suspension added there.
		GameObject g = Make(name, suspension.transform);
		g.tag = "wheel";
		g.AddComponent<Rigidbody>();
		g.AddComponent<ConfigurableJoint>().connectedBody = suspension.rigidbody;
		g.AddComponent<SphereCollider>();
		Wheel w = g.AddComponent<Wheel>();
		w.type = type;
		// Both wheels share one BikeSounds.
		w.bs = sounds;
		return w;
	}

	/// <summary>Both wheels touch the ground, as the physics engine would report it.</summary>
	public void WheelsOnGround()
	{
		// SendMessage calls the wheel's OnCollisionEnter by name, as physics would; GameController
		// then reads getIsColliding on both wheels.
		frontWheel.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
		backWheel.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
	}

	public void WheelsInTheAir()
	{
		// Sends the matching exit message, undoing WheelsOnGround.
		frontWheel.gameObject.SendMessage("OnCollisionExit", new Collision(ground));
		backWheel.gameObject.SendMessage("OnCollisionExit", new Collision(ground));
	}

	/// <summary>The front wheel's trigger enters the active object with that tag, if any.</summary>
	public bool Cross(string tag)
	{
		// Returns false when no active object has the tag. The line's Collider is what the
		// trigger's handler receives.
		GameObject line = GameObject.FindGameObjectWithTag(tag);
		if (line == null) return false;
		frontTrigger.gameObject.SendMessage("OnTriggerEnter", line.GetComponent<Collider>());
		return true;
	}

	/// <summary>
	/// A pressed button stays PRESSED until Release is called for it.
	/// </summary>
	public static void Press(MultiTouchButton b) { b.gameObject.SendMessage("OnMouseDown"); }
	public static void Release(MultiTouchButton b) { b.gameObject.SendMessage("OnMouseUp"); }
}
