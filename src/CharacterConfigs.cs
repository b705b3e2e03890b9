/*
 * Holds the character configs, which are serialized as a list and rebuilt into lookups after
 * deserialization. One lookup maps id to config and the other maps soul piece item to character.
 * Lookups work only after OnAfterDeserialize has filled the dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CharacterConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, CharacterConfig> _configs;
    /// <summary>
    /// Soul piece item id to the id of the character it belongs to.
    /// </summary>
    private Dictionary<int, int> _soulPieceCharacterIds;
    [SerializeField]
    private List<CharacterConfig> _configList;

    /// <summary>
    /// Unlike FindConfigById, a missing id logs a warning in debug builds. Both return null for an
    /// unknown id.
    /// </summary>
    public CharacterConfig GetConfigById(int id)
    {
        CharacterConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find CharacterConfig config for: " + id);
        }

        return config;
    }

    public CharacterConfig FindConfigById(int id)
    {
        CharacterConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }

    public List<CharacterConfig> CharacterList
    {
        get { return _configList; }
    }

    /// <summary>
    /// The character whose soul piece is this item, or 0 when the item is no soul piece.
    /// </summary>
    public int GetSoulPieceCharacterId(int itemId)
    {
        int characterId = 0;
        // TryGetValue leaves 0 when the item is not a soul piece.
        _soulPieceCharacterIds.TryGetValue(itemId, out characterId);
        return characterId;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, CharacterConfig>();
        _soulPieceCharacterIds = new Dictionary<int, int>();
        for (int i = 0; i < _configList.Count; i++)
        {
            CharacterConfig config = _configList[i];
            // Dictionary.Add throws on a repeated config id.
            _configs.Add(config.Id, config);
            // A PiecesId of 0 means no soul piece. If two configs share a piece id, the later one
            // in the list wins.
            if (config.PiecesId != 0)
            {
                _soulPieceCharacterIds[config.PiecesId] = config.Id;
            }
        }
    }

    public void OnBeforeSerialize()
    {
        // Rebuilds the list from the dictionary values, so the saved order follows the
        // dictionary's enumeration.
        _configList = new List<CharacterConfig>();
        _configList.AddRange(_configs.Values);
    }
}
