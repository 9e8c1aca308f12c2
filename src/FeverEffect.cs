/*
 * Switches the fever-mode presentation. On plays a shout, restarts every tweener on the label,
 * switches to the fever music and shows the background; Off restores the in-game music and hides
 * the background. Init caches the tweeners and the label's starting color and must run first.
 */
using UnityEngine;

public class FeverEffect : MonoBehaviour {
    public GameObject feverLabel;
    public GameObject feverBg;
    UITweener[] feverLabelTweenerList;
    UIWidget widget;
    Color startColor;

	public void Init() {
        feverLabelTweenerList = feverLabel.GetComponents<UITweener>();
        widget = feverLabel.GetComponent<UIWidget>();

        startColor = widget.color;
        feverLabel.SetActive(false);
	}
    /// <summary>
    /// Fever Mode On Effect
    /// </summary>
    public void On()
    {
        StartEffect();
        AudioManager.Instance.PlayBGM(SoundList.Instance.BGM_FEVER);
        feverBg.SetActive(true);
    }

    public void Off()
    {
        AudioManager.Instance.PlayBGM(SoundList.Instance.BGM_IN_GAME);
        feverBg.SetActive(false);
    }

    void StartEffect()
    {        
        AudioManager.Instance.Play(SoundList.Instance.FX_FEVER_SHOUT);
        // Restores the cached color so any color left by an earlier run's tweens is reset.
        widget.color = startColor;
        feverLabel.SetActive(true);

        foreach (UITweener tweener in feverLabelTweenerList)
        {
            tweener.ResetToBeginning();
            tweener.enabled = true;
        }
    }
}
