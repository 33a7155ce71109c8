using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Declares only fields: a transform for item entries and, shared by all instances,
/// string-to-integer SKU maps, a payment UI object and an item list.
/// </summary>
public class WP8PurchaseInterface : MonoBehaviour {
    private static Dictionary<string, int> skus = null;

    public Transform itemsRoot;
    private static Dictionary<string, int> melrarelSkus;
    private static GameObject paymentUI;

    private static List<string[]> itemList;
}
