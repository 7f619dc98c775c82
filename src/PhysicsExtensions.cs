/*
 * Computes a force as speed times the body's mass times its linear drag.
 */
using UnityEngine;

public static class PhysicsExtensions
{
  public static float ForceBySpeedAndDrag(float speed, Rigidbody2D rigidbody)
  {
    return speed * rigidbody.mass * rigidbody.drag;
	}
}
