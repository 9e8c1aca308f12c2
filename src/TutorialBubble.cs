/*
 * Shows a tutorial speech bubble: text is revealed bit by bit over 0.5 s, the character sprite is
 * chosen by index, and the touch effect can be turned on or off.
 */
using UnityEngine;
using System.Collections;

public class TutorialBubble : MonoBehaviour {
	
	public UILabel speechLabel;

	readonly string[] sprite_names = new string[]{
		"tutorial_character",
		"tutorial_character_3",
		"tutorial_character_2"
	};
	
	public UISprite characterSprite;
	
	public GameObject touchFXObj;
	
	public string Speech{
		set{ StartCoroutine(TextAnimation(value)); }
	}
	
	public bool TouchEnabled{
		get{ return touchFXObj.activeSelf; }
		set{ touchFXObj.SetActive(value); }
	}
	
	public int CharacterIndex{
		set{ 
			characterSprite.spriteName = sprite_names[value]; 
			characterSprite.MakePixelPerfect();
		}
	}
	
	float playTime = 0.5f;
	
	IEnumerator TextAnimation(string msg){

		float time = 0f;
		
		// Characters per second; a 20-character message gives 40, so at 0.25 s the first 10 show.
		float speed = (msg.Length / playTime);

		while(time < playTime){
			speechLabel.text = msg.Substring(0, Mathf.FloorToInt(speed * time));
			yield return null;
			time += Time.deltaTime;
		}

		// Sets the full text at the end, because the loop stops before reaching it.
		speechLabel.text = msg;
	}
}
