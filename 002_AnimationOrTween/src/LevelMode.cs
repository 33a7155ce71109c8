/*
 * Declares three level modes; NormalMode, valued 0, is the default.
 */
using UnityEngine;

public enum LevelMode
{
	NormalMode,
	ChallengeMode,
	CompleteCurrentLevel,
}
