using UnityEngine;

/// <summary>
/// The battle scene's floating HUD words: a hit's sound word (such as a "bang") where it landed.
/// </summary>
public class DynamicHudManager : SceneSingleton<DynamicHudManager>
{
    public void PlaySoundWordEffect(string effectName, Vector3 position)
    {
        Singleton<ActorResourceManager>.Instance.Spawn(effectName, position, Quaternion.identity);
    }
}
