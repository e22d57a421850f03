using UnityEngine;

/// <summary>
/// A wheel's suspension: a ConfigurableJoint that lets the wheel travel Stroke (twice Limit) along
/// the joint, with a spring and damper drive. limitRenderer marks the end of that travel.
/// </summary>
[RequireComponent (typeof(ConfigurableJoint))]
public class Suspension2D : MonoBehaviour {

	public Transform limitRenderer;

	private ConfigurableJoint _suspensionJoint;

	public ConfigurableJoint suspensionJoint{
		get{
			if(_suspensionJoint==null)
				_suspensionJoint = this.GetComponent<ConfigurableJoint>();

			return _suspensionJoint;
		}
	}

	public void SetConnectedBody(Rigidbody body){
		suspensionJoint.connectedBody = body;
		UpdateLimitRenderer();
	}

	/// <summary>
	/// The wheel whose joint is connected to this suspension's body.
	/// </summary>
	public Wheel2D connectedWheel{
		get{
			foreach(Wheel2D w in transform.root.GetComponentsInChildren<Wheel2D>()){
				if(w.wheelJoint.connectedBody == rigidbody)
					return w;
			}
			return null;
		}
	}

	public void SetName(string wheelName){
		name = wheelName + " Suspension";
	}

	/// <summary>
	/// Puts the marker Stroke above the suspension, held by the body it is joined to (else by its
	/// parent), so the suspension's travel closes the gap; it is made when missing.
	/// </summary>
	public void UpdateLimitRenderer(){
		if(limitRenderer==null)
			limitRenderer = Vehicle2DConctructor.CreateSuspensionLimitRenderer();

		limitRenderer.parent = suspensionJoint.connectedBody != null ? suspensionJoint.connectedBody.transform : transform.parent;
		limitRenderer.rotation = transform.rotation;
		limitRenderer.position = transform.position + transform.rotation * Vector3.up * Stroke;
	}

	public float Stroke{
		get{return Limit * 2;}
	}

	public float Limit{
		get{return suspensionJoint.linearLimit.limit;}
		set{
			SoftJointLimit l = suspensionJoint.linearLimit;
			l.limit = value;
			suspensionJoint.linearLimit = l;
			UpdateLimitRenderer();
		}
	}

	public float Spring{
		get{return suspensionJoint.yDrive.positionSpring;}
		set{
			JointDrive d = suspensionJoint.yDrive;
			d.positionSpring = value;
			suspensionJoint.yDrive = d;
		}
	}

	public float Damper{
		get{return suspensionJoint.yDrive.positionDamper;}
		set{
			JointDrive d = suspensionJoint.yDrive;
			d.positionDamper = value;
			suspensionJoint.yDrive = d;
		}
	}

	public float maximumForce{
		get{return suspensionJoint.yDrive.maximumForce;}
		set{
			JointDrive d = suspensionJoint.yDrive;
			d.maximumForce = value;
			suspensionJoint.yDrive = d;
		}
	}
}
