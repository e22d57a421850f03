/*
 * Sets the height to width / 2.05 on visibility or size changes; for example, a width of 410 gives
 * a height of 200.
 */
using UnityEngine;

public class MapResize : MonoBehaviour
{
	void OnIsVisibleChanged()
	{
		dfPanel p = GetComponent<dfPanel>();
		
		float ratio = 2.05f;
		
		p.Height = p.Width/ratio;
	}

	void OnSizeChanged()
	{
		dfPanel p = GetComponent<dfPanel>();
		
		float ratio = 2.05f;
		
		p.Height = p.Width/ratio;
	}
}
