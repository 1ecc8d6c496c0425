using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the level's area layout, the per-category collision lists that objects register in, the
/// wave state and the player's currency.
/// </summary>
public class LevelManager : BaseClass
{
    /// <summary>
    /// Only two states; SetLevelState switches area visibility on entry to each.
    /// </summary>
    public enum ELevelState
    {
        ELevelState_Deploying = 0,              // Only deployable area show, all ememies despawned. Change back to here after all waves complete
        ElevelState_Attacking = 1               // Only end areas visible, enemies being spawned attacking
    };

    public ELevelState m_eCurrentLevelState = ELevelState.ELevelState_Deploying;
    // Level scene positions
    [SerializeField]
    private float m_fPosStage0 = 0;                                     // Part of stage where things cant be destroyed [-m_fMostLeft]
    [SerializeField]
    private float m_fPosStage1 = 0.3f;                                  // Where the player stops,areas start
    [SerializeField]
    private float m_fPosStage2 = 0.6f;                                  // Where the nomans land ends
    [SerializeField]
    private float m_fPosStage3 = 0.8f;                                  // Where the enemy spawns at this stage
    [SerializeField]
    private float m_fPosStage4 = 1.0f;                                  // Where the enemy stops moving (Should relate to max left, or the players furthest spot)
    /// <summary>
    /// The extents are distances from the origin: the level runs from -m_fMostLeft to +m_fMostRight
    /// and from -m_fMostDown to +m_fMostUp.
    /// </summary>
    [SerializeField]
    private float m_fMostLeft = 0.0f;                                   // Least amount of screen space seen of the level, always -half width of screen relative to transform
    [SerializeField]
    private float m_fMostRight = 0.0f;                                  // Largest amount of screen space seen of the level, always +half width of screen relative to transform
    [SerializeField]
    private float m_fMostUp = 0.0f;
    [SerializeField]
    private float m_fMostDown = 0.0f;
    [SerializeField]
    private float m_fDebugAreaOffset = 0.1f;

    // List of collidable items
    public List<CollisionObject> m_aListPlayer = new List<CollisionObject>();
    public List<CollisionObject> m_aListProjectiles = new List<CollisionObject>();
    public List<CollisionObject> m_aListEnemies = new List<CollisionObject>();
    public List<CollisionObject> m_aListRangedTowers = new List<CollisionObject>();
    public List<CollisionObject> m_aListStaticTowers = new List<CollisionObject>();
    public List<CollisionObject> m_aListShelters = new List<CollisionObject>();
    public List<CollisionObject> m_aListResources = new List<CollisionObject>();
    [SerializeField]
    private Sprite m_sprAreaDeployment;
    [SerializeField]
    private Sprite m_sprAreaNomans;
    [SerializeField]
    private Sprite m_sprAreaEnemy;
    [SerializeField]
    private GameObject m_prefabEmpty;
    [SerializeField]
    private CreateGeometry m_prefabTowerAngleCreateor;
    private SpriteRenderer m_rSprRendAreaDeploy;
    private SpriteRenderer m_rSprRendAreaNomans;
    private SpriteRenderer m_rSprRendAreaEnemy;

    /// <summary>
    /// Increased by 10 for each resource the player picks up.
    /// </summary>
    [SerializeField]
    public int m_iCurrency;
    protected override void Start()
    {
        base.Start();
        // Error Check in case the textures have not been supplied
        if (!m_sprAreaDeployment || !m_sprAreaEnemy || !m_sprAreaNomans)
        {
            // Start carries on after logging.
            Debug.LogError("One of the textures has not been added to levelmanager script");
        }
        // Error check in case the prefab has not been added
        if (!m_prefabEmpty)
        {
            // Only logged; CreateVisibleArea below still calls Instantiate with this prefab.
            Debug.LogError("An empty prefab object has not been supplied");
        }
        // Basic area creation code begins
        m_rSprRendAreaDeploy = CreateVisibleArea(GetAreaDeployment(), m_sprAreaDeployment, "AreaDeployment");
        m_rSprRendAreaNomans = CreateVisibleArea(GetAreaNomansLand(), m_sprAreaNomans, "AreaNomans");
        m_rSprRendAreaEnemy = CreateVisibleArea(GetAreaEnemySpawn(), m_sprAreaEnemy, "AreaEnemy");

        // The state field starts as Deploying, so while it holds that default this call returns
        // early and changes nothing.
        SetLevelState(ELevelState.ELevelState_Deploying);

    }

    public void StartWave()
    {
        // Repeat calls during an attack return here, so enemyManager.startWave is not called
        // twice.
        if (m_eCurrentLevelState == ELevelState.ElevelState_Attacking)
        {
            return;
        }

        SetLevelState(ELevelState.ElevelState_Attacking);
    }

    public void EndWave()
    {
        if (m_eCurrentLevelState == ELevelState.ELevelState_Deploying)
        {
            return;
        }

        SetLevelState(ELevelState.ELevelState_Deploying);
    }

    public void SetLevelState(ELevelState eLevelState)
    {
        if(m_eCurrentLevelState == eLevelState)
        {
            return;
        }


        switch(eLevelState)
        {
            case ELevelState.ELevelState_Deploying:
                SetAreasVisisble(true);

                break;

            case ELevelState.ElevelState_Attacking:
                SetAreasVisisble(false);
                // Needs an enemyManager in the scene; with none, FindObjectOfType returns null and
                // this call throws.
                FindObjectOfType<enemyManager>().startWave();
                break;
        }


        // Assigned after the switch, so code run from startWave still sees the previous state.
        m_eCurrentLevelState = eLevelState;
    }

