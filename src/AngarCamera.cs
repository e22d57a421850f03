/*
 * Drives a follow camera around a target, with a handlebar-mounted view as one mode. FixedUpdate
 * computes an aim point a fixed offset from the target; LateUpdate then places the camera a set
 * depth behind that point, shifts it sideways by a speed-dependent, rate-limited offset and looks
 * at it. The two steps share the aim point in targetToFollow, so the fixed step must run before
 * the late step for the aim point to be current. Mode changes are saved to PlayerPrefs and applied
 * at once by running both steps.
 */
using UnityEngine;

public class AngarCamera : MonoBehaviour
{

	public enum CAMERA_MODE
	{
		DEFAULT,
		CLOSER,
		TOP_LEFT_FAR,
		HANDLE_BAR
	}

	public Transform target;
	public Transform handleBar;
	
	private int cameraMode;
	/// <summary>
	/// Mode stepping wraps at this count, so setNextMode and setPreviousMode cycle through values 0
	/// to 2 only.
	/// </summary>
	private int cameraModeCount = 3;
	private Vector3 targetToFollow;
	private Quaternion defaultOrientation;
	
	private float xPos;
	private float lastXOffset;

	void Start ()
	{
		// CLOSER is used when nothing is saved. The mode is stored as the enum's integer order.
		cameraMode = PlayerPrefs.GetInt ("CameraMode", (int)CAMERA_MODE.CLOSER);
			
		transform.Rotate (new Vector3 (13, 14, 0));
		// Captured after the tilt so that non-handlebar modes can restore this pose in
		// modeChanged.
		defaultOrientation = transform.rotation;
		
		modeChanged ();

		xPos = transform.position.x;

	}
	
	void FixedUpdate ()
	{
		callFixedUpdate ();
	}

	void LateUpdate ()
	{
		callLateUpdate ();
	}

	private void callFixedUpdate ()
	{
		if (target != null) {

			switch (cameraMode) {
			case (int)CAMERA_MODE.DEFAULT:
				// Each follow mode aims a fixed height and sideways distance from the target. For
				// example, CLOSER aims 0.29 up and 0.5 along x.
				Vector3 tmpPos = target.position;
				tmpPos.y += 0.45f;	
				tmpPos.x += 0.7f;
				targetToFollow = tmpPos;
				break;
			case (int)CAMERA_MODE.CLOSER:
				Vector3 tmpPos2 = target.position;
				tmpPos2.y += 0.29f;
				tmpPos2.x += 0.5f;
				targetToFollow = tmpPos2;
				break;
			case (int)CAMERA_MODE.TOP_LEFT_FAR:
				Vector3 tmpPos3 = target.position;
				tmpPos3.y += 0.20f;
				tmpPos3.x += 1.3f;
				targetToFollow = tmpPos3;
				break;
			case (int)CAMERA_MODE.HANDLE_BAR:
				break;
			}
		}
	}

	private void updatexOffset (float _cameraDistance, float _currentTargetSpeed, float _currentTargetSpeedSign)
	{

		float xOffset = 0f;
		float maxxOffset = -2f;
		
		if (cameraMode != (int)CAMERA_MODE.TOP_LEFT_FAR) {
			// Worked example: distance -3.12 and speed 4 moving right give 3.6 / -5.148 ≈ -0.70.
			// This lies inside the clamp range of -2 to 0.5, and CLOSER flips the result to 0.70.
			xOffset = (1.0f / (_cameraDistance * 1.65f)) * _currentTargetSpeed * 0.9f * _currentTargetSpeedSign;
			xOffset = Mathf.Clamp (xOffset, maxxOffset, -maxxOffset / 4);
			if (cameraMode == (int)CAMERA_MODE.CLOSER) {
				xOffset = -xOffset;
			}
			
			float deltaxOffset = Mathf.Abs (lastXOffset - xOffset);
			float speed = Mathf.Clamp01 (_currentTargetSpeed / 4f);
			// Limits how far the offset moves each frame to 2 × deltaTime × speed factor. At speed
			// 4 and deltaTime 0.02, the step is at most 0.04, and at zero speed the offset stays
			// where it was.
			if (deltaxOffset > 2f * Time.deltaTime * speed) {
				xOffset = lastXOffset + 2f * Time.deltaTime * speed * -Mathf.Sign (lastXOffset - xOffset);
			}
		}
		xPos = transform.position.x + xOffset;
		transform.position = new Vector3 (xPos, transform.position.y, transform.position.z);
		transform.LookAt (targetToFollow);
		
		lastXOffset = xOffset;
	}

