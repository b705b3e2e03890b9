using UnityEngine;

/// <summary>
/// Scene object of the character preview stage; the pet preview is placed at petSpawnPoint and a
/// character's model, once preloaded, at characterSpawnPoint.
/// </summary>
public class CharacterPreviewManager : SceneSingleton<CharacterPreviewManager>
{
    public enum PreviewType
    {
        Title,
    }

    public Transform petSpawnPoint;
    public Transform characterSpawnPoint;

    private string _prefab;
    private Transform _character;

    public Vector3 GetPetSpawnPos()
    {
        return petSpawnPoint.position;
    }

    /// <summary>
    /// Picks the character's model for the next preview and loads it ahead when asked to.
    /// </summary>
    public void PreloadCharacter(int charId, int stage, int skinId, bool preload, ResourcePriority priority, PreviewType previewType)
    {
        CharacterResourceConfig.CharacterResource resource = CharacterResourceConfig.GetResourceConfigByCharacterId(charId, stage);
        _prefab = resource == null ? null : resource.prefab;
        if (preload && !string.IsNullOrEmpty(_prefab))
        {
            Singleton<ActorResourceManager>.Instance.PreLoadActor(_prefab);
        }
    }

    /// <summary>
    /// Shows the preloaded character at the preview stage, in place of the one shown before.
    /// </summary>
    public void PreviewCharacter()
    {
        ClosePreview();
        if (string.IsNullOrEmpty(_prefab))
        {
            return;
        }
        _character = Singleton<ActorResourceManager>.Instance.Spawn(_prefab, characterSpawnPoint.position, Quaternion.identity, characterSpawnPoint, true);
    }

    public void ClosePreview()
    {
        if (_character != null)
        {
            Singleton<ActorResourceManager>.Instance.Despawn(_character);
            _character = null;
        }
    }
}
