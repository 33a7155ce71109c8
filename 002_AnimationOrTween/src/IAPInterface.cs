/*
 * Holds store UI references, static SKU tables, a details-ready flag and one product ID, and
 * defines no methods.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class IAPInterface : MonoBehaviour
{
	public UIButton storeBtn;
	public Transform itemsRoot;

	private static Dictionary<string, int> skus = null;

	private static List<string> productIdentifiers = null ;

	public static bool hasSkusDetails = false;

	private readonly string removebanner = "com.xmoto.removebanner";
}
