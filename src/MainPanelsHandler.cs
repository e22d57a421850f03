using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blocks the main panels while a popup shows, and gives back those that were enabled.
/// </summary>
public class MainPanelsHandler : MonoBehaviour {

	public dfControl[] panels;

	private List<dfControl> enabledPanels = new List<dfControl>();

	public void DisablePanels() {
		foreach(dfControl p in panels)
		{
			if(p.IsEnabled)
			{
				enabledPanels.Add(p);
				p.Disable();
			}
		}
	}

	public void EnableEnabledPanels() {
		foreach(dfControl p in enabledPanels)
		{
			p.Enable();
		}
		enabledPanels.Clear();
	}
}
