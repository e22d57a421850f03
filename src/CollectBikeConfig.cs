/*
 * Serializable settings for one collect challenge: spawn point, finish collider, four letter
 * objects, cash for each medal, scenery to hide, a full-ads flag and a title.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CollectBikeConfig{
	public Transform spawnPoint;
	public Collider finishLine;
	public Transform BLetter;
	public Transform ILetter;
	public Transform KLetter;
	public Transform ELetter;

	public CollectMedal goldMedal;
	public CollectMedal silverMedal;
	public CollectMedal bronzeMedal;
	public Transform[] toDisableParts;
	public bool isFullAds = false;
  public string challengeTitle = string.Empty;
} 

[Serializable]
public class CollectMedal{
	public int cash;
}
