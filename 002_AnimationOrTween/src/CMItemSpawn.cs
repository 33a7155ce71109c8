/*
 * Keeps a coin at this spot. It can place a static coin at Start, then waits a random 1 to 8
 * seconds before a loop that, every waitTime seconds, spawns a child coin if none exists and
 * destroys it after lifeTime to lifeTime+2 seconds.
 */
using UnityEngine;
using System.Collections;

public class CMItemSpawn : MonoBehaviour
{
	private static string itemPath = "QuestItems/CM_Goldcoin";
	private GameObject spawnedItem = null;
	
	public bool isStatic = false;
	public float lifeTime = 5.0f;
	public float waitTime = 10.0f;
	
	void Start()
	{
		// A static coin has no timed destroy, so the loop below never replaces it while it exists.
		if(isStatic)
		{
			SpawnStaticItem();
		}
		StartCoroutine(SpawnItem());
	}
	IEnumerator SpawnItem()
	{
		yield return new WaitForSeconds(Random.Range(1.0f, 8.0f));
		
		while(true)
		{
			if(spawnedItem == null)
			{
				spawnedItem = Instantiate(Resources.Load(itemPath), transform.position, Quaternion.Euler( -90, 180, 0 ) ) as GameObject;
				spawnedItem.transform.parent = transform;
				Destroy(spawnedItem, Random.Range(lifeTime,lifeTime+2.0f));
				
			}	
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	void SpawnStaticItem()
	{
		if(spawnedItem == null)
		{
			spawnedItem = Instantiate(Resources.Load(itemPath), transform.position, Quaternion.Euler( -90, 180, 0 ) ) as GameObject;
			spawnedItem.transform.parent = transform;
		}
	}
}
