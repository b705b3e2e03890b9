using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a UI group root and lists the atlases each panel of the group uses, so that they can
/// be let go when the panel closes.
/// </summary>
public class AtlasUnloaderList : MonoBehaviour
{
    [System.Serializable]
    public struct PanelAtlas
    {
        public PanelType panelType;
        public List<string> atlasNames;
    }

    public List<PanelAtlas> panelAtlasList = new List<PanelAtlas>();

    public void UnloadAll()
    {
        Singleton<AtlasUnloaderManager>.Instance.UnloadAll();
    }

    public void Unload(PanelType panelType)
    {
        AtlasUnloaderManager atlasUnloaderMgr = Singleton<AtlasUnloaderManager>.Instance;
        for (int i = 0; i < panelAtlasList.Count; ++i)
        {
            if (panelAtlasList[i].panelType != panelType)
            {
                continue;
            }
            List<string> atlasNames = panelAtlasList[i].atlasNames;
            for (int j = 0; j < atlasNames.Count; ++j)
            {
                atlasUnloaderMgr.Release(atlasNames[j]);
            }
        }
    }
}
