/*
 * When the player enters the trigger, this hides the coin mesh and parents the coin to the player,
 * so the glow child moves with them. It credits quantity currency, reports spawnId as collected
 * and destroys the coin 0.6 seconds later.
 */
using UnityEngine;

public class GoldcoinObject : MonoBehaviour {

    public int quantity = 10;

    private int spawnId;

    /// <summary>
    /// If this is never called, the id reported on pickup stays 0.
    /// </summary>
    public void SetSpawnId(int id)
    {
        spawnId = id;
    }

    void OnTriggerEnter(Collider col)
    {
     
        if (col.tag == "Player")
        {

            gameObject.transform.FindChild("GameObject").GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.parent = col.transform;
            gameObject.transform.FindChild("Glow").gameObject.SetActive(true);
            GameDataManger.IncreaseCurrencyAmountSFX(quantity);

            SpawnQuestItem.SetSpawnCollected(spawnId);
            Object.Destroy(gameObject,0.6f);
        }
    }
}
