using UnityEngine;

public class CannonProjectile : BaseProjectile
{

    private bool m_bLaunched;   // Has the launch impulse been given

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
        CollisionObject collisionObj = CheckCollisionAgainstEnemies(1.0f);
        if (collisionObj)
        {
            BaseEnemyScript enemy = (BaseEnemyScript)collisionObj;
            enemy.VTakeDamage(this,m_fDamage);
            Debug.Log("hit for: " + m_fDamage);
            // Destroyed on the first hit, so one projectile damages one enemy once.
            Destroy(gameObject);
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    protected override void ShootProjectile()
    {
        // The impulse is added once, at launch; the rigidbody keeps that speed after it.
        if (!m_bLaunched)
        {
            m_r2dRigidbody.AddForce(GetVelocity(),ForceMode2D.Impulse);
            m_bLaunched = true;
        }
    }

    public void SetDamage(float fDamage)
    {
        m_fDamage = fDamage;
        Debug.Log("d" + m_fDamage + ";ss" +fDamage);
    }
}
