/*
 * Starts a challenge run from a button: with no unlocked moto it shows one PromptUI and stops;
 * otherwise it charges the entry cost through UnlockItem, and the callback saves the challenge
 * settings and loads the GamePlay scene.
 */
using UnityEngine;

public class ChallengeBtnScript : MonoBehaviour 
{
    public int challengeLevelId;
    public int difficulty = 1;

    private void OnClick()
    {
        if (GameDataManger.GetUnLockMotoCount() < 1)
        {
            // The flag stops a second prompt from stacking on top of one already showing.
            if (!PromptUI.promptInstanceFlag)
            {
                GameObject objPrompt = Instantiate(Resources.Load("UI/PromptUI")) as GameObject;
                objPrompt.transform.parent = this.transform.parent;
                objPrompt.transform.localPosition = Vector3.zero;
                objPrompt.transform.localScale = Vector3.one;
                objPrompt.GetComponent<PromptUI>().SetPromptText(Localization.Get("UnlockMotoPrompt"));
            }

            return;
        }


        // The row is the 1-based challengeLevelId minus one, and the cost is in column
        // difficulty*2, so level 2 at difficulty 1 reads [1,2] and at difficulty 2 reads [1,4].
        int cost = (int)GameConfig.challengeData[challengeLevelId - 1, difficulty * 2];

        GameDataManger.UnlockItem(cost, delegate() {
            ChallengeMode.costGold = cost;
            ChallengeMode.challengeModeDifficulty = difficulty;
            // The bonus is in the column just before the cost, so difficulty 1 reads column 1 and
            // difficulty 2 reads column 3.
            ChallengeMode.finishBonusAmount = (int)GameConfig.challengeData[challengeLevelId - 1, difficulty * 2 - 1];
            // Challenge levels are stored as 1000 plus the challenge id, so challenge 3 becomes
            // level 1003.
            GameConfig.currentLevel = 1000 + challengeLevelId;
            Application.LoadLevel("GamePlay");
        });

        
    }
}
