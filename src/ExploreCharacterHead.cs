/*
 * Draws one character head on explore screens: portrait through CharacterHeadIcon, hp bar and
 * colour from ExploreMgr, a death mask, and click forwarding. headType decides whether hp comes
 * from the boss table or the character table.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterHeadIcon))]
public class ExploreCharacterHead : MonoBehaviour {
    public ExploreCharType headType;
    public UIProgressBar hpBar;
    public UISprite hpColor;
    public GameObject deathMask;

    private CharacterHeadIcon _headIcon;
    private int _characterId;
    /// <summary>
    /// 0 until UpdateHead runs; 0 is treated as no character, so there is no death mask and clicks
    /// are ignored.
    /// </summary>
    public int CharacterId {
        get { return _characterId; }
    }
    #region CallBack
    public event Callback<int> onClickHead;
    #endregion
    void Awake() {
        if (hpBar == null || hpColor == null) {
            if (Global.DEBUG) {
                Debug.LogError(string.Format("ExploreCharacterHead bind error:{0}", ComponentUtil.GetFullPrefabHierarchy(transform)));
            }
        }
        _headIcon = GetComponent<CharacterHeadIcon>();
    }

    public void UpdateHead(int charId, int stage, int growthLevel) {
        var mgr = GameManager.Instance.ExploreMgr;
        _characterId = charId;
        float curHp = 0;
        // Both branches make the same icon call; only the hp source differs.
        if (headType == ExploreCharType.Enemy) {
            _headIcon.UpdateHead(charId, stage, growthLevel, true);
            curHp = mgr.GetBossHp(charId);
        } else {
            _headIcon.UpdateHead(charId, stage, growthLevel, true);
            curHp = mgr.GetCharaHp(charId);
        }
        if (deathMask != null) {
            // The mask appears only when hp is exactly 0 and the id is not 0.
            deathMask.SetActive(curHp == 0f && _characterId != 0);
        }
        
        hpBar.value = curHp;
        // GetHpColor turns hp into a colour type, which ColorConfig resolves to the actual colour.
        int hpColorType = mgr.GetHpColor(curHp);
        hpColor.color = Singleton<ColorConfig>.Instance.GetColor(hpColorType);
    }

    /// <summary>
    /// Does nothing for id 0 or when no handler is subscribed.
    /// </summary>
    public void OnClickCharacterHead() {
        if(_characterId == 0) {
            return;
        }
        if (onClickHead != null) {
            onClickHead(_characterId);
        }
    }
}
