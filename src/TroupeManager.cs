/*
 * Runs the troupe popup. Start lists the opened troupes in stage order and builds a pooled scroll
 * view that uses MakeTroupeObj as its item factory. It then scrolls to the first new troupe and
 * starts MakingGold, which every tickTime seconds updates each visible troupe's data against the
 * current time and refreshes its view. Clicks on a troupe or on collect-all move gold to the user
 * and save both records. Close clears every new flag, and double production turns off gold
 * collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TroupeManager : Popup {

	public UILabel totalAnimalLabel;
	public UILabel goldOutputLabel;
	public LargeCountingLabel goldLabel;
	public GameObject troupePrefab;
	public Transform troupeSet;
	public InfinityScrollView scrollView;
	public UIButton getGoldAllBtn;
	
	public TroupeUpgradePop upgradePop;
	public GameObject goldBombObj;
	
	List<TroupeData> dataList;
	ScrollViewPooling <Troupe, TroupeData> scrollViewPooling;
	
	/// <summary>
	/// Used both as the refresh interval and as each gold label's playTime, so a count spans one
	/// tick.
	/// </summary>
	float tickTime = 0.5f;

	// Use this for initialization
	void Start () {
		totalAnimalLabel.text = GameData.troupe.totalAnimalCnt.ToSympleString();
		upgradePop.Init();
		
		dataList = new List<TroupeData>();
		if(GameData.troupe.list.Count > 0){
			WakeUpMarkMgr.Instance.Init(5);
			
			// 1000 means no new troupe was found; index counts from 1 over the troupes added.
			int newTroupeIndex = 1000;
			int index = 0;
			

			// Sort troupe data list
			foreach(GameData.StageData stageData in GameData.stageInfo.list){
				// A stage's troupe is looked up by the last animal ID in its list.
				int animalID = stageData.animalIDs[stageData.animalIDs.Length - 1];
				TroupeData troupeData = GameData.troupe.GetTroupeData(animalID);
				
				// Not open yet
				if(troupeData == null){
					continue;
				}
				
				dataList.Add(troupeData);
				
				++index;
				
				// Keeps the smallest index, which is the first new troupe in stage order.
				if(troupeData.isNew){
					if(index < newTroupeIndex){
						newTroupeIndex = index;
					}
				}
			}
			
			troupeSet.gameObject.SetActive(true);
			
			scrollViewPooling = new ScrollViewPooling<Troupe, TroupeData>(
				scrollView, dataList, MakeTroupeObj, new Vector3(600f, 200f, 0f)
			);
			
			// Set panel
			scrollView.transform.localPosition = new Vector3(0f, -42f, 0f);
			scrollView.panel.clipOffset = new Vector2(0f, -172f);
			
			// Set view position to where new troupe is opened
			if(newTroupeIndex < 1000 && dataList.Count > 3 && newTroupeIndex > 3){
				scrollView.SetDragAmount(0f, (float)newTroupeIndex/(dataList.Count-1), false);
			}
		
			// On the first enable, OnEnable runs before Start while dataList is still null, so
			// Start begins the loop itself. Later re-enables start it from OnEnable.
			StartCoroutine("MakingGold");
		}else{
			troupeSet.gameObject.SetActive(false);
			
			getGoldAllBtn.enabled = false;
			getGoldAllBtn.SetState(UIButtonColor.State.Disabled, true);
		}
	}
	
	void OnEnable(){
		AudioManager.Instance.PlayBGM(SoundList.Instance.BGM_TROUPE);
		
		if(GameData.troupe.getNewAnimal){
			GameData.troupe.getNewAnimal = false;
			GameData.troupe.Save();
		}
		
		// Under double production the shown output is doubled and collect-all is disabled.
		if(DoubleProduction.Instance.IsActivation){
			goldOutputLabel.text = (GameData.troupe.totalGoldOutput * 2).ToSympleString();
			getGoldAllBtn.enabled = false;
			getGoldAllBtn.SetState(UIButtonColor.State.Disabled, true);
		}else{
			goldOutputLabel.text = GameData.troupe.totalGoldOutput.ToSympleString();
		}
		
		if(dataList != null && dataList.Count > 0){
			StartCoroutine("MakingGold");
		}
	}
	
	/// <summary>
	/// New troupes that are on screen go through Touch, which saves and hides the mark; off-screen
	/// ones just have the flag cleared. If any flag was set, one final Save stores the result.
	/// </summary>
	public override void Close(){
		base.Close();
		
		AudioManager.Instance.PlayBGM(SoundList.Instance.BGM_MAIN);
		
		int newMarkCnt = 0;
		
		for(int i = 0; i < dataList.Count; i++){
			if(dataList[i].isNew){
				++newMarkCnt;
				
				if(scrollViewPooling.IsActiveList(i)){
					scrollViewPooling.GetViewItem(i).Touch();
				}else{
					dataList[i].isNew = false;
				}
			}
		}
		
		if(newMarkCnt > 0){
			GameData.troupe.Save();
		}
	}
	
	/// <summary>
	/// Only troupes with a visible pooled view are processed, all against the same timestamp. In
	/// normal production the collect-all button is re-enabled; under double production the gold
	/// burst object is shown instead.
	/// </summary>
	IEnumerator MakingGold(){
		while(gameObject.activeSelf){
			DateTime now = DateTime.Now;
			
			for(int i = 0; i < dataList.Count; i++){
				if(scrollViewPooling.IsActiveList(i)){
					if(!DoubleProduction.Instance.IsActivation){
						dataList[i].IsFull(now);
						
						if(!getGoldAllBtn.enabled){
							getGoldAllBtn.enabled = true;
							getGoldAllBtn.SetState(UIButtonColor.State.Normal, true);
						}
					}else{
						goldBombObj.SetActive(true);
					}
					
					scrollViewPooling.GetViewItem(i).UpdateData();
				}
			}

			yield return new WaitForSeconds(tickTime);	
		}
	}
	
	/// <summary>
	/// Gold is collected only outside double production. The tutorial step advances only for animal
	/// 1, and Touch then wakes the troupe.
	/// </summary>
	public void OnClickTroupe(Troupe troupe){
		AudioManager.Instance.Play(SoundList.Instance.FX_BTN_POPUP);
		
		if(!DoubleProduction.Instance.IsActivation){
			GameData.troupe.GetGold(troupe.GetData().AnimalID);
			GameData.troupe.Save();
			
			GameData.user.Save();
			goldLabel.Number = GameData.user.gold;
		}
		
		if(GameData.user.tutorialStep == TutorialStep.TroupeFullGold && troupe.GetData().AnimalID == 1){
			TutorialMainMgr.Instance.TroupeActivation();
		}
	
		troupe.Touch();
	}
	
	public void OnClickTroupeUpgrade(Troupe troupe){
		upgradePop.Pop(troupe.GetData(), troupe);
	}
	
	public void OnClickGetGoldAll(){
		
		if(DoubleProduction.Instance.IsActivation){
			return;
		}
		
		AudioManager.Instance.Play(SoundList.Instance.FX_GOLD);
		
		goldBombObj.SetActive(true);
		
		GameData.troupe.GetGoldAll();	
		GameData.troupe.Save();
		
		GameData.user.Save();
		goldLabel.Number = GameData.user.gold;
		
		for(int i = 0; i < dataList.Count; i++){
			if(scrollViewPooling.IsActiveList(i)){
				scrollViewPooling.GetViewItem(i).UpdateData();
			}
		}
	}

	public Troupe MakeTroupeObj(){
		GameObject obj = Instantiate(troupePrefab) as GameObject;
			obj.transform.parent = troupeSet;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;

		Troupe troupe = obj.GetComponent<Troupe>();
			
		// One parameter holding this Troupe serves both delegates, so each handler gets the
		// clicked item.
		EventDelegate onClickTroupe = new EventDelegate(this, "OnClickTroupe");
		EventDelegate.Parameter param1 = new EventDelegate.Parameter(troupe);
			param1.expectedType = typeof(Troupe);
		
		onClickTroupe.parameters[0] = param1;

		obj.GetComponent<UIEventTrigger>().onClick.Add(onClickTroupe);		
		obj.GetComponent<UIDragScrollView>().scrollView = scrollView;
			
		troupe.currentGoldLabel.playTime = tickTime;
			
		EventDelegate onClickTroupeUpgrade = new EventDelegate(this, "OnClickTroupeUpgrade");
		onClickTroupeUpgrade.parameters[0] = param1;
		troupe.upgradeBtn.onClick.Add(onClickTroupeUpgrade);
		
		// New items start hidden until the pool assigns them data.
		obj.SetActive(false);
		
		return troupe;
	}
			
	/// <summary>
	/// Spaces items 200 units apart downward; index 3 gives (0,-600,0).
	/// </summary>
	Vector3 GetTroupePosition(int index){
		return Vector3.down * index * 200;
	}	
}
