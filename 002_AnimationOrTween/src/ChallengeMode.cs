/*
 * Holds shared challenge settings and the score that the rule scripts write and the results screen
 * reads.
 */
using UnityEngine;

public class ChallengeMode : MonoBehaviour
{
	public bool isCountdown = true;
	public double countdownTime = 0;
	
	public static int challengeModeDifficulty = 1;
	public static int costGold = 0;
	public static float challengeScore = float.Epsilon;
	public static int finishBonusAmount = -1;
}
