/*
 * Chooses the pilot skin entry matching the shared static pilotSkin if that skin is unlocked,
 * otherwise the first unlocked entry in array order, and assigns its texture to the pilot
 * renderer's material.
 */
using UnityEngine;

public class PilotSkinsManager : MonoBehaviour {

	public SkinnedMeshRenderer pilotRenderer;
	public static PilotSkins.PILOT_SKIN pilotSkin;
	
	public void SetSkin(PilotSkins[] pilotSkins)
	{
		PilotSkins selectedSkin = null;
		for (int i = 0; i<pilotSkins.Length; i++) 
		{
			if(pilotSkins[i].pilotSkin==pilotSkin&&PilotSkins.isUnlocked(pilotSkin))
			{
				selectedSkin = pilotSkins[i]; 
				break;
			}
			
		}
		if(selectedSkin==null)
		{
			for (int i = 0; i<pilotSkins.Length; i++) 
			{
				if(PilotSkins.isUnlocked(pilotSkins[i].pilotSkin))
				{
					selectedSkin = pilotSkins[i]; 
					break;
				}
				
			}
		}
		pilotRenderer.material.mainTexture = selectedSkin.pilotTexture;
		
	}
}
