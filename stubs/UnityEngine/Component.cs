// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: lifecycle messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject _gameObject;

        internal void Attach(GameObject go)
        {
            _gameObject = go;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public bool CompareTag(string value)
        {
            return _gameObject.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            _gameObject.GetComponentsInChildren<T>(results);
        }

        internal override void DestroyNow()
        {
            if (_destroyed)
            {
                return;
            }
            // Destroys the whole GameObject, where Unity refuses to destroy a Transform and logs
            // an error instead.
            if (this is Transform)
            {
                _gameObject.DestroyNow();
                return;
            }
            Engine.DestroyComponent(this, _gameObject.activeInHierarchy);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb._awoken && gameObject.activeInHierarchy && !_destroyed)
                {
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && gameObject != null && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> _invokes = new List<Engine.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            _coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                co.Stop();
            }
        }

        public void Invoke(string methodName, float time)
        {
            _invokes.Add(new Engine.Invocation(methodName, Time.time + time, -1f));
        }
    }
}
