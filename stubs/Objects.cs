//Stand-in for the Unity engine, not the engine: objects and components that src/ calls, as ../shared/engine.md
//describes. No rendering, physics or sound: state that the host (Host.cs) plays and prints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; a destroyed one equals null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;

        public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            root.gameObject.kept = true;
        }

        /// <summary>
        /// Host.Instantiate returns a GameObject, so copying a component gives back the copy's
        /// GameObject in this stub. Unity instead returns the matching component of the copy.
        /// </summary>
        public static Object Instantiate(Object original) => Host.Instantiate(original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.Instantiate(original);
            copy.transform.SetPositionAndRotation(position, rotation);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Objects.SelectMany(g => g.components).OfType<T>().ToArray();
    }

    /// <summary>
    /// An object in a scene: a name, a tag and components, the first of them its Transform.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool kept;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        internal GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
        }

        internal bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This object and all below it, parents first.
        /// </summary>
        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            List<GameObject> wasActive = Tree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (Host.building == 0)
            {
                Host.Disable(wasActive.Where(g => !g.activeInHierarchy));
                Host.Awaken(Tree().Except(wasActive));
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An unknown tag just gives an empty array in this stub. Unity throws a UnityException for
        /// a tag that is not defined in the Tag Manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool changed = isEnabled != value;
                isEnabled = value;
                if (changed && awoken && gameObject.activeInHierarchy)
                {
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);

        /// <summary>
        /// GetMethod without binding flags finds only public methods, so naming a private coroutine
        /// here fails with a NullReferenceException. Unity also starts non-public methods by name.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) =>
            Host.StartCoroutine(this, (IEnumerator)GetType().GetMethod(methodName, Type.EmptyTypes).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this && c.methodName == methodName).ToList())
            {
                c.Stop();
            }
        }
    }

    /// <summary>
    /// Place and Euler rotation; children move with their parent (position only).
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 euler;
        private Vector3 worldPosition;
        private Transform parentTransform;

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 shift = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += shift;
                }
            }
        }

        public Quaternion rotation
        {
            get => new Quaternion(0, 0, 0, 1) { euler = euler };
            set => euler = value.euler;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void Rotate(Vector3 eulers)
        {
            Vector3 sum = euler + eulers;
            euler = new Vector3(Wrap(sum.x), Wrap(sum.y), Wrap(sum.z));
        }

        private static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal double resumeAt;
        internal Coroutine waiter;
        internal bool done;

        /// <summary>
        /// Runs the body up to its next yield; a finished one hands on to the coroutine waiting for it.
        /// </summary>
        internal void Step()
        {
            while (!done)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception ex)
                {
                    Host.Report(ex);
                    more = false;
                }
                if (!more)
                {
                    Stop();
                    waiter?.Step();
                    return;
                }
                wait = routine.Current;
                if (wait is Coroutine inner)
                {
                    if (inner.done)
                    {
                        continue;
                    }
                    inner.waiter = this;
                }
                if (wait is WaitForSeconds seconds)
                {
                    resumeAt = Host.time + seconds.seconds;
                }
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            Host.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public class Collider : Component
    {
        internal bool isTrigger;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Mass 1, no gravity: a force adds force x 0.02 s to the velocity, an impulse the force itself.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                velocity += mode == ForceMode.Impulse ? force : force * 0.02f;
            }
        }
    }

    public struct JointMotor
    {
        public float targetVelocity;
    }

    public class HingeJoint : Component
    {
        public JointMotor motor { get; set; }
        public bool useMotor { get; set; }
    }

    public class AudioSource : Behaviour
    {
        internal bool playing, playOnAwake;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }

        public void Play() => playing = true;

        public void Stop() => playing = false;

        private void OnEnable() => playing |= playOnAwake;
    }

    public class ParticleSystem : Component
    {
        internal bool playing;

        public void Play() => playing = true;
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Material : Object
    {
        internal Material(string name)
        {
            this.name = name;
        }

        public Vector2 mainTextureOffset { get; set; }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class Texture2D : Object
    {
        internal Texture2D(string name)
        {
            this.name = name;
        }
    }
}
