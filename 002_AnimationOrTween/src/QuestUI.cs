/*
 * Displays one daily quest's name, bonus, completion mark and progress, and lets the player
 * collect its bonus. SetUI reloads the quest from QuestsAgent on Start, on a localization change
 * and after a bonus is retrieved, so the labels follow the stored status.
 */
using UnityEngine;

public class QuestUI : MonoBehaviour
{	
	public int questId;
	
	QuestsAgent.DailyQuest quest;
	public UILabel questStr;
	public GameObject completeMark;
	public UILabel bonusLabel;
	
	public GameObject retrieveBtn;
	
	public UILabel progressLabel;
	
	// Use this for initialization
	void Start()
	{
		SetUI();	
	}
	
	void SetUI()
	{
		quest=QuestsAgent.GetQuest(questId);
		
		if(quest!=null)
		{
			quest.LoadQuestStatus();			
			
			questStr.text=quest.questName;
			
			bonusLabel.text=quest.bonusGold.ToString();
			
			
			completeMark.SetActive(quest.isComplete);
			
			
			
			
			// The collect button shows only for a completed quest whose bonus has not been taken.
			retrieveBtn.SetActive(quest.isComplete && ! quest.bonusRetrieved );
			
			// Progress reads as current over goal, for example 3 / 5; a completed quest shows
			// either the received text or nothing.
			if(! quest.isComplete)
			{
				progressLabel.text=string.Format("{0} / {1}",quest.currentQuantity,quest.goalQuantity);
			}
			else if(quest.bonusRetrieved)
			{
				progressLabel.text=Localization.Get("QuestBonusReceived");
			}
			else
			{
				progressLabel.text=string.Empty;
			}
		}
	}
	
	
	public void OnLocalize()
	{
		SetUI();	
	}
	
	public void RetrieveBonus()
	{  
		GameDataManger.IncreaseCurrencyAmountSFX(QuestsAgent.GetBonus(questId));
		SetUI();
		// Makes the pending-reward badge recount on its next Update.
		QuestPromptUI.UIRefreshFlag=true;
	}
}
