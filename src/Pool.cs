/*
 * Keeps a fixed array of disabled copies of one prefab and hands out the first inactive copy,
 * activated. CreatePool must run before GetObject, because until then the array is null. Callers
 * return an object to the pool by deactivating it.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{
	GameObject[] ObjectPool;
	GameObject ObjectToPool;
	
	public void CreatePool( GameObject ObjectToPool, int numberOfObjects)
	{
		ObjectPool = new GameObject[numberOfObjects];
		
		this.ObjectToPool = ObjectToPool;
		
		for( int i = 0; i < ObjectPool.Length; i++)
		{
			ObjectPool[i] = Instantiate ( ObjectToPool );
			ObjectPool[i].SetActive(false);
		}
	}
	
	public GameObject GetObject()
	{
		for( int i = 0; i < ObjectPool.Length; i++)
		{
			if(ObjectPool[i] != null )
			{
				if( !ObjectPool[i].activeSelf)
				{
					//Init
					ObjectPool[i].SetActive( true);
					
					return ObjectPool[i];		
				}
			}
			else
			{
				// A destroyed slot is refilled with a fresh inactive copy but is not returned in
				// this pass. The loop moves on, so this call can still return null even though the
				// slot is now free.
				ObjectPool[i] = Instantiate ( ObjectToPool );
				ObjectPool[i].SetActive(false);
			}
		}
		
		// Reached when every live copy is already active.
		return null;
	}
	
}
