/*
 * Starts its "move" animation on Start. After dealing base damage, it plays its attack clip
 * through the shared AudioManager.
 */
using UnityEngine;

public class EnemyCrab : BaseEnemyScript
{
    private Animator m_rAnimator;

    public AudioClip m_attackAudio;

    protected override void Start()
    {
        base.Start();
        m_rAnimator = GetComponent<Animator>();
        m_rAnimator.SetTrigger("move");
    }

    public override void VAttack(IAttackable rAttack)
    {
        base.VAttack(rAttack);
        GetAudioManager.PlayAudio(m_attackAudio);
    }
}
