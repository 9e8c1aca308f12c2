/*
 * Binds one troupe's data to a pooled scroll item and shows it either awake or asleep. SetData
 * applies the state at once, with no animation. UpdateData is called on every manager tick and
 * starts the animated Active or Inactive sequence only when the data's state differs from the
 * shown one. The isActive flag stops repeat transitions, and each coroutine checks it again after
 * every wait, so a reverse switch cuts the sequence short. While the troupe sleeps, a wake-up mark
 * from WakeUpMarkMgr is kept in wakeUpObj and is handed back on wake or disable.
 */
using UnityEngine;
using System.Collections;
using System;

public class Troupe : ScrollViewItem {

	public LargeCountingLabel currentGoldLabel;
	public UILabel maximumGoldLabel;
	
	public UISprite bgSprite;
	public TroupeAnimalMgr animalMgr;
	public UIButton upgradeBtn;
	public GameObject newMarkObj;
	
	GameObject wakeUpObj;
	
	public ActiveEffect activeEffect;
	
	TroupeData data;
	bool isActive = false;
	public bool IsActive{
		get{ return isActive; }
		set{ isActive = value; }
	}
	
	[Serializable]
	public class ActiveEffect{
		public TweenOnOffPlayer blank;
		public TweenOnOffPlayer light;
		public Trumpet trumpet;
		public TroupeAnimalMgr animalMgr;
		public GameObject sleepMark;
		
		public void Init(TroupeAnimalMgr animalMgr){
			this.animalMgr = animalMgr;
		}
		
		/// <summary>
		/// Instant state switch: the blank overlay and sleep mark show when asleep, and the light,
		/// trumpet and animal tweens run when awake.
		/// </summary>
		public void SetActive(bool isActive){
			blank.Set(!isActive);
			sleepMark.SetActive(!isActive);
			light.Set(isActive);
			trumpet.gameObject.SetActive(isActive);
			animalMgr.SetActive(isActive);
		}
	}
	
	readonly string[] bg_names = new string[]{
		"Animal choir_popup_bg", 
		"Animal choir_popup_bg_boss"
	};
	
	
	public UISprite bgEdgeSprite;
	
	void InitCurrentGold(LargeInt gold){
		currentGoldLabel.InitNumber(gold);
	}
	
	public TroupeData GetData(){
		return data;
	}
	
	void Awake () {
		activeEffect.Init(animalMgr);
	}
	
	/// <summary>
	/// Must run before the other methods, since they all read data. For example, AnimalID 41 gets
	/// the boss background and edge sprite, while 40 or lower gets the normal one.
	/// </summary>
	public override void SetData <T> (T data) {
		this.data = data as TroupeData;
	
		currentGoldLabel.InitNumber(this.data.currentGold);
		string spriteName = GameData.monsterInfo.GetMonsterData(this.data.AnimalID).ImgName;
		
		animalMgr.SetAnimal(spriteName, this.data.animalCnt, this.data.IsMaxAnimal());
		
		bool isBoss = this.data.AnimalID > 40;
		bgEdgeSprite.gameObject.SetActive(isBoss);
		
		if(isBoss){
			bgSprite.spriteName = bg_names[1];
		}else{
			bgSprite.spriteName = bg_names[0];
		}
		
		UpdateNewMark();
		
		// A full troupe starts asleep; any other starts awake.
		SetActive(!this.data.IsFull(DateTime.Now));
		
		UpdateLabel();
	}
	
	void UpdateLabel(){
		if(gameObject.activeSelf){
			currentGoldLabel.Number = data.currentGold;
		}else{
			currentGoldLabel.InitNumber(data.currentGold);
		}

		maximumGoldLabel.text = data.maximumGold.ToSympleString();
	}
	
	public void UpdateData(){
		UpdateLabel();
		// Acts only when the data and the view disagree, so an ongoing animation isn't restarted
		// every tick.
		if(data.IsActive() != isActive){
			if(data.IsActive()){
				Active();
			}else{
				Inactive();
			}
		}
	}
	
	void UpdateNewMark(){
		newMarkObj.SetActive(data.isNew);
	}
	
	/// <summary>
	/// Clears the new flag only once and saves it, then resets the gold label and wakes the troupe.
	/// </summary>
	public void Touch(){
		if(data.isNew){
			data.isNew = false;
			GameData.troupe.Save();
			UpdateNewMark();
		}
		
		InitCurrentGold(data.currentGold);
		Active();
	}
	
	public void Active(){
		// The label refreshes even when the troupe is already awake; only the animation is
		// skipped.
		UpdateLabel();
		
		if(isActive){
			return;
		}
		
		isActive = true;
		
		// Stopping the opposite sequence keeps the two timelines from interleaving.
		StopCoroutine("InactiveAnimation");
		StartCoroutine("ActiveAnimation");

		WakeUpMarkMgr.Instance.InactiveWakeUp(wakeUpObj);
	}
	
	/// <summary>
	/// Timeline: the sleep mark hides at once, the light fades in after one frame, the blank
	/// overlay fades out at about 0.5 s, and the trumpet and animals start at about 1.0 s.
	/// </summary>
	IEnumerator ActiveAnimation(){
		activeEffect.sleepMark.SetActive(false);
		
		yield return new WaitForEndOfFrame();
		if(isActive){
			activeEffect.light.On();
			yield return new WaitForSeconds(0.5f);	
		
			if(isActive){
				activeEffect.blank.Off();
			}
		}
		
		yield return new WaitForSeconds(0.5f);		
		if(isActive){
			activeEffect.trumpet.On();
			
			animalMgr.Active();
		}
	}
	
	public void Inactive(){
		if(!isActive){
			return;
		}
		
		isActive = false;
		
		StopCoroutine("ActiveAnimation");
		StartCoroutine("InactiveAnimation");
		
		wakeUpObj = WakeUpMarkMgr.Instance.ActiveWakeUp(transform);
	}
	
	/// <summary>
	/// Timeline: the animals stop at once, the trumpet and light go off at 0.1 s, the blank fades
	/// in at 0.2 s, and the sleep mark appears at 0.7 s.
	/// </summary>
	IEnumerator InactiveAnimation(){
		animalMgr.InActive();
		
		yield return new WaitForSeconds(0.1f);
		if(!isActive){
			activeEffect.trumpet.gameObject.SetActive(false);
			activeEffect.light.Off();
		
			yield return new WaitForSeconds(0.1f);
			if(!isActive){
				activeEffect.blank.On();
			}
		
			yield return new WaitForSeconds(0.5f);		
			if(!isActive){
				activeEffect.sleepMark.SetActive(true);
			}
		}
	}
	
	void SetActive(bool isActive){
		this.isActive = isActive;
		
		activeEffect.SetActive(isActive);
	
		if(isActive){
			if(wakeUpObj != null){
				WakeUpMarkMgr.Instance.InactiveWakeUp(wakeUpObj);
			}
		}else{
			wakeUpObj = WakeUpMarkMgr.Instance.ActiveWakeUp(transform);
		}
	}
	
	/// <summary>
	/// Returns any held mark to the pool so it doesn't keep following a hidden item.
	/// </summary>
	void OnDisable(){
		if(wakeUpObj != null){
			WakeUpMarkMgr.Instance.InactiveWakeUp(wakeUpObj);
		}
	}
}
