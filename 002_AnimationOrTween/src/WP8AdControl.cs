/*
 * Static ad requests are raised as events for a subscriber to act on. ShowAd carries a show or
 * hide flag, and RequestFullScreenAD carries no data.
 */
using UnityEngine;
using P31RestKit;
using System;


public class AdEventArgs : EventArgs 
{
    public AdEventArgs(bool show)
    {
        Show = show;
    }


    public bool Show{ set; get;}
    
}

public class AEAdControl
{
    public static event EventHandler<EventArgs> RequestFullScreenADEventArgs;
    public static event EventHandler<AdEventArgs> ShowAdEventArgs;

    internal static void ShowAd(bool showad)
    {
        // Each raise is skipped when nothing has subscribed, and the sender is always null.
        if (null != ShowAdEventArgs)
        {
            ShowAdEventArgs(null, new AdEventArgs(showad));
        }    
    }

    internal static void RequestFullScreenAD()
    {
        if (null != RequestFullScreenADEventArgs)
        {
            RequestFullScreenADEventArgs(null, new EventArgs());
        }
    }

}
