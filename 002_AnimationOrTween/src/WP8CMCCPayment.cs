/*
 * Declares only shared static state and a purchase event. The event's args carry a billing index
 * string, and the dictionary maps such indexes to integer gold amounts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WP8CMCCPayment : MonoBehaviour {

    public class BuyEventArgs : EventArgs
    {
        public string billingIndex; 

        public BuyEventArgs(string id) 
        {
            billingIndex = id;
        }
    }

    public static string MobileOperatorName = string.Empty;
    public static bool isCMCC = false;
    public static Dictionary<string, int> WP8CMCCBillingIndex2Gold = new Dictionary<string, int>();
    public static GameObject promoBundleObj = null;
    public static event EventHandler<BuyEventArgs> WP8CMCCPurchaseEvent;
}
