/// <summary>
/// Tip display kinds running from None at 0 through BuyTips at 7.
/// </summary>
public enum ItemTipsType
{
	None,
	SimpleTips,
	DetailTips,
	SpecialTips,
	GirlItemTips,
	BagItemTips,
	SimpleRewardListTips,
	BuyTips
}
