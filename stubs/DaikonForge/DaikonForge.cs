// Stand-in for the Daikon Forge GUI controls that the scripts use. A control keeps its state;
// changing IsVisible sends OnIsVisibleChanged(control, value) to its object's components (and
// OnControlShown when it shows), changing Width or Height sends OnSizeChanged, and a coverflow
// changing its selectedIndex sends OnSelectedIndexChanged(control, index). Clicks and presses are
// the host's OnClick, OnMouseDown and OnMouseUp messages.
using System.Collections.Generic;
using UnityEngine;

public class dfList<T> : List<T>
{
}

public class dfControl : MonoBehaviour
{
	bool isVisible = true;
	float width = 100, height = 100;

	public bool IsEnabled = true;
	public float Opacity = 1f;

	public bool IsVisible
	{
		get { return isVisible; }
		set
		{
			if (isVisible == value) return;
			isVisible = value;
			gameObject.SendMessage("OnIsVisibleChanged", this, value);
			if (value) gameObject.SendMessage("OnControlShown", this, value);
		}
	}

	public float Width
	{
		get { return width; }
		set { if (width != value) { width = value; gameObject.SendMessage("OnSizeChanged", this); } }
	}

	public float Height
	{
		get { return height; }
		set { if (height != value) { height = value; gameObject.SendMessage("OnSizeChanged", this); } }
	}

	public void Show() { IsVisible = true; }
	public void Hide() { IsVisible = false; }
	public void Enable() { IsEnabled = true; }
	public void Disable() { IsEnabled = false; }
}

public class dfPanel : dfControl
{
}

public class dfLabel : dfControl
{
	public string Text = string.Empty;
}

public class dfButton : dfControl
{
	public string Text = string.Empty;
}

public class dfSprite : dfControl
{
	public string SpriteName = string.Empty;
}

public class dfSlider : dfControl
{
	public float Value;
}

/// <summary>A carousel over a list of controls, one of them selected.</summary>
public class dfCoverflow : MonoBehaviour
{
	readonly dfList<dfControl> controls = new dfList<dfControl>();
	int index;

	public int selectedIndex
	{
		get { return index; }
		set { if (index != value) { index = value; gameObject.SendMessage("OnSelectedIndexChanged", this, value); } }
	}

	public dfList<dfControl> getControls() { return controls; }

	/// <summary>Lays the carousel out again: the selection stays within the controls.</summary>
	public void OnEnable()
	{
		index = Mathf.Clamp(index, 0, System.Math.Max(0, controls.Count - 1));
	}
}
