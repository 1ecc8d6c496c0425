using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Click-to-move hero that attacks one enemy in range on a cooldown and collects resources on
/// contact.
/// </summary>
public class PlayerController : CollisionObject
{
    [SerializeField]
    private float m_fPlayerSpeed = 10.0f;
    [SerializeField]
    private Vector2 m_v2TargetPosition = Vector2.zero;
    [SerializeField]
    private float m_fDamage = 10.0f;
    [SerializeField]
    private float m_fAttackDelay = 1.0f;
    [SerializeField]
    private float m_fNextAttackIn = 0.0f;
    [SerializeField]
    private bool m_bPlayerAttack = true;
    [SerializeField]
    private float m_fPlayerMaxHealth = 100.0f;
    [SerializeField]
    private bool m_bMoving = false;

    private float m_fPlayerHealth;

    private Animator m_rAnimator;

    private SpriteRenderer m_rSprRend;


    public AudioClip m_hitAudio;
    public AudioClip m_deathAudio;
    IAttackable m_rAttackerFocus = null;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        m_fPlayerHealth = m_fPlayerMaxHealth;       // Starting health when used
        GetLevelManager.m_aListPlayer.Add(this);        // Add to rhe level manager player list
        m_rAnimator = GetComponent<Animator>();
        m_rSprRend = GetComponent<SpriteRenderer>();
    }

    public override void VTakeDamage(IAttackable rAttacker, float fDamage)
    { 
        // Hits after death are ignored, so the death trigger and sound play only once.
        if(m_fPlayerHealth <= 0)
        {
            return;
        }

        m_fPlayerHealth -= fDamage;

        if(rAttacker != null)
        {
            // A null attacker leaves the previous focus in place.
            m_rAttackerFocus = rAttacker;
        }

        if (m_fPlayerHealth <= 0)
        {
            m_rAnimator.SetTrigger("death");
            GetAudioManager.PlayAudio(m_deathAudio);
        }
        else
        {
            GetAudioManager.PlayAudio(m_hitAudio);
        }
    }

    // Return the current player health
    public float GetHealth()
    {
        return m_fPlayerHealth;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Remove player from level managers player list
        if (GetLevelManager)
        {
            // The check skips removal when the level manager no longer exists.
            GetLevelManager.m_aListPlayer.Remove(this);
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
        UpdatePlayerMovement();
        UpdatePlayerAttack();
        // At most one resource is taken per frame. Each one adds 10 currency and is destroyed.
        CollisionObject rResource = CheckCollisionToCoreAgainstResources(0.5f);
        if(rResource)
        {
            GetLevelManager.m_iCurrency += 10;
            Destroy(rResource.gameObject);
        }
        // Cleared every frame, so the focus only holds an attacker that hit since the last Update.
        m_rAttackerFocus = null;
    }

    // Supports mouse movement
    private void UpdatePlayerMovement()
    {
        // On click, set new destination for player
        if (Input.GetMouseButtonDown(0))
        {
            // Make sure that the area being moved to is deployment or noman's land
            Rect rectDeploy = GetLevelManager.GetAreaDeployment();
            Rect rectNomans = GetLevelManager.GetAreaNomansLand();

            // Clicks outside deployment and no man's land are ignored and keep the current target.
            Vector3 v3MouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // If the click position is in either the deployment or noman's lang, allow the move
            if (rectDeploy.Contains(v3MouseWorldPos) || rectNomans.Contains(v3MouseWorldPos))
            {
                m_v2TargetPosition = v3MouseWorldPos;
                m_bMoving = true;
            }
        }

        if (m_bMoving)
        {
            // Get the movement direction and then move at speed
            Vector2 v2Dir = m_v2TargetPosition - (Vector2)transform.position;
            float fDist = m_fPlayerSpeed * Time.deltaTime;
            // MoveTowards never overshoots, so the exact equality check below is eventually met.
            transform.position = Vector3.MoveTowards(transform.position, 
                                                        new Vector3(m_v2TargetPosition.x,m_v2TargetPosition.y,transform.position.z), 
                                                        fDist);
            // If the player is in the arrea
            if ((Vector2)transform.position == m_v2TargetPosition)
            {
                m_bMoving = false;      // Stop moving
            }

            // Basic sprite flipping direction
            if(v2Dir.x > 0)
            {
                // Flipped while moving right. A purely vertical move keeps the last facing.
                m_rSprRend.flipX = true;
            }
            else if (v2Dir.x < 0)
            {
                m_rSprRend.flipX = false;
            }


        }
        m_rAnimator.SetBool("moving", m_bMoving);
    }

    private void UpdatePlayerAttack()
    {
        // Update timer for next attack
        if (m_fNextAttackIn > 0.0f)
        {
            m_fNextAttackIn -= Time.deltaTime;
        }
        else if (m_fNextAttackIn < 0.0f)
        {
            m_fNextAttackIn = 0.0f;
        }
        // Check collision against all enemies, if in range of the player, and if the player
        // Has waited for the timer, deal damage to an enemy and restart the timer
        CollisionObject rObject = CheckCollisionToCoreAgainstEnemies(m_fCollisionRadius);
        // The timer may be slightly negative here; any value at or below zero allows an attack.
        if (m_fNextAttackIn <= 0.0f && rObject)
        {
            m_rAnimator.SetTrigger("attack");
            // Every entry in the enemy list must be a BaseEnemyScript, or this cast throws.
            BaseEnemyScript rEnemy = (BaseEnemyScript)rObject;
            // The cast truncates, so a damage of 10.7 deals 10.
            rEnemy.VTakeDamage(this, (int)m_fDamage);
            m_fNextAttackIn = m_fAttackDelay;
        }

    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();
    }
}
