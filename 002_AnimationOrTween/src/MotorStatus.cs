/*
 * Drives one bike slot in the garage. It loads the bike's price from its config prefab, shows the
 * lock and unlock controls from the saved status, and unlocks with either gold or blueprints. A
 * bike bought either way becomes the selected bike, is saved, and moves the tutorial hint on.
 */
using UnityEngine;

public class MotorStatus : MonoBehaviour {

    public enum UnlockTokenType
    {
        Goldcoin,
        Blueprint
    }

    public UISprite lockSprite;
    public int motorId;
    public UILabel priceLabel;
    public GameObject unlockUI;
    public GameObject upgradeUI;
    public GameObject Finger;
    public UnlockTokenType unlockTokenType;
    public UISprite unlockTokenIcon;

    /// <summary>
    /// Stays at this placeholder until Start reads the price from the config prefab.
    /// </summary>
    private int _price = 9999999;
    private bool isUnlocked;

    /// <summary>
    /// Every slot polls this in Update. The slot whose motorId matches redraws once and resets it
    /// to 0.
    /// </summary>
    public static int refreshMotoId = 0;

	// Use this for initialization
	void Start () {
        // Config prefabs are named by id, so motorId 2 loads "Motorbikes/moto2Config".
        string motoName = "Motorbikes/moto" + motorId + "Config";
	    GameObject _moto = Resources.Load(motoName) as GameObject;
        // The hint object is found three parents up by its child name.
        Finger = transform.parent.parent.parent.FindChild("FingerConduct").gameObject;
	    _price = _moto.GetComponent<MotoConfig>().price;
	    priceLabel.text = _price.ToString();
		SetLockSprite();
	    SetUnlockTokenIcon();

	}
	
	// Update is called once per frame
	void Update () {
		if(refreshMotoId == motorId){
			SetLockSprite();
			// The upgrade panel follows the unlock state that SetLockSprite has just read.
			SetUpgradeUI(isUnlocked);
			refreshMotoId = 0;
		}
	}

	public void SetLockSprite()
    {
	    isUnlocked = GameDataManger.GetMotoStatus(motorId);
	    // Locked bikes show the lock sprite and unlock controls; unlocked ones hide both.
	    if (isUnlocked)
	    {
	        lockSprite.gameObject.SetActive(false);
	        unlockUI.gameObject.SetActive(false);
	    }
	    else
	    {
	        lockSprite.gameObject.SetActive(true);
            unlockUI.gameObject.SetActive(true);
	    }
    }

    public void SetUpgradeUI(bool show)
    {
        upgradeUI.SetActive(show);
    }

    private void Unlock()
    {
        switch (unlockTokenType)
        {
            case UnlockTokenType.Blueprint:
                // IncMotoBlueprint is passed the negative price, so blueprints are spent. When it
                // returns false, the object named "Hompage" is looked up and switched to the
                // challenge panel.
                if (GameDataManger.IncMotoBlueprint(motorId, -_price))
                {
                    GameDataManger.UnlockMoto(motorId);
                    ShowConduct();
                    SetLockSprite();
                    SetUpgradeUI(true);
                    GameConfig.motorbikeIndex = motorId;
                    GameDataManger.ShowTipMessageShow(TipMsgType.UnLock);
                    GameDataManger.SetMotoIndex(GameConfig.motorbikeIndex);
                } 
                else 
                {
                    GameObject _hompage = GameObject.Find("Hompage");
                    if(_hompage != null)
                    {
                        _hompage.GetComponent<HomePageUIManager>().ClickChallenge();
                    }
                }

                break;
            case UnlockTokenType.Goldcoin:
                // Gold purchases start only for a locked bike. The callback passed to UnlockItem
                // repeats the blueprint steps: unlock, hint, redraw, select and save.
                if (!isUnlocked)
                {
                    TalkingDataControl.NowUnLockType = TalkingDataControl.UnLockType.UnLockBuyMoto;
                    TalkingDataControl.BuyMotoIndex = motorId;

					GameDataManger.UnlockItem(GameDataManger.GetVirtualGoodInfo("moto"+motorId),delegate() {
						GameDataManger.UnlockMoto(motorId);
						ShowConduct();
                    	SetLockSprite();
                   	 	SetUpgradeUI(true);
						GameConfig.motorbikeIndex = motorId;
                   	 	GameDataManger.ShowTipMessageShow(TipMsgType.UnLock);
						GameDataManger.SetMotoIndex(GameConfig.motorbikeIndex);
					});
                }
                break;
            default:
                break;
        }
    }

    void SetUnlockTokenIcon()
    {
        switch (unlockTokenType)
        {
            case UnlockTokenType.Blueprint:
                unlockTokenIcon.spriteName = "badge";
                break;
            case UnlockTokenType.Goldcoin:
                unlockTokenIcon.spriteName = "common_goldcoin";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After the first bike purchase both buy-bike steps end, and the upgrade hint shows if that
    /// step is pending.
    /// </summary>
    private void ShowConduct()
    {
        if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.BuyMoto))
        {
            Finger.GetComponent<FingerConduct>().CloseConduct((int)FingerConduct.FingerConductType.BuyMotoBtn);
            Finger.GetComponent<FingerConduct>().CloseConduct((int)FingerConduct.FingerConductType.BuyMoto);
            if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.UpgradeMoto))
            {
                Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.UpgradeMoto);
            }
        }
    }
}
