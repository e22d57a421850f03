/*
 * Each frame, if a back fork is set, aims it at the suspension, removes its local Z roll, adds
 * BackForkXModifayer degrees about X, then turns it 180 degrees about its own Z axis.
 */
using UnityEngine;

public class BikeBackForkMod : MonoBehaviour {
	public Transform backFork;
	public GameObject suspension;
	public float BackForkXModifayer = 160;
	void Update () {

		if (backFork != null) {
			backFork.LookAt (suspension.transform);
			Vector3 rot = backFork.transform.localRotation.eulerAngles;
			rot.z =0;
			rot.x += BackForkXModifayer;
			backFork.transform.localRotation = Quaternion.Euler (rot);
			backFork.Rotate(new Vector3(0,0,1),180);
		}
	}

}
