// Stand-in for NGUI's UISpriteAnimation: steps the sprite on its object through a list of sprite
// names at framesPerSecond (real time). NGUI takes the list from the atlas by name prefix; with no
// atlas here, the scene gives the names in spriteNames.
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
	public string[] spriteNames = new string[0];
	public int framesPerSecond = 30;
	public bool loop = true;

	UISprite mSprite;
	float mDelta;
	int mIndex;
	bool mActive = true;

	UISprite sprite
	{
		get
		{
			if (mSprite == null) mSprite = GetComponent<UISprite>();
			return mSprite;
		}
	}

	void Update()
	{
		if (!mActive || spriteNames.Length < 2 || framesPerSecond <= 0) return;
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / framesPerSecond;
		if (rate >= mDelta) return;
		mDelta -= rate;
		if (++mIndex >= spriteNames.Length)
		{
			mIndex = 0;
			mActive = loop;
		}
		if (mActive) sprite.spriteName = spriteNames[mIndex];
	}

	public void Play()
	{
		mActive = true;
	}

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		if (spriteNames.Length > 0) sprite.spriteName = spriteNames[0];
	}
}
