/*
 * Replays a power-up effect each time it is enabled: both tweens restart from the beginning and
 * the twinkle animation shows for 0.1 s. OnFinished hides the object and notifies the parent
 * through SendMessage.
 */
using UnityEngine;

public class PowerUpFx : MonoBehaviour 
{
    public GameObject powerUpObj;
    public UISpriteAnimation twinkleAni;

    TweenAlpha puTwAlpha;
    TweenPosition puTwPosition;

    /// <summary>
    /// Caches the tweens in Awake so they are ready before OnEnable uses them.
    /// </summary>
    void Awake() 
    {
        puTwAlpha = powerUpObj.GetComponent<TweenAlpha>();
        puTwPosition = powerUpObj.GetComponent<TweenPosition>();
    }
	
	void OnEnable () 
    {
        puTwAlpha.ResetToBeginning();
        puTwPosition.ResetToBeginning();

        puTwAlpha.enabled = true;
        puTwPosition.enabled = true;

        twinkleAni.gameObject.SetActive(true);
        twinkleAni.ResetToBeginning();
        twinkleAni.Play();

        Invoke("RemoveTwinkle", 0.1f);
    }

    void RemoveTwinkle()
    {
        twinkleAni.gameObject.SetActive(false);
    }

    public void OnFinished()
    {
        gameObject.SetActive(false);
        transform.parent.SendMessage("OnFinishedPowerUpFx", this);
    }
}
