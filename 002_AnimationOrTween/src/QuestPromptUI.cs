using UnityEngine;

/// <summary>
/// Badge showing how many quest rewards wait to be claimed; hidden by zero scale when none.
/// </summary>
public class QuestPromptUI : MonoBehaviour
{
	
	public static bool UIRefreshFlag=false;
	
	public UILabel count;
	
	// Use this for initialization
	void Start ()
	{
		SetUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Another script sets the flag; it is cleared after one refresh.
		if(UIRefreshFlag)
		{
			SetUI();
			UIRefreshFlag=false;
		}
	}
	
	
	void SetUI()
	{
		int hasRewardCnt=QuestsAgent.hasRewardCnt();
		count.text=hasRewardCnt.ToString();
		if(hasRewardCnt>0)
		{
			transform.localScale=Vector3.one;
		}
		else
		{
			transform.localScale=Vector3.zero;
		}
	}
}
