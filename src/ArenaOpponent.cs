/*
 * Shows one arena opponent card and reports its selection. RefreshOpponentInfo writes the name,
 * rank, summed team fight ability, gang name or fallback text, and player level into the labels,
 * then keeps the info. SelectOpponent raises OnSelectOpponent with the stored player id;
 * ArenaPanel subscribes to that event for each card.
 */
using System.Text;
using UnityEngine;

public class ArenaOpponent : MonoBehaviour
{
    public delegate void OnSelect(long id);
    public event OnSelect OnSelectOpponent;

    public UILabel opponentName;
    public UILabel opponentRank;
    public UILabel opponentAbility;
    public UILabel opponentGangName;
    public UILabel labelPlayerLevel;

    private ArenaOpponentInfo _opponentInfo;

    void Start()
    {
        // The check only logs a warning in debug builds and has no other effect.
        if (opponentName == null || opponentRank == null || opponentAbility == null ||
            opponentGangName == null || labelPlayerLevel == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("GameObject " + gameObject.name + " ArenaOpponent not bind properly!");
            }
            return;
        }
    }

    public void RefreshOpponentInfo(ArenaOpponentInfo opponentInfo)
    {
        if (opponentInfo == null)
        {
            // A null argument leaves both the labels and the previously stored info unchanged.
            return;
        }
        opponentName.text = opponentInfo.PlayerName;

        StringBuilder sb = Global.defaultStringBuilder;
        sb.Clear();
        sb.AppendFormat(LanUtil.GetLanStr(2520), opponentInfo.Rank);
        opponentRank.text = sb.ToString();

        int curAbility = ArenaMgr.GetFightAbility(opponentInfo.GetOppoCharacterInfos());
        sb.Clear();
        sb.AppendFormat(LanUtil.GetLanStr(2521), curAbility);
        opponentAbility.text = sb.ToString();

        //显示帮会
        if (!string.IsNullOrEmpty(opponentInfo.GangName))
        {
            opponentGangName.text = string.Format(LanUtil.GetLanStr(2548), opponentInfo.GangName);
        }
        else
        {
            opponentGangName.text = LanUtil.GetLanStr(2549);
        }
        //玩家等级
        labelPlayerLevel.text = string.Format(LanUtil.GetLanStr(3814), opponentInfo.PlayerLevel);

        // SelectOpponent reads this stored info, so it relies on an earlier non-null
        // RefreshOpponentInfo call.
        _opponentInfo = opponentInfo;
    }

    public void SelectOpponent()
    {
        if (OnSelectOpponent != null)
        {
            OnSelectOpponent(_opponentInfo.PlayerId);
        }
    }
}
