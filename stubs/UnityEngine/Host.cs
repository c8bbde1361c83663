// Not Unity's API: what the host (the example, the tests) needs to play Unity's part in this plain stand-in.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> fresh = new List<Component>();
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();
        private static float time;

        /// <summary>
        /// True once Application.Quit was called
        /// </summary>
        public static bool QuitCalled { get; internal set; }

        /// <summary>
        /// True while a coroutine is still waiting
        /// </summary>
        public static bool IsWaiting => routines.Count > 0;

        /// <summary>
        /// Runs one frame: Awake then Start on the new components, Update on the active ones, then the coroutines that are due
        /// </summary>
        public static void Frame()
        {
            keysUp = keysReleased;
            keysReleased = new HashSet<KeyCode>();

            Component[] started = fresh.ToArray();
            fresh.Clear();
            foreach (Component component in started) { Call(component, "Awake"); }
            foreach (Component component in started) { Call(component, "Start"); }
            live.AddRange(started);

            foreach (Component component in live.ToArray())
            {
                if (live.Contains(component) && component.gameObject.activeSelf) { Call(component, "Update"); }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && time >= routine.resumeAt) { Step(routine); }
            }
            time += 1f / 60f;
        }

        /// <summary>
        /// The key counts as released during the next frame
        /// </summary>
        public static void ReleaseKey(KeyCode key) { keysReleased.Add(key); }

        /// <summary>
        /// Clears the scene, the game time and the host's records
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            fresh.Clear();
            live.Clear();
            routines.Clear();
            keysReleased.Clear();
            time = 0;
            QuitCalled = false;
            SceneManager.active = new Scene();
        }

        internal static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) { routines.Remove(routine); }
            else if (routine.steps.Current is WaitForSeconds wait) { routine.resumeAt = time + wait.seconds; }
        }

        //Unity calls these methods by name, private or not
        private static void Call(Component component, string method)
        {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes)?.Invoke(component, null);
        }
    }
}
