/*
 * Holds one wheel skin in a static field, shared by all instances and scripts.
 */
using UnityEngine;

public class WheelSkinsManager : MonoBehaviour {

	public static WheelSkin.WHEEL_SKIN wheelSkin;
}
