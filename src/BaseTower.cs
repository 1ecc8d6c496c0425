/*
 * Keeps the shared state of every tower: health, a spawn countdown, damage, travel distance, start
 * position and build cost. Start fills the working values from the serialized maximum fields, so a
 * derived tower must call base.Start before reading them. Derived towers drive the countdown
 * through SetSpawnTimer and ResetSpawnTimer, and VTakeDamage removes the tower once its health is
 * used up.
 */
using UnityEngine;

public class BaseTower : CollisionObject, IAttackable
{
    [SerializeField]
    public float k_fMaxHealth;
    private float m_fHealth;

    [SerializeField]
    public float m_fAngle;

    [SerializeField]
    public float k_fMaxSpawnTime;
    private float m_fSpawnTimer;

    [SerializeField]
    public float k_fMaxDamage;
    protected float m_fDamage;

    [SerializeField]    
    private float m_fMaxDistance;
    protected float m_fDistance;

    protected Vector2 m_v2StartPosition;

    [SerializeField]
    private int m_iTowerCost;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // Each working value starts at its maximum, and the start position is captured only once
        // here, so later moves of the tower do not change it.
        m_fHealth = k_fMaxHealth;
        m_fSpawnTimer = k_fMaxSpawnTime;
        m_v2StartPosition = transform.position;
        m_fDistance = 0;
        m_fDamage = k_fMaxDamage;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }


    public float GetHealth()
    {
        return m_fHealth;
    }

    // Simple setter for derived classes
    protected void SetHealth(float fHealth)
    {
        m_fHealth = fHealth;
    }

    public float GetSpawnTimer()
    {
        return m_fSpawnTimer;
    }
    // Simple Setter for derived classes
    protected void SetSpawnTimer(float fSpawnTimer)
    {
        m_fSpawnTimer = fSpawnTimer;
    }

    protected void ResetSpawnTimer()
    {
        // Refills the countdown to the full k_fMaxSpawnTime rather than adding to it.
        m_fSpawnTimer = k_fMaxSpawnTime;
    }

    public float GetDamageValue()
    {
        return m_fDamage;
    }

    protected void SetDamageValue(float fDamage)
    {
        m_fDamage = fDamage;
    }
    // Code form the forum
    public float DegsToRads(float fDegrees)
    {
        // For example, 90 degrees gives 90 * π / 180 ≈ 1.5708 radians.
        return fDegrees * Mathf.PI / 180.0f;
    }
    // Getter for max distance
    public float GetMaxDistance()
    {
        return m_fMaxDistance;
    }

    public int GetTowerCost()
    {
        return m_iTowerCost;
    }
    // Interface method
    public override void VTakeDamage(IAttackable rAttacker, float fDamage)
    {
        base.VTakeDamage(rAttacker, fDamage);
        // Health is not clamped; for example, 10 health hit for 4 drops to 6, and a second hit for
        // 6 reaches 0, which counts as death.
        m_fHealth -= fDamage;

        // Check Death
        if (m_fHealth <= 0)
        {
            Destroy(gameObject);
        }
    }
}
