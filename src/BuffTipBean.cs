/// <summary>
/// A buff of the explore run; higher BuffType values are listed first.
/// </summary>
public class BuffTipBean
{
    public int BuffType { get; set; }
}
