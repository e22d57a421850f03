/*
 * Drives the rider's clips by hand instead of letting them play. Each frame the caller passes the
 * wanted state to CalledUpdate. That call advances the current clip's normalized time, and it
 * switches clips only after the current one has been wound back to time 0. Figures run at
 * skill-based speeds and report progress, as they pass completion thresholds, to a Freestyle or
 * TricksList object handed in through the setters. The threshold getters and fallIfLand let other
 * code decide whether landing mid-figure is a fall.
 */
using UnityEngine;

public class pilotAnimation : MonoBehaviour {

	/// <summary>
	/// Only NOHAND, SUPERMAN, NOTHING and THREESIX count as figures, and NONE shares the pedaling
	/// clip.
	/// </summary>
	public enum PilotAnimationState{NONE, PEDALING, LEAN_BACK, LEAN_FRONT, NOHAND, SUPERMAN, NOTHING, THREESIX, ENDING};

	// Animation States
	private AnimationState pedalingAnimation;
	private AnimationState leanBackAnimation;
	private AnimationState leanFrontAnimation;
	private AnimationState nohandAnimation;
	private AnimationState supermanAnimation;
	private AnimationState nothingAnimation;
	private AnimationState threesixAnimation;
	private AnimationState endingAnimation;

	// Last pilot animation state
	private PilotAnimationState lastPilotAnimationState;
	
	// Figure speed factor based on agility
	private int speedFactor;

	// Figure back speed factor based on back agility
	private int backSpeedFactor;
	
	// Scoring interface for trick mode
	private TricksList trickList;
	
	// Scoring interface for free-style mode
	private Freestyle freestyle;
	
	// Member variables used in freestyle scoring mechanism
	private bool isNewFigure;
	/// <summary>
	/// Set while the figure sits at time 1; while winding back it stays set until the clip drops
	/// below the fall limit, is passed to handleFullFigure, and is then cleared.
	/// </summary>
	private bool isNewFigureFullyValidated;
	
	void Start () {
		isNewFigure = false;
		isNewFigureFullyValidated = false;
		
		lastPilotAnimationState = PilotAnimationState.NONE;
		
		// These names must match getAnimationName, because CalledUpdate plays clips by the name
		// returned there.
		pedalingAnimation = animation["PEDAL"];
		leanBackAnimation = animation["LEANBACK"];
		leanFrontAnimation = animation["LEANFRONT"];
		nohandAnimation = animation["NOHAND"];
		supermanAnimation = animation["SUPERMAN"];
		nothingAnimation = animation["NOTHING"];
		threesixAnimation = animation["360"];
		endingAnimation = animation["ENDING"];

		pedalingAnimation.wrapMode = WrapMode.Loop;
		// Speed 0 stops Unity from advancing the clips; CalledUpdate and getBackToDefaultFrame set
		// normalizedTime themselves each frame.
		pedalingAnimation.speed = 0.0f;
		leanBackAnimation.speed = 0.0f;
		leanFrontAnimation.speed = 0.0f;
		nohandAnimation.speed = 0.0f;
		supermanAnimation.speed = 0.0f;
		nothingAnimation.speed = 0.0f;
		threesixAnimation.speed = 0.0f;
		endingAnimation.speed = 0.0f;
		
		// Only the pedaling clip starts enabled; CalledUpdate moves the enabled flag to the new
		// clip when it changes state.
		pedalingAnimation.enabled = true;
		leanBackAnimation.enabled = false;
		leanFrontAnimation.enabled = false;
		nohandAnimation.enabled = false;
		supermanAnimation.enabled = false;
		nothingAnimation.enabled = false;
		threesixAnimation.enabled = false;
		endingAnimation.enabled = false;

		pedalingAnimation.normalizedTime = 0.0f;
		leanBackAnimation.normalizedTime = 0.0f;
		leanFrontAnimation.normalizedTime = 0.0f;
		nohandAnimation.normalizedTime = 0.0f;
		supermanAnimation.normalizedTime = 0.0f;
		nothingAnimation.normalizedTime = 0.0f;
		threesixAnimation.normalizedTime = 0.0f;
		endingAnimation.normalizedTime = 0.0f;
		
		animation.Play(pedalingAnimation.name);
		
		setSpeedFactor(SkillsManager.getAgilityMapping());

		setBackSpeedFactor(SkillsManager.getBackAgilityMapping());
	}
	
