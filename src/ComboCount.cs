/*
 * Shows a combo counter label that pops in and fades by replaying its position and alpha tweens on
 * each call. Init caches the tweens, color and start position, and must run before Show or
 * OnFinished.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboCount : MonoBehaviour {

    public UILabel label;

    TweenAlpha tweenAlpha;
    TweenPosition  tweenPosition;

    Color startColor;
    Vector3 startPosition;

    public List<EventDelegate> OnFinished
    { get { return tweenAlpha.onFinished; } }

	// Use this for initialization
	public void Init () {
        tweenAlpha = transform.GetComponent<TweenAlpha>();
        tweenPosition = transform.GetComponent<TweenPosition>();
        startColor = label.color;

        startPosition = transform.localPosition;
	}
	

    public void Show(int comboCnt)
    {
        // For example, a combo of 5 reads X 5.
        label.text = string.Format("X {0}", comboCnt);
        label.color = startColor;
        transform.localPosition = startPosition;
        tweenPosition.ResetToBeginning();
        tweenAlpha.ResetToBeginning();
        gameObject.SetActive(true);
        tweenAlpha.enabled = true;
        tweenPosition.enabled = true;
    }


}
