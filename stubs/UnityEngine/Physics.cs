// Stand-in for the Unity engine's physics components: Rigidbody, RigidbodyConstraints,
// ConfigurableJoint with its limit and drive, Collider, SphereCollider, PhysicMaterial and
// Collision. No gravity and no contacts: Host.cs moves the bodies, and collisions and triggers are
// messages that the host sends.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public Vector3 centerOfMass;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// Changes the angular velocity by torque / mass over one physics step, held to
		/// maxAngularVelocity; frozen rotation axes take nothing.
		/// </summary>
		public void AddTorque(Vector3 torque)
		{
			angularVelocity = angularVelocity + torque / mass * Time.fixedDeltaTime;
			Freeze();
			angularVelocity = Vector3.ClampMagnitude(angularVelocity, maxAngularVelocity);
		}

		internal void Freeze()
		{
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
		}
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	public struct JointDrive
	{
		public float positionSpring;
		public float positionDamper;
		public float maximumForce;
	}

	public class ConfigurableJoint : Component
	{
		public Rigidbody connectedBody;
		public SoftJointLimit linearLimit;
		public JointDrive yDrive;
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial material;
	}

	public class SphereCollider : Collider { }

	/// <summary>What the host hands to OnCollisionEnter, OnCollisionStay and OnCollisionExit.</summary>
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}
}
