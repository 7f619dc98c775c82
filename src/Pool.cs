/*
 * Keeps instances of one prefab for reuse: inactive ones sit in one linked list and active ones in
 * another, each carrying a PoolDetector that points back to this pool. Activate takes an inactive
 * instance, creating one if none remain, moves it to the active list, positions it and enables it,
 * and Deactivate reverses those steps. New and returned instances are parented under container,
 * which the owning collection assigns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Pool {
	public GameObject prefab;
	public int preloadCount;

	[HideInInspector]
	public Transform container;
  public PoolCollection collection;

	// Objects may exist in the pool that are not active
	private LinkedList<PoolDetector> m_activeObjects = new LinkedList<PoolDetector>();
	/// <summary>
	/// The counts are kept in step with the two lists by each method that moves a detector between
	/// them.
	/// </summary>
	private LinkedList<PoolDetector> m_inactiveObjects = new LinkedList<PoolDetector>();
  private int m_activeObjectsCount = 0;
  private int m_inactiveObjectsCount = 0;

	public Pool()
	{
	}

	public Pool( GameObject prefab, int preloadCount )
	{
		this.prefab = prefab;
		this.preloadCount = preloadCount;
	}
	
	public void PreloadObjects()
	{
		for ( int i = 0; i < preloadCount; i++ )
		{
			CreateObjectInactive();
		}
	}

	private void SetObjectActive( GameObject obj, bool active )
	{
		obj.SetActive( active );
	}
	
	/// <param name="position">Position in world space</param>
	/// <param name="rotation">Rotation in world space</param>
	/// <remarks>
	/// 'rotation' is in <b>world space</b> as we are taking over the prefab's properties when it is instatiated.
	/// </remarks>
	public GameObject Activate( Vector3 position, Quaternion rotation )
	{
    // An empty inactive list gets one new instance, so the pool grows on demand instead of
    // refusing a spawn.
    if (m_inactiveObjectsCount == 0)
    {
      CreateObjectInactive();
		}

    // Taking from the tail reuses the instance most recently deactivated, because both Deactivate
    // and CreateObjectInactive append to the tail.
    PoolDetector detector = m_inactiveObjects.Last.Value;
    m_inactiveObjects.RemoveLast();
    m_inactiveObjectsCount--;

    // Marks the detector spawned; PoolDetector throws if it already was.
    detector.SetSpawned();
		m_activeObjects.AddLast(detector);
    m_activeObjectsCount++;
		
		GameObject instance = detector.gameObject;
		Transform instanceTransform = instance.transform;
		instanceTransform.position = position;
		instanceTransform.rotation = rotation;

		// The transform is set while the object is still inactive; then OnSpawn is sent to it and
		// its children, with no receiver required.
		SetObjectActive( instance, true );
		instance.BroadcastMessage( "OnSpawn", SendMessageOptions.DontRequireReceiver );
		
		return instance;
	}

	public void Deactivate( PoolDetector poolDetector )
	{
		// A detector not marked spawned returns here, so a second despawn of the same instance
		// does nothing.
		if ( !poolDetector.spawned )
		{
			return;
		}

		GameObject instance = poolDetector.gameObject;
		// OnDespawn goes out before the object is deactivated.
		instance.BroadcastMessage( "OnDespawn", SendMessageOptions.DontRequireReceiver );
		SetObjectActive( instance, false );
		
		m_activeObjects.Remove( poolDetector );
    m_activeObjectsCount--;
		
		poolDetector.SetDespawned();
		m_inactiveObjects.AddLast( poolDetector );
    m_inactiveObjectsCount++;
		
    // Reparents under container only if the instance was moved elsewhere while active.
    if (instance.transform.parent != container)
    {
      instance.transform.parent = container;
		}
	}

  public int GetActiveCount()
  {
    return m_activeObjectsCount;
	}
	
	private void CreateObjectInactive()
	{
		// New instances start at the origin with no rotation; Activate sets the real placement
		// later.
		GameObject instance = (GameObject)Object.Instantiate( prefab, Vector3.zero, Quaternion.identity );
		instance.transform.parent = container;

    // A PoolDetector copied from the prefab is destroyed and a fresh one added and bound to this
    // pool.
    if (instance.GetComponent<PoolDetector>() != null)
    {
      Object.Destroy(instance.GetComponent<PoolDetector>());
    }
    PoolDetector detector = instance.AddComponent<PoolDetector>();
    detector.Init(this);
		
		m_inactiveObjects.AddLast( detector );
    m_inactiveObjectsCount++;
		SetObjectActive( instance, false );
	}
	
	/// <summary>
	/// Returns the object to its pool when it has a PoolDetector, otherwise destroys it, so callers
	/// need not know where it came from.
	/// </summary>
	public static void DespawnOrDelete( GameObject obj )
	{
    PoolDetector detector = obj.GetComponent<PoolDetector>();
    if (detector != null)
    {
      detector.pool.Deactivate(detector);
    }
    else
    {
      Object.Destroy(obj);
		}
	}
	
	public static void DespawnOrDelete( Component component )
	{
		DespawnOrDelete( component.gameObject );
	}
	
  public void DeactivateAll(bool force)
  {
    List<PoolDetector> activeObjectsCopy = new List<PoolDetector>(m_activeObjects); // create copy to allow modification of original collection
    foreach (PoolDetector activeObject in activeObjectsCopy)
    {
      // Without force, instances flagged dontDeactiveteUnlessForced stay active; with force every
      // active instance is returned.
      if (!force && activeObject.dontDeactiveteUnlessForced)
      {
        continue;
      }

      Deactivate(activeObject);
    }
  }

	/// <summary>
	/// Returns the live list itself, so its contents change as objects spawn and despawn.
	/// </summary>
	public ICollection<PoolDetector> GetActiveObjects()
	{
		return m_activeObjects;
	}

  public ICollection<PoolDetector> GetAllObjects()
  {
    // Unlike GetActiveObjects this builds a new list, active instances first and inactive ones
    // after.
    List<PoolDetector> allObjects = new List<PoolDetector>(m_activeObjects.Count + m_inactiveObjects.Count);
    allObjects.AddRange(m_activeObjects);
    allObjects.AddRange(m_inactiveObjects);
    return allObjects;
  }
}
