/*
 * Shows a finger pointer for tutorial steps and remembers which steps are done. OnEnable loads the
 * saved progress string into conductList, one flag per FingerConductType, and creates it as six
 * zeros on first use. Callers check CheckConductIsShow with the enum value cast to int.
 * ShowConduct places the finger and shows it only once NoviceSpreeReceived is set. CloseConduct
 * marks a step done, saves the progress and hides the finger.
 */
using UnityEngine;

public class FingerConduct : MonoBehaviour
{

    public enum FingerConductType
    {
        BuyMotoBtn,
        BuyMoto,
        UpgradeMoto,
        SelectSceneBtn,
        SelectScene,
        SelectLevel
    }

    private GameObject finger;
    /// <summary>
    /// This is filled in OnEnable, so CheckConductIsShow and CloseConduct need the object to have
    /// been enabled; an index past the stored entries throws.
    /// </summary>
    private string[] conductList;

    void OnEnable()
    {
        finger = this.transform.FindChild("Finger").gameObject;
        Init();
    }

    private void Init()
    {
        string str = PlayerGameStatusSys.GetString(GameKey.FingerConduct.ToString(), string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            // Six '#'-separated zeros, one per enum value, each meaning that step is not done yet.
            str = "0#0#0#0#0#0";
            PlayerGameStatusSys.SetString(GameKey.FingerConduct.ToString(), str);
            PlayerGameStatusSys.Flush();
        }
        conductList = str.Split('#');
    }

    public void ShowConduct(FingerConductType type)
    {
        if (PlayerGameStatusSys.GetBool(GameKey.NoviceSpreeReceived.ToString(), false))
        {
            LoadFingerPosition(type);
            finger.SetActive(true);
        }
    }

    void LoadFingerPosition(FingerConductType type)
    {
        switch (type)
        {
            case FingerConductType.BuyMotoBtn:
                // Positions are fixed per step and local to this object, and the scale is reset to
                // 1 each time.
                finger.transform.localPosition = new Vector3(78.92f, 39.11f, 0f);
                finger.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case FingerConductType.BuyMoto:
                finger.transform.localPosition = new Vector3(180f, 138f, 0f);
				finger.transform.localScale = new Vector3(1f, 1f, 1f);
				break;
			case FingerConductType.UpgradeMoto:
				finger.transform.localPosition = new Vector3(295.4f, 126.4f, 0f);
				finger.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case FingerConductType.SelectSceneBtn:
                finger.transform.localPosition = new Vector3(-436.2f, 19.4f, 0f);
                finger.transform.localScale = new Vector3(1f,1f,1f);
                break;
            case FingerConductType.SelectScene:
                finger.transform.localPosition = new Vector3(42.58f, 422.1f, 0f);
                finger.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case FingerConductType.SelectLevel:
                finger.transform.localPosition = new Vector3(-72.1f, 492.8f, 0f);
                finger.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
        }
    }

    public void CloseConduct(int index)
    {
        // Once saved, the entry is '1', so CheckConductIsShow returns false for this step from
        // then on, also after a restart.
        conductList[index] = "1";
        PlayerGameStatusSys.SetString(GameKey.FingerConduct.ToString(), AwardRefresh(conductList));
        PlayerGameStatusSys.Flush();
        finger.SetActive(false);

    }

    public void Close()
    {
        finger.SetActive(false);
    }

    public bool CheckConductIsShow(int index)
    {
        if (conductList[index] == "0")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Joins the flags with '#', writing '0' for entries equal to '0' and '1' for anything else;
    /// for example {"0","1","x"} becomes 0#1#1.
    /// </summary>
    public static string AwardRefresh(string[] awardList)
    {
        string str = string.Empty;
        for (int i = 0; i < awardList.Length; i++)
        {
            if (i == 0)
            {
                if (awardList[i] == "0")
                {
                    str = str + "0";
                }
                else
                {
                    str = str + "1";
                }
            }
            else
            {
                if (awardList[i] == "0")
                {
                    str = str + "#0";
                }
                else
                {
                    str = str + "#1";
                }
            }
        }
        return str;
    }
}
