using UnityEngine;

/// <summary>
/// Switches scene objects opposite to a GUI panel so they do not render over it.
/// </summary>
public class TransformHider : MonoBehaviour
{
	public GameObject[] objectsToHide;

	/// <summary>
	/// Objects are hidden while the panel shows and come back when it hides.
	/// </summary>
	void OnIsVisibleChanged(dfControl control, bool value)
	{
		foreach(GameObject go in objectsToHide)
		{
			go.SetActive(!value);
		}
	}

	/// <summary>
	/// Inverted: passing true deactivates the objects.
	/// </summary>
	public void hideMeThis(bool value)
	{
		foreach(GameObject go in objectsToHide)
		{
			go.SetActive(!value);
		}
	}
}
