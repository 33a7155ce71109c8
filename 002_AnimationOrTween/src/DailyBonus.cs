/*
 * Runs the consecutive-day login bonus. ProcessDailyBonus compares the saved last-claim time with
 * now. If more than a day has passed, it shows the panel, and SetBonus advances the saved day
 * counter, animates that day's mark and keeps the day in bonusIndex. RetrieveBonus then broadcasts
 * GetBonus to that day's item and clears bonusIndex, so a second press does nothing. Within a day
 * of the last claim, only the finger guide is updated.
 */
using UnityEngine;
using System.Collections;

public class DailyBonus : MonoBehaviour
{
    public GameObject UIObj;
    public GameObject[] dayItems;
    public GameObject retrieveBtn;

    private GameObject Finger;  //新手指导
    private int dayCnt;
    private double days;
    /// <summary>
    /// A value of -1 means nothing can be claimed; SetBonus sets it and RetrieveBonus clears it.
    /// </summary>
    private int bonusIndex = -1;

	// Use this for initialization
	void Start ()
    {
        SetItemsDayLabel();
        RefreshUI();
	}

    public void ProcessDailyBonus()
    {
        string lastStr = PlayerGameStatusSys.GetString(GameKey.LastBonusDate.ToString(), string.Empty);
        if (!string.IsNullOrEmpty(lastStr))
        {
            // With no saved date this branch is skipped and days stays 0, so a first launch shows
            // day 1 without a reset.
            days = System.DateTime.Now.Subtract(System.DateTime.Parse(lastStr)).TotalDays;
            if (days <= 1)
            {   
                // Expects a FingerConduct object two levels up in the hierarchy.
                Finger = this.transform.parent.parent.FindChild("FingerConduct").gameObject;
                if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.BuyMotoBtn))
                {
                    Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.BuyMotoBtn);
                }
                else
                {
                    Finger.GetComponent<FingerConduct>().Close();
                }
                return;
            }
        }
        UIObj.SendMessage("ShowUI");
        SetBonus();
    }

	void SetBonus()
	{
		dayCnt = PlayerGameStatusSys.GetInt(GameKey.BonusDayCnt.ToString(), 0);
		// The count starts over after the seventh claim (count above 6) or when more than two days
		// have passed; for example, a claim 2.5 days after the last one marks day 1 again.
		if (dayCnt > 6 || days > 2)
		{
			dayCnt = 0;
			PlayerGameStatusSys.SetInt (GameKey.BonusDayCnt.ToString(), dayCnt);
			PlayerGameStatusSys.Flush ();
		}

        // Marks for days already claimed are drawn before today's mark is animated and the counter
        // is raised.
        RefreshUI();

		StartCoroutine(DrawTick(dayCnt, 1f));
		bonusIndex = dayCnt;
		// The next count and the claim time are saved now, before the reward itself is collected.
		PlayerGameStatusSys.SetInt(GameKey.BonusDayCnt.ToString(), ++dayCnt);
		PlayerGameStatusSys.SetString(GameKey.LastBonusDate.ToString(), System.DateTime.Now.ToString());
		PlayerGameStatusSys.Flush();
	}

    void RefreshUI()
    {
        dayCnt = PlayerGameStatusSys.GetInt(GameKey.BonusDayCnt.ToString(), 0);
        for (int i = 0; i < dayItems.Length;i++)
        {
            // A day shows its mark when its index is below the saved count, so count 3 marks items
            // 0 to 2.
            dayItems[i].transform.FindChild("Mark").gameObject.SetActive((dayCnt > i));
        }
    }

    void SetItemsDayLabel()
    {
        for (int i = 0; i < dayItems.Length; i++)
            dayItems[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(Localization.Get("DayStr"), (i + 1));
    }

    void OnLocalize()
    {
        SetItemsDayLabel();
    }

    IEnumerator DrawTick(int itemIndex, float second = 1f)
    {
        Transform markTransform = dayItems[itemIndex].transform.FindChild("Mark");
        if (markTransform != null)
        {
            markTransform.gameObject.SetActive(true);
            float i = 0f;
            retrieveBtn.SetActive(false);
            while (i < 1f)
            {
                // The fill grows by deltaTime/second each frame, so with second = 1 it takes about
                // one second, and the retrieve button stays hidden until then.
                i += 1/second * Time.deltaTime;
                markTransform.GetComponent<UISprite>().fillAmount = i;
                yield return null;
            }
            retrieveBtn.SetActive(true);
        }
    }

    public void RetrieveBonus()
    {
        if (bonusIndex != -1) {
            TalkingDataControl.DayLogCnt = bonusIndex;
            dayItems[bonusIndex].BroadcastMessage("GetBonus");
            bonusIndex = -1;
            GameDataManger.ShowTipMessageShow(TipMsgType.Receive);

            Finger = this.transform.parent.parent.FindChild("FingerConduct").gameObject;
            if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.BuyMotoBtn))
            {
                Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.BuyMotoBtn);
            }
        }
    }
}
