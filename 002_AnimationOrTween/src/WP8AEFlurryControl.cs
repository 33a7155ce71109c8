/*
 * Relays analytics events to whatever subscribed to the static FlurryEventArgs event, wrapping the
 * name and parameters in a FlurryEventArgs with a null sender.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using P31RestKit;

public class FlurryEventArgs : EventArgs
{
    public string eventName;
    public Dictionary<string, string> parameters;

    public FlurryEventArgs(string name, Dictionary<string, string> para)
    {
        eventName = name;
        parameters = para;
    }

}

public class AEFlurryControl : MonoBehaviour 
{
    public static event EventHandler<FlurryEventArgs> FlurryEventArgs;

    internal static void logEvent(ref string eventName, ref Dictionary<string, string> parameters)
    {
        // With no subscriber the event is dropped silently. The ref arguments are passed on
        // unchanged.
        if (null != FlurryEventArgs)
        {
            FlurryEventArgs(null, new FlurryEventArgs(eventName, parameters));
        }
    }
}
