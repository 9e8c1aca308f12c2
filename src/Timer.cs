/*
 * Shows a countdown: setting Second updates the whole-second label and the slider fraction and
 * slides aniObj with the fill, hidden when time is up or full.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	public UISlider slider;
	public UILabel label;

	private float second = default_max_second;
	public float Second {
		get { return second; }
		set {
			second = value;
			label.text = Mathf.FloorToInt(value).ToString();
			slider.value = value / maxSecond;
			if (value <= 0 || value == maxSecond) {
				aniObj.gameObject.SetActive(false);
			} else {
				aniObj.gameObject.SetActive(true);
				// x runs from -368 when empty to 352 when full, e.g. 15 of 30 seconds gives -8.
				aniObj.localPosition = new Vector3(
					720f * slider.value - 368,
					aniObj.localPosition.y,
					0
					);
			}
		}
	}

	public Transform aniObj;

	private float maxSecond = default_max_second;
	public float MaxSecond { get { return maxSecond; } }

	public const float default_max_second = 30f;
	public void SetMaxSecond(float maxSecond) {
		this.maxSecond = maxSecond;
		// Resets to full time, which also hides aniObj.
		Second = maxSecond;
	}

	public void GameOver() {
		label.text = string.Empty;
	}
}
