/*
 * Spins continuously at m_fSpinRate degrees per second; for example, 720 makes two turns each
 * second. It never seeks targets, so it walks toward the shelter. Its first hit triggers the "die"
 * animation and sound.
 */
using UnityEngine;

public class EnemyStarfish : BaseEnemyScript
{
    [SerializeField]
    private float m_fSpinRate = 720.0F;

    private Animator m_rAnimator;
    public AudioClip m_damageAudio;

    private bool m_isExploding;

    protected override void Start()
    {
        base.Start();
        // With both flags cleared the base Update seeks neither player nor towers.
        m_bAttackPlayer = false;
        m_bAttackTowers = false;
        m_rAnimator = GetComponent<Animator>();
    }

    protected override void Update()
    {
        base.Update();

        // Internal rotation
        transform.localEulerAngles = new Vector3(0.0F, 0.0F, transform.localEulerAngles.z + m_fSpinRate * Time.deltaTime);
    }

    public override void VTakeDamage(IAttackable rAttacker, float fDamage)
    {
        // The flag limits the animation and sound to the first hit, while every hit still applies
        // damage through the base.
        if (!m_isExploding)
        {
            m_isExploding = true;
            m_rAnimator.SetTrigger("die");
            GetAudioManager.PlayAudio(m_damageAudio);
        }
        base.VTakeDamage(rAttacker, fDamage);
    }
}
