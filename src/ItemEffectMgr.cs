/*
 * Counts requests for the effect: each On shows every child cached in Awake and increments the
 * count, and the children are hidden only when Off brings the count to zero or below.
 */
using UnityEngine;

public class ItemEffectMgr : MonoBehaviour
{
    GameObject[] child;

    int effectCount;

    void Awake()
    {
        child = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            child[i] = transform.GetChild(i).gameObject;
        }
    }

    public void On()
    {
        foreach (var go in child) go.SetActive(true);
        effectCount++;
    }

    public void Off()
    {
        effectCount--;
        if (effectCount <= 0)
        {
            foreach (var go in child) go.SetActive(false);
        }
    }
}
