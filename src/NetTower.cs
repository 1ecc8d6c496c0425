using UnityEngine;

public class NetTower : StaticTower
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
        CheckEnemyCollision();
    }

    

    // Basic function to get collision against enemies to slow them down
    private void CheckEnemyCollision()
    {
        // Runs every frame, so an enemy within range is slowed on each frame it stays there. The
        // cast expects a BaseEnemyScript.
        CollisionObject rObject = CheckCollisionAgainstEnemies(1.0f);
        if (rObject)
        {
            BaseEnemyScript rEnemy = (BaseEnemyScript)rObject;
            rEnemy.SlowEnemy(0.3f);
        }
    }

}
