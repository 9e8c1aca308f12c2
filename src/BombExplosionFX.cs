/*
 * Fades one bomb-explosion sprite to transparent each time it is enabled; when the fade ends it
 * disables itself and returns through a static callback that BombFx sets.
 */
using UnityEngine;

public class BombExplosionFX : MonoBehaviour
{
    public UISprite img;

    private static ObjectPool<BombExplosionFX>.LifeEndFunc lifeEndFunc;

    private void OnEnable()
    {
        img.color = Color.white;
        TweenAlpha twAlpha = TweenAlpha.Begin(img.gameObject, 0.3f, 0f);
        twAlpha.AddOnFinished(new EventDelegate(this, "OnFinished"));
    }

    void OnFinished()
    {
        gameObject.SetActive(false);
        lifeEndFunc(this);
    }

    public static void SetOnLifeEndFunc(ObjectPool<BombExplosionFX>.LifeEndFunc lifeEndFunc)
    {
        BombExplosionFX.lifeEndFunc = lifeEndFunc;
    }
}