	public AnimationState getEndingAnimation()
	{
		return endingAnimation;
	}

	/*
	 * Get/Set the speed factor for execution of figures...
	 */
	public float getSpeedFactor()
	{
		// Undoes the setter's encoding: XOR with 57 restores the stored sum, and subtracting 71
		// leaves the hundredths, so a stored 134 gives 191, then 120, then 1.2.
		return ((57 ^ speedFactor) - 71) / 100f;
	}
	
	private void setSpeedFactor(float _sf)
	{
		// Because + binds tighter than ^, this computes ((int)(_sf * 100) + 71) ^ 57, so 1.2 is
		// stored as 191 ^ 57 = 134. The cast drops anything below a hundredth, so 1.234 reads back
		// as 1.23.
		speedFactor = (int)(_sf * 100) + 71 ^ 57 ;

	}

	/*
	 * Get/Set the back speed factor for execution of figures...
	 */
	private float getBackSpeedFactor()
	{
		// Same encoding as the speed factor; it is read only while a figure winds back.
		return ((57 ^ backSpeedFactor) - 71) / 100f;
	}
	
	private void setBackSpeedFactor(float _bsf)
	{
		backSpeedFactor = (int)(_bsf * 100) + 71 ^ 57 ;
	}

	/*
	 * Get the total execution time for each pilot animation state
	 */
	private float getExecutionTime(PilotAnimationState _as)
	{
		// Seconds to run a clip from time 0 to 1 at factor 1; NONE keeps the 1.0 default.
		float time = 1.0f;

		switch(_as)
		{
		case PilotAnimationState.PEDALING :
			time = 0.75f;
			break;
		case PilotAnimationState.LEAN_BACK :
			time = 0.28f;
			break;
		case PilotAnimationState.LEAN_FRONT :
			time = 0.28f;
			break;
		case PilotAnimationState.NOHAND :
			time = 0.25f;
			break;
		case PilotAnimationState.SUPERMAN :
			time = 0.30f;
			break;
		case PilotAnimationState.NOTHING :
			time = 0.35f;
			break;
		case PilotAnimationState.THREESIX :
			time = 0.16f;
			break;
		case PilotAnimationState.ENDING :
			time = 0.90f;
			break;
		default :
			break;
		}

		return time;
	}
	
	/*
	 * Main update function for the pilot animation
	 */
	public void CalledUpdate(PilotAnimationState _as)
	{
		// A new state waits until the current clip is at time 0, and until then each call only
		// winds the current clip back, so a switch can take several frames.
		if(_as != lastPilotAnimationState)
		{
			if(isAtDefaultFrame())
			{
				// The old state is disabled before the new one is enabled, so only one clip stays
				// enabled.
				getAnimationState(lastPilotAnimationState).enabled = false;
				getAnimationState(_as).enabled = true;

				animation.Play(getAnimationName(_as));

				lastPilotAnimationState = _as;
			} else
			{
				getBackToDefaultFrame();
			}
		} else
		{
			// Pedal mode - loop from 0 to 1 and back to 0
			if(lastPilotAnimationState == PilotAnimationState.PEDALING)
			{
				// Pedaling wraps instead of clamping: at time 0.9, with a 0.1 s frame and a 0.75 s
				// cycle, the step gives 1.033, which wraps to 0.033.
				float minStep = pedalingAnimation.normalizedTime + Time.deltaTime / getExecutionTime(_as);
				pedalingAnimation.normalizedTime = minStep - Mathf.Floor(minStep);
			} else
			{
				// NONE never advances, so it stays at its default frame.
				if(lastPilotAnimationState != PilotAnimationState.NONE)
				{
					float speedFactorValue = 1.0f;

					if(isFigure(lastPilotAnimationState))
					{
						// Figures advance at the agility-based speed; leaning states keep factor
						// 1.
						speedFactorValue = getSpeedFactor();

						float value = getAnimationState(_as).normalizedTime;
						// Scoring begins once progress reaches the figure's threshold, such as
						// 0.90 for NOHAND, and from then on handleFigure runs on every call.
						if(isNewFigure == false && value >= getMinCompletionToScore())
						{
							isNewFigure = true;
						}
						
						if(value >= 1.0f)
						{
							isNewFigureFullyValidated = true;
						} else
						{
							isNewFigureFullyValidated = false;
						}

						if(isNewFigure == true)
						{
							handleFigure();
						}
					}

					AnimationState state = getAnimationState(_as);
					// Forward progress clamps at 1, where the pose holds. NOHAND at factor 1.2
					// with a 0.02 s frame gains 0.02 / 0.25 * 1.2 = 0.096 per call.
					state.normalizedTime = Mathf.Clamp01(state.normalizedTime + Time.deltaTime / getExecutionTime(_as) * speedFactorValue);
				}
			}
		}
	}

