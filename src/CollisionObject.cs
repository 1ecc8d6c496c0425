/*
 * Base for every object that collides. Each frame it sets z equal to y, so depth follows vertical
 * position. It offers nearest-object searches over the LevelManager's lists, with one wrapper per
 * list and radius choice. Damage and death are empty virtual hooks that subclasses override.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionObject : BaseClass, IAttackable
{
    public float m_fCollisionRadius = 1.0F;

    protected override void Update()
    {
        base.Update();

        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
    }

    protected override void OnDrawGizmosSelected()
    {
        base.OnDrawGizmosSelected();

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, m_fCollisionRadius);
    }

    /// <summary>
    /// Returns the nearest object whose distance is at most fColRadius plus that object's radius,
    /// or null for an empty list or no hit. For example, with fColRadius 1 and a target radius of
    /// 0.5, a distance of 1.4 counts as a hit.
    /// </summary>
    protected CollisionObject CheckCollision(List<CollisionObject> aObject, float fColRadius)
    {
        // Vars
        CollisionObject rClosestObject = null;
        float fClosestDistance = float.PositiveInfinity;

        // Loop through objects to find nearest
        foreach (var rObject in aObject)
        {
            // The conversion to Vector2 drops z, which matters because z mirrors y.
            Vector2 v2Difference = transform.position - rObject.transform.position;

            // The strict comparison keeps the first object found when distances are equal.
            if (v2Difference.magnitude < fClosestDistance && v2Difference.magnitude <= fColRadius + rObject.m_fCollisionRadius)
            {
                fClosestDistance = v2Difference.magnitude;
                rClosestObject = rObject;
            }
        }

        return rClosestObject;
    }
    /// <summary>
    /// Same search, but only fColRadius counts. With fColRadius 1, the 1.4 example above misses.
    /// </summary>
    protected CollisionObject CheckCollisionToCore(List<CollisionObject> aObject, float fColRadius)
    {
        // Vars
        CollisionObject rClosestObject = null;
        float fClosestDistance = float.PositiveInfinity;

        // Loop through objects to find nearest
        foreach (var rObject in aObject)
        {
            Vector2 v2Difference = transform.position - rObject.transform.position;

            if (v2Difference.magnitude < fClosestDistance && v2Difference.magnitude <= fColRadius)
            {
                fClosestDistance = v2Difference.magnitude;
                rClosestObject = rObject;
            }
        }

        return rClosestObject;
    }


    // Enemies
    protected CollisionObject CheckCollisionAgainstEnemies()
    {
        // Overloads without a radius use this object's own m_fCollisionRadius.
        return CheckCollision(GetLevelManager.m_aListEnemies, m_fCollisionRadius);
    }
    protected CollisionObject CheckCollisionAgainstEnemies(float fColRadius)
    {
        return CheckCollision(GetLevelManager.m_aListEnemies, fColRadius);
    }
    protected CollisionObject CheckCollisionToCoreAgainstEnemies(float fColRadius)
    {
        return CheckCollisionToCore(GetLevelManager.m_aListEnemies, fColRadius);
    }

    // Projectiles
    protected CollisionObject CheckCollisionAgainstProjectiles()
    {
        return CheckCollision(GetLevelManager.m_aListProjectiles, m_fCollisionRadius);
    }
    protected CollisionObject CheckCollisionAgainstProjectiles(float fColRadius)
    {
        return CheckCollision(GetLevelManager.m_aListProjectiles, fColRadius);
    }
    protected CollisionObject CheckCollisionToCoreAgainstProjectiles(float fColRadius)
    {
        return CheckCollisionToCore(GetLevelManager.m_aListProjectiles, fColRadius);
    }


    // Player
    protected CollisionObject CheckCollisionAgainstPlayer()
    {
        return CheckCollision(GetLevelManager.m_aListPlayer, m_fCollisionRadius);
    }
    protected CollisionObject CheckCollisionAgainstPlayer(float fColRadius)
    {
        return CheckCollision(GetLevelManager.m_aListPlayer, fColRadius);
    }
    protected CollisionObject CheckCollisionToCoreAgainstPlayer(float fColRadius)
    {
        return CheckCollisionToCore(GetLevelManager.m_aListPlayer, fColRadius);
    }


    // Ranged Towers
    protected CollisionObject CheckCollisionAgainstRangedTowers()
    {
        return CheckCollision(GetLevelManager.m_aListRangedTowers, m_fCollisionRadius);
    }
    protected CollisionObject CheckCollisionAgainstRangedTowers(float fColRadius)
    {
        return CheckCollision(GetLevelManager.m_aListRangedTowers, fColRadius);
    }
    protected CollisionObject CheckCollisionToCoreAgainstRangedTowers(float fColRadius)
    {
        return CheckCollisionToCore(GetLevelManager.m_aListRangedTowers, fColRadius);
    }


    // Static Towers
    protected CollisionObject CheckCollisionAgainstStaticTowers()
    {
        return CheckCollision(GetLevelManager.m_aListStaticTowers, m_fCollisionRadius);
    }
    protected CollisionObject CheckCollisionAgainstStaticTowers(float fColRadius)
    {
        return CheckCollision(GetLevelManager.m_aListStaticTowers, fColRadius);
    }
    protected CollisionObject CheckCollisionToCoreAgainstStaticTowers(float fColRadius)
    {
        return CheckCollisionToCore(GetLevelManager.m_aListStaticTowers, fColRadius);
    }



    // Shelters
    protected CollisionObject CheckCollisionAgainstShelters()
    {
        return CheckCollision(GetLevelManager.m_aListShelters, m_fCollisionRadius);
    }
    protected CollisionObject CheckCollisionAgainstShelters(float fColRadius)
    {
        return CheckCollision(GetLevelManager.m_aListShelters, fColRadius);
    }
    protected CollisionObject CheckCollisionToCoreAgainstShelter(float fColRadius)
    {
        return CheckCollisionToCore(GetLevelManager.m_aListShelters, fColRadius);
    }
  
    // Resources
    protected CollisionObject CheckCollisionAgainstResources()
    {
        return CheckCollision(GetLevelManager.m_aListResources, m_fCollisionRadius);
    }
    protected CollisionObject CheckCollisionAgainstResources(float fColRadius)
    {
        return CheckCollision(GetLevelManager.m_aListResources, fColRadius);
    }
    protected CollisionObject CheckCollisionToCoreAgainstResources(float fColRadius)
    {
        return CheckCollisionToCore(GetLevelManager.m_aListResources, fColRadius);
    }

    public virtual void VTakeDamage(IAttackable rAttacker, float fDamage)
    {

    }

    public virtual void Death()
    {

    }

    /// <summary>
    /// Lets IAttackable users reach the transform, as the albatross does when aiming.
    /// </summary>
    public GameObject GetGameobject() { return gameObject; }
}
