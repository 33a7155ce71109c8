/*
 * Picks the first of bundles 2, 3 and 4 whose saved flag (PB2, PB3 or PB4) is unset, falling back
 * to 1. It shows that bundle's sprite and opens that bundle on click. Setting the static
 * refreshFlag makes the next instance to update pick again and clear the flag.
 */
using UnityEngine;

public class PromoBtn : MonoBehaviour {

    public GameObject UIParentObj;

    private int targetBundleId = -1;

    public static bool refreshFlag = false;

    void Start()
    {
        SetBundle();
    }

    void Update()
    {
        if(refreshFlag)
        {
            SetBundle();
            refreshFlag = false;
        }
    }

    private void SetBundle()
    {
        if(!PlayerGameStatusSys.GetBool("PB2"))
        {
            targetBundleId = 2;
        }
        else if(!PlayerGameStatusSys.GetBool("PB3"))
        {
            targetBundleId = 3;
        }
        else if (!PlayerGameStatusSys.GetBool("PB4"))
        {
            targetBundleId = 4;
        }
        else
        {
            targetBundleId = 1;
        }
		
		// Bundle 3, for example, gives the sprite "promo_bundle_03".
		GUIConfig.SetButtonSprite(this.gameObject.GetComponent<UIButton>(),"promo_bundle_0" + targetBundleId);
    }

    void OnClick()
    {
        PromoBundleUI.ShowBundleUI(targetBundleId, UIParentObj, false);
    }
}
