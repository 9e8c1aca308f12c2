/*
 * Plays a coin burst whenever the object is enabled: it resets the first frame, restarts the
 * animation and the fade, and deactivates itself when the fade finishes so it can be enabled
 * again. The finish callback is registered only once, in Awake.
 */
using UnityEngine;

public class GoldsBomb : MonoBehaviour
{
	private const string first_frame_name = "coin_ani_01";
	
	public UISprite sprite;
	public UISpriteAnimation ani;
	public TweenAlpha twAlpha;
	
	void Awake()
	{
		twAlpha.onFinished.Add(new EventDelegate(this, "OnFinish"));
	}
	
	void OnEnable()
	{
		sprite.spriteName = first_frame_name;
		ani.enabled = true;
		ani.Play();
		twAlpha.ResetToBeginning();
		twAlpha.PlayForward();
	}
	
	public void OnFinish()
	{
		ani.enabled = false;
		gameObject.SetActive(false);
	}
}
