/*
 * Flies one heart from its current position to a jittered target in two legs, accelerating the
 * whole way. The first leg covers 80 to 90% of the distance with a sideways sine arc, and the
 * second finishes in a straight line. The heart then disables itself and returns to its manager.
 */
using UnityEngine;
using System.Collections;

public class HeartParticle : MonoBehaviour {
    const float firstSpeed = 500f;
    const float accSpeed = 1000;
    
	HeartParticleMgr manager;

    public void SetManager(HeartParticleMgr mgr)
    {
        manager = mgr;
    }


	public void SetPosition(Vector3 pos)
	{
        transform.localPosition = pos;
    }

	public void MoveTo(Vector3 target, int index)
	{
        gameObject.SetActive(true);

        StartCoroutine(Fly(target, index));
    }

    IEnumerator Fly(Vector3 target, int index)
    {
        Vector3 dirVec = (target - transform.localPosition).normalized;
        Vector3 upVec = Quaternion.AngleAxis(90, Vector3.forward) * dirVec * 150;
        // Index 0, 1 and 2 give arc factors 1, 0 and -1, so one heart bows to one side, one flies
        // straight and one bows the other way; their starting speeds are 600, 500 and 400.
        upVec *= (1 - index);

        Vector3 randomCircle = Random.insideUnitCircle * 20;
        target += randomCircle;

        float time = 0;

        float myFirstSpeed =firstSpeed * (1.2f - index *0.2f);

        Vector3 moveVec = dirVec * myFirstSpeed;
        Vector3 accVec = dirVec * accSpeed;

        float distance = Vector3.Distance(target, transform.localPosition);

        Vector3 startPosition = transform.localPosition;

        float totalDistance = 0;

        float firstDistance = distance * Random.Range(0.8f, 0.9f);

        Vector3 firstTarget = startPosition + dirVec * firstDistance;

        // Range 0.5 to 0.5 is always 0.5, so the arc term is sin(PI * progress): one hump that is
        // 0 at both ends of the first leg.
        float waveCount = Random.Range(0.5f, 0.5f);

        while (totalDistance < firstDistance)
        {
            yield return null;
            time += Time.deltaTime;

            Vector3 realMoveVec = moveVec * time + 0.5f * accVec * time * time;
            totalDistance = Vector3.Distance(Vector3.zero, realMoveVec);

            transform.localPosition = startPosition + realMoveVec + upVec * Mathf.Sin(2 * waveCount * totalDistance / firstDistance * Mathf.PI);
        }

        transform.localPosition = firstTarget;

        // Carries the first leg's ending speed into the second leg, so the velocity does not jump.
        float speed = myFirstSpeed + accSpeed * time;
        moveVec = dirVec * speed;
        totalDistance = 0;
        startPosition = firstTarget;
        time = 0;

        float secondDistance = distance - firstDistance;

        while (totalDistance < secondDistance)
        {
            yield return null;
            time += Time.deltaTime;

            Vector3 realMoveVec = moveVec * time + 0.5f * accVec * time * time;
            totalDistance = Vector3.Distance(Vector3.zero, realMoveVec);

            transform.localPosition = startPosition + realMoveVec;
        }

        gameObject.SetActive(false);

        manager.ShootEndHeart(this);



    }
}
