/*
 * Moves a projectile each frame along m_v2Vector at m_fSpeed units per second. It finds the
 * nearest player, tower or shelter whose position lies within its own collision radius, damages it
 * and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlbatrossProjectile : CollisionObject
{
    public Vector2 m_v2Vector;
    [SerializeField]
    private float m_fSpeed = 1.0F;
    [SerializeField]
    private float m_fDamage = 1.0F;

    protected override void Update()
    {
        base.Update();

        // The direction is normalized, so the length of m_v2Vector does not change the speed.
        transform.position += (Vector3)(m_v2Vector.normalized * m_fSpeed * Time.deltaTime);

        List<CollisionObject> aTargets = new List<CollisionObject>();
        aTargets.AddRange(GetLevelManager.m_aListPlayer);
        aTargets.AddRange(GetLevelManager.m_aListRangedTowers);
        aTargets.AddRange(GetLevelManager.m_aListStaticTowers);
        aTargets.AddRange(GetLevelManager.m_aListShelters);
        // The core check ignores the target's own radius, so the projectile must reach within
        // m_fCollisionRadius of the target's position.
        CollisionObject rCollisionObject = CheckCollisionToCore(aTargets, m_fCollisionRadius);
        if (rCollisionObject)
        {
            rCollisionObject.VTakeDamage(this, m_fDamage);

            Destroy(gameObject);
        }
    }
}
