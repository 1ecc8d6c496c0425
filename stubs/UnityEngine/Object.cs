// Stand-in for the Unity engine: the objects of a scene. A destroyed object equals null and
// converts to false; Instantiate clones a GameObject with a member-wise copy of its components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;

        public virtual string name { get; set; }

        internal virtual bool IsAlive => !m_bDestroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is null)
                throw new ArgumentException("Instantiate was handed no object to copy.");
            if (original is GameObject rObject)
                return (T)(Object)rObject.Clone();
            GameObject rOwner = ((Component)(Object)original).gameObject;
            return (T)(Object)rOwner.Clone().m_aComponents[rOwner.m_aComponents.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T rClone = Instantiate(original);
            Transform rTransform = rClone is GameObject rObject ? rObject.transform : ((Component)(Object)rClone).transform;
            rTransform.position = position;
            rTransform.rotation = rotation;
            return rClone;
        }

        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Live().OfType<T>().ToArray();
        }

        public static bool operator ==(Object x, Object y)
        {
            return IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        private static bool IsNull(Object obj)
        {
            return obj is null || !obj.IsAlive;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_aComponents = new List<Component>();
        internal readonly bool m_bPrefab;
        private bool m_bActive = true;

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeInHierarchy => m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool bPrefab)
        {
            this.name = name;
            transform = new Transform(this);
            m_bPrefab = bPrefab;
            if (!bPrefab)
                Host.s_aScene.Add(this);
        }

        public void SetActive(bool value)
        {
            m_bActive = value;
        }

        public T AddComponent<T>() where T : Component
        {
            T rComponent = Activator.CreateInstance<T>();
            Attach(rComponent);
            if (!m_bPrefab)
                Host.Send(rComponent, "Awake");
            return rComponent;
        }

        public T GetComponent<T>()
        {
            return m_aComponents.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return m_aComponents.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return m_aComponents.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return Host.s_aScene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.s_aScene.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        private void Attach(Component rComponent)
        {
            rComponent.gameObject = this;
            rComponent.m_iBornFrame = Host.s_iFrame;
            m_aComponents.Add(rComponent);
        }

        internal GameObject Clone()
        {
            var rClone = new GameObject(name + "(Clone)") { tag = tag, m_bActive = m_bActive };
            rClone.transform.position = transform.position;
            rClone.transform.localEulerAngles = transform.localEulerAngles;
            rClone.transform.localScale = transform.localScale;
            foreach (Component rComponent in m_aComponents)
                rClone.Attach(rComponent.Clone());
            foreach (Component rComponent in rClone.m_aComponents)
                Host.Send(rComponent, "Awake");
            return rClone;
        }
    }

    public class Component : Object
    {
        internal int m_iBornFrame;
        internal bool m_bStarted;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool IsAlive => base.IsAlive && gameObject.IsAlive;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            var rClone = (Component)MemberwiseClone();
            rClone.m_bStarted = false;
            return rClone;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// Position, rotation and scale of a GameObject. A child keeps its offset from its parent, so
    /// its position follows the parent's.
    /// </summary>
    public class Transform
    {
        private Transform m_rParent;

        public GameObject gameObject { get; }
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1.0f, 1.0f, 1.0f);

        internal Transform(GameObject rObject)
        {
            gameObject = rObject;
        }

        public Vector3 position
        {
            get => m_rParent == null ? localPosition : m_rParent.position + localPosition;
            set => localPosition = m_rParent == null ? value : value - m_rParent.position;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z);
            set => localEulerAngles = value.eulerAngles;
        }

        public Transform parent
        {
            get => m_rParent;
            set => SetParent(value);
        }

        public void SetParent(Transform rParent)
        {
            Vector3 v3World = position;
            m_rParent = rParent;
            position = v3World;
        }
    }
}
