using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The promotion bundles sold in the store, by store item id.
/// </summary>
public class PromoBundleManager : MonoBehaviour
{
	public class PromoBundle
	{
		public int bundleId;
		/// <summary>
		/// Price in dollars.
		/// </summary>
		public float itemPrice;
		public string itemName;
		public int gold;
		public int saves;
		public bool unlimitedSaves;

		public PromoBundle(string itemId, int bundleId, float itemPrice, string itemName, int gold, int saves, bool unlimitedSaves)
		{
			this.bundleId = bundleId;
			this.itemPrice = itemPrice;
			this.itemName = itemName;
			this.gold = gold;
			this.saves = saves;
			this.unlimitedSaves = unlimitedSaves;
			ProductProperties.AddProductInfo(itemId, (itemPrice + 0.01f) * 6, itemName);
		}

		/// <summary>
		/// Grants a bought bundle and marks it bought ("PBn"), so PromoBtn offers the next one.
		/// </summary>
		public void PurchaseSuccess()
		{
			GameDataManger.IncreaseCurrencyAmount(gold);
			GameDataManger.IncFixedSaveCnt(saves);
			if (unlimitedSaves)
			{
				GameDataManger.SetSaveMode(true);
			}
			PlayerGameStatusSys.SetBool("PB" + bundleId, true);
			PlayerGameStatusSys.Flush();
			PromoBtn.refreshFlag = true;
			SaveBtnToggle.refreshFlag = true;
			GameDataManger.ShowTipMessageShow(TipMsgType.Buy);
		}
	}

	public static Dictionary<string, PromoBundle> promoBundles = new Dictionary<string, PromoBundle>
	{
		{ "com.xmoto.promobundle1", new PromoBundle("com.xmoto.promobundle1", 1, 0.99f, "Gold Bundle", 10000, 0, false) },
		{ "com.xmoto.promobundle2", new PromoBundle("com.xmoto.promobundle2", 2, 1.99f, "Starter Bundle", 3000, 5, false) },
		{ "com.xmoto.promobundle3", new PromoBundle("com.xmoto.promobundle3", 3, 4.99f, "Racer Bundle", 8000, 10, false) },
		{ "com.xmoto.promobundle4", new PromoBundle("com.xmoto.promobundle4", 4, 9.99f, "Champion Bundle", 5000, 0, true) },
	};
}
