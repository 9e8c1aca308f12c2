/*
 * Fades a sprite's alpha in or out over duration, and ignores repeat calls through isOn. Set
 * applies a state at once with no tween.
 */
using UnityEngine;

public class TweenOnOffPlayer : MonoBehaviour {
	
	public UISprite sprite;
	bool isOn = false;
	
	public float duration = 0.5f;
	
	readonly Color blank_color = new Color(1f, 1f, 1f ,0f);

	public void On(){
		if(isOn){
			return;
		}
		
		isOn = true;
		
		// Starts from transparent white so the tween fades up from 0 to 1.
		sprite.color = blank_color;
		TweenAlpha.Begin(gameObject, duration, 1f);
		sprite.enabled = true;
	}
	
	public void Off(){
		if(!isOn){
			return;
		}
		
		isOn = false;
		
		sprite.color = Color.white;
		TweenAlpha.Begin(gameObject, duration, 0f);
		sprite.enabled = true;
	}
	
	public void Set(bool isOn){
		sprite.color = Color.white;
		sprite.enabled = isOn;
		this.isOn = isOn;
	}
}
