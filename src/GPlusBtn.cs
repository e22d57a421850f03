/*
 * Clicking starts an Android share intent with fixed text, shareTexture and the target package
 * named in the call.
 */
using UnityEngine;

public class GPlusBtn : MonoBehaviour
{
	public Texture2D shareTexture;

	void OnClick()
	{
		AndroidSocialGate.StartShareIntent ("MTB Downhill Challenges", "I'm playing MTB Downhill Challenges", shareTexture, "com.google.android.apps.plus");
	}
}
