using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Joins the static tower list on Start and leaves it on destroy, skipping removal if the manager
/// is gone.
/// </summary>
public class StaticTower : BaseTower
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        GetLevelManager.m_aListStaticTowers.Add(this);
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (GetLevelManager)
        {
            GetLevelManager.m_aListStaticTowers.Remove(this);
        }
    }
}
