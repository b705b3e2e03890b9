// The archive, arena and event area's panels and main-screen systems.
using System.Collections.Generic;

public static partial class Boot
{
    static partial void AddArchiveArenaSystems(List<SystemItem> systems)
    {
        systems.Add(MainScreenSystem(SystemType.Arena, PanelType.ArenaPanel));
        systems.Add(MainScreenSystem(SystemType.Camp, PanelType.EventMenuPanel));
    }
}
