/*
 * Holds the vehicle's Wheel2D list. Refresh rebuilds it from active children, and GetWheelByName
 * returns the first wheel whose name matches, or null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Vehicle2DParts : MonoBehaviour {

	public List<Wheel2D> wheels = new List<Wheel2D>();

	public void Refresh(){
		Component[] wheel = transform.GetComponentsInChildren(typeof(Wheel2D));
		wheels.Clear();
		foreach(Object w in wheel){
			wheels.Add(w as Wheel2D);
		}
	}

	public Wheel2D GetWheelByName(string name){
		foreach(Wheel2D w in wheels){
			if(w.name == name)
			return w;
		}
		return null;
	}
}
