using System.Collections.Generic;

/// <summary>
/// The privileges the player's VIP level grants; sent again whenever they change.
/// </summary>
public class ResVipPrivilegeMessage : Message
{
    public ResVipPrivilegeMessage()
    {
        PrivilegeList = new List<PrivilegeInfo>();
    }

    public List<PrivilegeInfo> PrivilegeList { get; set; }
}
