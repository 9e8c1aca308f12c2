using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComboChecker : MonoBehaviour {

	private ObjectPool<ComboCount> objectPool;

	private int comboCnt;
	private int maxCombo;
	private float timeCheck;
	private readonly float[] combo_point = new float[] { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f };

	public Transform comboCountSet;
	public GameObject comboCountPrefab;
	public FeverEffect feverEffect;

	private int missCount;
	private int feverOnCnt = 10;

	private bool isPause;
	public float defaultComboDelay = 1.5f;
	public float feverComboDelay = 1f;
	private float comboDelay = 1.5f;

	public GameObject easyComboIcon;
	public ItemEffectMgr itemEffect;
	
	public bool IsFeverMode { get { return this.comboCnt >= this.feverOnCnt; } }
	public float ComboDelay { get { return this.comboDelay; } }
	public int ComboCnt { get { return this.comboCnt; } }
	public int MaxCombo { get { return this.maxCombo; } }

	public void SetFeverCondition(int feverOnCnt) {
		this.feverOnCnt = feverOnCnt;
	}

	public void CheckStart() {
		this.objectPool = new ObjectPool<ComboCount>(7, MakeComboCount, true);
		this.Reset();
		this.feverEffect.Init();
		StartCoroutine(this.TimeCheck());
	}

	public void Reset() {
		this.timeCheck = 0f;
		this.comboCnt = 0;
		this.maxCombo = 0;
		this.missCount = 0;
		this.comboDelay = defaultComboDelay;
	}

	public void Pause() {
		this.isPause = true;
	}

	public void Resume() {
		this.isPause = false;
	}

	public void MissClick() {
		this.missCount++;
		if (this.missCount >= 2) {
			this.Reset();
			this.feverEffect.Off();
		}
	}

	public int UpdateCombo() {
		if (this.comboCnt == 0 || this.timeCheck <= this.comboDelay) {
			this.timeCheck = 0f;
			this.missCount = 0;
			this.comboCnt++;
			if (this.comboCnt > this.maxCombo) {
				this.maxCombo = this.comboCnt;
			}
			if (this.comboCnt == this.feverOnCnt) {
				this.feverEffect.On();
				this.comboDelay = this.feverComboDelay;
			}
		} else {
			if (this.comboCnt >= this.feverOnCnt) {
				this.feverEffect.Off();
				this.comboDelay = this.defaultComboDelay;
			}
			this.Reset();
		}
		if (this.comboCnt > 1) {
			this.ShowComboCount();
		}
		return this.comboCnt;
	}

	private void ShowComboCount() {
		int cnt = Mathf.Clamp(this.comboCnt, 0, 100);
		ComboCount comboCount = this.objectPool.Pop();
		comboCount.Show(cnt);
	}

	public void OnFinishComboCount(ComboCount comboCount) {
		comboCount.gameObject.SetActive(false);
		this.objectPool.Push(comboCount);
	}

	private ComboCount MakeComboCount() {
		GameObject obj = Instantiate(this.comboCountPrefab) as GameObject;
		obj.transform.parent = this.comboCountSet;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(false);

		ComboCount count = obj.GetComponent<ComboCount>();
		count.Init();
		EventDelegate ed = new EventDelegate(this, "OnFinishComboCount");
		EventDelegate.Parameter para = new EventDelegate.Parameter();
		para.obj = count;
		para.expectedType = typeof(ComboCount);
		ed.parameters[0] = para;
		count.OnFinished.Add(ed);

		return count;
	}

	public void UseEasyCombo() {
		StopCoroutine("EasyCombo");
		StartCoroutine("EasyCombo");
	}

	public float GetComboPoint() {
		return this.combo_point[Mathf.Clamp(this.ComboCnt / 10, 0, 5)];
	}

	private IEnumerator EasyCombo() {
		float time = 0f;

		this.comboDelay = 2f;
		this.itemEffect.On();
		this.easyComboIcon.SetActive(true);

		while (time < 10f) {
			yield return new WaitForFixedUpdate();
			time += Time.fixedDeltaTime;
		}

		this.itemEffect.Off();
		if (this.IsFeverMode) {
			this.comboDelay = this.feverComboDelay;
		} else {
			this.comboDelay = this.defaultComboDelay;
		}
		this.easyComboIcon.SetActive(false);
	}

	private IEnumerator TimeCheck() {
		while (this.enabled) {
			yield return new WaitForEndOfFrame();
			if (this.comboCnt > 0) {
				if (this.isPause == false) {
					this.timeCheck += Time.deltaTime;
					if (this.timeCheck >= this.comboDelay) {
						this.feverEffect.Off();
					}
				}
			}
		}
	}
}
