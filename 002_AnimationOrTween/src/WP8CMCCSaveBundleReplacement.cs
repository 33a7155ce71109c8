/*
 * In CMCC payment mode, Awake sets PromoBundleUI's billing index to saveBundleIndex1 while
 * FirstSaveBundle is true (its default) and to saveBundleIndex2 otherwise.
 */
using UnityEngine;

public class WP8CMCCSaveBundleReplacement : MonoBehaviour
{
	public string saveBundleIndex1 = "007";
	public string saveBundleIndex2 = "008";
	
	void Awake()
	{
    	if(WP8CMCCPayment.isCMCC){
			PromoBundleUI ui = gameObject.GetComponent<PromoBundleUI>();
			if(ui != null) {
				if(PlayerGameStatusSys.GetBool(GameKey.FirstSaveBundle.ToString(), true)){ 
					ui.WP8CMCCBillingIndex  = saveBundleIndex1;
				} 
				else {
					ui.WP8CMCCBillingIndex  = saveBundleIndex2;
				}
			}
		}
	}
}
