/*
 * Side tile wrapper: Sprite is cached in Awake so spawned copies can be flipped, while GetTileSize
 * reads the sprite's bounds directly.
 */
using UnityEngine;

/// <summary>
/// Заднный тайл трека
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class TrackSideTile : MonoBehaviour
{
    public tk2dSprite Sprite { get; private set; }

    void Awake()
    {
        Sprite = GetComponent<tk2dSprite>();
    }

    public Vector3 GetTileSize()
    {
        tk2dSprite sprite = GetComponent<tk2dSprite>();
        return sprite.GetBounds().size;
    }
}
