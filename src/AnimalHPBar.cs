using UnityEngine;
using System.Collections;

public class AnimalHPBar : MonoBehaviour {

	public UISlider slider;
	public GameObject animationObj;

	private int width;
	private Vector3 animationPos;

	public int marginX = -14;
	public float playTime = 0.5f;

	private float value;
	private float animationValue;

	public float Value {
		get {
			return value;
		}
		set {
			StopCoroutine("ChangeHpBar");
			StartCoroutine("ChangeHpBar", value);
		}
	}

	void Awake() {
		this.width = this.slider.foregroundWidget.width;
		this.animationPos = this.animationObj.transform.localPosition;
	}

	private Vector3 GetAnimationPos(float fillAmount) {
		float x = this.width * (fillAmount - 0.5f) + this.marginX;
		return new Vector3(x, this.animationPos.y, this.animationPos.z);
	}

	private IEnumerator ChangeHpBar(float newValue) {
		float speed = (newValue - this.value) / this.playTime;
		float startVal = this.value;
		float time = 0f;
		this.value = newValue;

		this.animationValue = startVal;

		this.animationObj.SetActive(true);
		while (this.value == newValue && time < this.playTime) {
			this.animationValue += speed * Time.deltaTime;
			this.slider.value = this.animationValue;
			this.animationObj.transform.localPosition = this.GetAnimationPos(this.animationValue);
			time += Time.deltaTime;
			yield return null;
		}

		if (this.value == newValue) {
			SetValue(this.value);
		}
	}

	public void SetValue(float value) {
		this.value = value;
		this.slider.value = value;
		this.animationObj.SetActive(false);
	}

	public void Reset() {
		StartCoroutine("ResetFx");
	}

	private IEnumerator ResetFx() {
		yield return new WaitForEndOfFrame();
		SetValue(0f);
	}
}
