/*
 * Drives a rigidbody vehicle whose wheels are the Wheel2D components listed by Vehicle2DParts.
 * Start gathers the non-kinematic rigidbodies below it, applies angular-velocity and
 * centre-of-mass limits, and replaces maxSpeed with the SkillsManager value. SetTorque stores a
 * torque level, and each FixedUpdate pushes it to every wheel, caps speed while any wheel reports
 * contact, and samples x velocity for the speed readout. Lazily cached properties find the
 * rigidbody, the parts and a Service child that holds helper objects such as the centre-of-mass
 * marker.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Vehicle2D : MonoBehaviour{

	public float tiltPower;
	public float torque;
	public float maxSpeed = 13f;
	public float maxWheelsRotationSpeed = 40f;
	public float maxAngularVelocity = 2f;
	public Transform COM;

	private Rigidbody _physics;
	protected float _currentTorgue;

	private float _speed;

	protected Vehicle2DParts _parts;

	protected Rigidbody[] rigidbodys;

	private Transform _serviceTransfrom;
	
	private Vehicle2DModelStats _modelStats;

	public virtual void Awake(){
		
	}

	public virtual void Start () {

		List<Rigidbody> rigidbodys2D = new List<Rigidbody>();
		
		rigidbodys = transform.GetComponentsInChildren<Rigidbody>();
		
		// Kinematic bodies are dropped, leaving only the ones the physics engine moves.
		foreach(Rigidbody r in rigidbodys){
			if(!r.isKinematic)
			rigidbodys2D.Add(r);
        }
		
		rigidbodys = rigidbodys2D.ToArray();
		
		ApplayLimitations();
		// Runs after ApplayLimitations, so whatever maxSpeed the Inspector held is replaced here.
		setMaxSpeed(SkillsManager.getMaxSpeedMapping());



	}
	
	private float getMaxSpeed(){
	return maxSpeed;
	}
	
	private void setMaxSpeed(float _sf){
	maxSpeed = _sf;
	}	

	public virtual void FixedUpdate(){
		bool isColliding = false;
		foreach(Wheel2D w in parts.wheels){
			w.SetTorgue(_currentTorgue);

			if(w.getIsColliding()){
		
				isColliding = true;
		
			}
		}

		// The cap applies only while a wheel is in contact, so speed in the air is not clamped.
		if(isColliding){
		
			CalmSpeed();
		}
		
		// Signed x velocity, so moving backwards reads as negative.
		_speed = rigidbody.velocity.x;
	}

	public void SetTorque(float power){
		// Power scales the configured torque: power 0.5 with torque 40 stores 20, which reaches
		// the wheels on the next FixedUpdate.
		_currentTorgue = power * torque;
	}

	public void SetTilt(float power){
		rigidbody.AddTorque(Vector3.back * tiltPower * power);
	}

	public void CalmSpeed(){
		if(rigidbody.velocity.magnitude > getMaxSpeed()){
			// ClampMagnitude keeps the direction and shortens the length: velocity (15, 0, 0) with
			// maxSpeed 13 becomes (13, 0, 0).
			rigidbody.velocity = Vector3.ClampMagnitude(rigidbody.velocity, getMaxSpeed());
		}
	}

	public void StepOnBrake(){
		foreach(Wheel2D w in parts.wheels)
			w.Lock();
	}

	public void ReleaseWheels(){
		
		foreach(Wheel2D w in parts.wheels)
			w.Release();
		
	}
	
	public Rigidbody physics{
		get{
			if(_physics==null)
				_physics = this.gameObject.GetComponent<Rigidbody>();
			
			return _physics;
		}
	}

	public Vehicle2DModelStats modelStats{
		get{
			if(_modelStats == null)
				_modelStats = new Vehicle2DModelStats(this);

			return _modelStats;
		}
	}

	public float mass{
		get{return physics.mass;}
		set{physics.mass = value;}
	}
	
	public float drag{
		get{return physics.drag;}
		set{physics.drag = value;}
	}

	public float angularDrag{
		get{return physics.angularDrag;}
		set{physics.angularDrag = value;}
	}

	/// <summary>
	/// Only x and y map to the COM child's local position, and the setter keeps its z. A change
	/// reaches the rigidbody only when ApplayLimitations copies COM.localPosition.
	/// </summary>
	public Vector2 centerOfMass{
		get{return new Vector2(COM.transform.localPosition.x, COM.transform.localPosition.y);}
		set{
			Vector3 pos = COM.transform.localPosition;
			pos.x = value.x;
			pos.y = value.y;
			COM.transform.localPosition = pos;
		}
	}

	public Vehicle2DParts parts{
		get{
			if(_parts==null)
				_parts = this.GetComponent<Vehicle2DParts>();
			
			return _parts;
		}
	}

	/// <summary>
	/// Reuses a child named Service, or creates one at the vehicle's origin with unit scale.
	/// Vehicle2DModelStats skips objects parented directly to it.
	/// </summary>
	public Transform serviceTransfrom{
		get{
			if(_serviceTransfrom==null){
				_serviceTransfrom = transform.FindChild("Service");
				if(_serviceTransfrom==null){
					_serviceTransfrom = new GameObject("Service").GetComponent<Transform>();
					_serviceTransfrom.parent = this.gameObject.transform;
					_serviceTransfrom.localScale = Vector3.one;
					_serviceTransfrom.localPosition = Vector3.zero;
				}
			}
			return _serviceTransfrom;
		}
	}

	public bool serviceOjectRenderer{
		// The getter reads only the COM renderer, while the setter switches every renderer under
		// the service object.
		get{return COM.renderer.enabled;}
		set{
			Renderer[] renderers = serviceTransfrom.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in renderers){
				r.enabled = value;
			}
		}
	}

	public float currentTorgue{
		get{return _currentTorgue;}
	}

	public float speed{
		get{return _speed;}
	}

	protected virtual void ApplayLimitations(){
		physics.maxAngularVelocity = maxAngularVelocity;

		foreach(Wheel2D w in parts.wheels){
			w.physics.maxAngularVelocity = maxWheelsRotationSpeed;
		}

		physics.centerOfMass = COM.localPosition;
	}
}
