/*
 * Turns player input into calls on the Vehicle2D on the same object. Lean is stored and applied
 * each physics step. Throttle passes through an EnergyManager check. Brake and release are sent
 * only when the braking state changes.
 */
using UnityEngine;

[RequireComponent (typeof(Vehicle2D))]
public class V2DInputController : MonoBehaviour
{
  float h;
  Vehicle2D _vehicle;
  public Wheel2D backWheel;
  public Wheel2D frontWheel;
  bool isBraking;

  public void SetLeanControl (float _lv)
  {
    h = _lv;
  }
  /// <summary>
  /// Power of zero or below is applied directly. Positive power is applied only while the back
  /// wheel touches something and the energy manager allows it, and that is the only case that
  /// returns true.
  /// </summary>
  public bool Accelerate (float _power, EnergyManager _em)
  {
    bool isPowered = _power > 0;

    if (!isPowered) {
      vehicle.SetTorque (_power);
      _em.CalledUpdate(false);
    } else if (backWheel.getIsColliding () ) {
      
      if (_em.CalledUpdate(isPowered)) {
          vehicle.SetTorque (_power);
          return true;
      } else {
          vehicle.SetTorque (0);
      }
      
    } else {
      vehicle.SetTorque (0);
      _em.CalledUpdate(false);
    }
    return false;
  }

  public void Brake ()
  {
    // The flag makes repeated Brake calls send StepOnBrake once, until UnBrake releases the
    // wheels.
    if (!isBraking) {
      vehicle.StepOnBrake ();
      isBraking = true;
    }
  }

  public void UnBrake ()
  {
    if (isBraking) {
      vehicle.ReleaseWheels (); 
      isBraking = false;
    }
  }
  
  /// <summary>
  /// A figure may start only while both wheels are off every surface.
  /// </summary>
  public bool CanStartFigure() {
      return !backWheel.getIsColliding () && !frontWheel.getIsColliding ();
  }
  
  void FixedUpdate ()
  {
    vehicle.SetTilt (h);
  }
  
  public Vehicle2D vehicle{
    get{
      // Fetched on first use and then cached; RequireComponent ensures a Vehicle2D is present.
      if(_vehicle == null){
        _vehicle = GetComponent<Vehicle2D>();
      }
      return _vehicle;
    }
  }
}
