using System.Collections.Generic;

/// <summary>
/// The results of the explore events that were carried out.
/// </summary>
public class ResEventEeffectTipsInfoMessage : Message
{
    public List<TipsInfoBean> EventEeffectTips { get; set; }

    public List<TipsInfoBean> GetEventEeffectTips()
    {
        return EventEeffectTips;
    }
}
