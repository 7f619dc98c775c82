/*
 * Plays one crash sound and one pooled crash animation at the first contact point of a collision
 * that cars pass in from their own collision handlers. Init must run first, since it fetches the
 * Effects pool collection and registers the crash prefab there.
 */
using UnityEngine;

public class CollisionController : MonoSingleton<CollisionController> {

    [SerializeField]
    private tk2dSpriteAnimator m_crashAnimPrefab;

    private PoolCollection m_effectsCollection;

    public override void Init() {
        base.Init();
        m_effectsCollection = PoolManager.poolCollections["Effects"];
        m_effectsCollection.AddPool(m_crashAnimPrefab, 16);
    }

    public void OnCollision(GameObject thisGameObject, Collision2D collision) {
        GameObject otherGameObject = collision.gameObject;
        // If both objects report the same collision, only the one with the larger instance ID
        // plays the effect, so the crash is not doubled.
        if (thisGameObject.GetInstanceID() > otherGameObject.GetInstanceID()) {
            Vector3 crashPos = collision.contacts[0].point;
            MonoSingleton<AudioPlayer>.Instance.PlayCrashSfx(crashPos);
            var spriteAnimator = m_effectsCollection.Spawn(m_crashAnimPrefab, crashPos.NewZ(m_crashAnimPrefab.transform.position.z));
            spriteAnimator.Play();
        }
    }
}
