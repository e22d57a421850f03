/*
 * OK adds 50 to the CritV balance and refreshes every gd and gdsimple only while key 333 does not
 * read 34. Key 333 is then set to 34, so later clicks only re-enable the panels and hide this one.
 */
using UnityEngine;

public class FBLikeBonusResult : MonoBehaviour
{
	public MainPanelsHandler mainPanelsHandler;

	public gd[] gds;
	public gdsimple[] gdsimples;
	
	public void OK_Click()
	{
		if(PPEnc.getSPPI(333,0) != 34)
		{
			int cMoney = CritV.ggmdbz();
			cMoney += 50;
			CritV.sgmdb(cMoney);

			for(int i=0; i<gds.Length; i++)
			{
				gds[i].RefreshD();
			}
			for(int i=0; i<gdsimples.Length; i++)
			{
				gdsimples[i].RefreshD();
			}

			PPEnc.setSPPI(333,34);
		}
		mainPanelsHandler.EnableEnabledPanels();
		GetComponent<dfPanel>().Hide();
	}
}
