/*
 * Mirrors the map coverflow's selected level in the side panel. It copies that index's level and
 * lock sprites and sets the title from LevelsManager. It then shows either a pay panel or the
 * completion panel.
 */
using UnityEngine;

public class MapRightPanel : MonoBehaviour
{
	public SelectLocationOnMap mapLocator;
	public dfSprite tlImg;
	public dfSprite tlLock;
	public dfLabel title;

	public dfPanel payPanel;
	public dfButton payButton;

	public CompletionAndPlayPanel capPanel;

	void Start()
	{
		refreshPanel();
	}

	public void refreshPanel()
	{
		// This index reads levsprites and locksprites directly, so both arrays need an entry for
		// every coverflow item.
		int index = mapLocator.gameObject.GetComponent<dfCoverflow>().selectedIndex;
		tlImg.SpriteName = mapLocator.levsprites[index].SpriteName;
		tlImg.Opacity = mapLocator.levsprites[index].Opacity;

		tlLock.SpriteName = mapLocator.locksprites[index].SpriteName;
		tlLock.Opacity = mapLocator.locksprites[index].Opacity;
		tlLock.IsVisible = mapLocator.locksprites[index].IsVisible;

		setTitle(LevelsManager.getLevelName(index));

		// Locked state here comes from the lock sprite's visibility, which
		// SelectLocationOnMap.Refresh sets. For example, a price of 200 with a balance of 150
		// disables the button.
		if(mapLocator.locksprites[index].IsVisible)
		{
			payPanel.IsVisible = true;

			int levelPrice = LevelsManager.getLevelPrice(index);

			if(CritV.ggmdbz() >= levelPrice)
			{
				payButton.Enable();
				payButton.Text = "Pay $"+levelPrice.ToString()+" to unlock the event";
			}
			else
			{
				payButton.Disable();
				payButton.Text = "You need $"+levelPrice.ToString()+" to unlock the event";
			}

			capPanel.GetComponent<dfPanel>().IsVisible = false;
		}
		else
		{
			payPanel.IsVisible = false;

			capPanel.GetComponent<dfPanel>().IsVisible = true;
			capPanel.Refresh();
		}
	}

	public void setTitle(string t)
	{
		title.Text = t;
	}
}
