using UnityEngine;

public class UpgradeUI : MonoBehaviour
{

    public UILabel priceValue;
    public UILabel curLv;
    public UILabel targetLv;

    // Use this for initialization
    void Start()
    {
    }

    void RefreshUI()
    {
        int curMotoLv = transform.parent.GetComponent<UpgradeUICtrl>().motoLv;
        curLv.text = string.Format(Localization.Get("MotoLv"), curMotoLv);
        targetLv.text = string.Format(Localization.Get("MotoLv"), curMotoLv + 1);
        priceValue.text = transform.parent.GetComponent<UpgradeUICtrl>().upgradePriceList[curMotoLv  - 1].ToString();
    }

    void OnLocalize()
    {
        RefreshUI();
    }
}
