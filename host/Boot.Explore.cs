// The explore area's panels and main-screen systems.
using System.Collections.Generic;

public static partial class Boot
{
    static partial void AddExplorePanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.PetPanel, "PetPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ExplorePanel, "ExplorePanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ExploreMapPanel, "ExploreMapPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ExplorePreparePanel, "ExplorePreparePanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.DiscoveryPanel, "DiscoveryPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.BengYuZhiLiPanel, "BengYuZhiLiPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ReactorPanel, "ReactorPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.EscortPanel, "EscortPanel", UIGroupType.Main));
    }

    static partial void AddExploreSystems(List<SystemItem> systems)
    {
        systems.Add(MainScreenSystem(SystemType.Pet, PanelType.PetPanel));
        systems.Add(MainScreenSystem(SystemType.Explore, PanelType.ExplorePanel));
        systems.Add(MainScreenSystem(SystemType.Discovery, PanelType.DiscoveryPanel));
        systems.Add(MainScreenSystem(SystemType.BengYuZhiLi, PanelType.BengYuZhiLiPanel));
        systems.Add(MainScreenSystem(SystemType.Reactor, PanelType.ReactorPanel));
        systems.Add(MainScreenSystem(SystemType.Escort, PanelType.EscortPanel));
    }
}
