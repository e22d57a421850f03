using System.Collections;
using UnityEngine;

/// <summary>
/// The pilot's fall: once until the respawn, the ragdoll goes up, the tricks in progress are
/// dropped, and after a short wait the bike goes back to the respawn point.
/// </summary>
public class fallHandler : MonoBehaviour {

	public GameController gc;
	public GameObject ragdollPrefab;
	public float respawnDelay = 1.5f;

	private bool isRogdollInstantiated = false;
	private GameObject ragdoll;

	public GameController getGC() {
		return gc;
	}

	public bool getIsRogdollInstantiated() {
		return isRogdollInstantiated;
	}

	public void handleFalling() {
		if(isRogdollInstantiated)
			return;

		isRogdollInstantiated = true;
		if(ragdollPrefab != null)
			ragdoll = Instantiate(ragdollPrefab, transform.position, transform.rotation) as GameObject;

		gc.GetComponent<Freestyle>().resetAllTricks();
		StartCoroutine(respawn());
	}

	IEnumerator respawn() {
		float t = 0;
		while(t < respawnDelay) {
			t += Time.deltaTime;
			yield return 0;
		}
		if(ragdoll != null)
			Destroy(ragdoll);

		gc.Respawn();
		isRogdollInstantiated = false;
	}
}
