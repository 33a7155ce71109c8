/*
 * At Start, fills each child spot of this object with an item, skipping slots whose index is
 * recorded as collected. The record is a static dictionary, so it outlasts scene loads until
 * ResetSpawnCollected clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnQuestItem : MonoBehaviour
{
	//records which items already collected, local static var
	private static Dictionary<int,int> collectedItems = new Dictionary<int,int>();
	
	public static void SetSpawnCollected(int spawnId)
	{
		collectedItems.Add(spawnId,spawnId);
	}
	
	public static void ResetSpawnCollected()
	{
		collectedItems.Clear();
	}
	
	// Use this for initialization
	void Start ()
	{
		int i=0;
		foreach(Transform child in transform)
		{
			if(!collectedItems.ContainsKey(i))
			{
				// rand is 0 to 5. Values 1 to 5 become the quest item named by that enum value and
				// 0 becomes a gold coin, so gold fills about one spot in six.
				int rand = Random.Range(0,6);
				
				if(0 < rand && rand < 6)
				{
					string quest_item = "QuestItems/QuestItem_" + ((QuestsAgent.DailyQuest.enQuestItems)rand).ToString();
	
					GameObject cloned = Instantiate(Resources.Load(quest_item),child.transform.position, Quaternion.Euler( -90, 180, 0 ) ) as GameObject;
					cloned.GetComponent<QuestItemObject>().SetSpawnId(i);
				}
				else
				{
					//gold
					string gold_item = "QuestItems/Item_Goldcoin";
	
					GameObject cloned = Instantiate(Resources.Load(gold_item),child.transform.position, Quaternion.Euler( -90, 180, 0 ) ) as GameObject;
					cloned.GetComponent<GoldcoinObject>().SetSpawnId(i);
				}
			}
			++i;
		}
	}
}
