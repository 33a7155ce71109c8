/*
 * Posts purchase records to an order server as a form, through a coroutine on the component found
 * on the object named Interface. Static callers use SubmitPurchaseRecord, which only logs until
 * that Start has run. Debug builds mark the order: the id gets -Test plus a new GUID, and status
 * is 3 instead of 2. The server's reply is only logged, and nothing reaches the caller.
 */
using UnityEngine;
using System.Collections;

public class PurchaseRecordToHZ : MonoBehaviour {
    private static PurchaseRecordToHZ handleObj;

    void Start()
    {
        // Each instance points the shared handle at the Interface object's component, which need
        // not be itself.
        handleObj = GameObject.Find("Interface").GetComponent<PurchaseRecordToHZ>();
    }
	
	public void RecordOrderToHZ(string orderId, string price, string itemName)
	{
        if (Debug.isDebugBuild)
        { orderId += "-Test"; }


        StartCoroutine(RecordOrder(orderId, price, itemName));      
	}

    private IEnumerator RecordOrder(string orderId, string price, string itemName)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("Start record order. orderId:" + orderId + ", price:" + price + ", itemName:" + itemName);
        }

        string url = string.Empty;
        int appId = 0;
        string typeName = string.Empty;
        string channel = string.Empty;
        int status = 2;
        if (Debug.isDebugBuild)
        {
            status = 3;
        }

        // The order server's address is a setting (ORDER_URL).
        url = System.Environment.GetEnvironmentVariable("ORDER_URL") ?? "https://orders.example/androidorder?method=0";
        appId = 177;
        typeName = "GOOGLE";
        channel = "133";

        // Check test orderId
        if (Debug.isDebugBuild)
            orderId += System.Guid.NewGuid().ToString();

        WWWForm form = new WWWForm();
        form.AddField("orderId", orderId);
        form.AddField("status", status);
        form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        form.AddField("price", price);
        form.AddField("name", itemName);
        form.AddField("appId", appId);
        form.AddField("amount", 1);
        form.AddField("type", typeName);
        form.AddField("channel", channel);
        form.AddField("phoneNumber", string.Empty);

        WWW getData = new WWW(url, form);
        // Waits for the request to finish. A null error counts as success, whatever the response
        // body says.
        yield return getData;

        if (getData.error != null)
        {
            Debug.Log("Record order Failed. " + getData.error);
        }
        else
        {
            Debug.Log("Record order Success. " + getData.text);
        }

    }

    public static void SubmitPurchaseRecord(string orderId, string price, string itemName)
    {
        // A call made before any Start has run is dropped after the log.
        if (handleObj != null)
        {
            handleObj.RecordOrderToHZ(orderId, price, itemName);
        }
        else
        {
            Debug.Log("Handle not found!");
        }

    }
}
