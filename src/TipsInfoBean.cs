using System.Collections.Generic;

/// <summary>
/// The result of one explore event. TargetId is the ExploreCopyEventConfig id; the two param
/// lists hold character ids (their meaning depends on the event type); TextEffect picks the colour
/// of the effect text.
/// </summary>
public class TipsInfoBean
{
    public int TargetId { get; set; }
    public int TextEffect { get; set; }
    public List<BuffTipBean> CleanBuffList { get; set; }
    public List<int> ParamOneList { get; set; }
    public List<int> ParamTwoList { get; set; }

    public List<BuffTipBean> GetCleanBuffList()
    {
        return CleanBuffList;
    }

    public List<int> GetParamOneList()
    {
        return ParamOneList;
    }

    public List<int> GetParamTwoList()
    {
        return ParamTwoList;
    }
}
