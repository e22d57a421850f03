/*
 * A selection change stores the level number in LevelsManager, shows only that index's location
 * sprite and refreshes the right panel. Refresh dims locked levels to 0.725 opacity and shows
 * their lock sprites, shows unlocked levels at full opacity, and then refreshes the panel.
 */
using UnityEngine;

public class SelectLocationOnMap : MonoBehaviour
{
	//Levels lock status handling
	public dfSprite[] levsprites;
	public dfSprite[] locksprites;

	public dfSprite[] locationsprites;

	public MapRightPanel rp;

	void OnSelectedIndexChanged(dfCoverflow control, int index)
	{
		LevelsManager.setLevelNumber(index);

		hideAllLocationSprites();
		// An index past the last location sprite leaves every location sprite hidden.
		if(index < locationsprites.Length)
		{
			locationsprites[index].Show();
		}
		rp.refreshPanel();
	}

	//HIDE LOCATION SPRITES
	void hideAllLocationSprites()
	{
		for(int i=0; i<locationsprites.Length; i++)
		{
			locationsprites[i].Hide();
		}
	}

	void OnIsVisibleChanged()
	{
		Refresh();
	}

	public void Refresh()
	{
		for(int i=0; i<levsprites.Length; i++)
		{
			if(!LevelsManager.isLevUnlocked(i))
			{
				levsprites[i].Opacity = 0.725f;
				locksprites[i].Show();
			}
			else
			{
				levsprites[i].Opacity = 1.0f;
				locksprites[i].Hide();
			}
		}
		rp.refreshPanel();
	}
}
