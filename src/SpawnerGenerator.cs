/*
 * Yields an endless sequence of ITrackSpawner objects for EnemyCarGenerator. Each cycle yields a
 * DummyCenterSpawner, then one pattern allowed after the previous ending. With even odds it then
 * yields an ending spawner. Right endings are folded into Left with the mirror flag flipped, so
 * the tables need only Center and Left keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


internal class SpawnerGenerator
{
    private enum PatternType
    {
        CenterCenter,
        CenterLeft,
        LeftCenter,
        LeftRight
    }

    private enum EndingType
    {
        Center,
        Left,
        Right,
    }

    private readonly Dictionary<PatternType, EndingType> PatternEnding;
    private readonly Dictionary<EndingType, PatternType[]> EndingToPatterns;

    public SpawnerGenerator()
    {
        PatternEnding = new Dictionary<PatternType, EndingType>();
        PatternEnding.Add(PatternType.CenterCenter, EndingType.Center);
        PatternEnding.Add(PatternType.CenterLeft, EndingType.Left);
        PatternEnding.Add(PatternType.LeftCenter, EndingType.Center);
		PatternEnding.Add(PatternType.LeftRight, EndingType.Right);

        EndingToPatterns = new Dictionary<EndingType, PatternType[]>();
        // CenterLeft is listed twice, so after a Center ending it is picked two times in three,
        // and CenterCenter one in three.
        EndingToPatterns.Add(EndingType.Center, new PatternType[] { PatternType.CenterLeft, PatternType.CenterLeft, PatternType.CenterCenter });
        EndingToPatterns.Add(EndingType.Left, new PatternType[] { PatternType.LeftCenter, PatternType.LeftRight });
    }

    public System.Collections.IEnumerator Generate()
    {
        EndingType curEnding = EndingType.Center;
        // Passed to each spawner, where it swaps the outer lanes 0 and 2.
        bool mirrored = false;
        while (true)
        {
            yield return new DummyCenterSpawner(mirrored);
            PatternType[] nextPatterns = EndingToPatterns[curEnding];
            PatternType curPattern = nextPatterns[UnityEngine.Random.Range(0, nextPatterns.Length)];
            switch (curPattern)
            {
                case PatternType.CenterCenter:
                    yield return new PatternCenterCenterSpawner(mirrored);
                    break;
                case PatternType.CenterLeft:
                    yield return new PatternCenterLeftSpawner(mirrored);
                    break;
                case PatternType.LeftCenter:
                    yield return new PatternLeftCenterSpawner(mirrored);
                    break;
                case PatternType.LeftRight:
                    yield return new PatternLeftRightSpawner(mirrored);
                    break;
            }
            curEnding = PatternEnding[curPattern];
            if (curEnding == EndingType.Right)
            {
                curEnding = EndingType.Left;
                // Example: an unmirrored LeftRight ends on the right, and flipping the mirror lets
                // the next pattern treat that side as left.
                mirrored = !mirrored;
            }
            if (curEnding == EndingType.Center)
            {
                // After a Center ending, the side for the next pattern is chosen at random.
                mirrored = UnityEngine.Random.value > 0.5f;
            }
            // Half the cycles add an ending spawner, whose distance is read once when it is
            // created.
            if (UnityEngine.Random.value > 0.5f)
            {
                switch (curEnding)
                {
                    case EndingType.Center:
                        yield return new PatternEndingCenterSpawner(mirrored, MonoSingleton<EnemyCarGenerator>.Instance.endingDistance);
                        break;
                    case EndingType.Left:
                        yield return new PatternEndingLeftSpawner(mirrored, MonoSingleton<EnemyCarGenerator>.Instance.endingDistance);
                        break;
                }
            }
        }
	}

}
