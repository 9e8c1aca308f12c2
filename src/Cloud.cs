/*
 * Sends the child UISprites of this object across the screen as clouds. Start puts every child
 * into a stack that acts as a pool and starts a spawner coroutine. Each spawn pops a sprite and
 * runs a mover coroutine, which pushes the sprite back once it passes endX. When the stack is
 * empty a spawn tick does nothing, so the number of children caps how many clouds can be moving at
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cloud : MonoBehaviour {
    private UISprite[] clouds;
    public float speed = 155f;
    public float startX = -100f;
    public float endX = +800f;
    public float makeDelay = 1f;
    public float randomDelay = .2f;

    public int[] ySample = { -60, -110, -160};
    public Vector3[] scaleSample = {Vector3.one, new Vector3(0.9f,0.9f, 1f), new Vector3(0.8f, 0.8f, 1f) };

    private Stack<UISprite> cloudPool;

	void Start () {
        cloudPool = new Stack<UISprite>();
        clouds = new UISprite[transform.childCount];

        for(int i=0; i<transform.childCount; i++) {
            clouds[i] = transform.GetChild(i).GetComponent<UISprite>();
            cloudPool.Push(clouds[i]);
        }

        StartCoroutine(MakingCloud());
	}

    private void MakeCloud() {
        UISprite cloud = cloudPool.Count > 0 ? cloudPool.Pop() : null;
        if(cloud != null) {
            StartCoroutine(MoveCloud(cloud));
        }
    }

    private IEnumerator MakingCloud() {
        while(enabled) {
            // The wait is makeDelay plus up to randomDelay seconds, so with the defaults a cloud
            // starts every 1 to 1.2 seconds.
            yield return new WaitForSeconds(makeDelay + Random.Range(0f, randomDelay));
            MakeCloud();
        }
    }

    private IEnumerator MoveCloud(UISprite cloud) {
        cloud.transform.localPosition = GetStartPosition();
        cloud.transform.localScale = GetRandomScale();
        cloud.enabled = true;
        Vector3 moveVec = Vector3.right * (speed + Random.Range(0f, 10f));

        // At speed 155 the trip from -100 to 800 covers 900 units and takes about 5.8 seconds.
        // Disabling the component also ends this loop, which hides the cloud and returns it to the
        // pool.
        while(enabled && cloud.transform.localPosition.x < endX) {
            yield return new WaitForEndOfFrame();
            cloud.transform.localPosition += moveVec * Time.deltaTime;
        }
        cloud.enabled = false;
        cloudPool.Push(cloud);
    }

    private Vector3 GetStartPosition() {
        return new Vector3(startX, ySample[Random.Range(0, ySample.Length)], 0f);
    }

    private Vector3 GetRandomScale() {
        return scaleSample[Random.Range(0, scaleSample.Length)];
    }
}
