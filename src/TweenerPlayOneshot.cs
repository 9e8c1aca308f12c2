/*
 * Replays each UITweener on this object and its children every time the object is enabled, forward
 * or in reverse as playType says.
 */
using UnityEngine;

public class TweenerPlayOneshot : MonoBehaviour {
    public enum PlayType : int
    {
        Forward = 0,
        Reverse = 1
    }
    
    public PlayType playType;
    UITweener[] tweeners;

    void Awake() {
        tweeners = transform.GetComponentsInChildren<UITweener>();
    }

    void OnEnable() {
        if(playType == PlayType.Forward) PlayForward();
        else  PlayReverse();
    }

    public void PlayForward() {
        foreach (UITweener tweener in tweeners) {
            tweener.PlayForward();
            // Resetting after choosing the direction restarts each tween from the start of that
            // direction, not from where it stopped.
            tweener.ResetToBeginning();
            tweener.enabled = true;
        }
    }

    public void PlayReverse() {
        foreach (UITweener tweener in tweeners) {
            tweener.PlayReverse();
            tweener.ResetToBeginning();
            tweener.enabled = true;
        }
    }
}
