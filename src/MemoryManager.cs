/*
 * Unloads unused Unity assets, then forces a garbage collection.
 */
using UnityEngine;

public static class MemoryManager
{
    public static void GCCollect()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
