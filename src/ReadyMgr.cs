/*
 * Controls the ready scene, which has two panels: item selection and stage selection. The close
 * button and the Escape key go back from stage selection to item selection, or leave for the title
 * scene from item selection.
 */
using UnityEngine;
using System.Collections;

public class ReadyMgr : SceneManaer 
{
	public enum READY_STATUS
	{
		ItemSelect= 0, StageSelect=1
	}
	
	public GameObject itemSelectPopup;
	public GameObject stageSelectPopup;
	public Popup popup;
	
	private READY_STATUS status;
	
	void Start()
	{
		popup.Init();
		popup.Pop();
		// The popup pops once now and again after ten seconds.
		StartCoroutine(pop(10f));
		// Only the field is set here, so neither panel is toggled at start.
		status = READY_STATUS.ItemSelect;
	}
	
	private IEnumerator pop(float delay)
	{
		yield return new WaitForSeconds(delay);
		popup.Pop();
	}
	
	private void SetStatus(READY_STATUS status)
	{
		this.status = status;
		itemSelectPopup.SetActive(status == READY_STATUS.ItemSelect);
		stageSelectPopup.SetActive(status == READY_STATUS.StageSelect);
	}
	
	#region onClick
	public void OnClickCloseButton()
	{
		if(status == READY_STATUS.StageSelect)
		{
			SetStatus(READY_STATUS.ItemSelect);
			return;
		}
		LoadLevel("TitleScene");
	}
	
	public void OnClickStageSelect()
	{
		SetStatus(READY_STATUS.StageSelect);
	}
	public void OnClickGameStart()
	{
		this.LoadLevel("GameScene");
	}
	#endregion
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnClickCloseButton();
		}
	}
}
