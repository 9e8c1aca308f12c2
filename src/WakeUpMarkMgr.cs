/*
 * Keeps a pool of wake-up marks that follow their target items. ActiveWakeUp takes a mark, names
 * it, records its target and follows it every frame; InactiveWakeUp hides the mark and pushes it
 * back. Init must run before either call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WakeUpMarkMgr : MonoBehaviour {

	private static WakeUpMarkMgr instance = null;
	public static WakeUpMarkMgr Instance{
		get{
			return instance; 			
		}
	}
	
	/// <summary>
	/// The instance is set in the constructor, so the last one built is used.
	/// </summary>
	public WakeUpMarkMgr(){
		instance = this;
	}
	
	public GameObject wakeUpPrefab;
	ObjectPool<GameObject> objectPool;
	readonly Dictionary<GameObject, Transform> followTargets = new Dictionary<GameObject, Transform>();
	
	readonly Vector3 margin = new Vector3(270f, 54f, 0f);

	public void Init(short objCnt){
		objectPool = new ObjectPool<GameObject>(objCnt, MakeWakeUpMark, true);
	}
	
	GameObject MakeWakeUpMark(){
		
		GameObject wakeUp = Instantiate(wakeUpPrefab) as GameObject;
			wakeUp.transform.parent = transform;
			wakeUp.transform.localScale = Vector3.one;
			wakeUp.transform.localPosition = Vector3.zero;
			wakeUp.SetActive(false);
		
		return wakeUp;
	}
	
	public void InactiveWakeUp(GameObject wakeUpObj){
		wakeUpObj.SetActive(false);
		objectPool.Push(wakeUpObj);
	}
	
	public GameObject ActiveWakeUp(Transform target){
		GameObject wakeUpObj = objectPool.Pop();
		wakeUpObj.SetActive(true);
		wakeUpObj.name = string.Format("WakeUpMark({0})", target.name);
		// Overwritten when a mark is reused, so the earlier follow loop for that mark sees a
		// different target and ends.
		followTargets[wakeUpObj] = target;
		
		StartCoroutine(FllowTarget(target, wakeUpObj));
		
		return wakeUpObj;
	}
	
	IEnumerator FllowTarget(Transform target, GameObject wakeUpObj){
		while(wakeUpObj.activeSelf && followTargets[wakeUpObj] == target){
			// Parents the mark to the target to place it at margin, then moves it back under the
			// manager. It stays at the offset position but belongs to this object.
			wakeUpObj.transform.parent = target;
			wakeUpObj.transform.localPosition = margin;
			wakeUpObj.transform.parent = transform;
			yield return new WaitForEndOfFrame();
		}
	}
}
