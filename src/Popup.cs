/*
 * The base class for NGUI popups that animate in and out with the UITweeners on their own object.
 * A popup can be restacked by shifting the depth of each child widget. Init must run before Pop,
 * Close or any depth change, because tweeners and widgets stay null until then. Pop and Close play
 * the tweens forward or in reverse. After the longest tween time, Close hides the popup and its
 * background, and Pop calls PopupOn for subclasses.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
    public GameObject backgroundObj;
    public UISprite board;
    public UIButton buttonX;

    UITweener[] tweeners = null;
    UIWidget[] widgets = null;
    bool isShow = false;

    float tweenPlayTime = 0f;

    int baseDepth = 0;
    
    bool isPopSnd = true;

    public bool ButtonXEnable { get { return buttonX.gameObject.activeSelf; } set { buttonX.gameObject.SetActive(value); } }
    public int BaseDepth { get { return baseDepth; } set { SetBaseDepth(value); } }
    /// <summary>
    /// Example: base 10 with 5 widgets gives 14.
    /// </summary>
    public int MaxDepth { get { return BaseDepth + widgets.Length - 1; } }

    public virtual void Init() {
        tweeners = transform.GetComponents<UITweener>();
        widgets = transform.GetComponentsInChildren<UIWidget>();

        // Finds the lowest widget depth, with -1 marking "not set yet"; depths 5, 3 and 8 give 3.
        if(widgets.Length > 0) {
            baseDepth = -1;
            foreach(UIWidget widget in widgets) {
                if(widget.depth < baseDepth || baseDepth == -1) {
                    baseDepth = widget.depth;
                }
            }
        }
        else {
            baseDepth = 0;
        }

        tweenPlayTime = 0;

        foreach (UITweener tweener in tweeners)
        {
            tweener.enabled = false;
            // tweenPlayTime ends up as the largest duration plus delay; tweens of 0.3+0.1 and
            // 0.5+0 give 0.5.
            float time = tweener.duration + tweener.delay;
            if (time > tweenPlayTime)
                tweenPlayTime = time;
        }
    }

    public void SetScale(Vector3 scale) {
        board.transform.localScale = scale;
    }

    public virtual void Pop()
    {
        if (isShow) return;
        
        isShow = true;
        // Cancels a pending PopupOff so that reopening during a close does not hide the popup
        // afterwards.
        CancelInvoke("PopupOff");
        
        gameObject.SetActive(true);

        if (isPopSnd)
        {
            AudioManager.Instance.Play(SoundList.Instance.FX_BTN_POPUP);
        }

        if (!backgroundObj.activeSelf)
            backgroundObj.SetActive(true);

		foreach (UITweener tweener in tweeners) {
			tweener.PlayForward();
			tweener.enabled = true;
		}

		Invoke("PopupOn", tweenPlayTime);
    }

    public virtual void Close()
    {
        if (!isShow) return;

        AudioManager.Instance.Play(SoundList.Instance.FX_BTN_POPUP);
        
        isShow = false;

        foreach (UITweener tweener in tweeners)
        {
            tweener.PlayReverse();
            tweener.enabled = true;
        }

		Invoke ("PopupOff", tweenPlayTime);
    }

    public virtual void PopupOff()
    {
        gameObject.SetActive(false);
        backgroundObj.SetActive(false);
    }

    public virtual void PopupOn()
    {
    }

    public void SetBaseDepth(int baseDepth) {
        if (this.baseDepth == baseDepth)
            return;

        // Every widget shifts by the difference: moving the base from 10 to 20 adds 10 to each
        // depth.
        int sub = baseDepth - this.baseDepth;
        this.baseDepth = baseDepth;
        Debug.Log(widgets);
        foreach (UIWidget widget in widgets)
        {
            widget.depth += sub;
        }
    }

    public void Toggle()
    {
        if(isShow)
        {
            Close();
        }
        else
        {
            Pop();
        }
    }
}