	private void handleFullFigure()
	{
		// Only trick mode reacts to a completed figure, removing its trick from the list that
		// setTrickList must have supplied.
		switch(LevelsManager.gameType)
		{
			case GAME_TYPE.FREESTYLE_TRICKS:
				trickList.popTrick(animationStateToTrickMapping(lastPilotAnimationState));
				break;
			case GAME_TYPE.FREESTYLE_POINTS:
				// Do nothing yet...
				break;
		}

	}

	private void handleFigure()
	{
		// Only points mode reports ongoing figures, sending the trick to the Freestyle object on
		// each call.
		switch(LevelsManager.gameType)
		{
			case GAME_TYPE.FREESTYLE_TRICKS:
				// Do nothing yet...
				break;
			case GAME_TYPE.FREESTYLE_POINTS:
				freestyle.updateTrick(animationStateToTrickMapping(lastPilotAnimationState));
				break;
		}
	}
	
	public bool isInFigureMode()
	{
		// True while a figure clip has any progress, whether it is moving forward or winding back.
		if(isFigure(lastPilotAnimationState) && !isAtDefaultFrame())
		{
			return true;
		}
		
		return false;
	}

	public string getCurrentFigureName()
	{
		// Non-figure states give an empty name.
		string str = string.Empty;

		switch(lastPilotAnimationState)
		{
		case PilotAnimationState.NOHAND :
			str = "No-Hands";
			break;
		case PilotAnimationState.SUPERMAN :
			str = "Superman";
			break;
		case PilotAnimationState.NOTHING :
			str = "Nothing";
			break;
		case PilotAnimationState.THREESIX :
			str = "Big Brother!";
			break;
		default :
			break;
		}

		return str;
	}

	public float getCurrentFigureCompletion()
	{
		// NONE reads the pedaling clip, because getAnimationState maps it there.
		AnimationState state = getAnimationState(lastPilotAnimationState);
		return state.normalizedTime;
	}
	
	public float getMaxCompletionToFall()
	{
		// fallIfLand returns true above these fractions. Non-figure states get 0, so any progress
		// above 0 counts.
		float comp = 0.0f;

		switch(lastPilotAnimationState)
		{
		case PilotAnimationState.NOHAND :
			comp = 0.85f;
			break;
		case PilotAnimationState.SUPERMAN :
			comp = 0.50f;
			break;
		case PilotAnimationState.NOTHING :
			comp = 0.37f;
			break;
		case PilotAnimationState.THREESIX :
			comp = 0.94f;
			break;
		default :
			break;
		}

		return comp;
	}

	private float getMinCompletionToScore()
	{
		// Each score threshold sits above the same figure's fall limit; SUPERMAN, for example,
		// scores at 0.85 but falls above 0.50. A scored figure therefore keeps reporting while it
		// winds back, until it drops under the fall limit.
		float comp = 0.0f;

		switch(lastPilotAnimationState)
		{
		case PilotAnimationState.NOHAND :
			comp = 0.90f;
			break;
		case PilotAnimationState.SUPERMAN :
			comp = 0.85f;
			break;
		case PilotAnimationState.NOTHING :
			comp = 0.85f;
			break;
		case PilotAnimationState.THREESIX :
			comp = 0.95f;
			break;
		default :
			break;
		}

		return comp;
	}

