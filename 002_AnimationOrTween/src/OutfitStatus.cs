/*
 * Shows one rider outfit icon as locked or unlocked, based on GameDataManger.GetPersonStatus.
 * Locked icons show their price and unlock button and are tinted grey; unlocked ones hide both and
 * turn white. Setting the static refreshOutfitId to an OutfitId makes that icon redraw once on its
 * next Update.
 */
using UnityEngine;

public class OutfitStatus : MonoBehaviour {

    public int OutfitId;
    public int price = 10;
    public UILabel priceLabel;
    public GameObject unlockButton;
    public bool isUnlocked;

	public static int refreshOutfitId = 0;

    private Color lockedColor = new Color(0.49411765f, 0.49411765f, 0.49411765f);

    void Start()
    {
        if (priceLabel != null)
            priceLabel.text = price.ToString();
        SetLockStatus();
    }

    void Update()
    {
		if(refreshOutfitId == OutfitId){
			SetLockStatus();
			refreshOutfitId = 0;
		}
    }

	public void SetLockStatus()
    {
        isUnlocked = GameDataManger.GetPersonStatus(OutfitId);
        if (isUnlocked)
        {
            priceLabel.gameObject.SetActive(false);
            SetUnlockButton(false);
            gameObject.GetComponent<UIButton>().defaultColor = Color.white;
            // Both the button's resting color and the target widget's current color are set, so
            // the tint applies now as well as whenever the button returns to its normal state.
            gameObject.GetComponent<UIButton>().tweenTarget.GetComponent<UIWidget>().color = Color.white;
        }
        else
        {
            priceLabel.gameObject.SetActive(true);
            SetUnlockButton(true);
            gameObject.GetComponent<UIButton>().defaultColor = lockedColor;
            gameObject.GetComponent<UIButton>().tweenTarget.GetComponent<UIWidget>().color = lockedColor;
        }
    }

    public void SetUnlockButton(bool flag)
    {
        if (unlockButton != null)
        {
            unlockButton.SetActive(flag);
        }
    }
}
