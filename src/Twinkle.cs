/*
 * Makes the sprite flash from time to time. A coroutine hides the sprite, waits 3 to 10 seconds,
 * then shows it with its tweens for 2 seconds and hides it again, repeating while the object stays
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class Twinkle : MonoBehaviour {
    private UITweener[] tweeners;
    private UISprite sprite;

    private bool isActive;
    // Use this for initialization
    void Start () {
        tweeners = transform.GetComponents<UITweener>();
        sprite = transform.GetComponent<UISprite>();
        isActive = true;
        StartCoroutine(Animation());
	}

    /// <summary>
    /// On the first enable this runs before Start, while tweeners is still null, so only Start
    /// launches the loop; later re-enables restart it here.
    /// </summary>
    void OnEnable() {
        if (tweeners != null) {
            isActive = true;
            StartCoroutine(Animation());
        }
    }

    void OnDisable() {
        isActive = false;
    }

    IEnumerator Animation() {
        sprite.enabled = false;
        TweenerSetEnable(false);
        while (isActive) {
            yield return new WaitForSeconds(Random.Range(3f, 10f));
            TweenerSetEnable(true);
            sprite.enabled = true;
            yield return new WaitForSeconds(2f);
            TweenerSetEnable(false);
            sprite.enabled = false;
        }

        
    }

    void TweenerSetEnable(bool val) {
        foreach (UITweener tweener in tweeners) {
            tweener.enabled = val;
        }
    }
}
