using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The effects attached to actors (knife glow, soul-press aura), by texture id, as set in the scene.
/// </summary>
public class ActorAttachEffectConfig : Singleton<ActorAttachEffectConfig>
{
    [System.Serializable]
    public class Config
    {
        public int texture;
        public string fxPrefab;
    }

    public List<Config> configList = new List<Config>();

    /// <summary>
    /// Null when no effect is set for the texture id.
    /// </summary>
    public Config GetConfig(int texture)
    {
        return configList.Find(config => config.texture == texture);
    }
}
