using UnityEngine;

public class BaseClass : MonoBehaviour
{
    private LevelManager m_rLevelManager;
    private AudioManager m_rAudioManager;
    /// <summary>
    /// Cached after the first scene search; a destroyed manager compares equal to null and is
    /// searched again.
    /// </summary>
    public LevelManager GetLevelManager
    {
        get
        {
            if (m_rLevelManager == null)
                m_rLevelManager = FindObjectOfType<LevelManager>();
            return m_rLevelManager;
        }
    }
    public AudioManager GetAudioManager
    {
        get
        {
            if (m_rAudioManager == null)
                m_rAudioManager = FindObjectOfType<AudioManager>();
            return m_rAudioManager;
        }
    }
    // Use this for initialization
    protected virtual void Start()
    {
    }

    // Used for initializations variables on class, which should then use in start function or later.
    protected virtual void Awake()
    {

    }

    protected virtual void FixedUpdate()
    {

    }

    protected virtual void LateUpdate()
    {
    }

    // Update is called once per frame
    protected virtual void Update()
    {

    }

    protected virtual void OnGUI()
    {
    }

    // reset function that is called when you name of scriptname Reset, but only in the editor.
    protected virtual void Reset()
    {

    }

    // which is useful for drawing position in the world space.
    protected virtual void OnDrawGizmos()
    {
    }

    // A function that gets called to draw gizmos while the object is selected.
    protected virtual void OnDrawGizmosSelected()
    {
    }

    // A function that gets called when object collides with another collider.
    protected virtual void OnCollisionStay2D(Collision2D collision)
    {
    }

    // A function that gets called when another collider enters the trigger area of a current collider.
    protected virtual void OnTriggerStay2D(Collider2D collision)
    {
    }

    // A function that gets called when you destroy the object.
    protected virtual void OnDestroy()
    {
    }
}
