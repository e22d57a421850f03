/*
 * Triggers a fall when a non-trigger collider tagged neither Bike nor wheel enters this trigger.
 */
using UnityEngine;

public class piloteCollisions : MonoBehaviour {

	public fallHandler killPilotScriptObject;
	
	void OnTriggerEnter(Collider other) {
		
		if(!other.isTrigger)
		{
			if(other.tag != "Bike" && other.tag != "wheel")
			{
				killPilotScriptObject.handleFalling();
			}
		}
	}
}
