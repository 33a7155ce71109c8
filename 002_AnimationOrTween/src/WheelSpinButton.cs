/*
 * Runs the wheel's spin button. The first spin is free, and any later click charges
 * ChallengeMode.costGold through UnlockItem. Each spin rolls the wheel and, 1.5 s later, gives the
 * arrow script a generated result as its target. Update stops the wheel once the arrow reports
 * that target found. spinCnt picks the label and which buttons show.
 */
using UnityEngine;

public class WheelSpinButton : MonoBehaviour
{
    public WheelControl wheelCtrl;
    public WheelArrowScript wheelArrowScript;
    public UILabel buttonLabel;
    public GameObject goldCoinPrompt;
    public UILabel goldCoinAmountLabel;
    public GameObject replayBtn;
    public GameObject menuBtn;

    private int spinCnt = 0;
    private float delayTime = 2.0f;

    void Start()
    {
        SetButtonLabel();
        goldCoinAmountLabel.text = ChallengeMode.costGold.ToString();
    }

    void Update()
    {
        if (wheelArrowScript.TargetFound())
        {
            wheelCtrl.Stop();
            wheelArrowScript.ClearTarget();
            // The button is re-enabled only after the free spin. After the paid spin spinCnt is 2,
            // so the button stays disabled to match the "unable" label.
            if (spinCnt == 1)
            {
                GUIConfig.SetBtnEnabled(GetComponent<UIButton>(), true);
            }
        }
    }

    private void SetButtonLabel()
    {
        if (spinCnt == 0)
        {
            buttonLabel.text = Localization.Get("SpinButtonFree");
            goldCoinPrompt.SetActive(false);
            replayBtn.SetActive(false);
            menuBtn.SetActive(false);
        }
        else if (spinCnt == 1)
        {
            buttonLabel.text = Localization.Get("SpinButtonAgain");
            goldCoinPrompt.SetActive(true);
            replayBtn.SetActive(true);
            menuBtn.SetActive(true);
        }
        else
        {
            buttonLabel.text = Localization.Get("SpinButtonUnable");
            goldCoinPrompt.SetActive(false);
            replayBtn.SetActive(true);
            menuBtn.SetActive(true);
        }
    }

    void OnClick() {
        //  判断金币是不是足够，如果是第一次则免费
        if (spinCnt++ == 0) {
            wheelCtrl.Roll();
            // The delay lets the wheel spin before a result is chosen and the arrow starts looking
            // for it.
            Invoke("GenerateTargetName", 1.5f);
            GUIConfig.SetBtnEnabled(GetComponent<UIButton>(), false);
            SetButtonLabel();
        }
        else {
            GameDataManger.UnlockItem(ChallengeMode.costGold, delegate() {
				wheelCtrl.Roll();
            	Invoke("GenerateTargetName", 1.5f);
            	GUIConfig.SetBtnEnabled(GetComponent<UIButton>(), false);
            	SetButtonLabel();
			});
        }
    }

    void GenerateTargetName()
    {
        wheelArrowScript.SetTargetName(wheelCtrl.GenerateGambleResult());
    }
}
