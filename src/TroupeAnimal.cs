/*
 * Gives read and write access to the sprite name of one animal figure.
 */
using UnityEngine;

public class TroupeAnimal : MonoBehaviour {
	public UISprite sprite;
	
	public string SpriteName{
		get{ return sprite.spriteName; }
		set{ sprite.spriteName = value; }
	}
}
