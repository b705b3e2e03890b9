// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, components, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool _dontDestroyOnLoad;
        internal bool _isAsset;
        private bool _activeSelf = true;
        private Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Engine.CreatingAsset)
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            tag = "Untagged";
            _isAsset = isAsset;
            _transform = new Transform();
            _transform.Attach(this);
            Components.Add(_transform);
            if (!isAsset)
            {
                Engine.Register(this);
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted as a tag here; Unity throws a UnityException when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; }

        /// <summary>
        /// Any int is stored as the layer here; Unity accepts only 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || !_activeSelf)
                {
                    return false;
                }
                Transform parent = _transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (!_isAsset && wasActive != activeInHierarchy)
            {
                Engine.OnActiveChanged(this, !wasActive);
            }
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, new object[0]);
        }

        /// <summary>As SendMessage(methodName), passing the value (NGUI's OnPress gets whether it is pressed).</summary>
        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, new object[] { value });
        }

        /// <summary>
        /// A message with no matching method does nothing here; Unity's SendMessage logs an error
        /// for a message with no receiver by default.
        /// </summary>
        private void SendMessage(string methodName, object[] args)
        {
            if (_destroyed || !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb._destroyed)
                {
                    Engine.Send(mb, methodName, args);
                }
            }
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            Components.Add(c);
            if (!_isAsset)
            {
                Engine.OnComponentAdded(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in Components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in Components)
            {
                if (c is T && !c._destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        /// <summary>Fills the list (cleared first) with the components of the active hierarchy.</summary>
        public void GetComponentsInChildren<T>(List<T> results)
        {
            results.Clear();
            Collect(this, false, results);
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.Components)
            {
                if (c is T && !c._destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.transform.Children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (name.Contains("/"))
                {
                    // Any active object at the path, also where a sibling before it has the same name.
                    string path = name.StartsWith("/") ? name.Substring(1) : name;
                    if (IsAtPath(go.transform, path))
                    {
                        return go;
                    }
                }
                else if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        private static bool IsAtPath(Transform t, string path)
        {
            for (; t != null; t = t.parent)
            {
                if (t.parent == null)
                {
                    return path == t.gameObject.name;
                }
                string tail = "/" + t.gameObject.name;
                if (!path.EndsWith(tail))
                {
                    return false;
                }
                path = path.Substring(0, path.Length - tail.Length);
            }
            return false;
        }

        /// <summary>
        /// An undefined tag just gives null here; Unity throws a UnityException when the tag is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy && go.CompareTag(tag))
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        internal override void DestroyNow()
        {
            if (_destroyed)
            {
                return;
            }
            foreach (Transform child in new List<Transform>(_transform.Children))
            {
                child.gameObject.DestroyNow();
            }
            bool wasActive = activeInHierarchy;
            List<Component> components = new List<Component>(Components);
            foreach (Component c in components)
            {
                Engine.DestroyComponent(c, wasActive, false);
            }
            foreach (Component c in components)
            {
                c._destroyed = true;
                Components.Remove(c);
            }
            _destroyed = true;
            _transform.SetParentInternal(null);
            Engine.Unregister(this);
        }
    }
}
