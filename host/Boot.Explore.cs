// The explore area's panels and main-screen systems.
using System.Collections.Generic;

public static partial class Boot
{
    static partial void AddExplorePanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.PetPanel, "PetPanel", UIGroupType.Main));
    }

    static partial void AddExploreSystems(List<SystemItem> systems)
    {
        systems.Add(MainScreenSystem(SystemType.Pet, PanelType.PetPanel));
    }
}
