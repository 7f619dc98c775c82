/*
 * Pattern spawners place a few enemy cars across three lanes, starting from a given Y, using
 * EnemyCarGenerator's spawn methods. Lane 1 is the centre, and the mirror flag swaps which of
 * lanes 0 and 2 counts as left and right. Each GenerateLevel spawns everything on its first step
 * and then yields null, so the generator's stack steps it twice and pops it.
 */
using System.Collections;
using UnityEngine;

public abstract class BasePatternSpawner : ITrackSpawner
{
    protected const int m_centerTrack = 1;
    protected readonly bool m_mirrored;
    protected readonly int m_leftTrack;
    protected readonly int m_rightTrack;

    public BasePatternSpawner(bool mirrored)
    {
        m_mirrored = mirrored;
        // Example: when mirrored, left is lane 2 and right is lane 0.
        m_leftTrack = mirrored ? 2 : 0;
        m_rightTrack = mirrored ? 0 : 2;
    }

    public abstract IEnumerator GenerateLevel(float lastY);
}

public class DummyCenterSpawner : BasePatternSpawner
{

    public DummyCenterSpawner(bool mirrored) : base(mirrored) { }

    public override IEnumerator GenerateLevel(float lastY)
    {
        EnemyCarGenerator generator = MonoSingleton<EnemyCarGenerator>.Instance;
        // Uses the fixed decision distance rather than the randomised one.
        float firstCarPos = lastY + generator.decisionDistance;
        generator.SpawnCar(m_centerTrack, firstCarPos);
        yield return null;
    }

}

public class PatternCenterCenterSpawner : BasePatternSpawner
{

    public PatternCenterCenterSpawner(bool mirrored) : base(mirrored) { }

    public override IEnumerator GenerateLevel(float lastY)
    {
        EnemyCarGenerator generator = MonoSingleton<EnemyCarGenerator>.Instance;

        float firstCarPos = lastY + generator.GetRandomizedDecisionDistance();
        generator.SpawnCar(m_centerTrack, firstCarPos);
        float secondCarPos = firstCarPos + generator.GetRandomizedDecisionDistance();
        float carSize = generator.carSize;
        // The two side cars fall within carSize of secondCarPos, each drawn separately. Example:
        // at 10 with carSize 0.465, both lie between 9.535 and 10.465.
        generator.SpawnCarYRange(m_leftTrack, secondCarPos - carSize, secondCarPos + carSize);
        generator.SpawnCarYRange(m_rightTrack, secondCarPos - carSize, secondCarPos + carSize);
        yield return null;
    }

}

public class PatternCenterLeftSpawner : BasePatternSpawner
{

    public PatternCenterLeftSpawner(bool mirrored) : base(mirrored) { }

    public override IEnumerator GenerateLevel(float lastY)
    {
        EnemyCarGenerator generator = MonoSingleton<EnemyCarGenerator>.Instance;

        float firstCarPos = lastY + generator.GetRandomizedDecisionDistance();
        generator.SpawnCar(m_centerTrack, firstCarPos);
        // The right-lane car sits between two car sizes past lastY and the centre car. If the
        // centre car lands closer than that, the range is empty and nothing spawns.
        generator.SpawnCarYRange(m_rightTrack, lastY + generator.carSize * 2, firstCarPos);
        yield return null;
    }

}

public class PatternEndingCenterSpawner : BasePatternSpawner
{
    private readonly float m_distance;

    public PatternEndingCenterSpawner(bool mirrored, float distance) : base(mirrored)
    {
        m_distance = distance;
    }

    public override IEnumerator GenerateLevel(float lastY)
    {
        EnemyCarGenerator generator = MonoSingleton<EnemyCarGenerator>.Instance;
        float carSize = generator.carSize;
        // Shifts the start by one car size to leave room after the previous car.
        lastY += carSize;
        // Fills both outer lanes and leaves the centre lane empty.
        generator.SpawnOneOrMoreYRange(m_leftTrack, lastY, lastY + m_distance);
        generator.SpawnOneOrMoreYRange(m_rightTrack, lastY, lastY + m_distance);
        yield return null;
    }

}

public class PatternEndingLeftSpawner : BasePatternSpawner
{
    private readonly float m_distance;

    public PatternEndingLeftSpawner(bool mirrored, float distance) : base(mirrored)
    {
        m_distance = distance;
    }

    public override IEnumerator GenerateLevel(float lastY)
    {
        EnemyCarGenerator generator = MonoSingleton<EnemyCarGenerator>.Instance;
        float carSize = generator.carSize;
        lastY += carSize;
        // Fills the centre and right lanes and leaves the left lane empty.
        generator.SpawnOneOrMoreYRange(m_centerTrack, lastY, lastY + m_distance);
        generator.SpawnOneOrMoreYRange(m_rightTrack, lastY, lastY + m_distance);
        yield return null;
    }

}

public class PatternLeftCenterSpawner : BasePatternSpawner
{

    public PatternLeftCenterSpawner(bool mirrored) : base(mirrored) { }

    public override IEnumerator GenerateLevel(float lastY)
    {
        EnemyCarGenerator generator = MonoSingleton<EnemyCarGenerator>.Instance;

        float firstCarPos = lastY + generator.GetRandomizedDecisionDistance();
        generator.SpawnCar(m_leftTrack, firstCarPos);
        // Same spacing rule as CenterLeft, with the first car in the left lane instead of the
        // centre.
        generator.SpawnCarYRange(m_rightTrack, lastY + generator.carSize * 2, firstCarPos);
        yield return null;
    }

}

public class PatternLeftRightSpawner : BasePatternSpawner
{
    public PatternLeftRightSpawner(bool mirrored) : base(mirrored) { }

    public override IEnumerator GenerateLevel(float lastY)
    {
        EnemyCarGenerator generator = MonoSingleton<EnemyCarGenerator>.Instance;

        float firstCarPos = lastY + generator.GetRandomizedDecisionDistance();
        generator.SpawnCar(m_leftTrack, firstCarPos);
        float regularDecisionDistance = generator.decisionDistance;
        // The centre car follows a quarter to a half of a decision distance after the left car.
        // Example: with 4 units, it lands 1 to 2 units ahead.
        generator.SpawnCarYRange(m_centerTrack, firstCarPos + regularDecisionDistance / 4, firstCarPos + regularDecisionDistance / 2);
        yield return null;
    }

}
