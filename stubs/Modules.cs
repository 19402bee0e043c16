//Stand-in for the Unity engine's UI, scene, event and analytics modules, not the modules: the members that src/
//calls. Analytics is an analytics service stand-in: events wait in a queue and FlushEvents writes them to the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex)
        {
            // Here an index outside the build throws ArgumentException. A name that is not in the
            // build becomes -1 and throws too. Unity logs an error instead of throwing.
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.scenes.Count)
            {
                throw new ArgumentException("Scene " + sceneBuildIndex + " is not in the build");
            }
            Host.pendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName) => LoadScene(Host.scenes.FindIndex(s => s.name == sceneName));

        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene, name = Host.scenes[Host.activeScene].name };

        internal static void Forget() => sceneLoaded = null;

        internal static void Loaded()
        {
            foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    handler(GetActiveScene(), LoadSceneMode.Single);
                }
                catch (Exception ex)
                {
                    Host.Report(ex);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        internal static readonly List<string> queue = new List<string>();

        /// <summary>
        /// This returns nothing, whereas Unity's CustomEvent returns an AnalyticsResult. Events
        /// only wait in the queue until FlushEvents logs them.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            queue.Add(customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));

        public static void FlushEvents()
        {
            foreach (string sent in queue)
            {
                Debug.Log("Analytics event " + sent);
            }
            queue.Clear();
        }
    }
}
