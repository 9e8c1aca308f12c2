/*
 * Scrolls a spinning star horizontally, wrapping it between -370 and 370. On each lap it picks a
 * new random factor that sets both the movement speed and the rotation time.
 */
using UnityEngine;
using System.Collections;

public class WindLineStar : MonoBehaviour 
{
    public static float speed = 1000f;
    const float leftX = -370f;
    const float rightX = 370f;

    bool isActive;
    TweenRotation twRotation;

    void OnEnable()
    {
        isActive = true;
        // The rotation tween must exist before Play runs, because GetMoveVec writes its duration.
        twRotation = TweenRotation.Begin(gameObject, 0.5f, new Quaternion(0, 0, 360f, 0));
        twRotation.style = UITweener.Style.Loop;
        StartCoroutine(Play());
    }

    void OnDisable()
    {
        isActive = false;
    }

    IEnumerator Play()
    {
        var moveVec = GetMoveVec();

        while (isActive)
        {
            // Speed is fixed into moveVec by GetMoveVec, so a change to the static speed takes
            // effect only at the next wrap.
            transform.localPosition += moveVec * Time.deltaTime;
            if (speed > 0)
            {
                if (transform.localPosition.x > rightX)
                {
                    var pos = transform.localPosition;
                    pos.x = leftX + (pos.x - rightX);
                    transform.localPosition = pos;
                    moveVec = GetMoveVec();
                }
            }
            else if (speed < 0)
            {
                if (transform.localPosition.x < leftX)
                {
                    var pos = transform.localPosition;
                    pos.x = rightX + (pos.x - leftX);
                    transform.localPosition = pos;
                    moveVec = GetMoveVec();
                }
            }
            yield return null;
        }
    }

    Vector3 GetMoveVec()
    {
        var rnd = Random.Range(1f, 1.3f);
        twRotation.duration = 0.5f * rnd;
        // A factor of 1.2 gives 1200 units per second and a rotation lasting 0.6 seconds.
        return Vector3.right * speed * rnd;
    }
}
