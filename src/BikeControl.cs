/*
 * Builds a bike on Vehicle2D. Start finds the suspension joints of the wheels named "ForwardWheel"
 * and "BackWheel" through BikeParts. Each physics step keeps the front fork at its starting offset
 * from the front suspension and aims the back fork at the back suspension.
 */
using UnityEngine;

[RequireComponent (typeof(BikeParts))]
public class BikeControl : Vehicle2D {

	public float force;

	public Transform Fork;
	Vector3 forkOffset;

	public Transform backFork;

	ConfigurableJoint forwardSuspension;
	ConfigurableJoint backSuspension;
	public GameObject source;
	public float accelerationFallOf = 0.3f;
	public float BackForkXModifayer = 160;
	// Use this for initialization
	public override void Start () {
		base.Start ();

		forwardSuspension = parts.GetWheelByName ("ForwardWheel").suspension.suspensionJoint;
		backSuspension = parts.GetWheelByName ("BackWheel").suspension.suspensionJoint;

		if (Fork != null) {
			// The offset is taken once while the bike is at rest, so later suspension travel
			// carries the fork along.
			forkOffset = Fork.localPosition - forwardSuspension.transform.localPosition;
		}
		
		this.rigidbody.centerOfMass = COM.localPosition;

	}

	void SetpOnGasForward() 
	{
		ReleaseWheels ();
	}

	void SetpOnGasBack() {
		ReleaseWheels ();
	}

	/// <summary>
	/// One tenth of force; for example, force 200 gives a minimum of 20.
	/// </summary>
	public float minTorgue{
		get{return force *0.1f;}
	}
	
	public float maxTorgue{
		get{return force;}
		set{force = value;}
	}
	

	
	public override void FixedUpdate(){
		// The base physics step runs first, so the forks follow suspension positions from this
		// step.
		base.FixedUpdate();
		
		if (Fork != null) {
			Fork.localPosition = forwardSuspension.transform.localPosition + forkOffset;
		}

		if (backFork != null) {
			backFork.LookAt (backSuspension.transform);
			Vector3 rot = backFork.transform.localRotation.eulerAngles;
			rot.z =0;
			// The same aim, X shift and 180-degree flip as BikeBackForkMod, done here in
			// FixedUpdate.
			rot.x += BackForkXModifayer;
			backFork.transform.localRotation = Quaternion.Euler (rot);
			backFork.Rotate(new Vector3(0,0,1),180);
		}

	}

	
}
