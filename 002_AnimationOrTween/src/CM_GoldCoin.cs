/*
 * When the player enters the trigger, this hides the coin mesh and shows its glow child. It
 * credits quantity currency with sound, counts one more pickup and destroys the coin 0.6 seconds
 * later.
 */
using UnityEngine;

public class CM_GoldCoin : MonoBehaviour {

    public int quantity=10;

    void OnTriggerEnter(Collider col)
    {

        if (col.tag == "Player")
        {
            gameObject.transform.FindChild("GameObject").GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.FindChild("Glow").gameObject.SetActive(true); 
            GameDataManger.IncreaseCurrencyAmountSFX(quantity);
            C3Rule.getItemCnt++;
            Object.Destroy(gameObject,0.6f);
        }
    }
}
