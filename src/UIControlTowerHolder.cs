/*
 * Places a tower by dragging a preview sprite that copies the target prefab's sprite. While
 * moving, each frame the preview follows the mouse and is tested first against every ranged and
 * static tower the level manager tracks, then against the deployment rectangle. It turns
 * translucent whenever the spot is invalid. On left-button release it stops moving and, only if
 * the last check passed, spawns the prefab at its position and deducts the tower's cost. Either
 * way it then destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class UIControlTowerHolder : BaseClass
{
    private SpriteRenderer m_rSpriteRenderer = null;
    public BaseTower m_prefabTargetTower;
    private bool m_bMoving = true;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        m_rSpriteRenderer = GetComponent<SpriteRenderer>();
        // The target prefab must carry a SpriteRenderer; the preview borrows its sprite so it
        // looks like the tower it will create.
        m_rSpriteRenderer.sprite = m_prefabTargetTower.GetComponent<SpriteRenderer>().sprite;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();


        //Move the tower with the mouse
        if (m_bMoving)
        {
            Vector3 v3MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Only x and y follow the mouse; z is pinned to 10.
            transform.position = new Vector3(v3MousePos.x, v3MousePos.y, 10);
            //check if any other towers are on this one
            bool bOverlapping = false;
            Bounds b4TowerBounds = m_rSpriteRenderer.bounds;
            //Ranged towers

            foreach (BaseTower rTower in GetLevelManager.m_aListRangedTowers)
            {
                SpriteRenderer rSpriteRenderer = rTower.GetComponent<SpriteRenderer>();
                Bounds b4Bounds = rSpriteRenderer.bounds;
                // The flag only ever turns true, and the loop stops at the first intersecting
                // tower.
                bOverlapping |= b4Bounds.Intersects(b4TowerBounds);
                if (bOverlapping)
                {
                    break;
                }
            }
            //Static towers
            foreach (BaseTower rTower in GetLevelManager.m_aListStaticTowers)
            {
                SpriteRenderer rSpriteRenderer = rTower.GetComponent<SpriteRenderer>();
                Bounds b4Bounds = rSpriteRenderer.bounds;
                bOverlapping |= b4Bounds.Intersects(b4TowerBounds);
                if (bOverlapping)
                {
                    break;
                }
            }

            //is it in the range
            if (!bOverlapping)
            {
                Rect rArea = GetLevelManager.GetAreaDeployment();
                // The preview must lie fully inside the rectangle, e.g. an area with x=0 and
                // width=5 accepts bounds from 1 to 4 but rejects bounds from 4 to 6.
                if (b4TowerBounds.min.x >= rArea.x &&
                       b4TowerBounds.max.x <= (rArea.x + rArea.width) &&
                       b4TowerBounds.min.y >= rArea.y && b4TowerBounds.max.y <= (rArea.y + rArea.height))
                {
                   //fine
                }
                else
                {
                    // Lying outside the deployment area is treated the same as overlapping a
                    // tower.
                    bOverlapping = true;
                }
            }
            
            if (bOverlapping)
            {
                Color col = m_rSpriteRenderer.color;
                // Alpha 0.2 marks an invalid spot, and alpha 1 restores full opacity once the spot
                // is valid.
                col.a = 0.2f;
                m_rSpriteRenderer.color = col;
            }
            else
            {
                Color col = m_rSpriteRenderer.color;
                col.a = 1;
                m_rSpriteRenderer.color = col;
            }

            //Press done
            if (Input.GetMouseButtonUp(0))
            {
                m_bMoving = false;

                if (!bOverlapping)
                {
                    // The cost is read from the prefab and subtracted only when a tower is
                    // actually placed.
                    BaseTower rTower = Instantiate(m_prefabTargetTower);
                    rTower.transform.position = transform.position;
                    GetLevelManager.m_iCurrency -= m_prefabTargetTower.GetTowerCost();
                }

                // The holder is destroyed even on an invalid release, which cancels the placement.
                Destroy(gameObject);
            }
        }    
    }
}
