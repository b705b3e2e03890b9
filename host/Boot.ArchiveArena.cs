// The archive, arena and event area's panels and main-screen systems, and the buttons that the
// panels' prefabs wire to their methods in the inspector.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Boot
{
    static partial void AddArchiveArenaPanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.ArenaRecordPanel, "ArenaRecordPanel", UIGroupType.Main));
        _mainOtherPanels.Add(PanelType.ArenaPanel);
        _mainOtherPanels.Add(PanelType.ArenaRecordPanel);
        PrefabButtons("ArenaPanel", delegate(GameObject go)
        {
            ArenaPanel panel = go.GetComponent<ArenaPanel>();
            Button(panel.cleanCdButton.gameObject, panel.OnCdTime2Zero);
            Button(Child(go.transform, "changeButton"), panel.OnChangeOpponentButtonClick);
            Button(Child(go.transform, "recordButton"), panel.OnOpenDefendesPanel);
            Button(Child(go.transform, "rankButton"), panel.OnOpenRankPanel);
            Button(Child(go.transform, "closeButton"), panel.OnOpenMainPanel);
            foreach (ArenaOpponent opponent in panel.oppents)
            {
                Button(opponent.gameObject, opponent.SelectOpponent);
            }
        });
    }

    static partial void AddArchiveArenaSystems(List<SystemItem> systems)
    {
        systems.Add(MainScreenSystem(SystemType.Arena, PanelType.ArenaPanel));
        systems.Add(MainScreenSystem(SystemType.Camp, PanelType.EventMenuPanel));
    }

    /// <summary>Carries InspectorButtons on the panel's prefab, which wires its buttons when made.</summary>
    private static void PrefabButtons(string prefab, Action<GameObject> wire)
    {
        List<Type> carried = new List<Type>(Resources.PrefabComponents[prefab]);
        carried.Add(typeof(InspectorButtons));
        Resources.PrefabComponents[prefab] = carried.ToArray();
        InspectorButtons.Wiring[prefab] = wire;
    }

    /// <summary>A UIButton on the object that calls the method, as a prefab's inspector sets it.</summary>
    private static void Button(GameObject go, EventDelegate.Callback method)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button == null)
        {
            button = go.AddComponent<UIButton>();
        }
        EventDelegate.Add(button.onClick, method);
    }

    /// <summary>The buttons of a panel's prefab, wired to the panel's methods by the host.</summary>
    public class InspectorButtons : MonoBehaviour
    {
        public static readonly Dictionary<string, Action<GameObject>> Wiring = new Dictionary<string, Action<GameObject>>();

        void Start()
        {
            Action<GameObject> wire;
            if (Wiring.TryGetValue(name.Replace("(Clone)", string.Empty), out wire))
            {
                wire(gameObject);
            }
        }
    }
}
