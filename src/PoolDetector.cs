/*
 * Records which pool owns an object and whether it is spawned, throwing on a repeated spawn or
 * despawn so double use shows up immediately.
 */
using UnityEngine;
using System;

public class PoolDetector : MonoBehaviour 
{
  public Pool pool { get; private set; }
  public bool spawned { get; private set; }
	public bool dontDeactiveteUnlessForced { get; set; }

  /// <summary>
  /// Pool calls this once when it creates the instance, clearing both flags.
  /// </summary>
  public void Init(Pool pool)
  {
    this.pool = pool;
    spawned = false;
    dontDeactiveteUnlessForced = false;
  }

  public void SetSpawned()
  {
    if (spawned)
    {
      throw new ApplicationException("Trying to spawn same object second time! ('" + gameObject.name + "')");
    }

    spawned = true;
  }

  public void SetDespawned()
  {
    if (!spawned)
    {
      throw new ApplicationException("Trying to despawn same object second time! ('" + gameObject.name + "')");
    }

    spawned = false;
  }
}
