/*
 * Shows up to three character slots picked for a discovery run, together with their total fight
 * ability, the time cost and the treasure probability. InitSelectCharacterManager seeds
 * SelectCharacterMgr with the characters already chosen and those used today, then opens the
 * character select panel. Picks made there come back through SelectCharacterChangedEvent, which
 * updates DiscoveryMgr and fills or clears a head slot. Clicking a filled head removes that
 * character from both managers. After each change, UpdateCurSeletedCharactesStatus recomputes the
 * ability sum and the probability from DiscoveryMgr's current list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class DiscoverySelectCharacter : MonoBehaviour {
    /// <summary>
    /// Start expects exactly three heads; a slot whose CharacterId is 0 counts as empty.
    /// </summary>
    public List<DiscoverySelectCharacterHead> headList;
    public UILabel abilityValue;
    public UILabel consumeTimes;
    public UILabel probabilityValue;
    public UIButton btnDiscovery;
    public UIButton btnRandom;

    /// <summary>
    /// The same list instance is cleared, refilled and passed to SelectCharacterMgr.Init on every
    /// init.
    /// </summary>
    List<int> _discoveryCharacters = new List<int>();
    /// <summary>
    /// Rebuilt from today's used ids, each entry marked used with hp 1, and passed to the manager
    /// as its used list.
    /// </summary>
    List<CharacterExtra> _usedCharactes = new List<CharacterExtra>();

    void Start () {
        // A binding problem is only logged in debug builds; setup continues either way.
        if (headList == null || headList.Count != 3 ||
            abilityValue == null || consumeTimes == null || probabilityValue == null ||
            btnDiscovery == null || btnRandom == null) {
            if (Global.DEBUG) {
                Debug.LogWarning("DiscoverySelectCharacter is not bind properly!");
            }
        }

        GameManager gameManager = GameManager.Instance;
        gameManager.SelectCharacterMgr.SelectCharacterChangedEvent += OnSelectCharacterChanged;
        gameManager.MainPlayer.OnFightAbilityChangedEvent += OnFightAbilityChange;

        InitSelectCharacterHead();
    }

    void OnDestroy () {
        GameManager gameMgr = GameManager.Instance;
        // Unsubscribes only when a GameManager instance still exists.
        if (gameMgr != null) {
            gameMgr.SelectCharacterMgr.SelectCharacterChangedEvent -= OnSelectCharacterChanged;
            gameMgr.MainPlayer.OnFightAbilityChangedEvent -= OnFightAbilityChange;
        }
    }

    void InitSelectCharacterHead () {
        for (int i = 0; i < headList.Count; i++) {
            DiscoverySelectCharacterHead head = headList[i];
            head.onClickHead += OnCharacterHeadClick;
        }
    }

    // 点击头像角色按钮
    void OnCharacterHeadClick (int charId) {
        // Removes the character from the discovery list and unselects it, refreshes the totals,
        // then empties its slot.
        GameManager gameManager = GameManager.Instance;
        gameManager.DiscoveryMgr.DeleteDiscoveryCharacterById(charId);
        gameManager.SelectCharacterMgr.UnselectCharacter(charId);
        UpdateCurSeletedCharactesStatus();
        RemoveCharacterHead(charId);
    }

    void OnSelectCharacterChanged (int charId, SelectState state) {
        // Ignored unless the discovery panel is open and the manager is in ShowUnlockUsedLimit
        // mode, the mode InitSelectCharacterManager sets.
        if (!UIManager.Instance.IsPanelOpend(PanelType.DiscoveryPanel)) {
            return;
        }

        GameManager gameManager = GameManager.Instance;
        if (SelectCharacterShowType.ShowUnlockUsedLimit != gameManager.SelectCharacterMgr.ShowType) {
            return;
        }

        DiscoveryMgr discoveryMgr = gameManager.DiscoveryMgr;
        if (state == SelectState.Select) {
            discoveryMgr.AddCharacter2Discovery(charId);
            // AddCharacterHead fills the first empty slot; when all three are filled, no slot
            // shows the character.
            AddCharacterHead(charId);
        }
        else {
            discoveryMgr.DeleteDiscoveryCharacterById(charId);
            RemoveCharacterHead(charId);
        }

        UpdateCurSeletedCharactesStatus();
    }

    void OnFightAbilityChange (int changeType) {
        UpdateCurSeletedCharactesStatus();
    }

    public void InitDiscoveryCharacterStatus () {
        // Runs only when no discovery is in progress: it shows the consume time divided by 60,
        // empties every slot, zeroes probability and ability, then sets up the select manager.
        GameManager gameManager = GameManager.Instance;
        DiscoveryMgr discoveryMgr = gameManager.DiscoveryMgr;
        if (discoveryMgr.CurDiscoveryStatus != DiscoveryStatus.None) {
            return;
        }

        // A shared global builder, so it is cleared before each format.
        StringBuilder sb = Global.defaultStringBuilder;
        sb.Clear();
        // 设置探险面板的探险消耗的时间
        consumeTimes.text = sb.AppendFormat(LanUtil.GetLanStr(3607), discoveryMgr.DiscoveryConsumeTime / 60f).ToString();

        // 显示当前可探险的角色数
        for (int i = 0; i < headList.Count; i++) {
            headList[i].UpdateHead(0, 0, 0);
        }

        sb.Clear();
        probabilityValue.text = sb.AppendFormat(LanUtil.GetLanStr(3608), 0).ToString();

        sb.Clear();
        abilityValue.text = sb.AppendFormat(LanUtil.GetLanStr(3606), 0).ToString();

        InitSelectCharacterManager();
    }

    public void InitSelectCharacterManager () {
        GameManager gameManager = GameManager.Instance;
        DiscoveryMgr discoveryMgr = gameManager.DiscoveryMgr;
        // Does nothing while a discovery is in progress.
        if (discoveryMgr.CurDiscoveryStatus != DiscoveryStatus.None) {
            return;
        }

        DiscoveryInfo info = discoveryMgr.CurDiscoveryInfo;
        // 角色选择列表使用_discoveryCharacters存储
        _discoveryCharacters.Clear();
        List<int> curSelectedCharacterIds = info.GetDiscoveryCharacters();
        _discoveryCharacters.AddRange(curSelectedCharacterIds);

        //角色选择列表中已使用的角色列表list<CharacterExtra>存储
        List<int> alreadyUseIds = info.GetDiscoveryTodayUsedCharacters();
        // 初始化已经探险使用过的角色
        _usedCharactes.Clear();
        CharacterExtra character;
        for (int i = 0; i < alreadyUseIds.Count; i++) {
            character = new CharacterExtra();
            character.isUsed = true;
            character.hp = 1;
            character.charId = alreadyUseIds[i];
            character.state = CharacterExtraState.None;
            _usedCharactes.Add(character);
        }

        SelectCharacterMgr mgr = gameManager.SelectCharacterMgr;
        mgr.Init(SelectCharacterShowType.ShowUnlockUsedLimit, _discoveryCharacters, _usedCharactes,
            false, false, 3, 3);

        UIManager uiMgr = UIManager.Instance;
        // The select panel is opened only while the discovery panel is open.
        if (uiMgr.IsPanelOpend(PanelType.DiscoveryPanel)) {
            uiMgr.OpenPanel(PanelType.CharacterSelectPanel, false, null, null);
        }
    }

    void AddCharacterHead (int characterId) {
        // Puts the character into the first slot whose CharacterId is 0, using the player's stage
        // and growth level for it.
        for (int i = 0; i < headList.Count; i++) {
            DiscoverySelectCharacterHead head = headList[i];
            if (head.CharacterId == 0) {
                Character character = GameManager.Instance.MainPlayer.GetCharacterById(characterId);
                head.UpdateHead(characterId, character.Stage, character.GrowthLevel);
                break;
            }
        }
    }

    void RemoveCharacterHead (int characterId) {
        // Clears only the first slot that holds this id, and does nothing if no slot holds it.
        for (int i = 0; i < headList.Count; i++) {
            DiscoverySelectCharacterHead head = headList[i];
            if (head.CharacterId == characterId) {
                head.UpdateHead(0, 0, 0);
                break;
            }
        }
    }

    void UpdateCurSeletedCharactesStatus () {
        UIManager uiManager = UIManager.Instance;
        if (!uiManager.IsPanelOpend(PanelType.DiscoveryPanel)) {
            return;
        }

        GameManager gameManager = GameManager.Instance;
        DiscoveryMgr discoveryMgr = gameManager.DiscoveryMgr;

        // Sums FightAbility over the current discovery list and skips ids the player does not
        // have.
        List<int> curSelectedCharacterIds = discoveryMgr.CurDiscoveryInfo.GetDiscoveryCharacters();
        // 所有已经选择的角战力
        float abilityValueTmp = 0f;
        for (int i = 0; i < curSelectedCharacterIds.Count; i++) {
            int characterId = curSelectedCharacterIds[i];
            Character character = gameManager.MainPlayer.GetCharacterById(characterId);
            if (character != null) {
                abilityValueTmp += character.FightAbility;
            }
        }

        StringBuilder sb = Global.defaultStringBuilder;
        sb.Clear();
        abilityValue.text = sb.AppendFormat(LanUtil.GetLanStr(3606), Mathf.CeilToInt(abilityValueTmp)).ToString();

        // 寻宝概率 = 当前所有已经选择的角战力 - Chance_Min / Chance_Max - Chance_Min * Chance_Max概率 (0<=概率<=Chance_Max概率)

        float curProbability = 0f;
        DiscoveryConfig dConfig = discoveryMgr.CurDiscoveryConfig;
        int chanceMin = dConfig.TresureChance;
        int chanceMax = dConfig.ChanceMaxAttack;
        float maxProbability = dConfig.TresureChanceMax / 10000f;
        // Below TresureChance the probability stays 0; between the two bounds it rises linearly to
        // TresureChanceMax/10000, and beyond ChanceMaxAttack it stays capped. Example: bounds 1000
        // and 5000 with max 5000 (0.5) and ability 3000 give tmp 0.5 and a probability of 0.25.
        if (abilityValueTmp >= chanceMin) {
            float tmp = (abilityValueTmp - chanceMin) / (chanceMax - chanceMin);
            curProbability = tmp < 1 ? tmp * maxProbability : maxProbability;
        }
        sb.Clear();
        probabilityValue.text = sb.AppendFormat(LanUtil.GetLanStr(3608), curProbability).ToString();
    }
}
