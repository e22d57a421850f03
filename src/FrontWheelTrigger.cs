/*
 * Routes front-wheel trigger contacts by collider tag to race start, finish, or Collect on the
 * controller's CollectBike.
 */
using UnityEngine;

public class FrontWheelTrigger : MonoBehaviour {
	public fallHandler fh;

	void OnTriggerEnter (Collider other){
		// Contacts are ignored once the ragdoll has been instantiated.
		if(fh.getIsRogdollInstantiated())
			return;
		switch(other.tag){
			case "startLine":
				fh.getGC().StartLineCrossed();
				break;
			case "finishLine":
				fh.getGC().FinishLineCrossed();
				break;
			case "B": case "I": case "K": case "E":
				fh.getGC().GetComponent<CollectBike>().Collect(other.tag);
				break;
			
		}

	}
}
