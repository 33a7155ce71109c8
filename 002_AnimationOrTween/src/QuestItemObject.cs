/*
 * When the Player touches the item, it hides the mesh and parents the item to the player so its
 * glow follows. It then plays clip 3 if an Init object exists, credits the quest with questItem
 * and quantity, marks its spawn slot collected, and destroys itself after 0.6 seconds.
 */
using UnityEngine;

public class QuestItemObject : MonoBehaviour
{
	
	private int spawnId = 0;
	public QuestsAgent.DailyQuest.enQuestItems questItem;
	public int quantity = 1;
	
	public void SetSpawnId( int id )
	{
		spawnId = id;
	}
	
	void OnTriggerEnter( Collider col )
	{
		if( col.tag == "Player" )
		{
			//get rid of box model
			gameObject.transform.FindChild("GameObject").GetComponent<MeshRenderer>().enabled = false;
			
			//attach to bike so glow follows bike
			gameObject.transform.parent = col.transform;
			
			//enable glow
			gameObject.transform.FindChild("Glow").gameObject.SetActive(true);
			
			//collection sound
			GameObject init = GameObject.Find("Init");
			if(init != null)
			{
				init.GetComponent<AudioClips>().playAudioClip(3);
			}
			
			QuestsAgent.QuestItemHandler(QuestsAgent.DailyQuest.enQuestType.Collecting, questItem, quantity);
			SpawnQuestItem.SetSpawnCollected(spawnId);
			Destroy(gameObject, 0.6f);
		}
	}
	
}
