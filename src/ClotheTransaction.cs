/*
 * Handles the pilot shop's OK click. It charges 50 and unlocks the selected pilot skin, or unlocks
 * it without charge while no pilot skin is unlocked. Then it refreshes the pilot selector, hides
 * the shop, reactivates the hidden objects and calls RefreshD on every gdsimple and gd.
 */
using UnityEngine;

public class ClotheTransaction : MonoBehaviour
{
	public dfCoverflow cf;
	public dfPanel shopPanel;
	public PilotSelector pilotSelector;
	public TransformHider th;
	public gdsimple[] gdss;
	public gd[] gds;

	void OnClick()
	{
		if(CritV.ggmdbz()>=50 || PilotSkins.isAllSkinLocked())
		{
			PilotSkins ps = cf.getControls()[cf.selectedIndex].GetComponent<PilotSkins>();

			if(!PilotSkins.isAllSkinLocked())
			{
				CritV.sgmdb(CritV.ggmdbz()-50);
			}
			PilotSkins.setUnlocked(ps.pilotSkin);
		}

		pilotSelector.refresh();

		shopPanel.Hide();
		th.hideMeThis(false);

		foreach(gdsimple c in gdss)
		{
			c.RefreshD();
		}
		foreach(gd c in gds)
		{
			c.RefreshD();
		}
	}
}