    /// <summary>
    /// Builds a child sprite object stretched to fill rectArea in world space. A 1 by 1 unit sprite
    /// in a 3 by 2 rect gets a scale of (3, 2, 1).
    /// </summary>
    private SpriteRenderer CreateVisibleArea(Rect rectArea, Sprite sprSprite, string strName)
    {
        // Create an empty
        GameObject objNew = Instantiate(m_prefabEmpty);
        objNew.name = strName;

        // add the sprite and transform to the object
        SpriteRenderer rSprRend = objNew.AddComponent<SpriteRenderer>();
        rSprRend.sprite = sprSprite;
        objNew.transform.SetParent(this.transform);

        // Size the object accordingly to the rectangle of the area
        Bounds rBounds = rSprRend.bounds;
        // Scale the size of the transform accordingly
        objNew.transform.localScale = new Vector3(rectArea.width / rBounds.size.x, rectArea.height / rBounds.size.y, 1.0f);
        // The rect position is its bottom-left corner, so the centre is that corner plus half the
        // size.
        objNew.transform.position = new Vector3(rectArea.position.x + rectArea.width * 0.5f, rectArea.position.y + rectArea.height * 0.5f, 1.0f);
        
        return rSprRend;
    }

    /// <summary>
    /// Start must have run first; the renderers are null until then.
    /// </summary>
    public void SetAreasVisisble(bool bVisible)
    {
        m_rSprRendAreaDeploy.gameObject.SetActive(bVisible);
        m_rSprRendAreaNomans.gameObject.SetActive(bVisible);
        m_rSprRendAreaEnemy.gameObject.SetActive(bVisible);
    }

    public void SetAreasVisisble(bool bDeploy, bool bNomans, bool bEnemy)
    {
        m_rSprRendAreaDeploy.gameObject.SetActive(bDeploy);
        m_rSprRendAreaNomans.gameObject.SetActive(bNomans);
        m_rSprRendAreaEnemy.gameObject.SetActive(bEnemy);
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();
        
        // Debug drawing to display the full play area and the allocations for 
        // Where the player can build, where the enemy starts and the noman's land
        // Outer area
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(new Vector3((m_fMostRight - m_fMostLeft)/2, (m_fMostUp - m_fMostDown )/ 2,0), new Vector3(m_fMostLeft + m_fMostRight, m_fMostUp + m_fMostDown, 1.0f));

        Rect rctAreaLand = GetAreaDeployment();
        Gizmos.color = Color.red;
        // Each inner box is shrunk by m_fDebugAreaOffset so the shared edges of neighbouring areas
        // stay apart.
        Gizmos.DrawWireCube(new Vector3(rctAreaLand.x + rctAreaLand.width * 0.5f, rctAreaLand.y + rctAreaLand.height * 0.5f), new Vector3(rctAreaLand.width - m_fDebugAreaOffset, rctAreaLand.height - m_fDebugAreaOffset));

        Rect rctAreaNomans = GetAreaNomansLand();
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(new Vector3(rctAreaNomans.x + rctAreaNomans.width * 0.5f, rctAreaNomans.y + rctAreaNomans.height * 0.5f), new Vector3(rctAreaNomans.width - m_fDebugAreaOffset, rctAreaNomans.height - m_fDebugAreaOffset));

        Rect rctAreaSpawn = GetAreaEnemySpawn();
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(new Vector3(rctAreaSpawn.x + rctAreaSpawn.width * 0.5f, rctAreaSpawn.y + rctAreaSpawn.height * 0.5f), new Vector3(rctAreaSpawn.width - m_fDebugAreaOffset, rctAreaSpawn.height - m_fDebugAreaOffset));

    }

    /// <summary>
    /// With m_fMostLeft 5, m_fMostRight 5 and stages 0 and 0.3, x runs from -5 to -2, a width of 3.
    /// </summary>
    public Rect GetAreaDeployment()
    {
        Rect rReturnRect = new Rect();

        // Calculate positions respective to position
        // Add the positions from the offset of the right of the screen onto the mostleftpos, -mostleftpos weill always =0)
        float fLeft = -m_fMostLeft + (m_fMostRight + m_fMostLeft) * m_fPosStage0;
        float fRight = -m_fMostLeft + (m_fMostRight + m_fMostLeft) * m_fPosStage1;

        rReturnRect.position = new Vector2(fLeft, -m_fMostDown);
        // Every area spans the full height, from -m_fMostDown up to +m_fMostUp.
        rReturnRect.size = new Vector2(fRight - fLeft, m_fMostDown + m_fMostUp);
        return rReturnRect;
    }

    public Rect GetAreaNomansLand()
    {
        Rect rReturnRect = new Rect();

        // Add the positions from the offset of the right of the screen onto the mostleftpos
        float fLeft = -m_fMostLeft + (m_fMostRight + m_fMostLeft) * m_fPosStage1;
        float fRight = -m_fMostLeft + (m_fMostRight + m_fMostLeft) * m_fPosStage2;

        rReturnRect.position = new Vector2(fLeft, -m_fMostDown);
        rReturnRect.size = new Vector2(fRight - fLeft, m_fMostDown + m_fMostUp);
        return rReturnRect;
    }

    public Rect GetAreaEnemySpawn()
    {
        Rect rReturnRect = new Rect();

        // Add the positions from the offset of the right of the screen onto the mostleftpos
        float fLeft = -m_fMostLeft + (m_fMostRight + m_fMostLeft) * m_fPosStage3;
        float fRight = -m_fMostLeft + (m_fMostRight + m_fMostLeft) * m_fPosStage4;

        rReturnRect.position = new Vector2(fLeft, -m_fMostDown);
        rReturnRect.size = new Vector2(fRight - fLeft, m_fMostDown + m_fMostUp);
        return rReturnRect;
    }
}
