/*
 * Keeps the fork at the local offset from the suspension that it had at Start, so every frame it
 * follows the suspension's travel.
 */
using UnityEngine;

public class BikeFork : MonoBehaviour {
	public  GameObject fork;
	public GameObject suspension;
	Vector3 forkOffset;

	void Start() {
		forkOffset = fork.transform.localPosition - suspension.transform.localPosition;
	}

	void Update () {

	
		fork.transform.localPosition = suspension.transform.localPosition + forkOffset;

	}
}
