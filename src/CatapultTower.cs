using UnityEngine;

public class CatapultTower : RangedTower
{
    // Start is called before the first frame update
    Animator m_rAnimator;
    protected override void Start()
    {
        base.Start();
        m_rAnimator = GetComponent<Animator>();
        // Marks this tower as the catapult type for RangedTower's type checks.
        m_eRangedTowerType = ERangedTowerType.ERangedType_Catapult;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void Shoot()
    {
        base.Shoot();

        Debug.Log("Shoot Catapult");
        // Create a new projectile based on where the tower is, rotated by the tower
        GameObject projectile = Instantiate(m_pProjectile, this.transform.position, this.transform.rotation);
        CatapultProjectile catapultProjectile = (CatapultProjectile)projectile.GetComponent(typeof(CatapultProjectile));
        // The arc start must be set before the projectile's first FixedUpdate. No damage is passed
        // here, so the prefab's own value is used.
        catapultProjectile.SetPosition(transform.position);

        m_rAnimator.SetTrigger("attack");
    }
}
