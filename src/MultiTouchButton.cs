using UnityEngine;

/// <summary>
/// A touch button that stays PRESSED from the press until the release, so several can be held at
/// once.
/// </summary>
public class MultiTouchButton : MonoBehaviour {

	public enum State
	{
		RELEASED,
		PRESSED
	}

	public State state = State.RELEASED;

	void OnMouseDown() {
		state = State.PRESSED;
	}

	void OnMouseUp() {
		state = State.RELEASED;
	}
}
