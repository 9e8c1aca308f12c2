/*
 * Plays a short upgrade flash whenever the object is enabled. The three sprites fade in while the
 * arrow slides up, hold, then fade out, and the object deactivates itself so the next enable
 * replays the flash.
 */
using UnityEngine;
using System.Collections;

public class BlockUpgradeFx : MonoBehaviour 
{
	public UISprite edgeImg;
	public UISprite lightImg;
	public UISprite arrowImg;
	
	public Vector3 arrowStartPos = new Vector3(36,-23,0);
	public Vector3 arrowEndPos = new Vector3(36,0,0);
	
	public float playTime = 0.5f;
	
	void OnEnable()
	{
		
		StopAllCoroutines();
		StartCoroutine(PlayFX());
	}	
	
	IEnumerator PlayFX()
	{
		edgeImg.color = GAME.Block.blank_color;
		lightImg.color = GAME.Block.blank_color;
		arrowImg.color = GAME.Block.blank_color;
		arrowImg.transform.localPosition = arrowStartPos;
		TweenPosition.Begin(arrowImg.gameObject, playTime, arrowEndPos);
		
		// With playTime 0.5, each fade takes 0.05 s and the hold 0.4 s, so the fade-out starts
		// after 0.45 s and the object hides at 0.5 s, when the arrow tween ends.
		float alphaTIme = playTime * 0.1f;
		float showTime = playTime * 0.8f;
		
		TweenAlpha.Begin(edgeImg.gameObject,alphaTIme,1);
		TweenAlpha.Begin(lightImg.gameObject,alphaTIme,1);
		TweenAlpha.Begin(arrowImg.gameObject,alphaTIme,1);
		
		yield return new WaitForSeconds(alphaTIme+showTime);
		
		TweenAlpha.Begin(edgeImg.gameObject,alphaTIme,0);
		TweenAlpha.Begin(lightImg.gameObject,alphaTIme,0);
		TweenAlpha.Begin(arrowImg.gameObject,alphaTIme,0);
		
		yield return new WaitForSeconds(alphaTIme);
		
		this.gameObject.SetActive(false);
	}
}
