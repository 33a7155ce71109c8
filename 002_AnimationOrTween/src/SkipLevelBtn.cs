using UnityEngine;

public class SkipLevelBtn : MonoBehaviour
{
    void Start()
    {
        transform.localScale = Vector3.zero;
        if (SceneManager.levelMode == LevelMode.CompleteCurrentLevel && GameConfig.currentLevel % 8 != 0)
        {
            int levelStatus = GameDataManger.GetLevelStarNum(GameConfig.currentLevel + 1);
            if (levelStatus == 0)
            {
                transform.localScale = Vector3.one;
            }
        }
    }

    void OnClick()
    {
        GameDataManger.UnlockItem(GameDataManger.GetVirtualGoodInfo("level"), delegate()
            {
                GameDataManger.UnlockLevel(GameConfig.currentLevel + 1);
                GameObject go = GameObject.Find("Scene Manager");
                if (go != null)
                {
                    SceneManager sm = go.GetComponent<SceneManager>();
                    if (sm != null)
                    {
                        sm.LoadNextLevel();
                    }
                }
            });
    }
}
