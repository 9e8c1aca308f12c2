/*
 * Shows a troupe's animal count and up to 18 animal figures, and starts or stops their rotation
 * tweens. SetAnimal must run before Active or InActive, since both walk the tween array it builds.
 */
using UnityEngine;

public class TroupeAnimalMgr : MonoBehaviour {

	private const int SHOW_MAXIMUM = 18;

	public UILabel countLabel;
	public GameObject maxIcon;
	
	public TroupeAnimal [] animals;
	
	TroupeAnimal [] activeAnimals;
	TweenRotation [] activeTws;
	
	public void SetAnimal(string spriteName, int count, bool isMax){
		
		// Uses the real count before clamping, so 25 animals prints "25" with 18 figures shown.
		// With "#,###", 1234 prints as "1,234" and 0 as an empty string.
		countLabel.text = count.ToString("#,###");
		
		if(count > SHOW_MAXIMUM){
			count = SHOW_MAXIMUM;
		}
		
		maxIcon.SetActive(isMax);
		
		activeAnimals = new TroupeAnimal[count];
		activeTws = new TweenRotation[count];
		
		// Expects animals to hold at least 18 entries; figures past count are hidden but still get
		// the sprite.
		for(int i = 0; i < SHOW_MAXIMUM; i++){
			animals[i].SpriteName = spriteName;
			animals[i].gameObject.SetActive(i < count);
			
			if(i >= count){
				continue;
			}
			
			activeAnimals[i] = animals[i];
			activeTws[i] = animals[i].GetComponent<TweenRotation>();
		}
	}
	
	public void Active(){
		
		foreach(TweenRotation tw in activeTws){
			tw.PlayForward();
			// Playing forward and then resetting restarts each rotation from its start pose.
			tw.ResetToBeginning();
			tw.enabled = true;
		}
	}
	
	public void InActive(){
		foreach(TweenRotation tw in activeTws){
			tw.enabled = false;
		}
	}
	
	public void SetActive(bool isActive){
		if(isActive){
			Active();
		}else{
			InActive();
		}		
	}
}
