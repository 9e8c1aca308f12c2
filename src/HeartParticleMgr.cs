/*
 * Shoots volleys of three pooled hearts from a block toward a monster and takes each heart back
 * when it lands. Init clones the first child as the template, so that child must carry a
 * HeartParticle, and Init must run before Shoot.
 */
using UnityEngine;

public class HeartParticleMgr : MonoBehaviour
{
        
	ObjectPool<HeartParticle> pool;

	GameObject heartPrefab;

	public void Init()
	{
		heartPrefab = transform.GetChild(0).gameObject;
        pool = new ObjectPool<HeartParticle>(9, CopyHeartParticle);
    }

    HeartParticle CopyHeartParticle()
    {
        HeartParticle heartParticle = (Instantiate(heartPrefab) as GameObject).GetComponent<HeartParticle>();

        heartParticle.transform.parent = transform;
        heartParticle.transform.localScale = Vector3.one;

        heartParticle.gameObject.SetActive(false);

        heartParticle.SetManager(this);

        return heartParticle;
    }

    public void Shoot(Vector3 start, Vector3 target)
    {
        for (int i = 0; i < 3; ++i)
        {
            HeartParticle particle = pool.Pop();
            particle.transform.localPosition = start;
            // The loop index sets each heart's arc side and starting speed.
            particle.MoveTo(target, i);
        }
    }

	public void ShootEndHeart(HeartParticle heart)
    {
        pool.Push(heart);
    }

}
