// Stand-in for the NGUI widgets that the menus and the HUD use. On a phone NGUI sends OnClick() and
// OnPress(bool) to the touched widget's object; here the host does (Host.Click, Host.Press).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
}

/// <summary>Setting the value sends functionName with it to eventReceiver, as NGUI 2 sliders do.</summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float rawValue = 1;

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == rawValue)
				return;
			rawValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}

/// <summary>A click plays the clip at the volume.</summary>
public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1;

	void OnClick()
	{
		if (enabled)
			AudioSource.Record(audioClip, volume);
	}
}
