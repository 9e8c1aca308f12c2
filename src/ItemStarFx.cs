/*
 * While enabled, spawns a burst of three pooled stars every 0.15 seconds. The stars are spaced 120
 * degrees apart around a random point within 100 units, and each tweens outward to twenty times
 * its start position. A finished tween calls EndStar, which hides the star and returns it to the
 * pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemStarFx : MonoBehaviour
{
    public GameObject starPrefab;

    ObjectPool<GameObject> starPool;
    List<GameObject> activeList;

    int cnt;

    void Start()
    {
        InitStarts();
    }

    void InitStarts()
    {
        starPool = new ObjectPool<GameObject>(1, MakeStar, true);
        activeList = new List<GameObject>();
    }

    /// <summary>
    /// OnEnable runs before Start on first activation, but the coroutine waits 0.15 seconds before
    /// its first PopStar, so the pool already exists by then.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(StarMaker());
    }

	void PopStar() 
    {
        var globalVec = (Vector3)Random.insideUnitCircle * 100f;
        // Rotating by a third of a turn twice from the random start vector places the three stars
        // in a triangle.
        var theta = Mathf.PI * 2 / 3;

        for (int i = 0; i < 3; i++)
        {
            var star = starPool.Pop();
            star.transform.localPosition = globalVec;

            var twPos = star.GetComponent<TweenPosition>();
            twPos.from = star.transform.localPosition;
            // Scales the start position, so (30, 40) flies to (600, 800).
            twPos.to = twPos.from * 20;

            activeList.Add(star);

            star.SetActive(true);
            globalVec = RotateVec(globalVec, theta);
        }
    }

    Vector3 RotateVec(Vector3 vec, float radian)
    {
        return new Vector3(
         Mathf.Cos(radian)*vec.x - Mathf.Sin(radian)*vec.y, 
          Mathf.Sin(radian) * vec.x + Mathf.Cos(radian) * vec.y, 
            0);
    }

    public void EndStar(GameObject star)
    {   
        activeList.Remove(star);
        star.SetActive(false);
        starPool.Push(star);
    }

    GameObject MakeStar()
    {
        var star = GameObject.Instantiate(starPrefab) as GameObject;
        star.transform.parent = transform;
        star.transform.localScale = Vector3.one;

        // Tween성 EventDelegate
        EventDelegate evDele = new EventDelegate(this, "EndStar");
        var param = new EventDelegate.Parameter(star);
        param.expectedType = typeof(GameObject);
        evDele.parameters[0] = param;
        // The tween's finish calls EndStar by name with this star as its argument.
        star.GetComponent<TweenPosition>().onFinished.Add(evDele);

        star.SetActive(false);
        // Pre-increments cnt, so stars are named Star1, Star2, and so on.
        star.name = string.Format("Star{0}", cnt += 1);
        return star;
    }

    IEnumerator StarMaker()
    {
        var makeDelay = 0.15f;

        while (enabled)
        {
            yield return new WaitForSeconds(makeDelay);
            PopStar();
        }
    }
}
