/*
 * Extends Wheel2D with ground tracking and a landing sound. Contacts with objects not tagged
 * "Bike" or "Player" set isColliding and record whether the spot allows respawn. The back wheel
 * adds up its time in the air. On landing after at least half a second, it runs a coroutine that
 * plays the suspension sound if compression changes by more than 85 within 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class Wheel : Wheel2D{

    public WheelType type = WheelType.FRONT;
	public GameObject source;
	public BikeSounds bs;

	public void SetUp(Suspension susp){
		// Parents the wheel to the suspension and puts it at the suspension's local origin.
		this.transform.parent = susp.transform;
		this.transform.localPosition = Vector3.zero;
	}
	
	void OnCollisionEnter(Collision c){

		if ( !(c.gameObject.tag == "Bike") && !(c.gameObject.tag == "Player") ) {
			isColliding = true;

			if( c.gameObject.tag != "NoRespawn"){
				isOkForRespawn = true;
			}else{
				isOkForRespawn = false;
			}
		}

		// The flag stops a second landing from starting an overlapping coroutine.
		if ( type == WheelType.BACK && !isSuspensionIEStarted &&  timeInTheAir>= 0.5f){
						StartCoroutine (suspensionCompressAction ());
				}

		// Any collision resets the airtime, even one with a "Bike" or "Player" object.
		timeInTheAir = 0;
	}

	float timeInTheAir = 0;
	void Update(){
		// Only the back wheel counts airtime, and only while it has no ground contact.
		if (type == WheelType.BACK && !isColliding) {
			timeInTheAir += Time.deltaTime;
		}
	}

	void OnCollisionExit(Collision c){

		if ( !(c.gameObject.tag == "Bike") && !(c.gameObject.tag == "Player") ) {
			isColliding = false;
		}
	}

	
	bool isSuspensionIEStarted = false;
	IEnumerator suspensionCompressAction() {
		isSuspensionIEStarted = true;
		int startingPercentage = suspensionCompressionPercentage;
		
		float t = 0;
		while(t < 0.2f) {
			if ( Mathf.Abs(suspensionCompressionPercentage - startingPercentage) > 85) {
				bs.PlaySuspensionSound();
				// Setting t past 0.2 ends the loop, so the sound plays at most once per landing.
				t = 1f;
			} else {
				t += Time.deltaTime;
			}
			
			yield return 0;
		}
		isSuspensionIEStarted = false;
		yield return 0;
	}
    public void init( string bikeID , string wheelModel ){}
}
