/*
 * Shows the remaining save count on the save button, or ∞ when saves are unlimited, and hides the
 * button in challenge mode. SaveStoreGold sets the static refreshFlag to make it recount on the
 * next Update, and clicks also refresh it and start a cooldown.
 */
using UnityEngine;

public class SaveBtnToggle : MonoBehaviour
{
	
	public static bool refreshFlag=false;	
	
	public UIButton saveBtn;
	public UILabel counter;
	public float cdSeconds=1f;	
	
	void Start()
	{
		RefreshSaveBtn(0);
	}
	
	void OnDestroy()
	{
		
	}
	// Update is called once per frame
	void Update()
	{
		if(refreshFlag)
		{
			RefreshSaveBtn(0);
			refreshFlag=false;			
		}	
		
	}
	
	void RefreshSaveBtn(int i=0)
	{
		if(SceneManager.levelMode==LevelMode.ChallengeMode)
		{
			gameObject.SetActive(false);
			return;
		}	
		
		
		if(GameDataManger.IsSaveUnlimited())
		{			
			counter.text="∞";
			counter.color=Color.white;
		}
		else
		{
			int savecnt = GameDataManger.GetFixedSaveCnt();		
			counter.text=string.Format("{0}",savecnt);

	        // Red marks zero or fewer saves left.
	        if(savecnt <= 0 && !GameDataManger.IsSaveUnlimited())
			{
				counter.color=Color.red;
			}
			else
			{
				counter.color=Color.white;	
			}	
		}
				
	}
	
	void OnClick()
	{
		
		RefreshSaveBtn(0);		
		
		StartCoroutine(GUIConfig.SetBtnCoolDownCoroutine(saveBtn,cdSeconds));
	}	
}
