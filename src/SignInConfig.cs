using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SignInConfig
{
    [SerializeField]
    private int _id;
    /// <summary>
    /// The day's reward in each month, January first; the list repeats when shorter.
    /// </summary>
    [SerializeField]
    private List<SignRewardItem> _monthReward;

    public int Id
    {
        get { return _id; }
    }

    public SignRewardItem GetCurMonthReward(int month)
    {
        return _monthReward[(month - 1) % _monthReward.Count];
    }
}
