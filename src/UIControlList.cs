using System.Collections.Generic;
using UnityEngine;

public class UIControlList : BaseClass
{
    [SerializeField]
    private UIControlTower m_prefabTowerItem;
    [SerializeField]
    // Add all tower prefabs here
    private List<BaseTower> m_aInitList;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // Error check, in case the control has not been supplied
        if (!m_prefabTowerItem)
        {
            // Logging does not stop the loop below, which still instantiates the missing prefab.
            Debug.LogError("A prefab was not provided for this object" + gameObject.name);
        }
        // Add the controls based on the towers in the array
        foreach(BaseTower tower in m_aInitList)
        {
            // Create the control and setup basic fields
            UIControlTower control = Instantiate(m_prefabTowerItem);
            // Setting parent this way keeps the control's world position, not its local position.
            control.transform.parent = transform;
            control.m_prefabTargetTower = tower;      // Sets the tower to be controlled by this control
        }
    }
}
