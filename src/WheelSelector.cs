/*
 * Wheel version of the selector. refresh activates unlocked wheel skins only, rebuilds the
 * coverflow from the active ones and applies the selection. Applying a skin sets
 * WheelSkinsManager.wheelSkin and puts its texture on both the front and back wheel renderers.
 */
using UnityEngine;

public class WheelSelector : MonoBehaviour
{
	public dfButton getMoreBtn;
	public MeshRenderer wheelRendererf;
	public MeshRenderer wheelRendererb;
	
	public WheelSkin[] wheelSkins;
	public dfPanel bikeAndWheelsShop;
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
		for(int i=0; i<wheelSkins.Length; i++)
		{
			WheelSkin ws = wheelSkins[i];
			if(ws!=null)
			{
				if(WheelSkin.isUnlocked(ws.wheelSkin))
				{
					ws.enableGO();
					aSkinIsON = true;
				}
				else
				{
					ws.disableGO();
				}
			}
		}
		
		// getMore stays enabled while any bike skin or wheel skin is still locked.
		if(BikeSkins.isAllSkinUnlocked() && WheelSkin.isAllSkinUnlocked())
		{
			getMoreBtn.Disable();
		}
		
		// With no wheel unlocked, the TransformHider's objects are hidden and the bike and wheel
		// shop is shown.
		if(!aSkinIsON)
		{
			transformHider.hideMeThis(true);
			bikeAndWheelsShop.Show();
		}
		GetComponent<dfCoverflow>().OnEnable();
		
		dfCoverflow cf = GetComponent<dfCoverflow>();
		cf.getControls().Clear();
		for(int i=0; i<wheelSkins.Length; i++)
		{
			if(wheelSkins[i]!=null && wheelSkins[i].gameObject.activeSelf)
			{
				cf.getControls().Add(wheelSkins[i].GetComponent<dfControl>());
			}
		}
		
		// Applying the current selection right after the rebuild keeps both renderers matched to
		// the item shown. An empty list leaves them unchanged.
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
			WheelSkin ws = items[control.selectedIndex].GetComponent<WheelSkin>();
			WheelSkinsManager.wheelSkin = ws.wheelSkin;
			
			wheelRendererb.material.mainTexture = ws.wheelTexture;
			wheelRendererf.material.mainTexture = ws.wheelTexture;
		}
	}
}
