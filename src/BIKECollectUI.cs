using UnityEngine;

public class BIKECollectUI : MonoBehaviour {

	public enum BIKE_LETTER
	{
		B, I, K, E
	}

	/// <summary>
	/// One sprite a letter, in B, I, K, E order.
	/// </summary>
	public dfSprite[] letterSprites;

	public void enableLetter(BIKE_LETTER _letter) {
		letterSprites[(int)_letter].Show();
	}
}
