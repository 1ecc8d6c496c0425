using UnityEngine;

/// <summary>
/// Follows a fixed quadratic curve from the stored start position instead of being moved by forces.
/// </summary>
public class CatapultProjectile : BaseProjectile
{
    private Vector2 m_v2StartPosition;      // Start position
    private float m_fCurrentDuration;
    private float m_fDuration = 1.25f;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        Debug.Log("catapult projectile");
        m_r2dRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // Skips the first 0.1 seconds so the shot is not removed while it is still near its
        // starting height.
        if (m_fCurrentDuration > 0.1f)
        {
            CheckYPosition();
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    protected override void OnPlayerCollision()
    {
        base.OnPlayerCollision();
    }
    // Update the projectile onto the arc
    protected override void ShootProjectile()
    {
        // t grows from 0 to 1 over m_fDuration seconds and keeps growing past 1, carrying the
        // point beyond the curve's end. Here Time.deltaTime is the fixed step.
        transform.position = CalculateBezierPoint(m_fCurrentDuration / m_fDuration,m_v2StartPosition, m_v2StartPosition + new Vector2(3.0f, 0.0f)
            , m_v2StartPosition + new Vector2(1, 4));
        m_fCurrentDuration += Time.deltaTime;
    }

    // More bezier curve stuff - https://gamedev.stackexchange.com/questions/160801/smooth-projectile-using-quadratic-bezier-curve
    // I 'Need' an additional three points for the curve, but I only have the initial starting point, so calculate the others
    // elsewhere
    private Vector3 CalculateBezierPoint(float t, Vector3 startPosition, Vector3 endPosition, Vector3 controlPoint)
    {
        // (1-t)² start + 2(1-t)t control + t² end. At t = 0.5 with start (0,0), control (1,4) and
        // end (3,0), the point is (1.25, 2).
        float u = 1 - t;
        float uu = u * u;
        Vector3 result = uu * startPosition;
        result += 2 * u * t * controlPoint;
        result += t * t * endPosition;
        return result;
    }

    // Helper Function, if the position has reached below the tower/landscape, destroy it
    private void CheckYPosition()
    {
        if (transform.position.y < m_v2StartPosition.y)
        {
            Debug.Log("Killed because y pos is too low");
            // On landing, damages at most one enemy within 3 units, then always destroys the
            // projectile.
            CollisionObject rCollision = CheckCollisionAgainstEnemies(3.0f);
            if (rCollision)
            {
                BaseEnemyScript rEnemy = (BaseEnemyScript)rCollision;
                rEnemy.VTakeDamage(this, m_fDamage);
                Debug.Log("hit for: " + m_fDamage);
            }
            Destroy(gameObject);
        }

    }
    // Set the start position of the arc
    public void SetPosition(Vector2 v2Position)
    {
        m_v2StartPosition = v2Position;
    }

    public void SetDamage(float fDamage)
    {
        m_fDamage = fDamage;
        Debug.Log("d" + m_fDamage + ";ss" + fDamage);
    }
}
