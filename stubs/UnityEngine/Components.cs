// Stand-in for the Unity engine: the components and assets the scripts use. Nothing is drawn and
// no sound is heard; each keeps what was set on it so it can be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    /// <summary>
    /// A blank placeholder: there is no art, only the size in world units.
    /// </summary>
    public class Sprite : Object
    {
        internal Vector2 m_v2Size;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { m_v2Size = rect.size * (1.0f / pixelsPerUnit) };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }

        /// <summary>
        /// The sprite's rectangle times the object's scale, centred on its position.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector2 v2Size = sprite == null ? Vector2.zero : sprite.m_v2Size;
                return new Bounds(transform.position, new Vector3(v2Size.x * transform.localScale.x, v2Size.y * transform.localScale.y, 0.0f));
            }
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// A plain mapping: the screen point plus the camera's position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position + transform.position;
        }
    }

    public class Animator : Component
    {
        private Dictionary<string, bool> m_dictParameters = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            m_dictParameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            m_dictParameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return m_dictParameters.TryGetValue(name, out bool bValue) && bValue;
        }

        internal override Component Clone()
        {
            var rClone = (Animator)base.Clone();
            rClone.m_dictParameters = new Dictionary<string, bool>(m_dictParameters);
            return rClone;
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>
    /// Moves its object by its velocity on each physics step; no gravity and no collisions.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float mass { get; set; } = 1.0f;
        public Vector2 velocity { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * ((mode == ForceMode2D.Impulse ? 1.0f : Time.deltaTime) / mass);
        }
    }

    public class Collision2D
    {
    }

    public class Collider2D : Component
    {
    }

    /// <summary>
    /// Draws in the editor only, so here it does nothing.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.LoadScene(sceneName);
        }
    }
}
