using UnityEngine;
using UnityEngine.EventSystems;

//Class related to UIControlTower
/// <summary>
/// UIControlTower handles the instantiation of a control
/// </summary>
public class UIControlTower : BaseClass
{
    /// <summary>
    /// Template cloned once per press the player can afford; each clone is placed at the mouse with
    /// z set to 0.
    /// </summary>
    [SerializeField]
    private UIControlTowerHolder m_prefabHolder;

    /// <summary>
    /// Its cost decides whether a press spawns a holder, and the same prefab is handed on to every
    /// spawned holder.
    /// </summary>
    [SerializeField]
    public BaseTower m_prefabTargetTower;

    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    protected override void Start()
    {
        base.Start();
        //check the prefabs have been added, if not throw an error
        if (!m_prefabHolder || !m_prefabTargetTower)
        {
            // This only logs and does not disable the component, so pressing the button still
            // needs both prefabs assigned.
            Debug.LogError("UIControlTower one of the prefabs has not been added " + this.gameObject.name);
        }
    }
    /// <summary>
    /// This method is designed to be used outwith the class via event triggers etc.
    /// </summary>
    public void OnPointerDown()
    {
        //check if the player has enough currency to instantiated a new control holder
        if (GetLevelManager.m_iCurrency >= m_prefabTargetTower.GetTowerCost())
        {
            //create a new instance of the control holder
            UIControlTowerHolder tempControlTowerHolder = Instantiate(m_prefabHolder);
            //pass the prefabTargetTower into the instance of ControlTowerHolder
            tempControlTowerHolder.m_prefabTargetTower = m_prefabTargetTower;
            //get the position of the mouse into world space
            Vector3 v3MousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //set the position of the instance of ControlTowerHolder
            tempControlTowerHolder.transform.position = new Vector3(v3MousePosition.x, v3MousePosition.y, 0.0f);
        }
    }
}
