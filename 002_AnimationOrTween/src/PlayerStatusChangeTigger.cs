/*
 * Reacts to outfit icons entering its trigger on the rider panel. For an icon tagged RiderOutfit,
 * it plays the icon's background animation and shows the rider sprite for that outfit. A locked
 * outfit gets its unlock button shown and is handed to UnlockOutfit; an unlocked one becomes the
 * saved selection.
 */
using UnityEngine;

public class PlayerStatusChangeTigger : MonoBehaviour {
    public GameObject person;
    private UISprite personSprite;
    private Vector3 defaultVector = new Vector3(0.75f,0.75f,0.75f);
    private Color defaultColor = new Color(191/255.0f,191/255.0f,191/255.0f);


    void Awake()
    {
        personSprite = person.GetComponent<UISprite>();
    }

    void OnTriggerEnter(Collider col)
    {
        // Triggers count only while the mode is PersonConfig.
        if (GameConfig.currentMode == SceneMode.PersonConfig)
        {
            if (col.tag == "RiderOutfit")
            {
                col.transform.FindChild("Background").GetComponent<Animation>().Play("MenuBtnAnim");
                if (col.gameObject.GetComponent<OutfitStatus>().isUnlocked)
                {
                    col.gameObject.SendMessage("SetUnlockButton", false);
                    UnlockOutfit.outfitStatus = null;
                }
                else
                {
                    col.gameObject.SendMessage("SetUnlockButton", true);
                    UnlockOutfit.outfitStatus = col.gameObject.GetComponent<OutfitStatus>();
                }

                int riderOutfitIndex = col.gameObject.GetComponent<OutfitStatus>().OutfitId;

                // SpriteChange adds back the 1 taken away here, so OutfitId 3 shows
                // "driver_people_3" whether or not it is unlocked.
                personSprite.spriteName = SpriteChange(riderOutfitIndex - 1);

                if (GameDataManger.GetPersonStatus(riderOutfitIndex))
                {
                    // Only unlocked outfits are selected. The saved index is zero-based, so
                    // OutfitId 3 is saved as 2.
                    GameConfig.riderOutfitIndex = riderOutfitIndex - 1;
                    GameDataManger.SetRiderOutfitIndex(GameConfig.riderOutfitIndex);
                    Debug.Log("GameConfig.riderOutfitIndex = " + GameConfig.riderOutfitIndex);
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (GameConfig.currentMode == SceneMode.PersonConfig)
        {
            if (col.tag == "RiderOutfit")
            {

            }
        }
    }

    private string SpriteChange(int riderOutfitIndex)
    {
        return "driver_people_" + (riderOutfitIndex + 1).ToString();
    }
}
