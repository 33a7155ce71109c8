using UnityEngine;

public class TipMessage : MonoBehaviour
{
    private GameDataManger.TipMessageEventHandler tipEvent;
    public UILabel msgLabel;
    public Transform icon;
    private float waitTime;
    private bool isShow;
    public GameObject tip;
    private GameObject iconGo;
    public void ShowTip(TipMsgType type)
    {
        string msg = string.Empty;
        switch (type)
        {
            case TipMsgType.Buy:
                msg = Localization.Get("BuySuccess");
                break;
            case TipMsgType.Receive:
                msg = Localization.Get("ReceiveSuccess");
                break;
            case TipMsgType.UnLock:
                msg = Localization.Get("UnLockSuccess");
                break;
            case TipMsgType.Null:
                msg = string.Empty;
                break;
        }

        waitTime = Time.realtimeSinceStartup;
        msgLabel.text = msg;
        tip.SetActive(true);
        isShow = true;
    }

    public void ShowTip(string msgKey, GameObject go)
    {
        waitTime = Time.realtimeSinceStartup;
        msgLabel.text = Localization.Get(msgKey);
        if (iconGo != null) Destroy(iconGo);
        iconGo = Instantiate(go) as GameObject;
        iconGo.transform.parent = icon;
        iconGo.transform.localPosition = Vector3.zero;
        iconGo.transform.localRotation = Quaternion.identity;
        iconGo.transform.localScale = Vector3.one;
        tip.SetActive(true);
        isShow = true;
    }

    void Awake()
    {
        tip.SetActive(false);
        tipEvent = new GameDataManger.TipMessageEventHandler(ShowTip);
        GameDataManger.TipMessageEvent += tipEvent;
    }

    void OnDestroy()
    {
        GameDataManger.TipMessageEvent -= tipEvent;
    }
    void Update()
    {
        if (isShow && Time.realtimeSinceStartup - waitTime > 1f)
        {
            isShow = false;
            tip.SetActive(false);
        }
    }
}
