/*
 * When the player enters the trigger, this clones the skillTipObj prefab. If an object named
 * Anchor was found at start, the clone is parented under it, 400 units up, with identity rotation
 * and unit scale.
 */
using UnityEngine;

public class DisplaySkillTipTrigger : MonoBehaviour {

    public GameObject skillTipObj;

    private GameObject anchor;

    void Start()
    {
        anchor = GameObject.Find("Anchor");
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (skillTipObj != null)
        {
            if (col.tag == "Player")
            {
                GameObject newSkillTip =(GameObject) Instantiate(skillTipObj);

                if (anchor != null)
                {
                    // The trigger collider is switched off only when the anchor exists. Without an
                    // anchor, each player entry makes another clone that stays unparented.
                    this.collider.enabled = false;
                    newSkillTip.transform.parent = anchor.transform;
                    newSkillTip.transform.localPosition = new Vector3(0, 400, 0);
                    newSkillTip.transform.localRotation = Quaternion.identity;
                    newSkillTip.transform.localScale = Vector3.one;
                }
            }
        }
    }
}
