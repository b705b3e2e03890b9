// Stand-in for UnityEngine.Resources: TextAssets and ScriptableObjects (JSON) from the Resources
// folder beside the game; a prefab or texture with no file is a blank placeholder (the missing art).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The folder Load reads; by default the Resources folder copied beside the game.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>How many blank entries a placeholder's list or array field holds.</summary>
        public static int PlaceholderListCount = 3;

        /// <summary>
        /// Components a placeholder prefab carries before its script, by prefab name: the host's
        /// word for what the missing prefab holds (such as a panel's OpenClosePanel).
        /// </summary>
        public static readonly Dictionary<string, Type[]> PrefabComponents = new Dictionary<string, Type[]>();

        /// <summary>
        /// The host's hands for a placeholder prefab that holds more than blank fields (a panel's
        /// sub-panels and list rows), by prefab name: each is called on the new placeholder.
        /// </summary>
        public static readonly Dictionary<string, Action<GameObject>> PrefabBuilders = new Dictionary<string, Action<GameObject>>();

        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            Object asset;
            if (_cache.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            asset = LoadUncached(path, type);
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                _cache[key] = asset;
            }
            return asset;
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest();
            // The asset is loaded at once, so the request is already done when returned, unlike
            // Unity, where LoadAsync finishes on a later frame.
            request.asset = Load(path, type);
            return request;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing in this stub, unlike Unity, which frees assets no longer referenced.
            return new AsyncOperation();
        }

        private static string FindFile(string path, params string[] extensions)
        {
            foreach (string ext in extensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }

        private static Object LoadUncached(string path, Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string json = FindFile(path, ".json");
                return json == null ? null : FromJson(File.ReadAllText(json), type);
            }
            string file = FindFile(path, ".txt", ".json", ".bytes");
            if (type.IsAssignableFrom(typeof(TextAsset)) && file != null)
            {
                return new TextAsset(File.ReadAllBytes(file));
            }
            if (typeof(Texture).IsAssignableFrom(type))
            {
                // A texture that has no file is a blank one (the missing art), named as its asset.
                Texture2D texture = new Texture2D(0, 0);
                texture.name = Path.GetFileName(path);
                return texture;
            }
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // A prefab or component comes back as a blank placeholder here without any file
                // being read, unlike Unity, where Load returns null for a path with no asset.
                GameObject prefab = Placeholder(Path.GetFileName(path));
                return type == typeof(Object) || type == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(type);
            }
            return null;
        }

        /// <summary>A ScriptableObject from JSON of its serialized fields; OnAfterDeserialize called after.</summary>
        public static ScriptableObject FromJson(string json, Type type)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.ContractResolver = new FieldResolver();
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            JsonConvert.PopulateObject(json, so, settings);
            ISerializationCallbackReceiver receiver = so as ISerializationCallbackReceiver;
            if (receiver != null)
            {
                receiver.OnAfterDeserialize();
            }
            return so;
        }

        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Clone.SerializedFields(objectType).ConvertAll(f => (MemberInfo)f);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                // A list or array field that the JSON leaves out is empty, not null, as Unity's serializer has it.
                List<FieldInfo> lists = Clone.SerializedFields(objectType).FindAll(f => f.FieldType.IsArray
                    || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>));
                contract.OnDeserializedCallbacks.Add((o, c) =>
                {
                    foreach (FieldInfo f in lists)
                    {
                        if (f.GetValue(o) == null)
                        {
                            f.SetValue(o, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
                        }
                    }
                });
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType) && !typeof(ScriptableObject).IsAssignableFrom(objectType))
                {
                    contract.OnDeserializedCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }
        }

        /// <summary>
        /// A blank prefab: a GameObject named after the asset, carrying the game's MonoBehaviour of
        /// that name if it has one (and the components it requires), whose component and
        /// GameObject fields hold blank children.
        /// </summary>
        public static GameObject Placeholder(string name)
        {
            bool wasAsset = Engine.CreatingAsset;
            Engine.CreatingAsset = true;
            try
            {
                GameObject go = new GameObject(name);
                Type type = FindBehaviour(name);
                Type[] carried;
                if (PrefabComponents.TryGetValue(name, out carried))
                {
                    foreach (Type t in carried)
                    {
                        go.AddComponent(t);
                    }
                }
                if (type != null)
                {
                    go.AddComponent(type);
                    foreach (Component c in go.Components.ToArray())
                    {
                        Fill(c, 0);
                    }
                }
                Action<GameObject> build;
                if (PrefabBuilders.TryGetValue(name, out build))
                {
                    build(go);
                }
                return go;
            }
            finally
            {
                Engine.CreatingAsset = wasAsset;
            }
        }

        /// <summary>
        /// Adds a component to a placeholder's object with its fields filled as a placeholder's are:
        /// for the host's PrefabBuilders, where the missing prefab holds more than its fields say.
        /// </summary>
        public static Component Carry(GameObject go, Type type)
        {
            Component c = go.AddComponent(type);
            Fill(c, 0);
            return c;
        }

        private static readonly Dictionary<string, Type> _behaviourTypes = new Dictionary<string, Type>();

        private static Type FindBehaviour(string name)
        {
            Type found;
            if (_behaviourTypes.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType)
                    {
                        found = t;
                    }
                }
            }
            _behaviourTypes[name] = found;
            return found;
        }

        private static void Fill(Component owner, int depth)
        {
            if (depth > 3)
            {
                return;
            }
            foreach (FieldInfo f in Clone.SerializedFields(owner.GetType()))
            {
                Type t = f.FieldType;
                if (t.IsArray && Blankable(t.GetElementType()))
                {
                    Array array = Array.CreateInstance(t.GetElementType(), PlaceholderListCount);
                    for (int i = 0; i < array.Length; ++i)
                    {
                        array.SetValue(Blank(owner, f.Name + i, t.GetElementType(), depth), i);
                    }
                    f.SetValue(owner, array);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Blankable(t.GetGenericArguments()[0]))
                {
                    IList list = (IList)Activator.CreateInstance(t);
                    for (int i = 0; i < PlaceholderListCount; ++i)
                    {
                        list.Add(Blank(owner, f.Name + i, t.GetGenericArguments()[0], depth));
                    }
                    f.SetValue(owner, list);
                }
                else if (Blankable(t) && f.GetValue(owner) == null)
                {
                    f.SetValue(owner, Blank(owner, f.Name, t, depth));
                }
            }
        }

        private static bool Blankable(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));
        }

        private static object Blank(Component owner, string name, Type type, int depth)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParentInternal(owner.transform);
            if (type == typeof(GameObject))
            {
                return child;
            }
            if (type == typeof(Transform))
            {
                return child.transform;
            }
            Component c = child.AddComponent(type);
            foreach (Component carried in child.Components.ToArray())
            {
                Fill(carried, depth + 1);
            }
            return c;
        }
    }
}
