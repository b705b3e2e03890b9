using UnityEngine;

[System.Serializable]
public struct ActivityShowCondition
{
    /// <summary>
    /// 需求VIP等级
    /// </summary>
    public int vipLevel;
    /// <summary>
    /// 需求角色等级
    /// </summary>
    public int level;
}

#region 复活石
[System.Serializable]
public struct DropItemInfo
{
    /// <summary>
    /// Being a struct, an unset drop has both items and probability at 0.
    /// </summary>
    public int item_1;
    public int item_2;
    /// <summary>
    /// 掉落概率
    /// </summary>
    public int probability;
}

#endregion
