using UnityEngine;

public static class Vector3Extensions
{
  /// <summary>
  /// Vector3 is a struct, so the result must be assigned back, e.g. transform.position =
  /// transform.position.NewY(0).
  /// </summary>
  public static Vector3 NewX(this Vector3 source, float newX)
  {
    return new Vector3(newX, source.y, source.z);
  }

  public static Vector3 NewY(this Vector3 source, float newY)
  {
    return new Vector3(source.x, newY, source.z);
  }

  public static Vector3 NewZ(this Vector3 source, float newZ)
  {
    return new Vector3(source.x, source.y, newZ);
  }

  /// <summary>
  /// Transform the Point Source into another cameras referential
  /// </summary>
  /// <param name="sourcePos">Source position</param>
  public static Vector3 ToAnotherCamera(this Vector3 sourcePos, Camera sourceCamera, Camera destCamera)
  {
    // extract the source location in the source camera's view
    Vector3 v = sourceCamera.WorldToScreenPoint(sourcePos);
    // convert to a location in the destination camera's world
    v = destCamera.ScreenToWorldPoint(v);
    // The screen z (depth from sourceCamera) is reused as depth from destCamera, so the point
    // keeps the same distance in front of each camera.
    return v;
  }
}
