/*
 * Plays the suspension clip on the given source, replacing whatever clip it held.
 */
using UnityEngine;

public class BikeSounds : MonoBehaviour {

	public AudioSource source;
	public AudioClip suspensionSound;

	public void PlaySuspensionSound() {
		source.clip = suspensionSound;
		source.Play();
	}
}