	public bool fallIfLand()
	{
		// SUPERMAN at 0.6 returns true and at 0.4 returns false; a non-figure state returns true
		// for any progress above 0.
		return (getAnimationState(lastPilotAnimationState).normalizedTime > getMaxCompletionToFall());
	}
	
	private void getBackToDefaultFrame()
	{
		// Pedal mode - loop from 0 to 1 and back to 0
		if(lastPilotAnimationState == PilotAnimationState.PEDALING)
		{
			// Pedaling gets back to its default frame by running forward at 1.25 times its normal
			// rate and snapping to 0 at 0.97. This is needed because the wrap in CalledUpdate need
			// not land exactly on the 0 that isAtDefaultFrame requires.
			pedalingAnimation.normalizedTime = Mathf.Clamp01(pedalingAnimation.normalizedTime + Time.deltaTime / (getExecutionTime(lastPilotAnimationState) * 0.8f));
			
			if(pedalingAnimation.normalizedTime >= 0.97f)
			{
				pedalingAnimation.normalizedTime = 0.0f;
			}
		} else
		{
			float speedFactorValue = 1.0f;
			if(isFigure(lastPilotAnimationState))
			{
				speedFactorValue = getBackSpeedFactor();

				if(isNewFigure == true)
				{
					// While winding back, a scored figure keeps reporting until it falls below its
					// fall limit. It then ends the trick through freestyle in every game mode, so
					// setFreestyle must have been called first.
					if(getMaxCompletionToFall() > getAnimationState(lastPilotAnimationState).normalizedTime)
					{
						isNewFigure = false;
						freestyle.setTrickTerminated(animationStateToTrickMapping(lastPilotAnimationState));
					} else
					{
						handleFigure();
					}
				}

				// A figure that reached time 1 is counted once, when the wind-back crosses below
				// the fall limit; the flag is then cleared so the figure is not counted again.
				if(isNewFigureFullyValidated == true && getMaxCompletionToFall() > getAnimationState(lastPilotAnimationState).normalizedTime)
				{
					handleFullFigure();
					isNewFigureFullyValidated = false;
				}
			}

			AnimationState state = getAnimationState(lastPilotAnimationState);
			// Rewinding clamps at 0, so the clip lands exactly on the 0 that isAtDefaultFrame
			// checks for.
			state.normalizedTime = Mathf.Clamp01(state.normalizedTime - Time.deltaTime / getExecutionTime(lastPilotAnimationState) * speedFactorValue);
		}
	}

	private AnimationState getAnimationState(PilotAnimationState _as)
	{
		// Any value not listed falls back to the pedaling clip, as NONE does.
		AnimationState state = pedalingAnimation;

		switch(_as)
		{
		case PilotAnimationState.NONE :
			state = pedalingAnimation;
			break;
		case PilotAnimationState.PEDALING :
			state = pedalingAnimation;
			break;
		case PilotAnimationState.LEAN_BACK :
			state = leanBackAnimation;
			break;
		case PilotAnimationState.LEAN_FRONT :
			state = leanFrontAnimation;
			break;
		case PilotAnimationState.NOHAND :
			state = nohandAnimation;
			break;
		case PilotAnimationState.SUPERMAN :
			state = supermanAnimation;
			break;
		case PilotAnimationState.NOTHING :
			state = nothingAnimation;
			break;
		case PilotAnimationState.THREESIX :
			state = threesixAnimation;
			break;
		case PilotAnimationState.ENDING :
			state = endingAnimation;
			break;
		default :
			break;
		}

		return state;
	}

