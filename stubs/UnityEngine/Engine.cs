// Engine stand-in's frame loop (host-side entry, not a Unity API): object registry, lifecycle
// messages, coroutines, Invoke and deferred Destroy, one fixed time step a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public readonly string Method;
            public double Due;
            public readonly float Repeat;

            public Invocation(string method, double due, float repeat)
            {
                Method = method;
                Due = due;
                Repeat = repeat;
            }
        }

        private class PendingDestroy
        {
            public Object Target;
            public double Due;
        }

        /// <summary>Seconds of simulated time a frame.</summary>
        public static float FrameTime = 0.05f;

        internal static bool CreatingAsset;
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// The project's Script Execution Order: scripts of a listed type start after (a higher
        /// value) or before (lower) the others of the frame; unlisted ones are 0.
        /// </summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();
        private static readonly List<PendingDestroy> _destroyQueue = new List<PendingDestroy>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<Action> EndOfFrame = new List<Action>();
        internal static Func<bool> PendingSceneLoad;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs frames until n have passed or the game quits.</summary>
        private static IEnumerable<MonoBehaviour> InExecutionOrder(MonoBehaviour[] list)
        {
            if (ExecutionOrder.Count == 0)
            {
                return list;
            }
            int order;
            return list.OrderBy(mb => ExecutionOrder.TryGetValue(mb.GetType(), out order) ? order : 0);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; ++i)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            // No FixedUpdate message is sent anywhere in this frame loop, whereas Unity's player
            // loop calls FixedUpdate on enabled behaviours.
            Time.Advance(FrameTime);
            if (PendingSceneLoad != null && PendingSceneLoad())
            {
                PendingSceneLoad = null;
            }
            MonoBehaviour[] list = _behaviours.ToArray();
            foreach (MonoBehaviour mb in InExecutionOrder(list))
            {
                if (mb._awoken && !mb._started && mb.isActiveAndEnabled && !mb._destroyed)
                {
                    mb._started = true;
                    Send(mb, "Start");
                }
            }
            // Update and LateUpdate go out in the order the behaviours were added, since
            // ExecutionOrder sorts only the Start pass; Unity applies the Script Execution Order
            // to these messages as well.
            ForEachEnabled(list, "Update");
            foreach (MonoBehaviour mb in list)
            {
                if (mb._destroyed || !mb.gameObject.activeInHierarchy)
                {
                    continue;
                }
                RunInvokes(mb);
                foreach (Coroutine co in mb._coroutines.ToArray())
                {
                    co.Resume(false);
                }
            }
            ForEachEnabled(list, "LateUpdate");
            foreach (MonoBehaviour mb in list)
            {
                if (!mb._destroyed && mb.gameObject.activeInHierarchy)
                {
                    foreach (Coroutine co in mb._coroutines.ToArray())
                    {
                        co.Resume(true);
                    }
                }
            }
            foreach (Action action in EndOfFrame.ToArray())
            {
                EndOfFrame.Remove(action);
                action();
            }
            foreach (PendingDestroy pd in _destroyQueue.ToArray())
            {
                if (pd.Due <= Time.timeAsDouble)
                {
                    _destroyQueue.Remove(pd);
                    pd.Target.DestroyNow();
                }
            }
        }

        private static void ForEachEnabled(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb._started && mb.isActiveAndEnabled && !mb._destroyed)
                {
                    Send(mb, message);
                }
            }
        }

        private static void RunInvokes(MonoBehaviour mb)
        {
            foreach (Invocation inv in mb._invokes.ToArray())
            {
                if (inv.Due > Time.timeAsDouble)
                {
                    continue;
                }
                if (inv.Repeat > 0f)
                {
                    inv.Due += inv.Repeat;
                }
                else
                {
                    mb._invokes.Remove(inv);
                }
                Send(mb, inv.Method);
            }
        }

        /// <summary>Calls a message method (any access level) if the behaviour's class has one.</summary>
        public static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (_methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && (m.GetParameters().Length == argCount || m.GetParameters().Length == 0))
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            _methods[key] = found;
            return found;
        }

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            _objects.Remove(go);
        }

        internal static List<GameObject> SceneObjects()
        {
            return _objects.FindAll(go => !go._destroyed);
        }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                return;
            }
            _behaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb._awoken)
            {
                mb._awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb._destroyed && mb.gameObject.activeInHierarchy)
            {
                Send(mb, "OnEnable");
            }
        }

        /// <summary>Brings a hierarchy built as an asset into the scene, waking it when active.</summary>
        internal static void Adopt(GameObject go)
        {
            Enlist(go);
            if (go.activeInHierarchy)
            {
                OnActiveChanged(go, true);
            }
        }

        private static void Enlist(GameObject go)
        {
            go._isAsset = false;
            Register(go);
            foreach (Component c in go.Components)
            {
                if (c is MonoBehaviour)
                {
                    _behaviours.Add((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.Children)
            {
                Enlist(child.gameObject);
            }
        }

        internal static void OnActiveChanged(GameObject go, bool nowActive)
        {
            if (go._destroyed)
            {
                return;
            }
            foreach (Component c in go.Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb._destroyed)
                {
                    continue;
                }
                if (nowActive)
                {
                    Wake(mb);
                }
                else if (mb._awoken)
                {
                    if (mb.enabled)
                    {
                        Send(mb, "OnDisable");
                    }
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    OnActiveChanged(child.gameObject, nowActive);
                }
            }
        }

        /// <summary>detach false leaves the component on its object until the caller detaches it, so
        /// that a whole object's components all get OnDestroy while their siblings are still there.</summary>
        internal static void DestroyComponent(Component c, bool wasActive, bool detach = true)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb._awoken)
                {
                    if (wasActive && mb.enabled)
                    {
                        Send(mb, "OnDisable");
                    }
                    Send(mb, "OnDestroy");
                }
                mb.StopAllCoroutines();
                _behaviours.Remove(mb);
            }
            if (detach)
            {
                c._destroyed = true;
                c.gameObject.Components.Remove(c);
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            PendingDestroy pd = new PendingDestroy();
            pd.Target = obj;
            pd.Due = Time.timeAsDouble + t;
            _destroyQueue.Add(pd);
        }

        /// <summary>Sends a message to every live behaviour (OnApplicationPause, OnApplicationQuit).</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (!mb._destroyed && mb._awoken)
                {
                    Send(mb, message, args);
                }
            }
        }

        /// <summary>
        /// Destroys every object, for a fresh start in the same process: as at quit, every object is
        /// disabled before any is destroyed, and the scene's objects go before the persistent ones.
        /// </summary>
        public static void Reset()
        {
            List<GameObject> roots = SceneObjects().FindAll(go => go.transform.parent == null && !go._dontDestroyOnLoad);
            roots.AddRange(SceneObjects().FindAll(go => go.transform.parent == null && go._dontDestroyOnLoad));
            foreach (GameObject go in roots)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in roots)
            {
                go.DestroyNow();
            }
            _destroyQueue.Clear();
            EndOfFrame.Clear();
            PendingSceneLoad = null;
            QuitRequested = false;
        }
    }
}
