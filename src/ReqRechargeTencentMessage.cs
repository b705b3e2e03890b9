/// <summary>
/// Tells the server that a Tencent payment was made, with the tokens it needs to check it.
/// </summary>
public class ReqRechargeTencentMessage : Message
{
    public string OpenId { get; set; }

    public string OpenKey { get; set; }

    public string PayToken { get; set; }

    public int ProductId { get; set; }

    public string Amt { get; set; }

    public string Zoneid { get; set; }

    public string Pf { get; set; }

    public string Pfkey { get; set; }

    public int Type { get; set; }
}
