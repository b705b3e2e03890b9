/// <summary>
/// The million store (百万礼包): entries of the store catalog bought with million score.
/// </summary>
public class MillionLuckMgr : GameSystem
{
    public enum ExchangeResult
    {
        Success,            //已发送兑换请求
        NotExist,           //商品不存在
        ScoreNotEnough,     //积分不足
        MaxItemNum,         //超过物品上限
    }

    public ShopBaseInfo GetMillionStoreConfig(int id)
    {
        return Singleton<GameManager>.Instance.Shop.FindShopBaseInfo(id);
    }

    /// <summary>
    /// Checks the score for count entries and the holding limit of the item before sending.
    /// </summary>
    public ExchangeResult ExchangeMillionItem(int id, int count)
    {
        ShopBaseInfo info = GetMillionStoreConfig(id);
        if (info == null)
        {
            return ExchangeResult.NotExist;
        }
        GameManager instance = Singleton<GameManager>.Instance;
        if (instance.MainPlayer.PlayerInfo.MillionScore < info.Price * count)
        {
            return ExchangeResult.ScoreNotEnough;
        }
        ItemInfo detail = info.ShopItemDetail;
        if (info.MaxNum > 0 && instance.ItemMgr.GetItemCount(detail.ItemId) + detail.ItemCount * count > info.MaxNum)
        {
            return ExchangeResult.MaxItemNum;
        }
        ReqExchangeMillionItemMessage msg = new ReqExchangeMillionItemMessage();
        msg.Id = id;
        msg.Num = count;
        Singleton<UnityNetWork>.Instance.SendMessage(msg, false);
        return ExchangeResult.Success;
    }
}
