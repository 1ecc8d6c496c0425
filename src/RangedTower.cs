using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fires through Shoot once per k_fMaxSpawnTime seconds, counting only while a wave is attacking.
/// </summary>
public class RangedTower : BaseTower
{
    protected enum ERangedTowerType
    {
        ERangedType_Catapult = 0            // Catapult Tower
    }

    [SerializeField]
    private float m_fProjectileSpeed;
    [SerializeField]
    private float m_fProjectileDamage;
    private static float k_fMaxShootTimer;      // Timer for the next shot 
    private float m_fShootTimer;                // Countdown of this timer
    [SerializeField]
    protected GameObject m_pProjectile;       // The projectile it shoots
    private bool m_bCanShoot = false;           // Is the tower cleared to shoot
    protected ERangedTowerType m_eRangedTowerType;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // Taken out again in OnDestroy, unless the level manager is already gone.
        GetLevelManager.m_aListRangedTowers.Add(this);
        ResetSpawnTimer();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        UpdateShootTimer();
        // Runs right after the timer update, so a shot fires in the same frame the timer expires.
        HandleShoot();
        CheckDistance();
    }

    private void UpdateShootTimer()
    {
        // The timer pauses during deployment and resumes from its remaining value on the next
        // wave.
        if (GetLevelManager.m_eCurrentLevelState == LevelManager.ELevelState.ElevelState_Attacking)
        {
            SetSpawnTimer(GetSpawnTimer() - Time.deltaTime);
            if (GetSpawnTimer() <= 0)
            {
                m_bCanShoot = true;
                // Overshoot is dropped on reset. With 2 seconds and a frame that crosses zero to
                // -0.03, the next shot still waits a full 2 seconds.
                ResetSpawnTimer();
            }
        }

    }

    private void HandleShoot()
    {
        if(m_bCanShoot)
        {
            Shoot();
            m_bCanShoot = false;
            ResetShootTimer();
        }
    }

    // Basic parent function
    protected virtual void Shoot()
    {

    }

    // Destroy a projectile if its not the catapult and goes past a certain distance
    private void CheckDistance()
    {
        if(m_eRangedTowerType != ERangedTowerType.ERangedType_Catapult)
        {
            m_fDistance = transform.position.x - m_v2StartPosition.x;
            Debug.Log("MAX: " + m_v2StartPosition.x + " - Dist: " + transform.position.x);
            // Destroy projectiles based on their distance
            if(m_fDistance >= GetMaxDistance())
            {
                Debug.Log("destroy projectile");
                Destroy(m_pProjectile);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (GetLevelManager)
        {
            GetLevelManager.m_aListRangedTowers.Remove(this);
        }
    }

    private void ResetShootTimer()
    {
        m_fShootTimer = k_fMaxShootTimer;
    }

}
