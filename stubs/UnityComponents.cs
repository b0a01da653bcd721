// Stand-in for the Unity engine's built-in components and UI (UnityEngine.UI). They hold their
// values; there is no physics, sound, animation or rendering here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>
    /// The host makes one to deliver OnCollisionEnter and OnCollisionExit.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class ConstantForce : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        private readonly Material[] ownMaterials = { new Material() };

        /// <summary>
        /// The renderer's own instances: changing them leaves other materials alone.
        /// </summary>
        public Material[] materials => ownMaterials;
        public Material material => ownMaterials[0];
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0, 1);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
