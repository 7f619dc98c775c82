using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// This implements all the pools for one 'collection'.
/// </summary>
public class PoolCollection : MonoBehaviour {
  public List<Pool> pools = new List<Pool>(20);
	
	void Awake()
	{
    // Registers under the GameObject name. Dictionary.Add throws if two collections share a name.
    PoolManager.poolCollections.Add(name, this);
    foreach (Pool myPool in pools)
    {
      // The container and owner must be set before preloading, so preloaded instances are parented
      // here.
      myPool.container = transform;
      myPool.collection = this; 
    }
    PreloadObjects();
	}

  void OnEnable()
  {
  }

	/// <summary>
	/// Retrieves the pool by the prefab
	/// </summary>
	/// <param name="prefab">GameObject you are searching a pool for</param>
	/// <returns>null if no pool is present for the prefab or the pool if it exists</returns>
	public Pool GetPool( GameObject prefab )
	{
    // The first pool whose prefab matches wins. A later pool for the same prefab is never used.
    foreach (Pool myPool in pools)
    {
      if (myPool.prefab.Equals(prefab))
      {
        return myPool;
      }
    }
		
		return null;
	}
	
	/// <summary>
	/// Summons the game object from the appropriate pool and position at the location supplied
	/// </summary>
	/// <param name="prefab">GameObject prefab you wish to summon</param>
	/// <param name="position">location in world space to summon into</param>
	/// <param name="rotation">rotation</param>
	/// <returns>the object that was summoned</returns>
  public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
  {
    Pool myPool = GetPool(prefab);
    
    if (myPool == null)
    {
      Debug.LogWarning(string.Format("Prefab to spawn not found: collection '{0}', prefab '{1}'", name, prefab.name));
      // Returns null for an unknown prefab. The generic overloads then throw a
      // NullReferenceException on GetComponent.
      return null;
		}
		else
		{
      return myPool.Activate(position, rotation);
		}
  }

  public GameObject Spawn(GameObject prefab, Vector3 position)
  {
    // With no rotation given, the prefab's own rotation is used.
    return Spawn(prefab, position, prefab.transform.rotation);
	}

  public T Spawn<T>(T prefabScript, Vector3 position, Quaternion rotation) where T : Component
  {
    return Spawn(prefabScript.gameObject, position, rotation).GetComponent<T>();
  }

  public T Spawn<T>(T prefabScript, Vector3 position) where T : Component
	{
    return Spawn(prefabScript, position, prefabScript.transform.rotation);
	}

  public int GetActiveCount()
  {
    int count = 0;
    foreach (Pool myPool in pools)
    {
      count += myPool.GetActiveCount();
    }
    return count;
  }
	
  /// <summary>
  /// Duplicates are not checked. Use AddPoolIfNotExist to avoid a second pool for the same prefab.
  /// </summary>
  public Pool AddPool( GameObject prefab, int preloadCount )
  {
    Pool myPool = new Pool(prefab, preloadCount);
    myPool.container = transform;
    myPool.collection = this;
    pools.Add( myPool );
    myPool.PreloadObjects();
    return myPool;
  }

  public Pool AddPool(Component prefabComponent, int preloadCount)
  {
    return AddPool(prefabComponent.gameObject, preloadCount);
  }

  public void AddPoolIfNotExist( GameObject prefab, int preloadCount )
  {
    if (GetPool(prefab) != null)
    {
      return;
    }

    AddPool(prefab, preloadCount);
  }

  public void AddPoolIfNotExist(Component prefabComponent, int preloadCount)
  {
    AddPoolIfNotExist(prefabComponent.gameObject, preloadCount);
  }
	
	private void PreloadObjects()
	{	
    foreach (Pool myPool in pools)
    {
      myPool.PreloadObjects();
		}
	}

  public void DeactivateAll(bool force)
  {
    foreach (Pool myPool in pools)
    {
      myPool.DeactivateAll(force);
    }
  }

	public ICollection<PoolDetector> GetActiveObjects()
	{
		// Sized from the active counts, so filling it needs no resize.
		List<PoolDetector> activeObjects = new List<PoolDetector>(GetActiveCount());
		foreach (Pool myPool in pools)
    {
			activeObjects.AddRange(myPool.GetActiveObjects());
		}

		return activeObjects;
	}

  public ICollection<PoolDetector> GetAllObjects()
  {
    List<PoolDetector> allObjects = new List<PoolDetector>();
    foreach (Pool myPool in pools)
    {
      allObjects.AddRange(myPool.GetAllObjects());
    }

    return allObjects;
  }
}
