/*
 * On Awake, sets the button's normal sprite to spriteName, "_" and the current language.
 */
using UnityEngine;

public class LocalBtn : MonoBehaviour {
	public string spriteName;
	UIButton btn;

	void Awake() {
		btn = transform.GetComponent<UIButton>();
		btn.normalSprite = string.Format("{0}_{1}", spriteName, LocalLanguage.language);
	}
}
