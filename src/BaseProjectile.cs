using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for fired objects. It registers in the projectile list, expires after m_fLifeTime and moves
/// each physics step through ShootProjectile.
/// </summary>
public class BaseProjectile : CollisionObject
{
    [SerializeField]
    private static float k_fDropOffDistance = 1.0f;      // How far back the initial shot should go before dropping

    [SerializeField]
    private float k_fSpeed = 1.0f;
    [SerializeField]
    private float m_fLifeTime;
    [SerializeField]
    private Vector2 m_v2Velocity;
    [SerializeField]
    protected float m_fDamage;
    private float m_fAngle;
    private float m_fInitialPosition;   // The initial position on the tower when it was fired
    protected Rigidbody2D m_r2dRigidbody;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        Debug.Log("AA" + m_fAngle);
        Debug.Log("Spawning projectile");
        // Start runs after the firing tower has called SetAngle, so the angle is already in place.
        SetVelocity();
        GetLevelManager.m_aListProjectiles.Add(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (GetLevelManager)
        {
            GetLevelManager.m_aListProjectiles.Remove(this);
        }
    }
    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
        // Lifetime is checked first, but Destroy is deferred, so the player check below still runs
        // this frame.
        CheckProjectileLifetime();
        // If the projectile collides with the player, call overloaded function
        if (CheckCollisionAgainstPlayer())
        {
            OnPlayerCollision();
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Called on every physics step; derived classes decide what a step does.
        ShootProjectile();
    }

    protected virtual void ShootProjectile()
    {

    }

    protected virtual void OnPlayerCollision()
    {

    }
    // Basic lifetime update and kill
    private void CheckProjectileLifetime()
    {
        m_fLifeTime -= Time.deltaTime;
        // A lifetime left at zero in the inspector destroys the projectile on its first Update.
        if (m_fLifeTime <= 0)
        {
            Debug.Log("kill object");
            Destroy(gameObject);
        }
    }

    private void SetVelocity()
    {
        m_v2Velocity = new Vector2(k_fSpeed, m_fAngle);
    }
    // Simple Getter
    protected Vector2 GetVelocity()
    {
        return m_v2Velocity;
    }
    // Simple Getter
    protected Rigidbody2D GetRigidbody2D()
    {
        return m_r2dRigidbody;
    }
    // Simple Getter
    public float GetDamage()
    {
        return m_fDamage;
    }


    public void StoreInitialPosition(float fInitialPosition)
    {
        m_fInitialPosition = fInitialPosition;
    }
    // Simple setters
    public void SetAngle(float fAngle)
    {
        m_fAngle = fAngle;
        Debug.Log(m_fAngle);
    }

    public void SetLifetime(float fLifetime)
    {
        m_fLifeTime = fLifetime;
    }


}
