/*
 * Picks the skin entry matching the shared static bikeSkin if that skin is unlocked, else the
 * first unlocked entry in array order, and puts its frame and back textures on two renderers'
 * materials.
 */
using UnityEngine;

public class BikeSkinManager : MonoBehaviour {

	public MeshRenderer frameRenderer;
	public MeshRenderer triangleRenderer;
	public static BikeSkins.BIKE_SKIN bikeSkin;


	public void SetSkin(BikeSkins[] bikeSkins)
	{
		BikeSkins selectedSkin = null;
		for (int i = 0; i<bikeSkins.Length; i++) 
		{
			if(bikeSkins[i].bikeSkin==bikeSkin&&BikeSkins.isUnlocked(bikeSkin))
			{
				selectedSkin = bikeSkins[i]; 
				break;
			}
			
		}
		// Reached when the static choice is locked or has no entry in the array.
		if(selectedSkin==null)
		{
			for (int i = 0; i<bikeSkins.Length; i++) 
			{
				if(BikeSkins.isUnlocked(bikeSkins[i].bikeSkin))
				{
					selectedSkin = bikeSkins[i]; 
					break;
				}
				
			}
		}
		frameRenderer.material.mainTexture = selectedSkin.bikeFrameTexture;
		triangleRenderer.material.mainTexture = selectedSkin.bikeBackTexture;
		
	}







}
