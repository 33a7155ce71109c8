/*
 * Declares Null, Up and Down as 0, 1 and 2; Null is the default.
 */
using UnityEngine;

public enum RankingType
{
	Null,
	Up,
	Down,
}
