/*
 * Builds vehicles and wheels from Resources prefabs and picks unique names for them. Both vehicle
 * builders attach a hidden centre-of-mass marker under the vehicle's service object and point
 * Vehicle2D.COM at it. AddWheel chooses a free wheel name from the parts list, parents a
 * suspension prefab to the vehicle and connects it to the vehicle rigidbody. It then refreshes the
 * list so the next call sees the new wheel.
 */
using UnityEngine;

public class Vehicle2DConctructor : MonoBehaviour {

	public static void CreateVehicle2D(){
	
		string vehicleName = NewName;

		GameObject newVehicle = new GameObject(vehicleName);
		Rigidbody physics = newVehicle.AddComponent<Rigidbody>();
		newVehicle.AddComponent<Vehicle2D>();
		newVehicle.AddComponent<Vehicle2DParts>();

		Vehicle2D v = newVehicle.GetComponent<Vehicle2D>();

		GameObject com = Instantiate(Resources.Load("V2DObjects/COM")) as GameObject;
		com.transform.parent = v.serviceTransfrom;
		com.transform.localPosition = Vector3.zero;
		com.name = "CenterOfMass";

		com.renderer.enabled = false;

		v.COM = com.transform;

		// Freezing z position and x and y rotation keeps the body in the XY plane, turning only
		// about z.
		physics.constraints = RigidbodyConstraints.FreezePositionZ  | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	}

	public static void CreateVehicle2DFromPrefab(string prefab){
		
		// The prefab must carry a Vehicle2D; unlike CreateVehicle2D, this method sets no
		// constraints.
		GameObject newVehicle = Instantiate(Resources.Load(prefab)) as GameObject;
		newVehicle.name = NewName;

		Vehicle2D v = newVehicle.GetComponent<Vehicle2D>();

		GameObject com = Instantiate(Resources.Load("V2DObjects/COM")) as GameObject;
		com.transform.parent = v.serviceTransfrom;
		com.transform.localPosition = Vector3.zero;
		com.name = "CenterOfMass";

		com.renderer.enabled = false;
		
		v.COM = com.transform;


	}

	public static Transform CreateSuspensionLimitRenderer(){
		GameObject lr = Instantiate(Resources.Load("V2DObjects/SuspensionLmitRenderer")) as GameObject;
		return lr.transform;
	}
	public static void AddWheel(Vehicle2D vehicle){
		
		string wheelName = "Wheel";

		bool freeName = false;
		int n = 0;
		string name = wheelName;
		
		// Tries "Wheel", then "Wheel 1", "Wheel 2" and so on until parts.wheels has no match. The
		// check sees only wheels already in that list.
		while(!freeName){
			
			Wheel2D w = vehicle.parts.GetWheelByName(name);
			if(w!=null){
				n++;
				name = wheelName + " "+n;
			}
			else
				freeName = true;
			
		}
		
		
		GameObject wheel = Instantiate(Resources.Load("V2DObjects/SuspensionJoint")) as GameObject;
		
		wheel.transform.parent = vehicle.transform;
		wheel.transform.localPosition = Vector3.zero;
		wheel.transform.localScale = Vector3.one;
		wheel.transform.rotation = Quaternion.Euler(Vector3.zero);
		
		Suspension2D s = wheel.GetComponent<Suspension2D>();

		s.SetConnectedBody(vehicle.physics);
		s.connectedWheel.SetName(name);

		vehicle.parts.Refresh();
		
	}

	public static string NewName{
		get{
			string vehicleName = "New Vehicle";
			
			bool freeName = false;
			int n = 0;
			string name = vehicleName;
			
			// Uses the same numbering as wheel names but searches the whole scene with
			// GameObject.Find: if "New Vehicle" is taken, the result is "New Vehicle 1".
			while(!freeName){
				GameObject vehicle = GameObject.Find(name);
				if(vehicle!=null){
					n++;
					name = vehicleName + " "+n;
				}
				else
					freeName = true;
				
			}
			
			return name;
		}
	}

}
