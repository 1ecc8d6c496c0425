using UnityEngine;

public class CannonTower : RangedTower
{
    // Start is called before the first frame update
    Animator m_rAnimator;
    protected override void Start()
    {
        base.Start();
        m_rAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void Shoot()
    {
        base.Shoot();

        Debug.Log("Shoot Cannon");

        // Create a new projectile based on where the tower is, rotated by the tower
        GameObject projectile = Instantiate(m_pProjectile, this.transform.position, this.transform.rotation);
        // The projectile prefab must carry a CannonProjectile.
        CannonProjectile cannonScript = projectile.GetComponent<CannonProjectile>();
        // Set right after Instantiate and before the projectile's Start, so SetVelocity in that
        // Start sees this angle in radians.
        cannonScript.SetAngle(DegsToRads(m_fAngle));
        cannonScript.SetDamage(m_fDamage);

        m_rAnimator.SetTrigger("attack");
    }
}
