// Stand-in for the engine's player loop. No Unity API mirrors it: the host (the example, a test)
// builds the scene objects in code, sets their fields as a scene would, then runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

        /// <summary>
        /// The key reads as pressed during the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            nextKeys.Add(key);
        }

        /// <summary>
        /// Runs one frame of the given seconds: Awake once for the components of active objects,
        /// Start once before their first Update, Update on the enabled ones, the due Invokes, then
        /// the pending Destroys. An exception thrown by a script is printed and the frame goes on.
        /// </summary>
        public static void Frame(float seconds)
        {
            Input.down.UnionWith(nextKeys);
            nextKeys.Clear();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> waking;
            while ((waking = Live().Where(b => !b.awoken).ToList()).Count > 0)
            {
                Run(waking, b => !b.awoken, b => { b.awoken = true; b.Call("Awake"); });
            }
            Run(Live().ToList(), b => b.enabled && !b.started, b => { b.started = true; b.Call("Start"); });
            Run(Live().ToList(), b => b.enabled && b.started, b => b.Call("Update"));
            Run(Live().ToList(), b => true, b => b.RunDueInvokes());

            foreach (Object obj in pendingDestroys.ToList())
            {
                Remove(obj);
            }
            pendingDestroys.Clear();
            Input.down.Clear();
        }

        /// <summary>
        /// Empties the scene, the prefs, the scene list and the clock, for a new run in the same
        /// process.
        /// </summary>
        public static void Reset()
        {
            Application.LoadLevel("");
            SceneRegistry.scenes.Clear();
            PlayerPrefs.DeleteAll();
            pendingDestroys.Clear();
            nextKeys.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Advertisement.isInitialized = false;
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return GameObject.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>());
        }

        private static void Run(List<MonoBehaviour> behaviours, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> step)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                // An earlier script of this frame may have hidden or removed this one.
                if (!b.destroyed && b.gameObject.activeInHierarchy && due(b))
                {
                    try
                    {
                        step(b);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }
            }
        }

        private static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--)
                {
                    Remove(go.transform.GetChild(i).gameObject);
                }
                go.transform.parent = null;
                GameObject.scene.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }
}
