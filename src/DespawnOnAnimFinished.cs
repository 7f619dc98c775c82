/*
 * Hands this component to Pool.DespawnOrDelete as soon as its sprite animator stops playing its
 * current clip, checked every frame.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class DespawnOnAnimFinished : MonoBehaviour {

	private tk2dSpriteAnimator m_animator;

    protected void Awake() {
        m_animator = GetComponent<tk2dSpriteAnimator>();
    }

	protected void Update () {
        if (!m_animator.IsPlaying(m_animator.CurrentClip)) {
			Pool.DespawnOrDelete(this);
		}
	}
}
