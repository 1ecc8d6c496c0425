/*
 * Attacks by firing a projectile from its own position toward the target's normalized direction.
 * The projectile then applies the damage on contact.
 */
using UnityEngine;

public class EnemyAlbatross : BaseEnemyScript
{
    [SerializeField]
    private AlbatrossProjectile m_prefabProjectile;

    protected override void Start()
    {
        base.Start();
        if (!m_prefabProjectile)
            Debug.LogError("The albatross doesnt have a prefab assigned to it");
    }

    public override void VAttack(IAttackable rAttack)
    {
        var rProjectile = Instantiate(m_prefabProjectile);
        rProjectile.transform.position = transform.position;
        rProjectile.m_v2Vector = (rAttack.GetGameobject().transform.position - transform.position).normalized;
    }
}
