/*
 * An on/off button: the sprite shows onSpriteName or offSpriteName.
 */
using UnityEngine;

public class ToggleButton : MonoBehaviour {
	public UISprite sprite;
	public string onSpriteName;
	public string offSpriteName;

	private bool isOn;
	public bool IsOn {
		get { return isOn; }
		set {
			isOn = value;
			sprite.spriteName = isOn ? onSpriteName : offSpriteName;
		}
	}

	/// <summary>
	/// Flips the state and returns the new one.
	/// </summary>
	public bool Toggle() {
		IsOn = !isOn;
		return isOn;
	}
}
