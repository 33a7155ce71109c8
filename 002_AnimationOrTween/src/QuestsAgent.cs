using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Daily quests: each day brings new ones (GameKey.QuestDate); their progress is kept under
/// GameKey.QuestStatus as "item,goal,bonus,current,retrieved" per quest, joined by '#'.
/// </summary>
public class QuestsAgent
{
	public const int questCount = 3;
	private static List<DailyQuest> quests;

	public class DailyQuest
	{
		/// <summary>
		/// Values 1 to 5 name the quest item prefabs "QuestItems/QuestItem_name".
		/// </summary>
		public enum enQuestItems
		{
			None,
			Helmet,
			Glove,
			Boot,
			Wrench,
			Fuel
		}

		public enum enQuestType
		{
			Collecting
		}

		public int questId;
		public enQuestType questType = enQuestType.Collecting;
		public enQuestItems questItem;
		public string questName;
		public int bonusGold;
		public bool isComplete;
		public bool bonusRetrieved;
		public int currentQuantity;
		public int goalQuantity;

		/// <summary>
		/// Reads the quest's stored progress and its name in the current language.
		/// </summary>
		public void LoadQuestStatus()
		{
			string[] fields = PlayerGameStatusSys.GetString(GameKey.QuestStatus.ToString()).Split('#')[questId - 1].Split(',');
			questItem = (enQuestItems)int.Parse(fields[0]);
			goalQuantity = int.Parse(fields[1]);
			bonusGold = int.Parse(fields[2]);
			currentQuantity = int.Parse(fields[3]);
			bonusRetrieved = fields[4] == "1";
			isComplete = currentQuantity >= goalQuantity;
			questName = string.Format(Localization.Get("QuestCollect"), goalQuantity, Localization.Get("QuestItem_" + questItem));
		}

		public override string ToString()
		{
			return string.Join(",", (int)questItem, goalQuantity, bonusGold, currentQuantity, bonusRetrieved ? 1 : 0);
		}
	}

	private static List<DailyQuest> Quests()
	{
		string today = DateTime.Now.ToString("yyyyMMdd");
		bool newDay = PlayerGameStatusSys.GetString(GameKey.QuestDate.ToString()) != today;
		if (quests == null || newDay)
		{
			quests = new List<DailyQuest>();
			for (int i = 1; i <= questCount; i++)
			{
				DailyQuest q = new DailyQuest();
				q.questId = i;
				quests.Add(q);
			}
		}
		if (newDay)
		{
			foreach (DailyQuest q in quests)
			{
				q.questItem = (DailyQuest.enQuestItems)UnityEngine.Random.Range(1, 6);
				q.goalQuantity = UnityEngine.Random.Range(3, 8);
				q.bonusGold = q.goalQuantity * 100;
			}
			PlayerGameStatusSys.SetString(GameKey.QuestDate.ToString(), today);
			Save();
		}
		foreach (DailyQuest q in quests)
		{
			q.LoadQuestStatus();
		}
		return quests;
	}

	private static void Save()
	{
		PlayerGameStatusSys.SetString(GameKey.QuestStatus.ToString(), string.Join("#", quests));
		PlayerGameStatusSys.Flush();
	}

	/// <summary>
	/// Today's quest by its id, 1 to questCount; null for another id.
	/// </summary>
	public static DailyQuest GetQuest(int id)
	{
		List<DailyQuest> list = Quests();
		return id >= 1 && id <= list.Count ? list[id - 1] : null;
	}

	/// <summary>
	/// How many finished quests have their bonus still to claim.
	/// </summary>
	public static int hasRewardCnt()
	{
		int count = 0;
		foreach (DailyQuest q in Quests())
		{
			if (q.isComplete && !q.bonusRetrieved) count++;
		}
		return count;
	}

	/// <summary>
	/// Claims a finished quest's bonus once: its gold, or 0.
	/// </summary>
	public static int GetBonus(int id)
	{
		DailyQuest q = GetQuest(id);
		if (q == null || !q.isComplete || q.bonusRetrieved)
		{
			return 0;
		}
		q.bonusRetrieved = true;
		Save();
		return q.bonusGold;
	}

	/// <summary>
	/// Counts picked-up items toward today's unfinished quests of that kind.
	/// </summary>
	public static void QuestItemHandler(DailyQuest.enQuestType type, DailyQuest.enQuestItems item, int quantity)
	{
		foreach (DailyQuest q in Quests())
		{
			if (q.questType == type && q.questItem == item && !q.isComplete)
			{
				q.currentQuantity = Math.Min(q.goalQuantity, q.currentQuantity + quantity);
				q.isComplete = q.currentQuantity >= q.goalQuantity;
			}
		}
		Save();
		QuestPromptUI.UIRefreshFlag = true;
	}
}
