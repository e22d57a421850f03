using UnityEngine;

/// <summary>
/// The bikes and wheels shop's OK button: buys the selected bike skin (150, the first one free) or
/// wheel skin (60).
/// </summary>
public class BikesAndWheelsTransaction : MonoBehaviour
{
	public dfCoverflow cf;
	public dfPanel shopPanel;
	public WheelSelector wheelSelector;
	public TransformHider th;
	public gdsimple[] gdss;
	public gd[] gds;

	void OnClick()
	{
		dfControl item = cf.getControls()[cf.selectedIndex];
		BikeSkins bs = item.GetComponent<BikeSkins>();
		if(bs != null)
		{
			if(BikeSkins.isAllSkinLocked())
			{
				BikeSkins.setUnlocked(bs.bikeSkin);
			}
			else if(CritV.ggmdbz()>=150)
			{
				CritV.sgmdb(CritV.ggmdbz()-150);
				BikeSkins.setUnlocked(bs.bikeSkin);
			}
		}
		else if(CritV.ggmdbz()>=60)
		{
			CritV.sgmdb(CritV.ggmdbz()-60);
			WheelSkin.setUnlocked(item.GetComponent<WheelSkin>().wheelSkin);
		}

		wheelSelector.refresh();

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
