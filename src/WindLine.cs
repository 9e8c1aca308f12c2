/*
 * Moves a wind line horizontally while enabled, wrapping it between -600 and 600 and picking a new
 * random speed factor of 1 to 1.3 on each lap.
 */
using UnityEngine;
using System.Collections;

public class WindLine : MonoBehaviour
{
    public static float speed = 2000f;
    const float leftX = -600f;
    const float rightX = 600f;

    bool isActive;

    void OnEnable()
    {
        isActive = true;
        StartCoroutine(Play());
    }

    /// <summary>
    /// Clearing the flag ends Play's loop.
    /// </summary>
    void OnDisable()
    {
        isActive = false;
    }

    IEnumerator Play()
    {
        var moveVec = GetMoveVec();

        while (isActive)
        {
            // The static speed is applied every frame, so a negative speed moves the line left
            // even though the vector points right.
            transform.localPosition += moveVec * speed * Time.deltaTime;
            if (speed > 0)
            {
                if (transform.localPosition.x > rightX)
                {
                    var pos = transform.localPosition;
                    // Keeps the overshoot, so an x of 610 wraps to -600 + 10 = -590.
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
        return Vector3.right * Random.Range(1f, 1.3f);
    }
}
