//Stand-in for what the Unity editor, scene files, player loop, physics and input do (not the engine): scenes
//and resources are registered here, and frames played, as ../shared/engine.md describes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: scenes in build order, resources, the data folder, screen, input and contacts, and the frames.
    /// </summary>
    public static class Host
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<string> drawn = new List<string>();
        internal static int activeScene, building;
        internal static int? pendingScene;
        internal static double time;
        private static readonly Dictionary<Object, Func<GameObject>> prefabs = new Dictionary<Object, Func<GameObject>>();
        private static readonly List<GameObject> world = new List<GameObject>();
        private static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool detached;

        /// <summary>
        /// Every Debug.Log line and every exception of a script, in order.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Where log lines are printed as they come.
        /// </summary>
        public static TextWriter Out = Console.Out;

        /// <summary>
        /// What OnGUI drew in the last frame.
        /// </summary>
        public static IReadOnlyList<string> Drawn => drawn;

        /// <summary>
        /// The objects active in the hierarchy, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> Objects => world.Where(g => g.activeInHierarchy);

        public static string DataFolder
        {
            set
            {
                Directory.CreateDirectory(value);
                Application.persistentDataPath = value;
            }
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void AddResource(string path, Object resource) => resources[path] = resource;

        /// <summary>
        /// Registers a prefab: its builder makes the template now and every live copy that Instantiate asks for.
        /// </summary>
        public static void AddPrefab(string path, Func<GameObject> build)
        {
            detached = true;
            GameObject template = build();
            detached = false;
            resources[path] = template;
            prefabs[template] = build;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>
        /// Makes an object of the scene or prefab being built.
        /// </summary>
        public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default, bool active = true)
        {
            GameObject made = new GameObject(name) { tag = tag, activeSelf = active };
            made.transform.position = position;
            made.transform.SetParent(parent?.transform);
            if (!detached)
            {
                world.Add(made);
            }
            return made;
        }

        /// <summary>
        /// Adds a component; as the engine's serialiser does, a null field of a serializable class of the game gets an instance.
        /// </summary>
        public static T Add<T>(GameObject gameObject, bool enabled = true) where T : Component, new()
        {
            T component = new T { gameObject = gameObject, name = gameObject.name };
            if (component is Behaviour behaviour)
            {
                behaviour.isEnabled = enabled;
            }
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(component) == null && field.FieldType.IsClass && field.FieldType.Assembly == typeof(T).Assembly &&
                    field.FieldType.IsDefined(typeof(SerializableAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            gameObject.components.Add(component);
            return component;
        }

        /// <summary>
        /// Loads scene 0.
        /// </summary>
        public static void Start() => LoadNow(0);

        /// <summary>
        /// Plays frames of 0.02 s for that many seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            // Every frame here lasts 0.02 s and runs FixedUpdate exactly once. In Unity, frame
            // time varies and FixedUpdate can run any number of times per frame. For example,
            // "wait 1" gives Math.Round(50) = 50 frames.
            for (int frames = (int)Math.Round(seconds / 0.02); frames > 0; frames--)
            {
                Frame();
            }
        }

        /// <summary>
        /// Contacts come only from Touch and Leave, not from overlapping colliders as in Unity's
        /// physics. Unlike Unity, neither object needs a Rigidbody for the messages to be sent.
        /// </summary>
        public static void Touch(GameObject a, GameObject b)
        {
            contacts.Add((a, b));
            Contact(a, b, "Enter");
        }

        public static void Leave(GameObject a, GameObject b)
        {
            if (contacts.RemoveAll(c => c.a == a && c.b == b || c.a == b && c.b == a) > 0)
            {
                Contact(a, b, "Exit");
            }
        }

        /// <summary>
        /// Forgets every object, scene, resource, setting and message, for the next test.
        /// </summary>
        public static void Forget()
        {
            foreach (GameObject g in world)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            world.Clear();
            scenes.Clear();
            resources.Clear();
            prefabs.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            contacts.Clear();
            drawn.Clear();
            Log.Clear();
            Input.axes.Clear();
            SetScreen(1920, 1080);
            Time.timeScale = 1;
            GUI.color = new Color(1, 1, 1);
            PlayerPrefs.Forget();
            UnityEngine.Analytics.Analytics.queue.Clear();
            SceneManager.Forget();
            activeScene = building = 0;
            pendingScene = null;
            time = 0;
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            Out?.WriteLine(line);
        }

        internal static void Report(Exception ex) => Write(ex.GetType().Name + ": " + ex.Message);

        internal static GameObject Instantiate(Object original)
        {
            // Only objects registered through AddPrefab can be copied; any other original throws
            // KeyNotFoundException. Unity's Instantiate copies any object.
            GameObject copy = Build(prefabs[original]);
            copy.name += "(Clone)";
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine started = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(started);
            started.Step();
            return started;
        }

        /// <summary>
        /// Calls a message method by name, private ones too; an exception is logged and play goes on.
        /// </summary>
        internal static void Send(Component target, string message, object argument = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException ex)
            {
                Report(ex.InnerException);
            }
        }

        /// <summary>
        /// Awake (once) and OnEnable for the behaviours of the objects that are active.
        /// </summary>
        internal static void Awaken(IEnumerable<GameObject> objects)
        {
            foreach (GameObject g in objects.ToList())
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    if (!b.awoken && g.activeInHierarchy)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.awoken && b.isEnabled && g.activeInHierarchy)
                    {
                        Send(b, "OnEnable");
                    }
                }
            }
        }

        internal static void Disable(IEnumerable<GameObject> objects)
        {
            foreach (Behaviour b in objects.ToList().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.awoken && b.isEnabled).ToList())
            {
                Send(b, "OnDisable");
            }
        }

        private static GameObject Build(Func<GameObject> build)
        {
            int first = world.Count;
            building++;
            GameObject root;
            try
            {
                root = build();
            }
            finally
            {
                building--;
            }
            Awaken(world.Skip(first));
            return root;
        }

        private static void LoadNow(int index)
        {
            pendingScene = null;
            foreach (GameObject root in world.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                DestroyNow(root);
            }
            activeScene = index;
            Build(() =>
            {
                scenes[index].build();
                return null;
            });
            SceneManager.Loaded();
        }

        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject g)
            {
                // Destroyed behaviours receive only OnDisable. Unity would also send OnDestroy to
                // each behaviour that had been awoken.
                Disable(g.Tree().Where(t => t.activeInHierarchy));
                foreach (GameObject t in g.Tree().ToList())
                {
                    t.destroyed = true;
                    t.components.ForEach(c => c.destroyed = true);
                    world.Remove(t);
                }
                g.transform.SetParent(null);
            }
            else
            {
                target.destroyed = true;
                ((Component)target).gameObject.components.Remove((Component)target);
            }
        }

        /// <summary>
        /// One frame in the engine's order.
        /// </summary>
        private static void Frame()
        {
            time += Time.deltaTime;
            Each(b => !b.started, b =>
            {
                b.started = true;
                Send(b, "Start");
            });
            Each(b => b.started, b => Send(b, "FixedUpdate"));
            // A body only moves by its velocity times the frame time. Unlike Unity's physics,
            // there is no gravity, drag or collision response.
            foreach (Rigidbody body in Objects.SelectMany(g => g.components).OfType<Rigidbody>().Where(r => !r.isKinematic).ToList())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            contacts.RemoveAll(c => !c.a.activeInHierarchy || !c.b.activeInHierarchy);
            foreach ((GameObject a, GameObject b) in contacts.ToList())
            {
                Contact(a, b, "Stay");
            }
            Each(b => b.started, b => Send(b, "Update"));
            Resume(false);
            drawn.Clear();
            GUI.color = new Color(1, 1, 1);
            // OnGUI is called once per frame here. Unity calls it once for each GUI event, which
            // can be several times per frame.
            Each(b => b.started, b => Send(b, "OnGUI"));
            Resume(true);
            foreach (Object target in destroyQueue.ToList())
            {
                DestroyNow(target);
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                LoadNow(pendingScene.Value);
            }
        }

        private static void Each(Func<Behaviour, bool> when, Action<Behaviour> act)
        {
            foreach (Behaviour b in Objects.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.awoken).ToList())
            {
                if (b.isEnabled && b.gameObject.activeInHierarchy && when(b))
                {
                    act(b);
                }
            }
        }

        /// <summary>
        /// Resumes the coroutines whose wait is over; those of destroyed or inactive objects end.
        /// </summary>
        private static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done)
                {
                    continue;
                }
                if (!c.owner.gameObject.activeInHierarchy)
                {
                    c.Stop();
                }
                else if (endOfFrame ? c.wait is WaitForEndOfFrame : c.wait == null || c.wait is WaitForSeconds && time >= c.resumeAt - 1e-6)
                {
                    c.Step();
                }
            }
        }

        /// <summary>
        /// Trigger messages if either collider is a trigger, else collision messages, to both objects.
        /// </summary>
        private static void Contact(GameObject a, GameObject b, string phase)
        {
            Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
            bool trigger = colliderA.isTrigger || colliderB.isTrigger;
            Message(a, colliderB, trigger, phase);
            Message(b, colliderA, trigger, phase);
        }

        private static void Message(GameObject self, Collider other, bool trigger, string phase)
        {
            object argument = trigger ? other : new Collision
            {
                collider = other,
                contacts = new[] { new ContactPoint { normal = (self.transform.position - other.transform.position).normalized } }
            };
            foreach (Behaviour b in self.components.OfType<Behaviour>().ToList())
            {
                Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase, argument);
            }
        }
    }
}
