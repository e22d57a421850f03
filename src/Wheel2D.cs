/*
 * Wraps one wheel's rigidbody, joint and sphere collider, resolving each lazily, and reaches its
 * Suspension2D through the joint's connected body. Tenacity is the collider material's dynamic
 * friction. Awake records it as the default, Lock sets it to 1, and SetTorgue sets a fixed 0.07
 * when torque is zero. Collision callbacks track contact and respawn eligibility, which others
 * read through getIsColliding and getIsOkToRespawn, and ignore objects tagged Bike or Player.
 */
using UnityEngine;

[System.Serializable]
public class Wheel2D : MonoBehaviour {
	public bool IsHiddenInEdiitor;
	private PhysicMaterial _wheelMaterial;
	private Rigidbody _physics;

	private bool _IsOnBreak;
	public bool IsConnectedToEngine = true;

	private Collider _wheelCollider;
	private Suspension2D _suspension;
	private ConfigurableJoint _wheelJoint;

	private float defaultTenacity;

	protected bool isColliding;
	protected bool isOkForRespawn;

	void Awake(){
		suspension.UpdateLimitRenderer();
		defaultTenacity = wheelMaterial.dynamicFriction;
	}

	void Start () {
		Release();
	}

	void OnCollisionExit(Collision c){
	
		// One flag covers all contacts, so leaving any collider that is not ignored clears it
		// until the next OnCollisionStay from a remaining contact sets it again.
		if(c.gameObject.tag != "Bike" && c.gameObject.tag != "Player")
			isColliding = false;

	
	}

	void OnCollisionStay(Collision c){
	
		if(c.gameObject.tag != "Bike" && c.gameObject.tag != "Player"){
		
			isColliding = true;

			if(c.gameObject.tag != "NoRespawn")
				isOkForRespawn = true;
			else
				isOkForRespawn = false;
		
		}
	
	}

	public bool getIsOkToRespawn(){
		return isOkForRespawn;
	}

	public void SetTorgue(float torque){
		// A braked or disconnected wheel gets neither torque nor a friction change, so the
		// friction of 1 set by Lock holds.
		if(IsConnectedToEngine && !IsOnBreak){
			
			if(torque!=0f)
				tenacity = defaultTenacity;
			else
				tenacity = 0.07f;

			physics.AddTorque(Vector3.back * torque);
		}
	}

	public bool getIsColliding(){
		return isColliding;
	}

	public void Lock(){
		physics.constraints = RigidbodyConstraints.FreezeRotationZ;
		tenacity = 1f;
		_IsOnBreak = true;
	}

	public void Release(){
		physics.constraints = RigidbodyConstraints.None;
		tenacity = defaultTenacity;
		_IsOnBreak = false;
	}

	public void SetName(string wheelName){
		if(!name.Equals(wheelName))
			name = wheelName;

		suspension.SetName(wheelName);
	}

	public void Remove(){
		Destroy(suspension.gameObject);
	}
	
	public void RemoveInEditor(){
		DestroyImmediate(suspension.limitRenderer.gameObject);
		DestroyImmediate(suspension.gameObject);
	}

	public Vector3 pos{
		get{return suspension.transform.localPosition;}
		set{suspension.transform.localPosition = value;}
	}

	public float tenacity{
		get{return wheelMaterial.dynamicFriction;}
		set{
			wheelMaterial.dynamicFriction = value;
			// Assigning the material back makes the collider use the edited values.
			wheelCollider.material = wheelMaterial;
		}
	}

	public float mass{
		get{return physics.mass;}
		set{physics.mass = value;}
	}

	public float size{
		get{return suspension.transform.localScale.x;}
		// Scales the suspension object uniformly; the getter reads x only.
		set{suspension.transform.localScale = new Vector3(value,value,value);}
	}
	public PhysicMaterial wheelMaterial{
		get{
			if(_wheelMaterial==null){
				if(wheelCollider.material!=null)
					_wheelMaterial = wheelCollider.material;
				else{
					_wheelMaterial = new PhysicMaterial();
					wheelCollider.material = _wheelMaterial;
				}
			}
			return _wheelMaterial;
			
		}
	}

	public Suspension2D suspension{
		get{
			if(_suspension==null)
				_suspension = wheelJoint.connectedBody.gameObject.GetComponent<Suspension2D>();
			
			return _suspension;
		}
	}

	public Rigidbody physics{
		get{
			if(_physics==null)
				_physics = this.gameObject.GetComponent<Rigidbody>();
			
			return _physics;
		}
	}

	public ConfigurableJoint wheelJoint{
		get{
			if(_wheelJoint==null)
				_wheelJoint = this.GetComponent<ConfigurableJoint>();
			
			return _wheelJoint;
		}
	}

	public Vector3 suspensionRotation{
		get{return suspension.transform.eulerAngles;}
		set{suspension.transform.rotation = Quaternion.Euler(value);}
	}

	public float angularSpeed{
		get{return physics.angularVelocity.z;}
	}

	public Collider wheelCollider{
		get{
			if(_wheelCollider==null)
				_wheelCollider = this.gameObject.transform.GetComponentInChildren<SphereCollider>();
			
			return _wheelCollider;
		}
	}

	public float suspensionCompressionDistance{
		get{
			// Stroke minus the current gap between the suspension and the limit marker, so the
			// value grows as the two move closer.
			return suspension.Stroke - Vector3.Distance(suspension.transform.position, suspension.limitRenderer.position);
		}
	}

	public int suspensionCompressionPercentage{
		get{
			// Divides by twice Limit rather than by Stroke: distance 0.3 with Limit 0.5 gives 30,
			// which is then rounded up and clamped to 0..100.
			float compressionPercent = suspensionCompressionDistance * 100 / (suspension.Limit * 2);
			return Mathf.Clamp(Mathf.CeilToInt(compressionPercent), 0, 100);
		}
	}

	public bool IsOnBreak{
		get{return _IsOnBreak;}
	}

}
