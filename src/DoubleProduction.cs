/*
 * Runs a ten-minute double-gold period as a singleton. Starting it collects the gold earned so
 * far, stores the end time in the troupe data and saves. A coroutine then collects doubled gold
 * each second until the end time, clears the flag and saves again. Reload resumes a saved period
 * from its start and end times.
 */
using UnityEngine;
using System.Collections;
using System;

public class DoubleProduction : Singleton<DoubleProduction>
{
	private DateTime startTime;
	private DateTime endTime;
	
	private LargeCountingLabel goldLabel;
	
	private readonly TimeSpan duration = new TimeSpan(0,10,0);
	private TimeSpan remainTime = TimeSpan.Zero;
	
	private bool activation;
	
	#region Property
	public bool IsActivation
	{
		get { return activation;}
	}
	
	public TimeSpan RemainTime
	{
		get{ return remainTime;}
	}
	
	#endregion
	
	public bool StartDoubleProduction(LargeCountingLabel goldLabel)
	{
		// Returns false and changes nothing while a period is already running.
		if(activation)
			return false;
		
		activation = true;
		startTime = DateTime.Now;
		endTime = startTime.Add(duration);
		
		// Gold earned up to now is collected at the normal rate before the double flag is set.
		GameData.troupe.GetGoldAll(startTime);
		GameData.troupe.useDoubleProduction = true;
		GameData.troupe.endTimeDoubleProduction = endTime;
		GameData.troupe.Save();
		
		remainTime = duration;
		
		this.goldLabel = goldLabel;
		
		UpdateGoldLabel();
		StartCoroutine("EarnMoney");
		
		return true;
	}
	
	public bool ReloadDoubleProduction(LargeCountingLabel goldLabel, DateTime startTime, DateTime endTime)
	{
		this.goldLabel = goldLabel;
		if(activation)
			return false;
		
		activation = true;
		
		this.goldLabel = goldLabel;
		
		this.startTime = startTime;
		this.endTime = endTime;

		// The remaining time is measured from the given start, not from now.
		remainTime = endTime.Subtract(startTime);
		
		StartCoroutine("EarnMoney");
		
		return true;
	}
	
	IEnumerator EarnMoney()
	{
		if(MainManager.Instance != null)
		{
			MainManager.Instance.SetExclamationMartActive(false);
		}
		
		DateTime now = DateTime.Now;
		
		while(endTime.CompareTo(now) > 0)
		{
			GameData.troupe.GetDoubleGoldAll(now);
			UpdateGoldLabel();
			yield return new WaitForSeconds(1);
			now = DateTime.Now;
			remainTime = endTime.Subtract(now);
		}
		// The last collection is capped at endTime, so nothing is counted past the end of the
		// period.
		GameData.troupe.GetDoubleGoldAll(endTime);
		UpdateGoldLabel();
		activation = false;
		
		remainTime = TimeSpan.Zero;
		
		GameData.troupe.useDoubleProduction = false;
		GameData.troupe.Save();
		if(MainManager.Instance != null)
		{
			MainManager.Instance.DoubleProductionGoldEnd();
		}
	}
	
	private void UpdateGoldLabel()
	{
		if(goldLabel != null)
		{
			goldLabel.Number = GameData.user.gold;
		}
	}
}
