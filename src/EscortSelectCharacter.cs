/*
 * Keeps the escort team of EscortMgr and the shared character picker in step, listening for pick
 * changes from Start until OnDestroy. InitDiscoveryCharacterStatus hands EscortMgr's own team list
 * to the picker. Each later pick or unpick edits that same list in place, and then the team label
 * is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The escort team on the escort panel: opens the character picker on the team and keeps
/// EscortMgr's team in step with the picks.
/// </summary>
public class EscortSelectCharacter : MonoBehaviour
{
    public const int MAX_CHARACTER_COUNT = 3;

    public UILabel labTeam;

    void Start()
    {
        GameManager.Instance.SelectCharacterMgr.SelectCharacterChangedEvent += OnSelectCharacterChanged;
    }

    void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.SelectCharacterMgr.SelectCharacterChangedEvent -= OnSelectCharacterChanged;
        }
    }

    public void InitDiscoveryCharacterStatus()
    {
        GameManager gameMgr = GameManager.Instance;
        List<int> team = gameMgr.EscortMgr.Team;
        gameMgr.SelectCharacterMgr.Init(SelectCharacterShowType.ShowUnlockUsedLimit, team, new List<CharacterExtra>(),
            false, false, 1, MAX_CHARACTER_COUNT);
        UpdateTeam();
    }

    private void OnSelectCharacterChanged(int charId, SelectState state)
    {
        // Picker changes made while the escort panel is closed are ignored, so other screens using
        // the same picker leave the escort team alone.
        if (!UIManager.Instance.IsPanelOpend(PanelType.EscortPanel))
        {
            return;
        }
        List<int> team = GameManager.Instance.EscortMgr.Team;
        if (state == SelectState.Select)
        {
            // The Contains check keeps a repeated Select for the same id from adding it twice.
            if (!team.Contains(charId))
            {
                team.Add(charId);
            }
        }
        else
        {
            team.Remove(charId);
        }
        UpdateTeam();
    }

    private void UpdateTeam()
    {
        List<int> team = GameManager.Instance.EscortMgr.Team;
        // Each id becomes its localized character name, joined with commas; an empty team gives an
        // empty label.
        labTeam.text = string.Join(",", team.ConvertAll(id => LanUtil.GetLanStr(Singleton<ConfigManager>.Instance.Character.GetConfigById(id).Name)).ToArray());
    }
}
