/*
 * Clicking reactivates the TransformHider's objects.
 */
using UnityEngine;

public class CancelTransaction : MonoBehaviour
{
	public TransformHider th;

	void OnClick()
	{
		th.hideMeThis(false);
	}
}
