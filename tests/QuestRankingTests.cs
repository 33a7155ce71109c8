// The ranking and the daily quests with their rows, badge and pickups.
using UnityEngine;
using Xunit;

public class QuestRankingTests : GameTest
{
	[Fact]
	public void RankStartsInTheFirstBandDropsAfterTwelveHoursAwayAndRisesWithStars()
	{
		GameObject ranking = Obj("Ranking", null, typeof(Ranking));
		// The first rank falls within row 0 of rankingData. Its second column is an exclusive
		// upper bound, hence the -1.
		int first = GameDataManger.GetPlayRanking();
		Assert.InRange(first, GameConfig.rankingData[0, 0], GameConfig.rankingData[0, 1] - 1);
		Assert.True(GameConfig.isNetWork);

		RankingLabelUI label = Obj("RankingLabel", null, typeof(RankingLabelUI)).GetComponent<RankingLabelUI>();
		label.RankingLabel = Label("Label", label.gameObject);
		Step();
		Assert.Equal(first.ToString(), label.RankingLabel.text);

		// Re-enabling Ranking less than 12 hours after the stored network time leaves the rank
		// unchanged.
		ranking.SetActive(false);
		ranking.SetActive(true);
		Assert.Equal(first, GameDataManger.GetPlayRanking());
		// With the stored time 13 hours back, re-enabling raises the rank number by a drop drawn
		// from row 0's third and fourth columns (upper bound exclusive) and sets the ranking type
		// to Down.
		GameDataManger.SetNetWorkDateTime(System.DateTime.Now.AddHours(-13).ToString());
		ranking.SetActive(false);
		ranking.SetActive(true);
		Assert.InRange(GameDataManger.GetPlayRanking(), first + GameConfig.rankingData[0, 2], first + GameConfig.rankingData[0, 3] - 1);
		Assert.Equal(RankingType.Down, GameConfig.currentRankingType);

		// At rank 1300, three stars draw a rise from row 8's range and subtract it from the rank.
		// The score becomes defaultStarForScore[1].
		GameDataManger.SetPlayRanking(1300);
		int step = ranking.GetComponent<Ranking>().CheckUpRankingForStar(3);
		Assert.InRange(step, GameConfig.rankingData[8, 2], GameConfig.rankingData[8, 3] - 1);
		Assert.Equal(1300 - step, GameDataManger.GetPlayRanking());
		Assert.Equal(GameConfig.defaultStarForScore[1], GameDataManger.GetPlayerScore());
		// A later one-star result leaves that score unchanged.
		ranking.GetComponent<Ranking>().CheckUpRankingForStar(1);
		Assert.Equal(GameConfig.defaultStarForScore[1], GameDataManger.GetPlayerScore());

		// With isNetWork off, IncreaseRanking shows ------ instead of a number.
		GameConfig.isNetWork = false;
		GameDataManger.IncreaseRanking();
		Assert.Equal("------", label.RankingLabel.text);
	}

	/// <summary>
	/// Registers the five quest item prefabs (enum values 1 to 5) and a gold coin under
	/// QuestItems/. Each has the MeshRenderer child and inactive Glow child that pickups switch.
	/// </summary>
	static void Prefabs()
	{
		Host.Build(delegate
		{
			for (int i = 1; i <= 5; i++)
			{
				GameObject item = Obj("QuestItem_" + (QuestsAgent.DailyQuest.enQuestItems)i, null, typeof(QuestItemObject));
				item.GetComponent<QuestItemObject>().questItem = (QuestsAgent.DailyQuest.enQuestItems)i;
				Obj("GameObject", item, typeof(MeshRenderer));
				Obj("Glow", item).SetActive(false);
				Host.RegisterPrefab("QuestItems/QuestItem_" + (QuestsAgent.DailyQuest.enQuestItems)i, item);
			}
			GameObject coin = Obj("Item_Goldcoin", null, typeof(GoldcoinObject));
			Obj("GameObject", coin, typeof(MeshRenderer));
			Obj("Glow", coin).SetActive(false);
			Host.RegisterPrefab("QuestItems/Item_Goldcoin", coin);
		});
	}

