/*
 * Runs the level generator after GameRun.Launch and checks the order of spawners it yields: a
 * dummy centre spawner, then a pattern allowed by the previous ending with the dummy's mirroring,
 * then sometimes a filler for that ending. Private m_mirrored and m_distance fields are read by
 * reflection. The second test runs one filler against a cleared car pool and counts the cars it
 * activates.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SpawnerGeneratorTests
{
	private static bool Mirrored(object spawner)
	{
		// If the field is missing, GetField returns null and GetValue throws a
		// NullReferenceException.
		return (bool)typeof(BasePatternSpawner).GetField("m_mirrored", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spawner);
	}

	private static bool EndsCentre(object pattern)
	{
		// These two patterns end in the centre; the others end at a side.
		return pattern is PatternCenterCenterSpawner || pattern is PatternLeftCenterSpawner;
	}

	[Fact]
	public void PatternsFollowTheirEndingsWithTheRightMirroring()
	{
		GameRun.Launch(3, false);
		float decision = MonoSingleton<EnemyCarGenerator>.Instance.decisionDistance;
		IEnumerator chain = new SpawnerGenerator().Generate();
		object pattern = null;
		int fillers = 0, centreEndings = 0, centreFlips = 0;
		// The sequence opens with an unmirrored dummy.
		Assert.True(chain.MoveNext());
		Assert.IsType<DummyCenterSpawner>(chain.Current);
		Assert.False(Mirrored(chain.Current));
		for (int i = 0; i < 300; i++)
		{
			// The dummy, then a pattern with its mirroring, allowed by the last ending.
			object dummy = chain.Current;
			Assert.IsType<DummyCenterSpawner>(dummy);
			Assert.True(chain.MoveNext());
			object next = chain.Current;
			// Before any pattern, or after a centre ending, the next pattern must start in the
			// centre; otherwise it must start at a side.
			if (pattern == null || EndsCentre(pattern))
			{
				Assert.True(next is PatternCenterLeftSpawner || next is PatternCenterCenterSpawner, next.GetType().Name);
			}
			else
			{
				Assert.True(next is PatternLeftCenterSpawner || next is PatternLeftRightSpawner, next.GetType().Name);
			}
			Assert.Equal(Mirrored(dummy), Mirrored(next));
			pattern = next;

			// Then maybe the ending's filler, then the next dummy, mirrored as the ending says.
			Assert.True(chain.MoveNext());
			object after = chain.Current;
			if (!(after is DummyCenterSpawner))
			{
				fillers++;
				Assert.IsType(EndsCentre(pattern) ? typeof(PatternEndingCenterSpawner) : typeof(PatternEndingLeftSpawner), after);
				float distance = (float)after.GetType().GetField("m_distance", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(after);
				// A filler's distance lies between 0.3 and 0.4 of decisionDistance, with a small
				// float tolerance.
				Assert.InRange(distance, decision * 0.3f - 1e-4f, decision * 0.4f + 1e-4f);
				Assert.True(chain.MoveNext());
				Assert.Equal(Mirrored(after), Mirrored(chain.Current));
			}
			if (pattern is PatternLeftRightSpawner)
			{
				// LeftRight ends on the opposite side, so the mirroring flips; CenterLeft keeps
				// it.
				Assert.NotEqual(Mirrored(pattern), Mirrored(after));
			}
			else if (pattern is PatternCenterLeftSpawner)
			{
				Assert.Equal(Mirrored(pattern), Mirrored(after));
			}
			else
			{
				centreEndings++;
				centreFlips += Mirrored(pattern) != Mirrored(after) ? 1 : 0;
			}
		}
		// After a centre ending the mirroring is drawn anew; the filler comes half the time.
		Assert.InRange(centreFlips, 1, centreEndings - 1);
		// Both bounds rule out all-or-none, so 300 rounds must show each outcome at least once.
		Assert.InRange(fillers, 1, 299);
	}

	[Fact]
	public void FillersSpawnTwoCarsALaneWithTheCameraTopAtZero()
	{
		GameRun.Launch(3, false);
		GameCameraInfo camera = MonoSingleton<GameCameraInfo>.Instance;
		// Moving the camera down by half the screen height puts the top of the view at y = 0.
		camera.transform.position = new Vector3(0f, -camera.screenHalfHeightMeters, -10f);
		PoolCollection cars = PoolManager.poolCollections[PoolManager.POOL_COLLECTION_CARS];
		// Clearing the pool first means that only this filler's cars are counted.
		cars.DeactivateAll(true);
		IEnumerator filler = new PatternEndingCenterSpawner(false, 1f).GenerateLevel(-1f);
		// One MoveNext runs the filler up to its first yield; four active cars are expected by
		// then.
		filler.MoveNext();
		int spawned = 0;
		foreach (PoolDetector car in cars.GetAllObjects())
		{
			spawned += car.gameObject.activeSelf ? 1 : 0;
		}
		Assert.Equal(4, spawned);
	}
}
