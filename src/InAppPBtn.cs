/*
 * Each frame, this button's visibility follows visibleReference, but the button is shown only once
 * GPaymnetManagerExample reports it is inited, with Start calling init if needed. Clicking opens
 * the in-app shop panel.
 */
using UnityEngine;

public class InAppPBtn : MonoBehaviour
{
	public InAppShopPanel shopPanel;
	public dfButton visibleReference;
	private bool shouldShow = false;

	private dfButton btn;

	void Awake()
	{
		shouldShow = false;
	}

	void Start()
	{
		if (!GPaymnetManagerExample.isInited)
			GPaymnetManagerExample.init ();

		btn = GetComponent<dfButton>();
	}

	void Update()
	{
		if(visibleReference.IsVisible == true && btn.IsVisible == false)
		{
			if(GPaymnetManagerExample.isInited)
			{
				btn.Show();
			}
		}
		else if(visibleReference.IsVisible == false && btn.IsVisible == true)
		{
			btn.Hide();
		}
	}
	void OnClick()
	{
		shopPanel.GetComponent<dfPanel>().Show();
	}
}