	private bool isAtDefaultFrame()
	{
		// Exact comparison with 0 works because rewinding clamps to 0 and the pedaling wind-back
		// snaps to 0.
		bool isAtDefaultFrame = true;

		switch(lastPilotAnimationState)
		{
		case PilotAnimationState.NONE :
			isAtDefaultFrame = pedalingAnimation.normalizedTime == 0 ? true : false;
			break;
		case PilotAnimationState.PEDALING :
			isAtDefaultFrame = pedalingAnimation.normalizedTime == 0 ? true : false;
			break;
		case PilotAnimationState.LEAN_BACK :
			isAtDefaultFrame = leanBackAnimation.normalizedTime == 0 ? true : false;
			break;
		case PilotAnimationState.LEAN_FRONT :
			isAtDefaultFrame = leanFrontAnimation.normalizedTime == 0 ? true : false;
			break;
		case PilotAnimationState.NOHAND :
			isAtDefaultFrame = nohandAnimation.normalizedTime == 0 ? true : false;
			break;
		case PilotAnimationState.SUPERMAN :
			isAtDefaultFrame = supermanAnimation.normalizedTime == 0 ? true : false;
			break;
		case PilotAnimationState.NOTHING :
			isAtDefaultFrame = nothingAnimation.normalizedTime == 0 ? true : false;
			break;
		case PilotAnimationState.THREESIX :
			isAtDefaultFrame = threesixAnimation.normalizedTime == 0 ? true : false;
			break;
		case PilotAnimationState.ENDING :
			isAtDefaultFrame = endingAnimation.normalizedTime == 0 ? true : false;
			break;
		default :
			break;
		}

		return isAtDefaultFrame;
	}
	
	/// <summary>
	/// Changes only the remembered state and leaves clip flags and playback as they are, so the
	/// next CalledUpdate treats this state as current.
	/// </summary>
	public void setCurrentPilotAnimationState(PilotAnimationState _as)
	{
		lastPilotAnimationState = _as;
	}
	
	private string getAnimationName(PilotAnimationState _as)
	{
		// A value outside the listed cases returns an empty string.
		string s = string.Empty;
		switch(_as)
		{
		case PilotAnimationState.NONE :
			s = "PEDAL";
			break;
		case PilotAnimationState.PEDALING :
			s = "PEDAL";
			break;
		case PilotAnimationState.LEAN_BACK :
			s = "LEANBACK";
			break;
		case PilotAnimationState.LEAN_FRONT :
			s = "LEANFRONT";
			break;
		case PilotAnimationState.NOHAND :
			s = "NOHAND";
			break;
		case PilotAnimationState.SUPERMAN :
			s = "SUPERMAN";
			break;
		case PilotAnimationState.NOTHING :
			s = "NOTHING";
			break;
		case PilotAnimationState.THREESIX :
			s = "360";
			break;
		case PilotAnimationState.ENDING :
			s = "ENDING";
			break;
		}
		
		return s;
	}
	
	private bool isFigure(PilotAnimationState _as)
	{
		if(_as == PilotAnimationState.NOHAND || _as == PilotAnimationState.SUPERMAN || _as == PilotAnimationState.NOTHING || _as == PilotAnimationState.THREESIX)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Needed in points mode, and by any scored figure winding back.
	/// </summary>
	public void setFreestyle(Freestyle fs)
	{
		freestyle = fs;
	}
	
	/// <summary>
	/// Needed in trick mode once a figure reaches time 1 and winds back.
	/// </summary>
	public void setTrickList(TricksList tl)
	{
		trickList = tl;
	}
	
	/*
	 *	Pilot animation mapping with trick scoring interface
	 */
	private TRICK animationStateToTrickMapping(PilotAnimationState _as)
	{
		// THREESIX maps to BIGBROTHER, matching its displayed name; non-figure states map to
		// TRICK.NONE.
		switch(_as)
		{
			case PilotAnimationState.NOHAND:
				return TRICK.NOHAND;
			case PilotAnimationState.SUPERMAN:
				return TRICK.SUPERMAN;
			case PilotAnimationState.NOTHING:
				return TRICK.NOTHING;
			case PilotAnimationState.THREESIX:
				return TRICK.BIGBROTHER;
			default:
				return TRICK.NONE;
		}
	}

}
