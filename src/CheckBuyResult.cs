public enum CheckBuyResult
{
    Success,    //可以购买
    NotExist,   //商品不存在
    SellOut,    //已售罄
}
