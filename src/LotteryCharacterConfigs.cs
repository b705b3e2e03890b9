/*
 * After Unity deserializes the row list, OnAfterDeserialize builds a dictionary keyed on each
 * row's SoulPiece, which GetConfigBySoulPiece reads, returning null on a miss; OnBeforeSerialize
 * rebuilds the list from that dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lottery characters, looked up by the item id of their soul piece.
/// </summary>
[System.Serializable]
public class LotteryCharacterConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, LotteryCharacterConfig> _configs;
    [SerializeField]
    private List<LotteryCharacterConfig> _configList;

    public LotteryCharacterConfig GetConfigBySoulPiece(int soulPieceId)
    {
        LotteryCharacterConfig config = null;
        _configs.TryGetValue(soulPieceId, out config);
        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LotteryCharacterConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated key, so no two rows may share a SoulPiece value.
            _configs.Add(_configList[i].SoulPiece, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LotteryCharacterConfig>();
        _configList.AddRange(_configs.Values);
    }
}
