// Stand-in for the part of the Unity engine that runs the scripts: the one in-memory scene, the
// frame (Awake, OnEnable, Start, FixedUpdate, Update, Invoke, Destroy, level loads) and the
// scene builders that Application.LoadLevel uses. Unity has no class of this name: the host
// that plays Unity's part (the example, the tests) registers the scenes and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class World
    {
        /// <summary>The builder of each scene, by the name that Application.LoadLevel takes.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Set by Application.Quit: the host ends.</summary>
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static string levelToLoad;

        /// <summary>The objects of the scene with no parent, in the order they were made.</summary>
        public static GameObject[] Roots
        {
            get { return objects.Where(o => o.transform.parent == null).ToArray(); }
        }

        /// <summary>Takes an object and its children out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject original)
        {
            objects.RemoveAll(original.Subtree().Contains);
            return original;
        }

        /// <summary>
        /// One frame: a pending level load, then Awake, OnEnable and Start for new scripts,
        /// FixedUpdate and Update, the Invokes that are due, and the Destroys of the frame.
        /// </summary>
        public static void Frame()
        {
            Time.Tick();
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList().ForEach(Remove);
                Application.loadedLevelName = level;
                Scenes[level]();
            }
            Live().ForEach(Wake);
            foreach (Behaviour behaviour in Live().Where(b => b.awoken && !b.started && b.enabled && !toDestroy.Contains(b.gameObject)))
            {
                behaviour.started = true;
                Send(behaviour, "Start", new object[0]);
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (Behaviour behaviour in Live().Where(b => b.started && b.enabled))
                {
                    Send(behaviour, message, new object[0]);
                }
            }
            foreach (var call in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (!call.target.destroyed)
                {
                    Send(call.target, call.method, new object[0]);
                }
            }
            toDestroy.ToList().ForEach(Remove);
            toDestroy.Clear();
        }

        /// <summary>Empties the scene, as a new run of the program starts.</summary>
        public static void Reset()
        {
            Roots.ToList().ForEach(Remove);
            invokes.Clear();
            toDestroy.Clear();
            levelToLoad = null;
            QuitRequested = false;
        }

        /// <summary>
        /// Calls the script's method of that name, public or not, when it has one; the arguments
        /// left out take the parameters' defaults.
        /// </summary>
        internal static void Send(Behaviour target, string methodName, object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length >= args.Length && m.GetParameters().Skip(args.Length).All(p => p.IsOptional));
                if (method != null)
                {
                    try
                    {
                        method.Invoke(target, args.Concat(method.GetParameters().Skip(args.Length).Select(p => p.DefaultValue)).ToArray());
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        internal static void Wake(Behaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake", new object[0]);
            }
            if (behaviour.enabled && !behaviour.enableSent && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enableSent = true;
                Send(behaviour, "OnEnable", new object[0]);
            }
        }

        internal static void Disable(Behaviour behaviour)
        {
            if (behaviour.enableSent)
            {
                behaviour.enableSent = false;
                Send(behaviour, "OnDisable", new object[0]);
            }
        }

        static List<Behaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();
        }

        static void Remove(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            gameObject.transform.SetParent(null);
            foreach (GameObject o in gameObject.Subtree())
            {
                o.components.OfType<Behaviour>().ToList().ForEach(Disable);
                o.components.ForEach(c => c.destroyed = true);
                o.destroyed = true;
                objects.Remove(o);
            }
        }
    }
}