	[Fact]
	public void PickupsSpawnOncePerSlotCountTowardTheQuestAndItsBonusIsClaimedOnce()
	{
		Host.Build(delegate { Scenes.Init().GetComponent<Init>().enabled = false; });
		Prefabs();
		Collider player = Obj("Player", null, typeof(Collider)).collider;
		player.tag = "Player";
		GameObject spawner = Obj("Spawner", null, typeof(SpawnQuestItem));
		// Four slots along z at 0, 10, 20 and 30, each of which gets one clone on the first step.
		for (int i = 0; i < 4; i++) Obj("Slot" + i, spawner).transform.position = new Vector3(0, 0, 10 * i);
		Step();
		GameObject[] spawned = GameObject.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).Where(g => g.name.EndsWith("(Clone)")).ToArray();
		Assert.Equal(4, spawned.Length);
		// The item at z 0 may be a quest item or a coin, so either sound is accepted.
		GameObject first = spawned.First(g => g.transform.position.z == 0);
		first.SendMessage("OnTriggerEnter", player);
		Assert.Contains(Host.logs, l => l == "PlayOneShot questItem" || l == "PlayOneShot coin");
		Step(40);
		// Rebuilding the same spawner and slots after Host.Reset spawns only 3 items, so the
		// picked slot stays empty.
		Host.Reset();
		Obj("Spawner", null, typeof(SpawnQuestItem));
		for (int i = 0; i < 4; i++) Obj("Slot" + i, GameObject.Find("Spawner")).transform.position = new Vector3(0, 0, 10 * i);
		Prefabs();
		Step();
		Assert.Equal(3, GameObject.FindObjectsOfType(typeof(Transform)).Count(t => ((Transform)t).name.EndsWith("(Clone)")));
		player = Obj("Player", null, typeof(Collider)).collider;
		player.tag = "Player";

		// Quest 1 exists and quest 4 does not.
		QuestsAgent.DailyQuest quest = QuestsAgent.GetQuest(1);
		Assert.Null(QuestsAgent.GetQuest(4));
		QuestUI row = null;
		QuestPromptUI badge = null;
		Host.Build(delegate
		{
			row = Obj("Quest1", null, typeof(QuestUI)).GetComponent<QuestUI>();
			row.questId = 1;
			row.questStr = Label("Name", row.gameObject);
			row.bonusLabel = Label("Bonus", row.gameObject);
			row.progressLabel = Label("Progress", row.gameObject);
			row.completeMark = Obj("Done", row.gameObject);
			row.retrieveBtn = Obj("Claim", row.gameObject);
			badge = Obj("Badge", null, typeof(QuestPromptUI)).GetComponent<QuestPromptUI>();
			badge.count = Label("Count", badge.gameObject);
		});
		Step();
		// The row reads Collect N with the localized item name and starts at 0 / goal. The claim
		// button is hidden and the badge is at zero scale.
		Assert.Equal(string.Format("Collect {0} {1}", quest.goalQuantity, Localization.Get("QuestItem_" + quest.questItem)), row.questStr.text);
		Assert.Equal("0 / " + quest.goalQuantity, row.progressLabel.text);
		Assert.False(row.retrieveBtn.activeSelf);
		Assert.Equal(Vector3.zero, badge.transform.localScale);

		GameObject pickup = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("QuestItems/QuestItem_" + quest.questItem));
		// A single pickup carrying the whole goal quantity completes the quest.
		pickup.GetComponent<QuestItemObject>().quantity = quest.goalQuantity;
		pickup.GetComponent<QuestItemObject>().SetSpawnId(9);
		pickup.SendMessage("OnTriggerEnter", player);
		// OnLocalize refreshes the row text before it is checked.
		row.SendMessage("OnLocalize");
		Step();
		Assert.True(row.retrieveBtn.activeSelf);
		Assert.True(row.completeMark.activeSelf);
		Assert.Equal("1", badge.count.text);
		Assert.Equal(Vector3.one, badge.transform.localScale);

		int gold = GameDataManger.GetCurrencyAmount();
		// Claiming twice pays bonusGold once. The row then reads Received, and the badge hides
		// again.
		row.RetrieveBonus();
		row.RetrieveBonus();
		Step();
		Assert.Equal(gold + quest.bonusGold, GameDataManger.GetCurrencyAmount());
		Assert.Equal("Received", row.progressLabel.text);
		Assert.False(row.retrieveBtn.activeSelf);
		Assert.Equal(Vector3.zero, badge.transform.localScale);

		// An earlier stored quest date makes the quests start over: progress goes back to 0 and no
		// rewards are waiting.
		PlayerGameStatusSys.SetString(GameKey.QuestDate.ToString(), "20000101");
		Assert.Equal(0, QuestsAgent.GetQuest(1).currentQuantity);
		Assert.Equal(0, QuestsAgent.hasRewardCnt());
	}
}
