/*
 * Int twin of LargeCountingLabel: a label that counts up to a new number over playTime.
 */
using UnityEngine;
using System.Collections;

public class CountingLabel : MonoBehaviour {
	public UILabel label;
	private bool isInitialize;
	private bool isActive;

	public float playTime = 1.0f;
	private int number = -1;
	public int Number {
		get { return number; }
		set {
			if (isInitialize) {
				StartCoroutine(CountingAnimation(value, playTime));
			}
		}
	}

	public void InitNumber(int number) {
		StopAllCoroutines();
		this.number = number;
		label.text = number.ToString();
		isInitialize = true;
	}

	void OnEnable() {
		isActive = true;
	}

	void OnDisable() {
		isActive = false;
	}

	IEnumerator CountingAnimation(int number, float playTime) {
		float startNo = this.number;
		float endNo = number;

		float speed = (endNo - startNo) / playTime;

		float currentNo = startNo;

		this.number = number;

		while (isActive && this.number == number && currentNo < endNo) {
			yield return new WaitForEndOfFrame();
			currentNo += Time.deltaTime * speed;
			if (currentNo <= endNo) {
				label.text = Mathf.FloorToInt(currentNo).ToString();
			}
		}

		if (this.number == number) {
			label.text = this.number.ToString();
		}
	}
}
