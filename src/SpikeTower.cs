/*
 * Damages one enemy touching its core in pulses: a countdown raises a flag for a single frame
 * every k_fMaxTimeToDamage seconds, and Update deals damage only while that flag is up.
 */
using UnityEngine;

public class SpikeTower : StaticTower
{
    [SerializeField]
    private float k_fMaxTimeToDamage = 0.2f;
    private float m_fTimeToDamage = 0.2f;
    private bool m_bDamageEnemy = false;

    protected override void Start()
    {
        base.Start();
        m_fTimeToDamage = k_fMaxTimeToDamage;
    }
    // Update is called once per frame

    protected override void Update()
    {
        base.Update();   
        CheckEnemyDamageTimer();
        if(m_bDamageEnemy)
        {
            DamageEnemy();
        }
        Debug.Log("HEALTJH: " + GetHealth());
    }

    // Ensure the enemy is being damaged at properly spaced intervals
    private void CheckEnemyDamageTimer()
    {
        m_fTimeToDamage -= Time.deltaTime;
        // With 0.2, the frame the countdown reaches zero refills it and sets the flag; the next
        // frame takes the else branch and clears it, so one hit lands per period.
        if (m_fTimeToDamage <= 0 && !m_bDamageEnemy)
        {
            m_fTimeToDamage = k_fMaxTimeToDamage;
            m_bDamageEnemy = true;
        }
        else if(m_bDamageEnemy)
        {
            m_bDamageEnemy = false;
        }
    }

    
    private void DamageEnemy()
    {
        CollisionObject rObject = CheckCollisionToCoreAgainstEnemies(0.6f);
        if (rObject)
        {
            // Take damage from the enemy
            BaseEnemyScript rEnemy = rObject.GetComponent<BaseEnemyScript>();
            // m_fDamage comes from k_fMaxDamage, set in BaseTower.Start.
            rEnemy.VTakeDamage(this,m_fDamage);
        }
    }
}
