// Stand-in for the Unity engine, which is not on these machines: the scene objects, with only the
// members that the game calls. No rendering, physics or player loop; the host runs the frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : System.Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// This only stores the flag. Unity also runs OnEnable or OnDisable, and a first Awake, on
        /// the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Keeps world positions only: a child does not move with its parent.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public void SetParent(Transform value)
        {
            parent = value;
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = new Quaternion { eulerAngles = rotation.eulerAngles + eulers };
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; private set; }
        public float orthographicSize { get; set; }

        public Camera()
        {
            // Each new camera becomes main here, whereas Unity returns the first enabled camera
            // tagged MainCamera.
            main = this;
        }

        /// <summary>
        /// Orthographic: pixel 0,0 is the bottom-left corner and Screen.height pixels span twice
        /// orthographicSize, around the camera's position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (point.x - Screen.width / 2f) * unit, at.y + (point.y - Screen.height / 2f) * unit, at.z + point.z);
        }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            // A trigger stays true here; Unity clears it once a transition consumes it.
            parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // This plays nothing and stays true; in Unity, isPlaying turns false when the clip
            // ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
        public Color color { get; set; }
    }
}
