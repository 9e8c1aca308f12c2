/*
 * Picks the UISprite variant for the current language when the object wakes.
 */
using UnityEngine;

public class LocalSprite : MonoBehaviour {
    public string spriteName;
    private UISprite sprite;

    private void Awake() {
        sprite = transform.GetComponent<UISprite>();
        // The language enum name is appended, so "logo" becomes "logo_Spanish".
        sprite.spriteName = string.Format("{0}_{1}", spriteName, LocalLanguage.language);
        sprite.MakePixelPerfect();
    }
}
