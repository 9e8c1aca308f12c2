/*
 * Pop resets the score counter to 0 and plays the result sound, SetData stores the score, shows
 * the best score and fills the animal slots, and PopupOn counts the label up to the stored score.
 * SetData must run before PopupOn for the score to be set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultPopup : Popup {
	public LargeCountingLabel countingLabel;
	public UILabel bestScore;

	public ResultWindowAnimal[] animals;
	private LargeInt score;

	public override void Pop()
	{
		base.Pop();
		// InitNumber also enables the label's Number setter used in PopupOn.
		countingLabel.InitNumber(0);

		AudioManager.Instance.Play(SoundList.Instance.FX_RESULT);
	}

	public void SetData(LargeInt score, Dictionary<int, int> killCount, bool[] maxList) {
		this.score = score;
		bestScore.text = GameData.inGameData.hightScore.ToSympleString();
		SetAnimal(killCount, maxList);
	}

	private void SetAnimal(Dictionary<int, int> killCount, bool[] maxList) {
		int killCntIndex = 0;
		int maxListIndex = 0;
		// maxList advances for every key, including animals with zero kills, while slots are
		// filled only for animals caught at least once.
		foreach (var id in killCount.Keys) {
			if (killCount[id] == 0) {
				maxListIndex++;
				continue;
			}

			var anim = animals[killCntIndex];
			anim.IsNew = GameData.troupe.GetTroupeData(id).isNew;
			anim.IsMax = maxList[maxListIndex];
			anim.Count = killCount[id];
			anim.AnimalID = id;
			killCntIndex++;
			maxListIndex++;
		}

		// Slots left unused are hidden.
		while (killCntIndex < animals.Length)
			animals[killCntIndex++].gameObject.SetActive(false);
	}

	public override void PopupOn()
	{
		base.PopupOn();
		countingLabel.Number = score;
	}
}
