// Stand-in for UnityEngine.AssetBundle and its requests: the stand-in's bundles are plain, so a
// bundle's assets are read from the Resources stand-in by asset name.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        /// <summary>
        /// Never opens the file, so a bad path still gives a bundle, where Unity returns null.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest();
            request.assetBundle = LoadFromFile(path);
            return request;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public Object LoadAsset(string name, Type type)
        {
            if (_destroyed)
            {
                return null;
            }
            return Resources.Load(name, type);
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            request.asset = LoadAsset(name);
            return request;
        }

        /// <summary>
        /// Ignores the argument, where Unity's true also destroys loaded assets.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            _destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
