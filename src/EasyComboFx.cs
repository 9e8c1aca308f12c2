/*
 * Replays a time-up caption's alpha and position tweens every time this pooled effect is enabled.
 * OnFinished disables the effect and notifies its parent by message so the owner can repool it.
 */
using UnityEngine;

public class EasyComboFx : MonoBehaviour {


    public GameObject timeUpObj;

    TweenAlpha timeUpTwAlpha;
    TweenPosition timeUpTwPosition;

	// Use this for initialization
    void Awake()
    {
        timeUpTwAlpha = timeUpObj.GetComponent<TweenAlpha>();
        timeUpTwPosition = timeUpObj.GetComponent<TweenPosition>();
    }

    void OnEnable()
    {
        timeUpTwAlpha.ResetToBeginning();
        timeUpTwPosition.ResetToBeginning();

        timeUpTwAlpha.enabled = true;
        timeUpTwPosition.enabled = true;

        timeUpObj.SetActive(true);
    }

    public void OnFinished()
    {
        gameObject.SetActive(false);
        //리스너에 종료됐다고 알려줌
        transform.parent.SendMessage("OnFinishedEasyComboFx", this);
    }
}
