// Stand-in for NGUI's UIProgressBar and UISlider: a value from 0 to 1 shown as the fill of the
// foreground sprite.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			mValue = Mathf.Clamp01(value);
			UISprite fill = foregroundWidget as UISprite;
			if (fill != null) fill.fillAmount = mValue;
		}
	}
}

public class UISlider : UIProgressBar
{
}
