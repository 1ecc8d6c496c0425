using UnityEngine;

public class NetProjectile : BaseProjectile
{
    private bool m_bLaunched;   // Has the launch impulse been given

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        m_r2dRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    protected override void ShootProjectile()
    {
        // The impulse is added once, at launch; the rigidbody keeps that speed after it. The
        // rigidbody is fetched in Start, which runs before the first step.
        if (!m_bLaunched)
        {
            m_r2dRigidbody.AddForce(GetVelocity(), ForceMode2D.Impulse);
            m_bLaunched = true;
        }
    }
}
