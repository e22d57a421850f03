/*
 * Adds a front or back tag to Suspension2D, FRONT by default; BikeParts sorts suspensions by it.
 */
using UnityEngine;

public class Suspension : Suspension2D {
	public SuspensionType type = SuspensionType.FRONT;
}
