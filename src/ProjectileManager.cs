using UnityEngine;

/// <summary>
/// Adds nothing; instances register, move and expire exactly as BaseProjectile does.
/// </summary>
public class ProjectileManager : BaseProjectile
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }
}
