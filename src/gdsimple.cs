/*
 * Writes the number from CritV.ggmdbz onto the attached dfLabel each time the control is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class gdsimple : MonoBehaviour {
	public void OnControlShown () {
		RefreshD();
	}

	public void RefreshD()
	{
		int t = CritV.ggmdbz();
		this.GetComponent<dfLabel>().Text = t.ToString();
	}
}
