/*
 * Each frame, aims the fork at the suspension and zeroes its local Z rotation so it turns only
 * about X and Y.
 */
using UnityEngine;

public class BikeBackFork : MonoBehaviour {
	public GameObject fork;
	public GameObject suspension;

	void Update () {
		fork.transform.LookAt (suspension.transform);
		Vector3 rot = fork.transform.localRotation.eulerAngles;
		rot.z = 0;
		fork.transform.localRotation = Quaternion.Euler (rot);
	}

}
