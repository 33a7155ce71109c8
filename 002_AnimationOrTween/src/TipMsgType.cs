/*
 * Declares four tip message kinds; Null, valued 0, is the default.
 */
using UnityEngine;

public enum TipMsgType
{
	Null,
	UnLock,
	Buy,
	Receive,
}
