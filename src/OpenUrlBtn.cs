/*
 * Clicking passes url to Application.OpenURL.
 */
using UnityEngine;

public class OpenUrlBtn : MonoBehaviour
{
	public string url = string.Empty;
	void OnClick()
	{
		Application.OpenURL(url);
	}
}
