using UnityEngine;

/// <summary>
/// Runs a level, beside the challenges and the InputController: places the bike, starts the
/// challenges, turns the controls into the bike's and the pilot's moves each frame, scores flips
/// and manuals, keeps the respawn point, and starts and ends the game type's challenge at the lines.
/// </summary>
public class GameController : MonoBehaviour {

	public Transform SpawnTransform;
	public V2DInputController bike;
	public pilotAnimation pilot;
	public PilotSkinsManager pilotSkinsManager;
	public PilotSkins[] pilotSkins;
	public BikeSkinManager bikeSkinManager;
	public BikeSkins[] bikeSkins;

	/// <summary>
	/// The medal (x, 0 to 3) and the cash won (y) at the finish line.
	/// </summary>
	public Vector2 trophy;

	static readonly pilotAnimation.PilotAnimationState[] figureStates = {
		pilotAnimation.PilotAnimationState.NONE,
		pilotAnimation.PilotAnimationState.NOHAND,
		pilotAnimation.PilotAnimationState.SUPERMAN,
		pilotAnimation.PilotAnimationState.NOTHING,
		pilotAnimation.PilotAnimationState.THREESIX
	};

	private Vector3 respawnPosition;
	private bool wasInAir;
	private float lastAngle;
	private float flipAngle;
	private float manualTime;
	private bool finished;

	void Start () {
		bike.transform.position = SpawnTransform.position;
		bike.transform.rotation = SpawnTransform.rotation;
		respawnPosition = SpawnTransform.position;

		GetComponent<Races>().CalledStart();
		GetComponent<Freestyle>().CalledStart();
		GetComponent<TricksList>().CalledStart();
		GetComponent<CollectBike>().CalledStart();

		pilot.setFreestyle(GetComponent<Freestyle>());
		pilot.setTrickList(GetComponent<TricksList>());
		lastAngle = bike.transform.eulerAngles.z;

		// The pilot and the bike wear the chosen skins, or the first owned ones.
		pilotSkinsManager.SetSkin(pilotSkins);
		bikeSkinManager.SetSkin(bikeSkins);
	}

	void Update () {
		InputController input = GetComponent<InputController>();
		input.UpdateControls();

		bool accelerate = input.getForwardControl() == InputController.FORWARD_CONTROL.ACCELERATE;
		if(input.getForwardControl() == InputController.FORWARD_CONTROL.BRAKE)
			bike.Brake();
		else
			bike.UnBrake();
		bike.Accelerate(accelerate ? 1f : 0f, GetComponent<EnergyManager>());

		// The pilot pedals, leans or, with both wheels off the ground, does the figure asked for.
		pilotAnimation.PilotAnimationState state = accelerate ? pilotAnimation.PilotAnimationState.PEDALING : pilotAnimation.PilotAnimationState.NONE;
		float lean = 0;
		if(input.getLeanControl() == InputController.LEAN_CONTROL.LEFT) {
			lean = -1;
			state = pilotAnimation.PilotAnimationState.LEAN_BACK;
		} else if(input.getLeanControl() == InputController.LEAN_CONTROL.RIGHT) {
			lean = 1;
			state = pilotAnimation.PilotAnimationState.LEAN_FRONT;
		}
		bike.SetLeanControl(lean);

		bool inAir = bike.CanStartFigure();
		if(inAir && input.getFigureControl() != InputController.FIGURE_CONTROL.NONE)
			state = figureStates[(int)input.getFigureControl()];

		// Landing in the middle of a figure, past its fall point, is a fall.
		if(wasInAir && !inAir && pilot.isInFigureMode() && pilot.fallIfLand())
			pilot.GetComponent<fallHandler>().handleFalling();
		wasInAir = inAir;

		// A fallen pilot is not animated: the figure, flip or manual in progress is dropped unscored.
		if(pilot.GetComponent<fallHandler>().getIsRogdollInstantiated()) {
			flipAngle = manualTime = 0;
			lastAngle = bike.transform.eulerAngles.z;
			return;
		}
		pilot.CalledUpdate(state);

		// A full turn in the air is a flip.
		float angle = bike.transform.eulerAngles.z;
		flipAngle = inAir ? flipAngle + Mathf.DeltaAngle(lastAngle, angle) : 0;
		lastAngle = angle;
		if(Mathf.Abs(flipAngle) >= 360) {
			flipAngle -= 360 * Mathf.Sign(flipAngle);
			GetComponent<Freestyle>().handleBackFlip();
			GetComponent<TricksList>().popTrick(TRICK.FLIP);
		}

		// Riding on the back wheel alone is a manual, scored when it ends.
		if(bike.backWheel.getIsColliding() && !bike.frontWheel.getIsColliding()) {
			manualTime += Time.deltaTime;
			GetComponent<Freestyle>().updateManualTrick(manualTime);
		} else if(manualTime > 0) {
			manualTime = 0;
			GetComponent<Freestyle>().setTrickTerminated(TRICK.MANUAL);
			GetComponent<TricksList>().popTrick(TRICK.MANUAL);
		}

		if(bike.backWheel.getIsColliding() && bike.frontWheel.getIsColliding() && bike.backWheel.getIsOkToRespawn() && bike.frontWheel.getIsOkToRespawn() && !pilot.GetComponent<fallHandler>().getIsRogdollInstantiated())
			respawnPosition = bike.transform.position;
	}

	/// <summary>
	/// Puts the bike back, still and upright, at the last place where both wheels stood on ground
	/// fit for a respawn, and the pilot at rest: its Start puts every clip at its first frame and
	/// clears the figure that the fall cut short.
	/// </summary>
	public void Respawn () {
		bike.transform.position = respawnPosition;
		bike.transform.rotation = SpawnTransform.rotation;
		bike.rigidbody.velocity = Vector3.zero;
		bike.rigidbody.angularVelocity = Vector3.zero;
		pilot.SendMessage("Start");
	}

	public void StartLineCrossed () {
		if(finished)
			return;
		switch(LevelsManager.gameType) {
		case GAME_TYPE.RACE:
		case GAME_TYPE.PUMP_AND_TRACK:
			GetComponent<Races>().StartRace();
			break;
		case GAME_TYPE.FREESTYLE_POINTS:
			GetComponent<Freestyle>().StartChallenge();
			break;
		case GAME_TYPE.FREESTYLE_TRICKS:
			GetComponent<TricksList>().StartChallenge();
			break;
		}
	}

	/// <summary>
	/// The run ends here: the medal and the cash are given once, until the level is loaded again.
	/// </summary>
	public void FinishLineCrossed () {
		if(finished)
			return;
		finished = true;
		switch(LevelsManager.gameType) {
		case GAME_TYPE.RACE:
		case GAME_TYPE.PUMP_AND_TRACK:
			GetComponent<Races>().FinishRace();
			trophy = GetComponent<Races>().GetAndCheckForTrophy();
			break;
		case GAME_TYPE.FREESTYLE_POINTS:
			GetComponent<Freestyle>().EndChallenge();
			trophy = GetComponent<Freestyle>().GetAndCheckForTrophy();
			break;
		case GAME_TYPE.FREESTYLE_TRICKS:
			GetComponent<TricksList>().EndChallenge();
			trophy = GetComponent<TricksList>().GetAndCheckForTrophy();
			break;
		case GAME_TYPE.COLLECT_BIKE_LETTERS:
			GetComponent<CollectBike>().FinishCollect();
			trophy = GetComponent<CollectBike>().GetAndCheckForTrophy();
			break;
		}
	}
}
