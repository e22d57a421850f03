/*
 * Turns either keyboard keys or on-screen touch buttons into three discrete control states (lean,
 * forward, figure) plus a pause flag. A caller runs UpdateControls, which samples one input source
 * and overwrites the stored states, and the getters return those values until the next call. The
 * pause flag and the pedaling lock are set from outside and affect how the states are chosen.
 */
using UnityEngine;

public class InputController : MonoBehaviour {

	public enum LEAN_CONTROL
	{
		LEFT, RIGHT, NONE
	}
	
	public enum FORWARD_CONTROL
	{
		ACCELERATE, BRAKE, NONE
	}
	
	public enum FIGURE_CONTROL
	{
		NONE, NOHANDS, SUPERMAN, NOTHING, THREESIX
	}

	private bool 						isKeyboardControlled;

	public MultiTouchButton accelerateBtn;
	public MultiTouchButton brakeBtn;
	public MultiTouchButton leanBackBtn;
	public MultiTouchButton leanFrontBtn;
	public MultiTouchButton bbBtn;
	public MultiTouchButton nohandBtn;
	public MultiTouchButton supermanBtn;
	public MultiTouchButton nothingBtn;
	public GameController gc;

	LEAN_CONTROL  						leanControl 			= LEAN_CONTROL.NONE;
	FORWARD_CONTROL						forwardControl			= FORWARD_CONTROL.NONE;
	/// <summary>
	/// Only the keyboard path reads this, so touch input keeps updating the states while it is
	/// true.
	/// </summary>
	bool								pauseControl;

	FIGURE_CONTROL						figureControl;

	/// <summary>
	/// Blocks only ACCELERATE: with Up held and pedaling disabled, the check falls through and
	/// gives BRAKE if Down is also held, otherwise NONE.
	/// </summary>
	private bool isPedalingDisabled;

	
	public void UpdateControls()
	{
		if (isKeyboardControlled) 
		{
			UpdateKeyboarbControls();
		} else 
		{
			UpdateTouchControls();
		}
	}

	private void UpdateKeyboarbControls()
	{
		
		// While paused nothing is written, so all three states keep their last values.
		if (!pauseControl) {
			if (Input.GetKey (KeyCode.LeftArrow)) {
				leanControl = LEAN_CONTROL.LEFT;
			} else if (Input.GetKey (KeyCode.RightArrow)) {
				leanControl = LEAN_CONTROL.RIGHT;	
			} else {
				leanControl = LEAN_CONTROL.NONE;
			}
			
			if (Input.GetKey (KeyCode.UpArrow) && !isPedalingDisabled) {
				forwardControl = FORWARD_CONTROL.ACCELERATE;
			} else if (Input.GetKey (KeyCode.DownArrow)) {
				forwardControl = FORWARD_CONTROL.BRAKE;	
			} else {
				forwardControl = FORWARD_CONTROL.NONE;
			}
			
			
			// Key order sets priority: with A and R both held, NOHANDS wins.
			if (Input.GetKey (KeyCode.A)) {
				figureControl = FIGURE_CONTROL.NOHANDS;
			} else if (Input.GetKey (KeyCode.Z)) {
				figureControl = FIGURE_CONTROL.SUPERMAN;	
			} else if (Input.GetKey (KeyCode.E)) {
				figureControl = FIGURE_CONTROL.NOTHING;	
			} else if (Input.GetKey (KeyCode.R)) {
				figureControl = FIGURE_CONTROL.THREESIX;	
			} else {
				figureControl = FIGURE_CONTROL.NONE;
			}
		}
	}
	private void UpdateTouchControls()
	{
		
		// With both lean buttons pressed the result is LEFT, because the back button is tested
		// first.
		if(leanBackBtn.state==MultiTouchButton.State.PRESSED)
		   {
			leanControl = LEAN_CONTROL.LEFT;
		} else if (leanFrontBtn.state==MultiTouchButton.State.PRESSED) {
			leanControl = LEAN_CONTROL.RIGHT;	
		} else {
			leanControl = LEAN_CONTROL.NONE;
		}
		
		if (accelerateBtn.state==MultiTouchButton.State.PRESSED && !isPedalingDisabled) {
			forwardControl = FORWARD_CONTROL.ACCELERATE;
		} else if (brakeBtn.state==MultiTouchButton.State.PRESSED) {
			forwardControl = FORWARD_CONTROL.BRAKE;	
		} else {
			forwardControl = FORWARD_CONTROL.NONE;
		}
		
		
		// Touch priority differs from the keyboard: THREESIX is tested first here but last there.
		if (bbBtn.state==MultiTouchButton.State.PRESSED) 
		{
			figureControl = FIGURE_CONTROL.THREESIX;
		} else if (nohandBtn.state==MultiTouchButton.State.PRESSED) {
			figureControl = FIGURE_CONTROL.NOHANDS;
		} else if (supermanBtn.state==MultiTouchButton.State.PRESSED) {
			figureControl = FIGURE_CONTROL.SUPERMAN;	
		} else if (nothingBtn.state==MultiTouchButton.State.PRESSED) {
			figureControl = FIGURE_CONTROL.NOTHING;	
		} else {
			figureControl = FIGURE_CONTROL.NONE;
		}
	}
	

	public LEAN_CONTROL getLeanControl()
	{
		return leanControl;
	}
	
	public FORWARD_CONTROL getForwardControl()
	{
		return forwardControl;
	}
	
	public bool getPauseControl()
	{
		return pauseControl;
	}
	
	public void setPauseControl(bool p)
	{
		pauseControl = p;
	}
	
	
	
	public FIGURE_CONTROL getFigureControl()
	{
		return figureControl;
	}

	public void setIsPedalingDisabled(bool _b)
	{
		isPedalingDisabled = _b;
	}
}
