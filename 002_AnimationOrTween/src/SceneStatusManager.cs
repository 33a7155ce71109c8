/*
 * Shows a scene entry's lock state, star count and unlock requirements. Start sets the lock sprite
 * and star label, then ProcessUnlockRequirement shows the star label for an unlocked or free
 * scene, unlocks and stores the scene once enough total stars are earned, or else computes a gold
 * price and fills the requirement labels. SetLockStatus reruns that check after changing the lock
 * flag.
 */
using UnityEngine;

public class SceneStatusManager : MonoBehaviour
{
	public GameObject lockSprite;		
	public bool _isUnlocked;
	
	public UILabel      starCountLabel;
	
	public GameObject    unlockRequirement;         //store        找到Scene1 或 Scene2 挂了这个 把 LabelStar LabelCoins拖给他          现在基本都有		
	
	public int     unlockRequiredStarsCount;       //store
	
	public int unlockPrice = 500;
	private float price;
	private int price2;
	
	private int actualUnlockPrice;
	
	private int starCnt;
	
	
	// Use this for initialization
	void Start ()
	{		
		SetLockSprite ();				
		SetStarCount ();
		
		ProcessUnlockRequirement ();
	}
	
	/// <summary>
	/// Stays 0 until the star check has computed a price.
	/// </summary>
	public int GetUnlockPrice ()
	{
		return price2;
	}

	
	void ProcessUnlockRequirement ()
	{
		//假如        Scene1 解锁  或者 要求解锁所需星星为0       出现
		if (_isUnlocked || unlockRequiredStarsCount == 0) {
			if (unlockRequirement != null) {
				unlockRequirement.gameObject.SetActive (false);		
				starCountLabel.gameObject.transform.parent.gameObject.SetActive (true);
			}
			
			return;
		}

		starCountLabel.gameObject.transform.parent.gameObject.SetActive (false);
		
		//通关总星星数
		int totalStarCnt = GameDataManger.GetTotalStarCnt ();	

		//还差几颗星解锁    =当前星星数量-目标场景星星数量
		starCnt = totalStarCnt - unlockRequiredStarsCount;

		// With enough stars, the scene name is stored with GameConfig.initSceneStatus, and
		// SetLockStatus(true) re-enters this method, which then leaves through the unlocked
		// branch.
		if (starCnt >= 0) {
			//	当本身星星 小于  当前星星      设置是解锁状态
			PlayerGameStatusSys.SetString (transform.name, GameConfig.initSceneStatus);
			PlayerGameStatusSys.Flush ();
			SetLockStatus (true);
		} else {
			//		金币解锁     现有星星/所需要星星 == 现有金币/所需要金币   (解锁场景价格/unlockRequiredStarsCount)*totalStarCnt
			price = (float)unlockPrice / unlockRequiredStarsCount * totalStarCnt;
			price2 = (int)(price) + 1175;
			actualUnlockPrice = price2;
			//物品不解锁 场景物品解锁条件
			if (unlockRequirement != null) {
				
				//设置 场景七  什么条件解锁文本
				unlockRequirement.transform.FindChild ("LabelStar").GetComponent<UILabel> ().text = string.Format (Localization.Get ("SceneUnlockStarPromt"), -starCnt); 
				unlockRequirement.transform.FindChild ("LabelCoins").GetComponent<UILabel> ().text = string.Format (Localization.Get ("SceneUnlockCoinsPromt"), actualUnlockPrice); 
			}
		}
	}
	
	
	void OnLocalize ()
	{
		if (unlockRequirement != null) {
			unlockRequirement.transform.FindChild ("LabelStar").GetComponent<UILabel> ().text = string.Format (Localization.Get ("SceneUnlockStarPromt"), -starCnt); 
			unlockRequirement.transform.FindChild ("LabelCoins").GetComponent<UILabel> ().text = string.Format (Localization.Get ("SceneUnlockCoinsPromt"), actualUnlockPrice); 
		}
	}
	
	public void SetLockStatus (bool isUnlocked)
	{
		_isUnlocked = isUnlocked;
		
		SetLockSprite ();
		
		ProcessUnlockRequirement ();
	}
	
	void SetLockSprite ()
	{		
		lockSprite.SetActive (_isUnlocked ? false : true);
	}

	void SetStarCount ()
	{				
		// The object name must be Scene followed by an integer, such as Scene3, or int.Parse
		// throws.
		int scene = int.Parse(transform.name.Replace ("Scene", string.Empty));
		
		int starCount = GameDataManger.GetSceneStarNum (scene);
		
		starCountLabel.text = string.Format ("{0} / 24", starCount);
	}
}
