/*
 * A click stores this object in the static instance, so unlockLev works only after such a click.
 * unlockLev charges the selected level's price and unlocks the level when the CritV balance covers
 * it; for example, 300 with a price of 200 leaves 100. The displays refresh in every case.
 */
using UnityEngine;

public class unlLev : MonoBehaviour
{
	public SelectLocationOnMap mapLocator;

	public gd gdcontrol;
	public gdsimple gdsimplecontrol;

	public MapRightPanel rPanel;

	public static unlLev instance;

	void OnClick()
	{
		instance = this;
	}

	public static void unlockLev()
	{
		int lvlIndex = instance.mapLocator.gameObject.GetComponent<dfCoverflow>().selectedIndex;

		if(!LevelsManager.isLevUnlocked(lvlIndex))
		{			
			int price = LevelsManager.getLevelPrice(lvlIndex);
			int currentMoney = CritV.ggmdbz();
			
			if(currentMoney >= price)
			{
				currentMoney -= price;
				CritV.sgmdb(currentMoney);

				LevelsManager.unlockLev(lvlIndex);
			}
		}
		instance.gdcontrol.RefreshD();
		instance.gdsimplecontrol.RefreshD();
		instance.mapLocator.Refresh();
	}
}
