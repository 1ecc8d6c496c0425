// Stand-in for the Unity engine: the frame loop, time, input and the log. Host holds the few calls
// that the example makes in Unity's place: make a prefab, set the mouse, run frames, and build the
// scene that LoadScene names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// One frame is 0.02 s, with one physics step per frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// Writes to standard error, which is the game's log.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Input
    {
        internal static bool s_bDown, s_bUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_bDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_bUp;
        }
    }

    public static class Host
    {
        internal static readonly List<GameObject> s_aScene = new List<GameObject>();
        internal static int s_iFrame;
        private static readonly List<GameObject> s_aDestroyed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_dictMessages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Called with the scene's name by SceneManager.LoadScene, once the old scene is gone.
        /// </summary>
        public static Action<string> SceneBuilder;

        /// <summary>
        /// A GameObject kept out of the scene: it never ticks and nothing finds it.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, true);
        }

        /// <summary>
        /// Puts the mouse at a screen point; the button's press and release hold for the next frame.
        /// </summary>
        public static void SetMouse(Vector3 screenPosition, bool bPressed, bool bReleased)
        {
            Input.mousePosition = screenPosition;
            Input.s_bDown = bPressed;
            Input.s_bUp = bReleased;
        }

        public static void RunFrames(int iFrames)
        {
            for (int i = 0; i < iFrames; i++)
                RunFrame();
        }

        private static void RunFrame()
        {
            s_iFrame++;
            foreach (Component rComponent in Live().Where(c => !c.m_bStarted && c.m_iBornFrame < s_iFrame))
            {
                rComponent.m_bStarted = true;
                Send(rComponent, "Start");
            }
            SendToStarted("FixedUpdate");
            foreach (Rigidbody2D rBody in Live().OfType<Rigidbody2D>())
                rBody.transform.position += (Vector3)(rBody.velocity * Time.deltaTime);
            SendToStarted("Update");
            SendToStarted("LateUpdate");

            List<GameObject> aDestroyed = s_aDestroyed.ToList();
            s_aDestroyed.Clear();
            aDestroyed.ForEach(DestroyNow);
            Input.s_bDown = Input.s_bUp = false;
        }

        /// <summary>
        /// The components of the scene's active objects, in the order they were made.
        /// </summary>
        internal static List<Component> Live()
        {
            return s_aScene.Where(o => o.activeInHierarchy).SelectMany(o => o.m_aComponents).ToList();
        }

        private static void SendToStarted(string strMessage)
        {
            foreach (Component rComponent in Live().Where(c => c.m_bStarted))
                Send(rComponent, strMessage);
        }

        /// <summary>
        /// Calls the message on the most derived class that declares it, private or not. An
        /// exception is logged as an error and the frame goes on.
        /// </summary>
        internal static void Send(Component rComponent, string strMessage)
        {
            var key = (rComponent.GetType(), strMessage);
            if (!s_dictMessages.TryGetValue(key, out MethodInfo rMethod))
            {
                for (Type t = key.Item1; rMethod == null && t != typeof(Component); t = t.BaseType)
                    rMethod = t.GetMethod(strMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_dictMessages[key] = rMethod;
            }
            try
            {
                rMethod?.Invoke(rComponent, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Destroy(Object rObject)
        {
            if (rObject is GameObject rGameObject && rGameObject.m_bPrefab)
                Debug.LogError("A prefab is not in the scene and cannot be destroyed: Destroy refused.");
            else if (rObject)
                s_aDestroyed.Add((GameObject)rObject);
        }

        /// <summary>
        /// OnDestroy runs, the children go too, and from then on the object equals null.
        /// </summary>
        private static void DestroyNow(GameObject rGameObject)
        {
            if (!rGameObject)
                return;
            foreach (GameObject rChild in s_aScene.Where(o => o.transform.parent?.gameObject == rGameObject).ToList())
                DestroyNow(rChild);
            foreach (Component rComponent in rGameObject.m_aComponents)
                Send(rComponent, "OnDestroy");
            rGameObject.m_bDestroyed = true;
            s_aScene.Remove(rGameObject);
        }

        internal static void LoadScene(string strScene)
        {
            List<GameObject> aOld = s_aScene.ToList();
            s_aScene.Clear();
            s_aDestroyed.Clear();
            aOld.ForEach(o => o.m_bDestroyed = true);
            foreach (Component rComponent in aOld.SelectMany(o => o.m_aComponents))
                Send(rComponent, "OnDestroy");
            SceneBuilder?.Invoke(strScene);
        }
    }
}
