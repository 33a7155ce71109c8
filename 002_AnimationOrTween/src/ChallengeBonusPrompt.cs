using UnityEngine;

/// <summary>
/// Shows what the prize wheel gave, as a tip with the won item's icon.
/// </summary>
public class ChallengeBonusPrompt : TipMessage
{
}
