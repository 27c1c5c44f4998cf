// Stand-in for the Unity engine: the player loop that a host drives one frame at a time. Not an
// engine type; it is what the console host needs to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;
        public const float fixedStep = 0.02f;

        /// <summary>Builds level id; set by the host, called when a level load ends the scene.</summary>
        public static Action<int> buildLevel;
        public static bool quit;

        internal static List<GameObject> objects = new List<GameObject>();
        static List<GameObject> toDestroy = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        static int frameCount;
        internal static int levelToLoad = -1;

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (go.name == name && !go.destroyed) return go;
            return null;
        }

        /// <summary>Ends everything without a frame: a fresh engine for a new run or test.</summary>
        public static void Reset()
        {
            EndScene();
            Time.time = 0;
            Time.timeScale = 1;
            fixedTime = 0;
            levelToLoad = -1;
            quit = false;
            Input.mousePosition = Vector3.zero;
            Input.held = Input.down = Input.up = false;
        }

        /// <summary>One frame of 1/60 s game time times the time scale.</summary>
        public static void Frame()
        {
            // Every frame lasts exactly 1/60 s of unscaled time here, unlike Unity, where
            // deltaTime follows the real time between frames.
            float dt = frameTime * Time.timeScale;
            frameCount++;
            foreach (MonoBehaviour b in Scripts())
                if (!b.started && b.enabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Time.time += dt;
            Time.deltaTime = fixedStep;
            while (fixedTime + fixedStep <= Time.time + 1e-6f)
            {
                fixedTime += fixedStep;
                foreach (MonoBehaviour b in Scripts())
                    if (b.started && b.enabled) Call(b, "FixedUpdate");
            }
            Time.deltaTime = dt;
            // Only Update runs after the fixed steps; this stub never calls LateUpdate, which
            // Unity calls after every Update.
            foreach (MonoBehaviour b in Scripts())
                if (b.started && b.enabled) Call(b, "Update");
            foreach (GameObject go in objects.ToArray())
            {
                Animator animator = go.GetComponent<Animator>();
                if (animator != null && !go.destroyed && go.activeInHierarchy) animator.Advance();
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == null) coroutines.Remove(c);
                else if (c.resumeAt <= Time.time && c.frame != frameCount) Step(c);
            FlushDestroyed();
            if (levelToLoad >= 0)
            {
                int id = levelToLoad;
                levelToLoad = -1;
                EndScene();
                buildLevel?.Invoke(id);
            }
            Input.down = Input.up = false;
        }

        static void EndScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) toDestroy.Add(go);
            FlushDestroyed();
            objects.Clear();
            coroutines.Clear();
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b && b.awake) list.Add(b);
            return list;
        }

        internal static void DestroyLater(GameObject go)
        {
            if (!toDestroy.Contains(go)) toDestroy.Add(go);
        }

        static void FlushDestroyed()
        {
            while (toDestroy.Count > 0)
            {
                GameObject go = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyTree(go);
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            while (go.transform.childCount > 0)
            {
                GameObject child = go.transform.GetChild(0).gameObject;
                child.transform.Attach(null);
                DestroyTree(child);
            }
            go.transform.Attach(null);
            foreach (Component c in go.components)
                if (c is MonoBehaviour b && b.awake) Call(b, "OnDestroy");
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Calls a message method by name, private ones too. An exception is printed and the frame
        /// goes on, as in the engine.
        /// </summary>
        internal static void Call(MonoBehaviour target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                object result = method.Invoke(target, null);
                if (result is IEnumerator routine) StartCoroutine(target, routine);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        /// <summary>Runs the routine to its first yield now; the frame loop resumes it later.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // null waits for the next frame, WaitForSeconds for scaled time.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, a nested Coroutine included, waits one frame
            // here. Unity waits until that instruction completes.
            c.resumeAt = wait == null ? float.NegativeInfinity : Time.time + wait.seconds;
            c.frame = frameCount;
        }
    }
}