	private void callLateUpdate ()
	{

		float cameraDistance = -3.12f;
		float currentTargetSpeed = 0f;
		float currentTargetSpeedSign = 0;
		
		if (target != null) {
			// Uses only x and y velocity, scaled by 3. The sign of x velocity sets which side the
			// offset swings to.
			currentTargetSpeed = 3 * Mathf.Sqrt (Mathf.Pow (target.rigidbody.velocity.x, 2) + Mathf.Pow (target.rigidbody.velocity.y, 2));
			currentTargetSpeedSign = Mathf.Sign (target.rigidbody.velocity.x);
		}

		switch (cameraMode) {
		case (int)CAMERA_MODE.DEFAULT:
			cameraDistance = -3.12f;
			transform.position = targetToFollow + new Vector3 (0, 0, cameraDistance);
			updatexOffset (cameraDistance, currentTargetSpeed, currentTargetSpeedSign);
			break;
		case (int)CAMERA_MODE.CLOSER:
			cameraDistance = -3.12f;
			transform.position = targetToFollow + new Vector3 (0, 0, cameraDistance);
			updatexOffset (cameraDistance, currentTargetSpeed, currentTargetSpeedSign);
			break;
		case (int)CAMERA_MODE.TOP_LEFT_FAR:
			cameraDistance = -4f;
			transform.position = targetToFollow + new Vector3 (0, 0, cameraDistance);
			updatexOffset (cameraDistance, currentTargetSpeed, currentTargetSpeedSign);
			break;
		case (int)CAMERA_MODE.HANDLE_BAR:
			transform.position = handleBar.position;
			transform.rotation = handleBar.rotation;
			// The handlebar pose is copied directly, with a fixed extra turn, and skips the offset
			// logic.
			transform.Rotate (new Vector3 (-13, 76, 0));
			break;
		}
	}
	
	public static float ClampAngle (float angle, float min, float max)
	{
		// Wraps by at most one turn before clamping. For example, 370 becomes 10 and -370 becomes
		// -10.
		if (angle < -360) {
			angle += 360;
		}
		if (angle > 360) {
			angle -= 360;
		}
		return Mathf.Clamp (angle, min, max);
	}
	
	private void modeChanged ()
	{
		PlayerPrefs.SetInt ("CameraMode", cameraMode);
		PlayerPrefs.Save ();

		// Runs both updates so the new mode takes effect at once; the handlebar view turns from
		// the handlebar in callLateUpdate.
		callFixedUpdate ();
		callLateUpdate ();
		
		if (cameraMode == (int)CAMERA_MODE.HANDLE_BAR) {
			// The handlebar view uses a smaller near clip plane than the other modes.
			GetComponent<Camera> ().nearClipPlane = 0.07f;
		} else {
			transform.rotation = defaultOrientation;
			GetComponent<Camera> ().nearClipPlane = 0.1f;
		}
	}

	public void setNextMode ()
	{
		cameraMode++;
		
		if (cameraMode == cameraModeCount) {
			cameraMode = (int)CAMERA_MODE.DEFAULT;
		}
		modeChanged ();
	}

	public void setPreviousMode ()
	{
		cameraMode--;
		
		if (cameraMode == -1) {
			cameraMode = cameraModeCount - 1;
		}
		modeChanged ();
	}
	
	public int getMode ()
	{
		return cameraMode;
	}

}
