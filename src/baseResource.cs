/*
 * Resource that adds itself to the level manager's resource list on Start and removes itself when
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;


public class baseResource : CollisionObject
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        GetLevelManager.m_aListResources.Add(this);

        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Removal is skipped when the level manager is no longer available.
        if(GetLevelManager)
            GetLevelManager.m_aListResources.Remove(this);
    }

}
