// Engine stand-in's Instantiate: copies a hierarchy and its serialized fields, remapping references
// inside the copy, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Clone
    {
        /// <summary>Fields Unity serializes: public or [SerializeField], not static, const or [NonSerialized].</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly)
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        fields.Add(f);
                    }
                }
            }
            return fields;
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            if (original is ScriptableObject)
            {
                Object so = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, so, map);
                so.name = original.name + "(Clone)";
                return so;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (parent != null)
            {
                copy.transform.SetParentInternal(parent);
                // Keeps only the world position, where Unity's worldPositionStays also keeps world
                // rotation and scale.
                if (worldStays)
                {
                    copy.transform.position = source.transform.position;
                }
            }
            if (pos.HasValue)
            {
                copy.transform.position = pos.Value;
                copy.transform.rotation = rot.Value;
            }
            Engine.Adopt(copy);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            Transform st = source.transform;
            Transform ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(copy);
                copy.Components.Add(cc);
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled)
                {
                    ((Behaviour)cc).enabled = false;
                }
                map[c] = cc;
            }
            foreach (Transform child in st.Children)
            {
                CopyTree(child.gameObject, map).transform.SetParentInternal(ct);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), f.FieldType, map));
            }
        }

        private static object Remap(object value, Type type, Dictionary<object, object> map)
        {
            if (value == null || value is string || type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            // Unity does not serialize delegates, so its copy keeps the field's initial value;
            // here the handler is carried over to the copy.
            if (value is Delegate)
            {
                // A handler on an object of the copied tree is called on its copy.
                Delegate handler = (Delegate)value;
                object target;
                if (handler.Target != null && map.TryGetValue(handler.Target, out target))
                {
                    return Delegate.CreateDelegate(handler.GetType(), target, handler.Method);
                }
                return value;
            }
            if (value is Array)
            {
                Array src = (Array)value;
                Type elem = type.IsArray ? type.GetElementType() : value.GetType().GetElementType();
                Array dst = Array.CreateInstance(elem, src.Length);
                for (int i = 0; i < src.Length; ++i)
                {
                    dst.SetValue(Remap(src.GetValue(i), elem, map), i);
                }
                return dst;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                Type elem = value.GetType().GetGenericArguments()[0];
                IList dst = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    dst.Add(Remap(item, elem, map));
                }
                return dst;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            // Unity does not serialize other types, such as dictionaries, so its copy keeps the
            // field's initial value; here the copy shares the original's object.
            return value;
        }
    }
}
