using UnityEngine;

public class UnlockBehaviour : MonoBehaviour
{
    private static bool unfinishedUnlockBehavier;
    private static int _uAmount;
    private static GameDataManger.PurchaseDoneHandler _uH;

    public UIButton buttonOk;
    public UILabel promptLabel;
    private int _amount;
    private GameDataManger.PurchaseDoneHandler _h;

    private static bool hasShown = false;
    GameDataManger.PurchaseEventHandler _PurchaseEventHandler;
    void Start()
    {
        hasShown = false;
        transform.localScale = Vector3.zero;
        _PurchaseEventHandler = new GameDataManger.PurchaseEventHandler(UnlockWithoutConfirm);
        GameDataManger.PurchaseEvent += _PurchaseEventHandler;
    }

    void OnDestroy()
    {
        GameDataManger.PurchaseEvent -= _PurchaseEventHandler;
    }
    public void OnOk()
    {

        string motoName = string.Empty;
        if (GameDataManger.Purchase(_amount) && _h != null)
        {
            switch (TalkingDataControl.NowUnLockType)
            {
                case TalkingDataControl.UnLockType.UnLockLevel:
                    TalkingDataControl.TDVirtualCurrencyPurchase(TalkingDataControl.TDConsumerType.unLockLevel + TalkingDataControl.unLockLevel, 1, _amount);
                    TalkingDataControl.unLockLevel = -1;
                    break;
                case TalkingDataControl.UnLockType.UnLockScene:
                    TalkingDataControl.TDVirtualCurrencyPurchase(TalkingDataControl.TDConsumerType.unLockScene + GameConfig.currentScene, 1, _amount);
                    break;
                case TalkingDataControl.UnLockType.UnLockOutfit:
                    motoName = string.Empty;
                    switch (_amount)
                    {
                        case 1000: 
                            motoName = "初级赛服"; 
                            break;
                        case 3000:
                            motoName = "中级赛服";
                            break;
                        case 5000:
                            motoName = "高级赛服";
                            break;
                        default:
                            motoName = "购买赛服";
                            break;
                    }
                    TalkingDataControl.TDVirtualCurrencyPurchase(motoName, 1, _amount);
                    break;
                case TalkingDataControl.UnLockType.UnLockBuyMoto:
                    motoName = string.Empty;
                    switch (TalkingDataControl.BuyMotoIndex)
                    {
                        case 1: 
                            motoName = "购买烈火摩托"; 
                            break;
                        case 2:
                            motoName = "购买蓝魔摩托";
                            break;
                        case 3:
                            motoName = "购买白灵摩托";
                            break;
                        case 4:
                            motoName = "购买酷炫摩托";
                            break;
                    }
                    TalkingDataControl.TDVirtualCurrencyPurchase(motoName, 1, _amount);
                    TalkingDataControl.BuyMotoIndex = -1;
                    break;
            }
            TalkingDataControl.NowUnLockType = TalkingDataControl.UnLockType.Null;
            _h();
        }
        CloseUnlockDialogue();
    }

    public void OnCancel()
    {
        CloseUnlockDialogue();
    }

    private void CloseUnlockDialogue()
    {
        if (hasShown)
        {
            TweenScale.Begin(gameObject, 0.2f, Vector3.zero);
            hasShown = false;
        }
    }

    private void ShowUnlockDialogue(int price, GameDataManger.PurchaseDoneHandler h)
    {
        if (!hasShown)
        {
            promptLabel.text = string.Format(Localization.Get("Unlock Prompt"), price);
            _h = h;
            if (GameDataManger.GetCurrencyAmount() >= price)
            {
                GUIConfig.SetBtnEnabled(buttonOk, true);
            }
            else
            {
                GUIConfig.SetBtnEnabled(buttonOk, false);
                transform.parent.SendMessage("OpenStore");
                return;
            }
            TweenScale.Begin(gameObject, 0.2f, Vector3.one);
            _amount = price;
            hasShown = true;
        }
    }

    private void UnlockWithoutConfirm(int price, GameDataManger.PurchaseDoneHandler h)
    {
        if (PurchaseGold.processing)
        {
            return;
        }

        _h = h;
        _amount = price;

        int playerGold = GameDataManger.GetCurrencyAmount();
        if (playerGold >= price)
        {
            OnOk();
        }
        else
        {
            int needToBuy = price - playerGold;
            int mostAppropriateAmount = 0;
            PurchaseGold.goldAmountList.Sort();

            foreach (int amount in PurchaseGold.goldAmountList)
            {
                if (amount >= needToBuy)
                {
                    mostAppropriateAmount = amount;
                    break;
                }
            }

            if (PurchaseGold.purchaseGoldBoard.ContainsKey(mostAppropriateAmount))
            {
                unfinishedUnlockBehavier = true;
                _uAmount = _amount;
                _uH =  _h;
                PurchaseGold.purchaseGoldBoard[mostAppropriateAmount].OnClick();
            }
        }

    }

    public static void ProceedUnfinishedUnlockBehaviour()
    {
        if (unfinishedUnlockBehavier)
        {
            unfinishedUnlockBehavier = false;
            GameDataManger.UnlockItem(_uAmount, _uH);
            _uAmount = 0;
            _uH = null;
        }
    }
}
