using UnityEngine;

public class Tips : MonoBehaviour 
{
    static int previousTip = -1;
	public static string GenerateTip()
    {
        int tipIndex = 0;
        int tipsNum = int.Parse(Localization.Get("FialedTipNum"));
        do
        {
            tipIndex = Random.Range(0, tipsNum);
        } while (tipIndex == previousTip && tipsNum > 1);
        previousTip = tipIndex;

        return Localization.Get("FailedTip" + tipIndex);
     }
}
