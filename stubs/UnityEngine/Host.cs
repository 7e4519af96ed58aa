// The Unity player's own part, which no script calls: the build's scene list, running a frame
// (Start, Update, coroutines, scene loads) and, for tests, unloading everything.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> BuildScenes = new List<string>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

        public static void RunFrame(float unscaledDeltaTime)
        {
            Time.unscaledDeltaTime = unscaledDeltaTime;
            var behaviours = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            behaviours.ForEach(b => b.Call("Update"));
            coroutines.RemoveAll(c => !Step(c.Key, c.Value));
            loads.RemoveAll(load => load.Step());
        }

        public static void Reset()
        {
            GameObject.live.ToList().ForEach(o => o.Destroy());
            coroutines.Clear();
            loads.Clear();
            BuildScenes.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevelName = "";
        }

        // A coroutine runs to its first yield at once, then one step a frame.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(owner, routine))
            {
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
        }

        private static bool Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                // The yielded value is never read, so every yield, even a wait in seconds, resumes
                // next frame; Unity honours such waits and also stops a coroutine when its object
                // is deactivated, which this does not.
                return owner != null && routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        // The new scene replaces every object but those kept with DontDestroyOnLoad.
        internal static void ActivateScene(string name)
        {
            foreach (GameObject o in GameObject.live.ToList())
            {
                Transform root = o.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.keepOnLoad)
                {
                    o.Destroy();
                }
            }
            Application.loadedLevelName = name;
        }
    }
}
