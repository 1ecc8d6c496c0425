/*
 * Adds itself to the level manager's shelter list on Start and removes itself on destroy, but only
 * if the manager still exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shelter : CollisionObject
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        GetLevelManager.m_aListShelters.Add(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (GetLevelManager)
        {
            GetLevelManager.m_aListShelters.Remove(this);
        }
    }
}
