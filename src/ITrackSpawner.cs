using System.Collections;

/// <summary>
/// A pattern of opponents placed ahead of lastY, one step per MoveNext.
/// </summary>
public interface ITrackSpawner
{
	IEnumerator GenerateLevel(float lastY);
}
