/*
 * Returns a uniformly chosen element; the int Random.Range excludes its upper bound.
 */
using UnityEngine;

public static class RandomExtensions
{
    public static T GetRandomElement<T>(this T[] sourceArray)
    {
        return sourceArray[Random.Range(0, sourceArray.Length)];
	}
}
