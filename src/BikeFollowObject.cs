/*
 * Each physics step, moves this object to a point 1 unit right of and 1.4 units above the first
 * object tagged "Player", if there is one.
 */
using UnityEngine;

public class BikeFollowObject : MonoBehaviour {

	public Transform bikeOrPilot;

 
	void Start () {
	}
	
	void FixedUpdate () {
		GameObject obj = GameObject.FindGameObjectWithTag("Player");
		if(obj != null) {
			Vector3 p = obj.transform.position;
			p.y += 1.4f;
			p.x += 1;
			transform.position = p;
		}
	}
}
