/*
 * A head slot that remembers which character it shows and passes clicks on to subscribers with
 * that id; id 0 marks an empty slot, and clicks on it are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterHeadIcon))]
public class DiscoverySelectCharacterHead : MonoBehaviour {
    public delegate void OnClickHead (int id);

    public event OnClickHead onClickHead;

    CharacterHeadIcon _headIcon;
    int _characterId;

    void Start () {
        _headIcon = GetComponent<CharacterHeadIcon>();
    }

    public void UpdateHead (int charId, int stage, int growthLevel) {
        // Stores the id before redrawing, so CharacterId and later clicks use the new character.
        _characterId = charId;
        _headIcon.UpdateHead(charId, stage, growthLevel, true);
    }

    public void OnClickCharacterHead () {
        if (_characterId == 0) {
            return;
        }

        if (onClickHead != null) {
            onClickHead(_characterId);
        }
    }

    public int CharacterId {
        get { return _characterId; }
    }
} //class end
