// Stand-in for UnityEngine.Object: the base of engine objects; == null is true after Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        private static int _nextId = 1;
        private readonly int _instanceId = _nextId++;
        private string _name = string.Empty;
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return this == (other as Object);
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        internal virtual void DestroyNow()
        {
            _destroyed = true;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
            {
                obj.DestroyNow();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                // For an object that is not a root, its whole root is marked here; Unity instead
                // warns that DontDestroyOnLoad only works for root GameObjects.
                go.transform.root.gameObject._dontDestroyOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.Components)
                {
                    Behaviour b = c as Behaviour;
                    if (type.IsInstanceOfType(c) && (b == null || b.enabled))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone.Instantiate(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone.Instantiate(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone.Instantiate(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone.Instantiate(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone.Instantiate(original, parent, false, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return Clone.Instantiate(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Clone.Instantiate(original, parent, false, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone.Instantiate(original, null, false, position, rotation);
        }
    }
}
