/*
 * Shows the time-up or clear ending object; Clear shows its object at once unless given a positive
 * delay, which it waits out through Invoke.
 */
using UnityEngine;

public class EndingMgr : MonoBehaviour
{
    public GameObject timeUp;
    public GameObject clear;

    public void TimeUp()
    {
        timeUp.SetActive(true);
    }

    public void Clear(float delay = -1f)
    {
        if (delay > 0) Invoke("ActClear", delay);
        else ActClear();
    }

    void ActClear()
    {
        clear.SetActive(true);
    }
}
