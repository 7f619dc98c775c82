/*
 * Checks the object pool through a fresh PoolCollection per test, built in the constructor with
 * one pool of a blank prefab and removed in Dispose. The tests spawn past the pool's starting
 * size, return objects with Pool.DespawnOrDelete and a frame, and deactivate everything with and
 * without force. They read the results back through GetActiveCount, GetAllObjects and each
 * object's PoolDetector.
 */
using System;
using UnityEngine;
using Xunit;

public class PoolTests : IDisposable
{
	private readonly PoolCollection m_collection;
	private readonly GameObject m_prefab;

	public PoolTests()
	{
		m_collection = new GameObject("PoolTests" + Guid.NewGuid()).AddComponent<PoolCollection>();
		m_prefab = new GameObject("Prefab");
		// Starting size 1, so the second Spawn in the first test must grow the pool to two
		// objects.
		m_collection.AddPool(m_prefab, 1);
	}

	public void Dispose()
	{
		// The entry is dropped from the shared static registry so later tests do not find a
		// destroyed collection under this name.
		PoolManager.poolCollections.Remove(m_collection.name);
		UnityEngine.Object.Destroy(m_collection.gameObject);
	}

	[Fact]
	public void ADryPoolGrowsAndAnUnknownPrefabSpawnsNothing()
	{
		GameObject first = m_collection.Spawn(m_prefab, new Vector3(1f, 2f, 0f));
		GameObject second = m_collection.Spawn(m_prefab, Vector3.zero);
		Assert.NotSame(first, second);
		Assert.True(first.activeSelf && second.activeSelf);
		Assert.Equal(new Vector3(1f, 2f, 0f), first.transform.position);
		Assert.Equal(2, m_collection.GetActiveCount());
		Assert.Equal(2, m_collection.GetAllObjects().Count);
		Assert.Same(m_collection, PoolManager.poolCollections[m_collection.name]);
		// A prefab with no pool yields null instead of a new object.
		Assert.Null(m_collection.Spawn(new GameObject("Unknown"), Vector3.zero));
	}

	[Fact]
	public void DespawnOrDeleteReturnsPooledObjectsOnceAndDestroysOthers()
	{
		GameObject pooled = m_collection.Spawn(m_prefab, Vector3.zero);
		PoolDetector detector = pooled.GetComponent<PoolDetector>();
		Assert.Throws<ApplicationException>(() => detector.SetSpawned());
		pooled.transform.parent = new GameObject("Elsewhere").transform;
		GameObject other = new GameObject("NotPooled");

		Pool.DespawnOrDelete(pooled);
		// The second return of the same object must change nothing: the active count still ends at
		// 0 and the pool still holds exactly one object.
		Pool.DespawnOrDelete(pooled);
		Pool.DespawnOrDelete(other);
		// Unity's Destroy takes effect at the end of a frame, so a frame must pass before other
		// reads as null.
		EngineHost.Frame(1f / 60f);

		Assert.False(pooled.activeSelf);
		Assert.Same(m_collection.transform, pooled.transform.parent);
		Assert.True(pooled != null);
		Assert.True(other == null);
		Assert.Equal(0, m_collection.GetActiveCount());
		Assert.Single(m_collection.GetAllObjects());
		Assert.Throws<ApplicationException>(() => detector.SetDespawned());
		// Spawn hands back the despawned object instead of building a new one.
		Assert.Same(pooled, m_collection.Spawn(m_prefab, Vector3.zero));
	}

	[Fact]
	public void OnlyAForcedDeactivateAllReturnsProtectedObjects()
	{
		GameObject plain = m_collection.Spawn(m_prefab, Vector3.zero);
		GameObject kept = m_collection.Spawn(m_prefab, Vector3.zero);
		// With this flag set, an unforced DeactivateAll skips the object.
		kept.GetComponent<PoolDetector>().dontDeactiveteUnlessForced = true;

		m_collection.DeactivateAll(false);
		Assert.False(plain.activeSelf);
		Assert.True(kept.activeSelf);
		Assert.Equal(1, m_collection.GetActiveCount());

		m_collection.DeactivateAll(true);
		Assert.False(kept.activeSelf);
		Assert.Equal(0, m_collection.GetActiveCount());
	}
}
