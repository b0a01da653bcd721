// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. It is not the engine: the scene is a plain list of objects, and
// EngineHost runs their frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Takes effect at the end of the frame: a GameObject goes with its children, a component
        /// leaves its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                EngineHost.pendingDestroys.Add(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.scene.Where(go => go.activeInHierarchy))
            {
                T found = go.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// A scene copy named "...(Clone)". Templates from Resources are blank, so the copy takes
        /// the name and tag.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject template = original as GameObject ?? throw new ArgumentException("The Object you want to instantiate is null.");
            // Unity copies the original with all its components and children; this stub makes an
            // empty object that keeps only the name and the tag.
            return new GameObject(template.name + "(Clone)") { tag = template.tag };
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform(this);
            if (inScene)
            {
                scene.Add(this);
            }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a MonoBehaviour added to an active object at once; here Awake
            // waits for the next EngineHost.Frame.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            // This search includes inactive children; Unity's GetComponentInChildren without
            // includeInactive skips them.
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// Active objects only.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// Calls the named method, private ones too, on each MonoBehaviour of this object. The host
        /// delivers trigger and collision messages this way: there is no physics here.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                // When no script has the method, this stub does nothing, while Unity's default
                // SendMessage logs an error.
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<(string method, float due, float repeatRate)> invokes = new List<(string, float, float)>();

        /// <summary>
        /// Calls the method after time seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Time.time + time, repeatRate));
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal void RunDueInvokes()
        {
            foreach (var invoke in invokes.ToList())
            {
                if (invoke.due <= Time.time + 0.0001f)
                {
                    invokes.Remove(invoke);
                    if (invoke.repeatRate > 0)
                    {
                        invokes.Add((invoke.method, invoke.due + invoke.repeatRate, invoke.repeatRate));
                    }
                    Call(invoke.method);
                }
            }
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
        }
    }

    /// <summary>
    /// World position is the parent's world position plus localPosition. Rotation does not pass
    /// through the hierarchy: it is the object's own Euler angles, read back in 0..360.
    /// </summary>
    public sealed class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 angles;
        public Vector3 localPosition;

        internal Transform(GameObject owner)
        {
            gameObject = owner;
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 eulerAngles
        {
            get => localEulerAngles;
            set => localEulerAngles = value;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = angles };
            set => localEulerAngles = value.eulerAngles;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string childName)
        {
            return children.FirstOrDefault(child => child.gameObject.name == childName);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles = angles + new Vector3(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
            localEulerAngles = new Vector3(pitch, MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
        }

        private static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }
}
