/*
 * Component with an empty Start, so attaching it adds no behaviour.
 */
using UnityEngine;

public class dbg : MonoBehaviour {

	void Start () {
	}
}
