/*
 * What the two tutorial managers share: the bubble that speaks one line at a time, the dimming
 * cover, the touch mark, and saving each step change.
 */
using UnityEngine;
using System;
using System.Collections;
using TutorialKey = StrMgr.TutorialKey;

public abstract class TutorialMgr : MonoBehaviour
{
	public TutorialBubble bubble;          // speech bubble; a tap on it (its UIEventTrigger) moves on
	public GameObject dimCover;            // full-screen cover at depth 100 behind lifted widgets
	public Transform touchMark;            // hand that points at the target
	
	private bool isTouched;
	
	protected virtual void Awake()
	{
		bubble.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(OnTouchBubble));
	}
	
	// A new talk replaces one still running.
	protected void StartTalk(TutorialKey[] keys, Action onEnd)
	{
		StopAllCoroutines();
		StartCoroutine(Talk(keys, onEnd));
	}
	
	// Speaks the lines one by one, each until the bubble is tapped, with the cover up; then runs onEnd.
	private IEnumerator Talk(TutorialKey[] keys, Action onEnd)
	{
		dimCover.SetActive(true);
		foreach(TutorialKey key in keys)
		{
			Say(key, true);
			while(!isTouched)
			{
				yield return null;
			}
		}
		onEnd();
	}
	
	protected void Say(TutorialKey key, bool waitTouch)
	{
		bubble.gameObject.SetActive(true);
		bubble.CharacterIndex = StrMgr.GetTutorialCharacterIndex(key);
		bubble.Speech = StrMgr.GetTutorialStr(key);
		bubble.TouchEnabled = waitTouch;
		isTouched = false;
	}
	
	private void OnTouchBubble()
	{
		if(bubble.TouchEnabled)
		{
			isTouched = true;
		}
	}
	
	protected void EndTalk()
	{
		bubble.gameObject.SetActive(false);
		dimCover.SetActive(false);
		touchMark.gameObject.SetActive(false);
	}
	
	protected void SetStep(TutorialStep step)
	{
		GameData.user.tutorialStep = step;
		GameData.user.Save();
	}
}
