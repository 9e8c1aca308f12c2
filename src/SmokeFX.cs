/*
 * At start, fades the sprite's alpha to 1 over 5 seconds from the colour set in Awake. After 1
 * second it starts the sprite animation that Awake disabled.
 */
using UnityEngine;

public class SmokeFX : MonoBehaviour {
    private UISpriteAnimation anim;
    private UISprite sprite;

    void Awake() {
        sprite = transform.GetComponent<UISprite>();
        anim = transform.GetComponent<UISpriteAnimation>();
        sprite.color = GAME.Block.blank_color;
        anim.enabled = false;
    }

	// Use this for initialization
	void Start () {
        TweenAlpha.Begin(this.gameObject, 5f, 1f);
        Invoke("PlaySpriteAnimation", 1f);
	}

    void PlaySpriteAnimation() {
        anim.enabled = true;
        anim.Play();
    }
}
