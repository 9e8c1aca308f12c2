/*
 * Plays a short removal effect each time the object is enabled. The circle scales and fades in
 * over 0.1 s, then the star flashes in and out over 0.05 s each, and after about 0.2 s the shared
 * static callback receives this instance. SetLifeEndFunc must be called before any instance plays.
 */
using UnityEngine;
using System.Collections;

public class NormalRemoveFx : MonoBehaviour 
{
    static ObjectPool<NormalRemoveFx>.LifeEndFunc lifeEndFunc;

    public UISprite circleImg;
    public UISprite starImg;
    readonly Vector3 startScale = new Vector3(0.7f, 0.7f, 1f);

    void OnEnable()
    {
        // Stopping first lets re-enabling restart the sequence from the beginning.
        StopAllCoroutines();
        StartCoroutine(Play());
    }
	
    IEnumerator Play()
    {
        circleImg.enabled = true;
        starImg.enabled = false;

        circleImg.transform.localScale = startScale;
        circleImg.color = new Color(1, 1, 1, 0.5f);

        TweenScale.Begin(circleImg.gameObject, 0.1f, Vector3.one);
        TweenAlpha.Begin(circleImg.gameObject, 0.1f, 0.8f);

        yield return new WaitForSeconds(0.1f);

        starImg.enabled = true;
        starImg.color = GAME.Block.blank_color;
        TweenAlpha.Begin(starImg.gameObject, 0.05f, 1f);

        yield return new WaitForSeconds(0.05f);
        TweenAlpha.Begin(starImg.gameObject, 0.05f, 0f);
        circleImg.enabled = false;

        yield return new WaitForSeconds(0.05f);
        lifeEndFunc(this);
    }

    public static void SetLifeEndFunc(ObjectPool<NormalRemoveFx>.LifeEndFunc lifeEndFunc)
    {
        NormalRemoveFx.lifeEndFunc = lifeEndFunc;
    }
}
