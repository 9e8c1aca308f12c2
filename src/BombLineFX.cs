/*
 * Stretches a sprite from a start point toward an end point over half the play time, then shows an
 * end circle and holds. It then returns itself to its pool through a static callback, and it slows
 * the global time scale while it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombLineFX : MonoBehaviour
{
    const int start_width = 100;
    const int margin = 64;
    
    public UISprite lineSprite;
    public UISprite circleSprite;

    private static ObjectPool<BombLineFX>.LifeEndFunc lifeEndFunc;

    public void Play(Vector3 startPos, Vector3 endPos, float playTime)
    {
        float distance = Vector3.Distance(startPos, endPos);
        // Example: blocks 200 units apart give width floor(200 + 64) = 264, grown from 100 at 164
        // / 0.125 = 1312 units per second when playTime is 0.25.
        int width = Mathf.FloorToInt(distance + margin);

        transform.localPosition = startPos;
        circleSprite.enabled = false;
        circleSprite.transform.localPosition = Vector3.up * distance;

        // Vector3.Angle is unsigned, and a positive Z rotation turns up toward -x, so a target to
        // the right needs a negative angle. The circle, placed distance units along local up, then
        // lands on endPos.
        float angle = Vector3.Angle(Vector3.up, endPos - startPos);

        if(endPos.x > startPos.x)
            angle *= -1f;

        transform.localEulerAngles = new Vector3(0, 0, angle);
        gameObject.SetActive(true);

        StartCoroutine(ShootLine(width, playTime / 2f, playTime / 2f));

    }

    IEnumerator ShootLine(int width, float shootTime, float delay)
    {
        Time.timeScale = 0.75f;
        lineSprite.width = start_width;
        float speed = (width - start_width) / shootTime;
        float time = 0;

        while (time < shootTime)
        {
            time += Time.deltaTime;
            lineSprite.width = start_width + Mathf.FloorToInt(speed * time);
            yield return null;
        }


        lineSprite.width = width;
        circleSprite.enabled = true;

        yield return new WaitForSeconds(delay);


        gameObject.SetActive(false);
        Time.timeScale = 1f;
        lifeEndFunc(this);

    }

    void OnDisable()
    {
        Time.timeScale = 1f;
    }

    public static void SetOnLifeEndFunc(ObjectPool<BombLineFX>.LifeEndFunc lifeEndFunc)
    {
        BombLineFX.lifeEndFunc = lifeEndFunc;
    }
}
