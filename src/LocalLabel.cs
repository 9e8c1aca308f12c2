/*
 * On Awake, sets the label to the entry at the current language index.
 */
using UnityEngine;

public class LocalLabel : MonoBehaviour {
	public string[] text = new string[] { "English", "Spanish" };

	void Awake() {
		transform.GetComponent<UILabel>().text = text[LocalLanguage.LanguageIndex];
	}
}
