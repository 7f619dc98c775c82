/*
 * Holds a static registry of pool collections keyed by name, filled by each PoolCollection's Awake
 * and cleared when this manager is destroyed. Looking up an unknown name throws with a message
 * instead of returning null, and the instance methods deactivate objects across every registered
 * collection.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class holds the pool collections dictionary.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public const string POOL_COLLECTION_TRACK = "Track";
    public const string POOL_COLLECTION_CARS = "Cars";
    public const string POOL_COLLECTION_SFX = "SFX";
    public const string POOL_COLLECTION_EFFECTS = "Effects";
	
	public static PoolCollectionsContainer poolCollections = new PoolCollectionsContainer(); 

    public class PoolCollectionsContainer : Dictionary<string, PoolCollection>
    {
        /// <summary>
        /// The new indexer hides the Dictionary one, so only access through a
        /// PoolCollectionsContainer-typed reference gets this message.
        /// </summary>
        public new PoolCollection this[string key]
        {
            get
            {
                if (this.ContainsKey(key))
                {
                    return base[key];
                }
                else
                {
                    throw new System.ApplicationException(string.Format("Pool '{0}' not found! Add appropriate pool to the PoolManager or fix the call.", key));
                }
            }
            set
            {
                base[key] = value;
            }
        }
    }

    void OnDestroy()
    {
        // The registry is static, so without this, collections from the destroyed scene would stay
        // registered.
        poolCollections.Clear();
	}

    #region Utilities: not static resources management commands

    public void DeactivateAll(bool force)
    {
        foreach (PoolCollection pool in poolCollections.Values)
        {
            pool.DeactivateAll(force);
        }
  }


  public void DeactivateAllNoForce()
  {
    DeactivateAll(false);
  }

    #endregion

    void OnEnable()
    {
        
    }
}
