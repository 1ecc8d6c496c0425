using UnityEngine;

public class CannonProjectile : BaseProjectile
{

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // Assigned after base.Start but still before the first FixedUpdate uses it.
        m_r2dRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
        // The projectile is not destroyed on a hit, so an overlapping enemy takes damage every
        // frame.
        CollisionObject collisionObj = CheckCollisionAgainstEnemies(1.0f);
        if (collisionObj)
        {
            BaseEnemyScript enemy = (BaseEnemyScript)collisionObj;
            enemy.VTakeDamage(this,m_fDamage);
            Debug.Log("hit for: " + m_fDamage);
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    protected override void ShootProjectile()
    {
        // The impulse is added on every physics step, not only at launch.
        m_r2dRigidbody.AddForce(GetVelocity(),ForceMode2D.Impulse);
    }

    public void SetDamage(float fDamage)
    {
        m_fDamage = fDamage;
        Debug.Log("d" + m_fDamage + ";ss" +fDamage);
    }
}
