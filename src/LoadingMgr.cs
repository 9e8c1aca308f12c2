/*
 * Steps a point sprite right by 25 units every 0.3 seconds over seven positions, then back to 0;
 * the loop starts on each enable and ends once the object is inactive.
 */
using UnityEngine;
using System.Collections;

public class LoadingMgr : MonoBehaviour {
	private const float X_TERM = 25f;
	private const int POINT_COUNT = 7;
	private float delayTime = 0.3f;

	public UISprite pointImg;

	void OnEnable() {
		StartCoroutine(PlayPointMovement());
	}

	private IEnumerator PlayPointMovement() {
		int index = 0;

		while (gameObject.activeSelf) {
			pointImg.transform.localPosition = Vector3.right * (X_TERM * index);

			yield return new WaitForSeconds(delayTime);

			index++;
			index %= POINT_COUNT;
		}
	}
}
