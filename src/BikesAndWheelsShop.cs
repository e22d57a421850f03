/*
 * Runs a coverflow shop for bike and wheel skins. Each refresh activates only the skins that are
 * not yet unlocked, rebuilds the coverflow's control list from the active ones, and sets the label
 * and buttons. While no bike skin is unlocked, it offers bikes only: wheels are hidden, the label
 * reads "Choose your bike" and there is no cancel button. Otherwise it offers both kinds and
 * prices the selected item through updateLabelAndBtns, which selection changes also call. Without
 * a dfCoverflow on this object, refresh does nothing.
 */
using UnityEngine;

public class BikesAndWheelsShop : MonoBehaviour
{
	public BikeSkins[] bikeSkins;
	public WheelSkin[] wheelSkins;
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
			for(int i=0; i<bikeSkins.Length; i++)
			{
				BikeSkins bs = bikeSkins[i];
				if(bs!=null)
				{
					// Unlocked skins are deactivated and locked ones activated, so only skins
					// still for sale stay active and get added to the coverflow below.
					if(BikeSkins.isUnlocked(bs.bikeSkin))
					{
						bs.disableGO();
					}
					else
					{
						bs.enableGO();
					}
				}
			}
			for(int i=0; i<wheelSkins.Length; i++)
			{
				WheelSkin ws = wheelSkins[i];
				if(ws!=null)
				{
					if(WheelSkin.isUnlocked(ws.wheelSkin))
					{
						ws.disableGO();
					}
					else
					{
						ws.enableGO();
					}
				}
			}

			// In this branch OK is shown without any price check, and no price appears in the
			// label.
			if(BikeSkins.isAllSkinLocked())
			{
				deactivateWheels();
				
				cf.getControls().Clear();
				addEnabledBikeSkinsToCV(cf);

				label.Text = "Choose your bike";
				
				cancelBtn.Hide();
				okBtn.Show();
				
				GetComponent<dfCoverflow>().OnEnable();
			}
			else
			{
				cf.getControls().Clear();
				addEnabledBikeSkinsToCV(cf);
				addEnabledWheelSkinsToCV(cf);
				
				GetComponent<dfCoverflow>().OnEnable();
				
				updateLabelAndBtns(cf);
			}
		}
	}
	
	public void deactivateWheels()
	{
		for(int i=0; i<wheelSkins.Length; i++)
		{
			WheelSkin ws = wheelSkins[i];
			if(ws!=null)
			{
				ws.disableGO();
			}
		}
	}
	public void activateWheels()
	{
		for(int i=0; i<wheelSkins.Length; i++)
		{
			WheelSkin ws = wheelSkins[i];
			if(ws!=null)
			{
				ws.enableGO();
			}
		}
	}
	
	public void deactivateBikes()
	{
		for(int i=0; i<bikeSkins.Length; i++)
		{
			BikeSkins bs = bikeSkins[i];
			if(bs!=null)
			{
				bs.disableGO();
			}
		}
	}

	/// <summary>
	/// The selected item costs 150 if it has a BikeSkins component, and 60 otherwise. OK and a buy
	/// label appear only when CritV.ggmdbz() is at least that price. For example, a balance of 100
	/// gives "Buy for 60$" on a wheel but hides OK on a bike. Cancel always shows, and an empty
	/// list leaves the label and OK unchanged.
	/// </summary>
	public void updateLabelAndBtns(dfCoverflow _cf)
	{
		dfList<dfControl> items = _cf.getControls();
		if(items.Count>0)
		{
			int price = 999;
			if(items[_cf.selectedIndex].GetComponent<BikeSkins>()!=null)
			{
				price = 150;
			}
			else
			{
				price = 60;
			}
			if(CritV.ggmdbz()>=price)
			{
				okBtn.Show();
				label.Text = "Buy for "+price.ToString()+"$";
			}
			else
			{
				okBtn.Hide();
				label.Text = "You don't have "+price.ToString()+"$...";
			}
		}
		cancelBtn.Show();
	}

	void OnSelectedIndexChanged(dfCoverflow control, int index)
	{
		// Skipped while no bike skin is unlocked, so the "Choose your bike" label and the shown OK
		// button set by refresh are not overwritten.
		if(!BikeSkins.isAllSkinLocked())
		{
			updateLabelAndBtns(control);
		}
	}

	/// <summary>
	/// Empty slots and inactive skins are skipped.
	/// </summary>
	public void addEnabledBikeSkinsToCV(dfCoverflow control)
	{
		for(int i=0; i<bikeSkins.Length; i++)
		{
			if(bikeSkins[i]!=null && bikeSkins[i].gameObject.activeSelf)
			{
				control.getControls().Add(bikeSkins[i].GetComponent<dfControl>());
			}
		}
	}

	public void addEnabledWheelSkinsToCV(dfCoverflow control)
	{
		for(int i=0; i<wheelSkins.Length; i++)
		{
			if(wheelSkins[i]!=null && wheelSkins[i].gameObject.activeSelf)
			{
				control.getControls().Add(wheelSkins[i].GetComponent<dfControl>());
			}
		}
	}
}
