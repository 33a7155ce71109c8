/*
 * Declares three video zone kinds; None, valued 0, is the default.
 */
using UnityEngine;

public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC,
}
