using UnityEngine;

/// <summary>
/// Scene object of the character preview stage; the pet preview is placed at petSpawnPoint.
/// </summary>
public class CharacterPreviewManager : SceneSingleton<CharacterPreviewManager>
{
    public Transform petSpawnPoint;

    public Vector3 GetPetSpawnPos()
    {
        return petSpawnPoint.position;
    }
}
