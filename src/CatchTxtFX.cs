/*
 * Animates the catch caption: two sprites slide from off-screen points to show points while fading
 * in over a dimming backdrop, hold, then slide to exit points. playTime is split 55% appear, 30%
 * hold and 15% exit. A call made while a run is in progress is ignored.
 */
using UnityEngine;
using System.Collections;

public class CatchTxtFX : MonoBehaviour {

    public UISprite getSprite;
    public UISprite animalSprite;
    public UISprite hideSprite;

    private bool isPlay;

    public float hideAlpha = 0.7f;


    const int appear_index = 0;
    const int show_index = 1;
    const int out_index = 2;

    /// <summary>
    /// Indexes 0, 1 and 2 of each array are the appear, show and exit positions named by the
    /// constants above.
    /// </summary>
    readonly Vector3[] getPos = new Vector3[]{new Vector3(-506, 200, 0), new Vector3(-108, -436, 0), new Vector3(506, -436, 0)};
    readonly Vector3[] animalPos = new Vector3[]{new Vector3(670, -800, 0), new Vector3(37, -662, 0), new Vector3(-670, -662, 0)};

    private float playTime = 1f;

    public void Play(float playTime)
    {
        if (isPlay)
            return;

        isPlay = true;
        this.playTime = playTime;
        gameObject.SetActive(true);

        StartCoroutine(PlayTxtAnimation());
    }

    IEnumerator PlayTxtAnimation()
    {
        // Example: playTime 0.29 gives about 0.16 s to appear, 0.087 s of hold and 0.044 s to
        // exit.
        float appearTime = playTime * 0.55f;
        float showTime = playTime * 0.3f;
        float outTime = playTime * 0.15f;

        getSprite.transform.localPosition = getPos[appear_index];
        animalSprite.transform.localPosition = animalPos[appear_index];

        getSprite.alpha = 0;
        animalSprite.alpha = 0;
        hideSprite.alpha = 0;
        

        Vector3 getMoveVec = getPos[show_index] - getPos[appear_index];
        Vector3 animalMoveVec = animalPos[show_index] - animalPos[appear_index];

        float time = 0;
        while (time < appearTime)
        {
            yield return null;
            time += Time.deltaTime;
            float ratio = time / appearTime;
            // The sine of a quarter turn eases out: ratio 0.5 gives about 0.71, so most of the
            // movement and fade happens early.
            float sinVal = Mathf.Sin(ratio * Mathf.PI * 0.5f) ;
            
            hideSprite.alpha = sinVal * hideAlpha;
            getSprite.alpha = sinVal;
            animalSprite.alpha = sinVal;

            getSprite.transform.localPosition = getPos[appear_index] + getMoveVec * sinVal;
            animalSprite.transform.localPosition = animalPos[appear_index] + animalMoveVec * sinVal;
        }

        // Snaps to exact end values, because the loop's last step seldom lands exactly on ratio 1.
        getSprite.transform.localPosition = getPos[show_index];
        animalSprite.transform.localPosition = animalPos[show_index];
        getSprite.alpha = 1;
        animalSprite.alpha = 1;
        hideSprite.alpha = hideAlpha;



        yield return new WaitForSeconds(showTime);

        time = 0;
        getMoveVec = getPos[out_index] - getPos[show_index];
        animalMoveVec = animalPos[out_index] - animalPos[show_index];

        // The exit only moves the sprites; their alpha stays at 1 until the object is deactivated.
        while (time < outTime)
        {
            yield return null;
            time += Time.deltaTime;
            float ratio = time / outTime;
            float sinVal = Mathf.Sin(ratio * Mathf.PI * 0.5f);

            getSprite.transform.localPosition = getPos[show_index] + getMoveVec * sinVal;
            animalSprite.transform.localPosition = animalPos[show_index] + animalMoveVec * sinVal;
        }

        gameObject.SetActive(false);
        isPlay = false;


    }
}
