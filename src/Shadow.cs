/*
 * Keeps a shadow sprite at a fixed world-space offset from its parent transform, and repositions
 * it every frame. AttachAndInit sets the parent, clears the local rotation and places the shadow
 * at once.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSprite))]
public class Shadow : MonoBehaviour {
    [SerializeField]
    private Vector3 m_offset;
    [SerializeField]
    private Transform m_transform;
    public tk2dSpriteAnimator spriteAnimator;

    public void AttachAndInit(Transform parentTr) {
        m_transform.parent = parentTr;
        m_transform.localRotation = Quaternion.identity;
        Update();
    }

    protected void Update() {
        // Uses a world-space offset, so it ignores the parent's rotation when the crashed car
        // turns.
        m_transform.position = m_transform.parent.position + m_offset;
    }
}
