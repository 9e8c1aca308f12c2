using UnityEngine;
using System.Collections.Generic;

public class RandomChance
{

	//현재 any... 여러개의 확률을 넣어줄수있어
	public static int GetRandomIndex(int[] chances)
	{
		int sum = 0;
		List<int> indexList = new List<int>();
		for(int i = 0; i < chances.Length; i++)
		{
			sum += chances[i];
			if(chances[i] > 0)
				indexList.Add(i);
		}
		if(indexList.Count < 1) //확률값이 0보다 큰 항목이 없는경우
			return -1;
		if(indexList.Count == 1) //확률값이 있는 항목이 1개인 경우
			return indexList[0];
		
		int rd = Random.Range(0,sum); //전체합중 한값.. E [0, sum-1]
		
		foreach(int index in indexList)
		{
			rd = rd - chances[index];
			if(rd < 0)
				return index;
		}
		return indexList[indexList.Count - 1];
	}
}
