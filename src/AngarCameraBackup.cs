/*
 * Follows a target from a few preset viewpoints and remembers the chosen one in PlayerPrefs under
 * "CameraMode". FixedUpdate picks a look-at point near the target for the current mode. LateUpdate
 * places the camera at a fixed depth behind that point and shifts it sideways by an amount that
 * grows with the target's speed, eased from frame to frame. In HANDLE_BAR mode the camera copies
 * the handleBar pose instead. Mode changes go through modeChanged, which saves the mode and runs
 * both updates at once so the camera jumps straight to the new view.
 */
using UnityEngine;

//angar camera
public class AngarCameraBackup : MonoBehaviour {
	public Transform target;
	public Transform handleBar;
	public enum CAMERA_MODE {DEFAULT = 0, CLOSER = 1, TOP_LEFT_FAR = 2, HANDLE_BAR = 3};
	/// <summary>
	/// Kept as an int and compared with CAMERA_MODE casts, because that is the form PlayerPrefs
	/// stores.
	/// </summary>
	int cameraMode = (int)CAMERA_MODE.CLOSER;
	/// <summary>
	/// setNextMode and setPreviousMode wrap at this count, so stepping on from TOP_LEFT_FAR (2)
	/// goes back to DEFAULT (0).
	/// </summary>
	int cameraModeCount = 3;

	Vector3 targetToFollow;
	Quaternion defaultOrientation;
	// Use this for initialization
	void Start () {
		cameraMode = PlayerPrefs.GetInt("CameraMode", (int) CAMERA_MODE.CLOSER);
		// The tilted start rotation is stored below, and modeChanged restores it whenever a
		// non-handlebar mode is chosen.
		transform.Rotate(new Vector3(13f, 14f, 0f));
		defaultOrientation = transform.rotation;
		modeChanged();
		xPos = transform.position.x;


	}

	void FixedUpdate() {
		callFixedUpdate();
	}

	void LateUpdate() {

		callLateUpdate();

	}

	void callFixedUpdate() {

		if(target != null) {
			// Each case offsets the target by a different height and right shift; HANDLE_BAR
			// leaves targetToFollow as it was.
			switch(cameraMode) {
			case (int)CAMERA_MODE.DEFAULT:
				Vector3 t = target.position;
				t.y += 0.4f;
				t.x += 1f;
				
				targetToFollow = t;

				break;
			case (int)CAMERA_MODE.CLOSER:
				
				Vector3 t2 = target.position;
				t2.y += 0.22f;
				t2.x += 0.5f;
				targetToFollow = t2;

				break;
			case (int)CAMERA_MODE.TOP_LEFT_FAR:
				
				Vector3 to = target.position;
				to.y += 0.2f;
				to.x += 1.3f;

				targetToFollow = to;
				break;
			case (int)CAMERA_MODE.HANDLE_BAR:
				
				break;
			}
		}
	}

	void updatexOffset(float _cameraDistance, float _currentTargetSpeed, float _currentTargetSpeedSign) {
		float xOffset = 0;

		// Worked example for CLOSER: z = -2.9 and speed 6 give 1/(-4.35)*6*0.9 ≈ -1.24. Because
		// the distance is negative and the speed is never negative, the result is zero or below.
		xOffset = 1 / (_cameraDistance * 1.5f) * _currentTargetSpeed * 0.9f;
		float maxSpeedOffset = 2.3f;
		if(cameraMode == (int)CAMERA_MODE.CLOSER) {
			maxSpeedOffset = 1.5f;
		}
		// The range is [-max/4, max], so the CLOSER case above clamps to -0.375.
		xOffset = Mathf.Clamp(xOffset, -maxSpeedOffset/4f, maxSpeedOffset);
		

		Debug.Log(xOffset);
		float off = Mathf.Abs(lastXOffset - xOffset);
		float myDet = Mathf.Clamp01(_currentTargetSpeed / 4f);
		// Limits the change to 2*deltaTime*myDet per call. From last 0 toward -0.375 with dt 0.02
		// and myDet 1, the offset moves only to -0.04, and at zero speed it cannot move at all.
		if(off > 2 * Time.deltaTime * myDet) {
			xOffset = (lastXOffset + 2 * Time.deltaTime * myDet * -Mathf.Sign(lastXOffset - xOffset));
		}
		
		
		// callLateUpdate has just put the camera at targetToFollow plus depth, so the offset is
		// applied relative to the target's x.
		xPos = transform.position.x + xOffset;	
		transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
		transform.LookAt(targetToFollow);
		lastXOffset = xOffset;
	}
	
	float xPos;
	float lastXOffset = 0;
	void callLateUpdate() {

		float z = -2.9f;
		float speed = 0;
		float sign = 0;
		if(target != null) {
			// Speed is three times the length of the target's velocity in the XY plane; it
			// requires a Rigidbody on the target.
			speed = 3 * Mathf.Sqrt(Mathf.Pow(target.rigidbody.velocity.x, 2) + Mathf.Pow(target.rigidbody.velocity.y, 2));
			sign = Mathf.Sign(target.rigidbody.velocity.x);
		}
		
		switch(cameraMode) {
		case (int)CAMERA_MODE.DEFAULT:
			z = -4.2f;
			transform.position = targetToFollow + new Vector3(0, 0, z);
			updatexOffset(z, speed, sign);
			break;
		case (int)CAMERA_MODE.CLOSER:
			z = -2.9f;
			transform.position = targetToFollow + new Vector3(0, 0, z);
			updatexOffset(z, speed, sign);
			break;
		case (int)CAMERA_MODE.TOP_LEFT_FAR:
			z = -6.2f;
			transform.position = targetToFollow + new Vector3(0, 0, z);
			updatexOffset(z, speed, sign);
			break;
		case (int)CAMERA_MODE.HANDLE_BAR:
			transform.position = handleBar.position;
			transform.rotation = handleBar.rotation;
			// The camera takes the handlebar pose and is then turned by a fixed local rotation so
			// it looks ahead.
			transform.Rotate(new Vector3(-13f, 76f, 0f));
			break;
		}

	}

	public static float ClampAngle(float angle, float min, float max) {
		// Brings the angle back by one turn if it lies beyond ±360, then clamps it. For example,
		// 370 with limits ±90 becomes 10.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp(angle, min, max);
	}

    void modeChanged() {
		

		PlayerPrefs.SetInt("CameraMode", cameraMode);
		PlayerPrefs.Save();

		// Running both updates here moves the camera to the new mode's pose without waiting for
		// the next frame.
		callFixedUpdate();
		callLateUpdate();

		//rotate camera
		if(cameraMode == (int)CAMERA_MODE.HANDLE_BAR) {
			// callLateUpdate turns the view from the handlebar each frame. The smaller near plane
			// keeps close geometry visible.
			GetComponent<Camera>().nearClipPlane = 0.07f;
		} else {
			transform.rotation = defaultOrientation;
			GetComponent<Camera>().nearClipPlane = 0.3f;
		}

	
    }

    public void setNextMode() {

        cameraMode++;
        if (cameraMode == cameraModeCount) {
            cameraMode = (int)CAMERA_MODE.DEFAULT;
        }
		modeChanged();

    }
	
	public void setPreviousMode() {
		cameraMode--;
		if(cameraMode == -1) {
			cameraMode = cameraModeCount - 1;
		}
		modeChanged();
	}
	
	public int getMode() {
		return cameraMode;
	}

}
