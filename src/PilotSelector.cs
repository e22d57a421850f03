/*
 * Lists only unlocked pilot skins in a coverflow and applies the selected one. refresh activates
 * unlocked skins, disables getMore when all are unlocked, opens the clothes shop when none are,
 * and then rebuilds the list. Applying a skin sets PilotSkinsManager.pilotSkin and the renderer's
 * main texture.
 */
using UnityEngine;

public class PilotSelector : MonoBehaviour
{
	public dfButton getMoreBtn;
	public SkinnedMeshRenderer renderer;

	public PilotSkins[] pilotSkins;
	public dfPanel clothesShop;
	public TransformHider transformHider;

	public void OnIsVisibleChanged()
	{
		refresh();
	}

	public void refresh()
	{
		getMoreBtn.Enable();

		GetComponent<dfCoverflow>().OnEnable();
		
		//refresh skins
		bool aSkinIsON = false;
		for(int i=0; i<pilotSkins.Length; i++)
		{
			PilotSkins ps = pilotSkins[i];
			if(ps!=null)
			{
				if(PilotSkins.isUnlocked(ps.pilotSkin))
				{
					ps.enableGO();
					aSkinIsON = true;
				}
				else
				{
					ps.disableGO();
				}
			}
		}

		if(PilotSkins.isAllSkinUnlocked())
		{
			getMoreBtn.Disable();
		}

		// With no unlocked skin, the TransformHider's objects are hidden and the clothes shop is
		// shown.
		if(!aSkinIsON)
		{
			transformHider.hideMeThis(true);
			clothesShop.Show();
		}
		GetComponent<dfCoverflow>().OnEnable();

		dfCoverflow cf = GetComponent<dfCoverflow>();
		cf.getControls().Clear();
		for(int i=0; i<pilotSkins.Length; i++)
		{
			if(pilotSkins[i].gameObject.activeSelf)
			{
				cf.getControls().Add(pilotSkins[i].GetComponent<dfControl>());
			}
		}

		// The current selection is applied right after the rebuild, so the model matches the item
		// shown even without a selection change.
		if(GetComponent<dfCoverflow>().getControls().Count > 0)
		{
			OnSelectedIndexChanged(GetComponent<dfCoverflow>(),GetComponent<dfCoverflow>().selectedIndex);
		}
	}
	
	public void OnSelectedIndexChanged(dfCoverflow control, int index)
	{
		dfList<dfControl> items = control.getControls();
		if(items.Count>0)
		{
			PilotSkins ps = items[control.selectedIndex].GetComponent<PilotSkins>();
			PilotSkinsManager.pilotSkin = ps.pilotSkin;
			
			renderer.material.mainTexture = ps.pilotTexture;
		}
	}
}
