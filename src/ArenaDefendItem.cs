/*
 * Fills one row of the arena defence record list from an ArenaDefendInfo. InitArenaDefendItem sets
 * the win or loss text and colour, the elapsed time, the opponent name, the rank change, the
 * opponent team's summed fight ability and the opponent head icons, in that order.
 * UpdateDefendTime can be called on its own to refresh only the time label. Text is built in the
 * shared Global.defaultStringBuilder, which is cleared before each use.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaDefendItem : MonoBehaviour
{
    public UILabel bSuccesLabel;
    public UILabel timeLabel;
    public UILabel opponentName;
    public UILabel fightingLabel;
    public UILabel rankChangeLabel;
    public List<CharacterHeadIcon> headList = new List<CharacterHeadIcon>();

    void Awake()
    {
        // The check only logs in debug builds; the item still runs with missing bindings.
        if (bSuccesLabel == null || timeLabel == null || opponentName == null || fightingLabel == null ||
            rankChangeLabel == null || headList == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("ArenaDefendItem bind error");
            }
            return;
        }
    }

    /// <summary>
    /// 初始化防守记录item
    /// </summary>
    /// <param name="info"></param>
    public void InitArenaDefendItem(ArenaDefendInfo info)
    {
        string successText = null;
        Color successColor;
        // Only IsWin == 1 counts as a win; any other value takes the loss text and colour 14.
        // ArenaPanel uses the same colour ids 13 and 14 for its cost label.
        if (info.IsWin == 1)
        {
            successText = LanUtil.GetLanStr(3207);
            successColor = Singleton<ColorConfig>.Instance.GetColor(13);
        }
        else
        {
            successText = LanUtil.GetLanStr(3208);
            successColor = Singleton<ColorConfig>.Instance.GetColor(14);
        }
        bSuccesLabel.text = successText;
        bSuccesLabel.color = successColor;

        //时间
        UpdateDefendTime(info);

        //对方名字
        System.Text.StringBuilder sb = Global.defaultStringBuilder;
        // The builder is shared, so it must be cleared or text from an earlier user would be
        // prepended.
        sb.Clear();
        sb.AppendFormat(LanUtil.GetLanStr(3212), info.PlayerName);
        opponentName.text = sb.ToString();

        //排名变化
        string rankChangeStr;
        // When the rank changed, only the new rank is shown; an equal old and new rank shows fixed
        // text 2516.
        if (info.NewRank != info.OldRank)
        {
            rankChangeStr = string.Format(LanUtil.GetLanStr(2527), info.NewRank.ToString());
        }
        else
        {
            rankChangeStr = LanUtil.GetLanStr(2516);
        }
        rankChangeLabel.text = rankChangeStr;

        //战力
        List<ArenaFightCharacterInfo> infoList = info.GetOppoCharacterInfos();
        // The same ability list feeds both the fighting label and the head icons below.
        int ability = ArenaMgr.GetFightAbility(infoList);
        sb.Clear();
        sb.AppendFormat(LanUtil.GetLanStr(3213), ability);
        fightingLabel.text = sb.ToString();

        //人物头像列表
        SetCharacterHead(infoList);
    }

    /// <summary>
    /// 更新防守记录时间
    /// </summary>
    /// <param name="info"></param>
    public void UpdateDefendTime(ArenaDefendInfo info)
    {
        // The absolute value is scaled by 60 before formatting; for example, a FightTime of -5
        // becomes 5 and then 300.
        int passedtime = Mathf.Abs(info.FightTime);
        timeLabel.text = StringBuilderExtension.FormatPassedTime(passedtime * 60);
    }

    private void SetCharacterHead(List<ArenaFightCharacterInfo> infoList)
    {
        // The loop runs over the icon slots, not the characters. With 5 slots and 3 characters,
        // slots 0 to 2 are updated and shown and slots 3 and 4 are hidden. Characters beyond the
        // slot count are not shown.
        for (int i = 0; i < headList.Count; i++)
        {
            CharacterHeadIcon headIcon = headList[i];
            bool isActive = i < infoList.Count;
            if (isActive)
            {
                ArenaFightCharacterInfo info = infoList[i];
                headIcon.UpdateHead(info.CharacterId, info.CharacterStageLevel, info.GrowthLevel);
            }
            headIcon.gameObject.SetActive(isActive);
        }
    }
}
