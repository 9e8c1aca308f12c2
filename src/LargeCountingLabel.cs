/*
 * Shows a LargeInt in a label in its short unit form and, while enabled, animates the text
 * counting up to a newly assigned value over playTime seconds. Assigning Number does nothing until
 * InitNumber has run once.
 */
using UnityEngine;
using System.Collections;

public class LargeCountingLabel : MonoBehaviour {
	public UILabel label;
	private bool isInitialize;
	private bool isActive;

	public float playTime = 1.0f;
	private LargeInt number = -1;
	public LargeInt Number {
		get { return number; }
		set {
			if (isInitialize) {
				// Earlier animations are not stopped here; each one ends by itself once
				// this.number no longer equals its own target.
				if (isActive) StartCoroutine(CountingAnimation(value, playTime));
				else InitNumber(value);
			}
		}
	}

	public void InitNumber(LargeInt number) {
		StopAllCoroutines();
		this.number = number;
		label.text = number.ToSympleString();
		isInitialize = true;
    }

	void OnEnable() {
		isActive = true;
	}

	void OnDisable() {
		isActive = false;
	}

	IEnumerator CountingAnimation(LargeInt number, float playTime) {
		// Both ends are read in the new value's top unit, e.g. 1,234,567 gives 1.234 with unit M.
		int unit = number.maxUnit;
		float startNo = this.number.GetSympleNumber(unit);
		float endNo = number.GetSympleNumber(unit);

		float speed = (endNo - startNo) / playTime;

		float currentNo = startNo;

		// Stored before the loop, so a newer assignment or InitNumber makes this loop exit.
		this.number = number;
		string unitStr = LargeInt.GetUnitString(unit);

		// Only counts upward; for a smaller value the loop is skipped and the exact text below is
		// shown at once.
		while (isActive && this.number == number && currentNo < endNo) {
			yield return new WaitForEndOfFrame();
			currentNo += Time.deltaTime * speed;
			if (currentNo <= endNo && this.number == number) {
				if (unit > 0) {
					label.text = string.Format("{0:F3} {1}", currentNo, unitStr);
				} else if (unit == 0) {
					label.text = string.Format("{0} {1}", Mathf.FloorToInt(currentNo), unitStr);
				}
			}
		}

		if (this.number == number) {
			label.text = this.number.ToSympleString();
		}
	}
}
