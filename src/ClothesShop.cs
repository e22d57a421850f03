/*
 * Pilot-skin version of the shop. Each refresh activates only locked pilot skins and rebuilds the
 * coverflow list from the active ones. With no skin unlocked, cancel hides and the label asks for
 * a choice. Otherwise cancel shows, and OK with "Buy for 50$" appears only when CritV.ggmdbz() is
 * at least 50.
 */
using UnityEngine;

public class ClothesShop : MonoBehaviour
{
	public PilotSkins[] pilotSkins;
	public dfLabel label;
	public dfButton okBtn;
	public dfButton cancelBtn;
	public TransformHider th;
	
	public void OnEnable()
	{
		refresh();
		th.hideMeThis(true);
	}
	
	void OnIsVisibleChanged(dfControl control, bool isV)
	{
		th.hideMeThis(isV);
		refresh();
	}
	
	public void refresh()
	{
		dfCoverflow cf = GetComponent<dfCoverflow>();
		if(cf!=null)
		{
			GetComponent<dfCoverflow>().OnEnable();
			
			//refresh skins
			for(int i=0; i<pilotSkins.Length; i++)
			{
				PilotSkins ps = pilotSkins[i];
				if(ps!=null)
				{
					if(PilotSkins.isUnlocked(ps.pilotSkin))
					{
						ps.disableGO();
					}
					else
					{
						ps.enableGO();
					}
				}
			}

			if(PilotSkins.isAllSkinLocked())
			{
				cancelBtn.Hide();
				label.Text = "Choose your pilot";
			}
			else
			{
				cancelBtn.Show();
				if(CritV.ggmdbz()>=50)
				{
					okBtn.Show();
					label.Text = "Buy for 50$";
				}
				else
				{
					okBtn.Hide();
					label.Text = "You don't have 50$...";
				}
			}

			cf.getControls().Clear();
			for(int i=0; i<pilotSkins.Length; i++)
			{
				if(pilotSkins[i].gameObject.activeSelf)
				{
					cf.getControls().Add(pilotSkins[i].GetComponent<dfControl>());
				}
			}

			GetComponent<dfCoverflow>().OnEnable();
		}
	}
}
