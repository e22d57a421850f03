/*
 * Finds the bike's front and back Suspension and Wheel among its child components during Awake and
 * exposes them as read-only properties. RegisterWheels can replace the wheel references later, for
 * example after wheels are swapped.
 */
using UnityEngine;

public class BikeParts : Vehicle2DParts {

	Suspension _backdSuspension;
	Suspension _forwardSuspension;


	Wheel _backWheel;
	Wheel _forwardWheel;

	public Suspension backdSuspension{
		get{ 
			return _backdSuspension;
		}
	}
	
	public Suspension forwardSuspension{
		get{ 
			return _forwardSuspension;
		}
	}
	public Wheel backWheel {
		get {
			return _backWheel;
		}	
	}
	public Wheel forwardWheel {
		get {
			return _forwardWheel;
		}	
	}
	
	/// <summary>
	/// If several children share a type, the last one found wins.
	/// </summary>
	void Awake () {
			// GetComponentsInChildren also searches this object itself. A part whose type is
			// neither FRONT nor BACK is skipped, and a slot with no match stays null.
			Suspension[] suspensions = gameObject.transform.GetComponentsInChildren<Suspension>();
			foreach(Suspension suspension in suspensions){
				if(suspension.type == SuspensionType.FRONT) {
					_forwardSuspension = suspension;
				}
				if (suspension.type == SuspensionType.BACK){
					_backdSuspension = suspension;
				}
			}
			
			Wheel [] wheels = gameObject.transform.GetComponentsInChildren<Wheel>();
			foreach(Wheel wheel in wheels){
				if(wheel.type == WheelType.FRONT) {
					_forwardWheel = wheel;
				}
				if (wheel.type == WheelType.BACK){
					_backWheel = wheel;
				}
			}
		}
	
	/// <summary>
	/// The forward wheel is the first argument even though the fields are set back-first, so the
	/// argument order matters to callers.
	/// </summary>
	public void RegisterWheels(Wheel forward, Wheel back){
		
		_backWheel = back;
		_forwardWheel = forward;
	}
}
