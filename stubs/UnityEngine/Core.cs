// A stand-in for the Unity engine, not the engine: objects, components, transforms, messages,
// time, input, and the host's loop that Unity runs itself.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object => Host.Components<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag. Unity's SetActive also calls OnEnable or OnDisable on the object's
        /// scripts, which this stub never does.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name, private ones too, on every script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently here, whereas Unity, by default,
            // logs an error when nothing receives the message.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // As in Unity, the world pose stays when the parent changes.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform = value;
                SetPositionAndRotation(p, r);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, LeftShift, E, R, C, Escape, Mouse1 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();

        internal static void Feed(IEnumerable<KeyCode> keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);

        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        /// <summary>
        /// Keys give -1, 0 or 1 at once; Unity's keyboard axes ease toward those values over
        /// several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow),
            "Vertical" => Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow),
            _ => throw new ArgumentException("Input Axis " + axisName + " is not set up"),
        };

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    // Not Unity's: what the host calls to play the part that Unity plays.
    public static class Host
    {
        internal static IEnumerable<T> Components<T>() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        public static void NewScene()
        {
            GameObject.all.Clear();
            Physics.touching.Clear();
            Input.Feed(new KeyCode[0]);
            Input.Feed(new KeyCode[0]);
        }

        /// <summary>
        /// Physics steps exactly once per frame, after Start and before Update, so trigger messages
        /// arrive ahead of that frame's Update. Unity steps physics on its own fixed timestep, zero
        /// or more times a frame.
        /// </summary>
        public static void Frame(float deltaTime, IEnumerable<KeyCode> keys)
        {
            Time.deltaTime = deltaTime;
            Input.Feed(keys);
            Send(null);
            Physics.Step();
            Send("Update");
            Send("LateUpdate");
        }

        // A script that has not started gets Start first; Send(null) only starts them.
        static void Send(string message)
        {
            foreach (var behaviour in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                if (message != null)
                    behaviour.Call(message);
            }
        }
    }
}
