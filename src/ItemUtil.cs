public static class ItemUtil
{
    /// <summary>
    /// 玩家拥有的道具数量, 0 when the player has none.
    /// </summary>
    public static int GetItemCount(int itemId)
    {
        return GameManager.Instance.ItemMgr.GetItemCount(itemId);
    }
}
