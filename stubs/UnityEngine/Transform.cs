// Stand-in for UnityEngine.Transform: parent/children, local and world position, Find by path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            SetParentInternal(p);
            // Only position and rotation are kept here, while Unity also adjusts localScale so the
            // world scale stays the same.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (!gameObject._isAsset && wasActive != gameObject.activeInHierarchy)
            {
                Engine.OnActiveChanged(gameObject, !wasActive);
            }
        }

        internal void SetParentInternal(Transform p)
        {
            if (_parent != null)
            {
                _parent.Children.Remove(this);
            }
            _parent = p;
            if (p != null)
            {
                p.Children.Add(this);
            }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(Children).GetEnumerator();
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // Rotation is ignored here, while Unity's lossyScale takes the rotations in the
            // hierarchy into account.
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }
    }
}
