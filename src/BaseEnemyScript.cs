/*
 * Base enemy behaviour. It registers with the LevelManager's enemy list on Start and leaves it on
 * destroy. Each frame it first decays any slow. It then seeks the nearer of a ranged tower or
 * player within detection range, closes to 75% of attack range and attacks on a cooldown. If no
 * target is found, it removes an overlapping projectile, walks left to x = 0 and then heads for
 * the shelter. Damage lowers health, and Death spawns a resource prefab where the enemy stood.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseEnemyScript : CollisionObject, IAttackable
{
    [SerializeField]
    private GameObject m_prefabResource;

    public float m_fEnemyHealth;
    public float m_fEnemyAttackSpeed;

    private float lineBoundary;
    public float m_fAttackRange;
    public float m_fDetectionRange;

    public int m_iEnemySpeed;
    public int m_iEnemyDamage;

    public enemyManager enemyController;
    private GameObject enemy;
    public GameObject shelter;

    public bool fighting;

    private bool    m_bIsSlowed;
    [SerializeField]
    private float k_fMaxSlowdowntime;
    private float   m_fSlowdownTime;
    private int     m_iInitialEnemySpeed;

    private float m_fNextAttack;

    protected bool m_bAttackTowers = true;
    protected bool m_bAttackPlayer = true;

    protected override void Start()
    {
        base.Start();
        // Slow percentages are always applied to this stored speed, so repeated slows do not
        // compound.
        m_iInitialEnemySpeed = m_iEnemySpeed;
        m_fSlowdownTime = k_fMaxSlowdowntime;
        GetLevelManager.m_aListEnemies.Add(this);

        enemy = gameObject;

        enemyController = FindObjectOfType<enemyManager>();

        lineBoundary = 0.0f;
        // Takes the first object tagged "Shelter"; the non-fighting movement later reads its
        // position.
        shelter = GameObject.FindGameObjectWithTag("Shelter");
        fighting = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removal happens only if a LevelManager can still be found.
        if (GetLevelManager)
        {
            GetLevelManager.m_aListEnemies.Remove(this);
        }
    }

    protected override void Update()
    {
        base.Update();
        CheckSlowDown();

        fighting = false;

        m_fNextAttack -= Time.deltaTime;

        // Either target type can be switched off by subclasses through these flags.
        CollisionObject rCollisionObjectTower = m_bAttackTowers ? CheckCollisionToCoreAgainstRangedTowers(m_fDetectionRange) : null;
        CollisionObject rCollisionObjectPlayer = m_bAttackPlayer ? CheckCollisionToCoreAgainstPlayer(m_fDetectionRange) : null;
        if (rCollisionObjectPlayer || rCollisionObjectTower)
        {
            fighting = true;
            // A missing target gets infinite distance, so the comparison picks the other one. If
            // the distances tie, the tower is chosen.
            float fTowerDistance = (rCollisionObjectTower == null ? float.PositiveInfinity : (rCollisionObjectTower.transform.position - transform.position).magnitude);
            float fPlayerDistance = (rCollisionObjectPlayer == null ? float.PositiveInfinity : (rCollisionObjectPlayer.transform.position - transform.position).magnitude);
            Vector2 v2ObjectPosition = fPlayerDistance < fTowerDistance ? rCollisionObjectPlayer.transform.position : rCollisionObjectTower.transform.position;

            // Move towards
            var v2TargetDir = v2ObjectPosition - (Vector2)transform.position;
            // Stops at 75% of attack range so the enemy stays within range to hit.
            float fStep = m_iEnemySpeed * Time.deltaTime, fDistanceLeft = v2TargetDir.magnitude - m_fAttackRange * 0.75f;
            // Example: speed 4 and deltaTime 0.02 give a step of 0.08. At distance 3 with attack
            // range 2, 1.5 is left, so the full 0.08 is moved. At 0.05 left, the step shrinks to
            // 0.05.
            if (fDistanceLeft <= 0.0f)
                fStep = 0.0f;
            else if (fDistanceLeft <= fStep) // if the distance to go is smaller than speed
            {
                fStep = fDistanceLeft;
            }
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(v2ObjectPosition.x, v2ObjectPosition.y, transform.position.z), fStep);

            // Attack player, if close enough
            if (m_fNextAttack <= 0.0F)
            {
                // Uses the same comparison as the movement target, so the enemy attacks the object
                // it moved toward.
                IAttackable rCurrentCollider = fPlayerDistance < fTowerDistance ? rCollisionObjectPlayer : rCollisionObjectTower;
                // Distance is measured after this frame's move.
                if ((v2ObjectPosition - (Vector2)transform.position).magnitude <= m_fAttackRange)
                {
                    VAttack(rCurrentCollider);
                    // The cooldown resets only when an attack lands, so the timer keeps running
                    // below zero and the next in-range frame attacks at once.
                    m_fNextAttack = m_fEnemyAttackSpeed;
                }
            }
        }
        else
        {
            // Check projectiles
            CollisionObject rCollisionObjectProjectile = CheckCollisionAgainstProjectiles();
            if (rCollisionObjectProjectile)
            {
                Destroy(rCollisionObjectProjectile.gameObject);
            }
        }


        // Move towards borderline before reaching shelter
        if (!fighting)
        {
            Vector3 enemyPos = enemy.transform.position;

            // Enemies move left until x drops below lineBoundary (0), then steer toward the
            // shelter.
            if (enemyPos.x >= lineBoundary)
            {
                enemy.transform.position -= new Vector3(1.0f, 0.0f) * m_iEnemySpeed * Time.deltaTime;
            }
            else
            {
                enemy.transform.position += (shelter.transform.position - transform.position).normalized * m_iEnemySpeed * Time.deltaTime;
            }
        }
    }

    public virtual void VAttack(IAttackable rAttack)
    {
        rAttack.VTakeDamage(this, m_iEnemyDamage);
    }

    public override void VTakeDamage(IAttackable rAttacker, float fDamage)
    {
        base.VTakeDamage(rAttacker, fDamage);

        m_fEnemyHealth -= fDamage;
        Debug.Log("Damaged enemy: " + fDamage + ". Health: " + m_fEnemyHealth);

        // Death runs only on the hit that takes health to zero; Destroy waits for the frame's end.
        if (m_fEnemyHealth <= 0.0f && m_fEnemyHealth + fDamage > 0.0f)
            Death();
    }

    void rotateToShelter()
    {
        float yDif = enemy.transform.position.y - shelter.transform.position.y;
        float xDif = enemy.transform.position.x - shelter.transform.position.x;
        float theta = Mathf.Atan(yDif / xDif);
        enemy.transform.rotation = Quaternion.Euler(0.0f, 0.0f, theta * 180.0f / Mathf.PI);
    }

    protected override void OnDrawGizmosSelected()
    {
        base.OnDrawGizmosSelected();

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, m_fAttackRange);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, m_fDetectionRange);
    }

    //slow enemy with a given speed percentage
    public void SlowEnemy(float fSpeedPercentage)
    {
        m_bIsSlowed = true;
        // The int cast truncates; for example, a speed of 5 at 0.5 becomes 2. The slow timer is
        // not reset here.
        m_iEnemySpeed = (int)(m_iInitialEnemySpeed * fSpeedPercentage);
    }

    void CheckSlowDown()
    {
        // The timer counts down only while slowed. Once it reaches zero, the speed is restored and
        // the timer refills from k_fMaxSlowdowntime.
        if (m_bIsSlowed)
            m_fSlowdownTime -= Time.deltaTime;
        if(m_fSlowdownTime <= 0.0f)
        {
            m_bIsSlowed = false;
            m_iEnemySpeed = m_iInitialEnemySpeed;
            m_fSlowdownTime = k_fMaxSlowdowntime;
        }
    }

    public override void Death()
    {
        base.Death();
        // Destroy takes effect at the end of the frame, so the transform position is still valid
        // for placing the resource.
        Destroy(gameObject);
        GameObject rResource = Instantiate(m_prefabResource);
        rResource.transform.position = transform.position;
    }
}
