// The recharge, shop and lottery area's panels and main-screen systems.
using System.Collections.Generic;

public static partial class Boot
{
    static partial void AddRechargeSystems(List<SystemItem> systems)
    {
        systems.Add(MainScreenSystem(SystemType.Shop, PanelType.ShopPanel));
    }
}
