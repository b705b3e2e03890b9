using UnityEngine;

/// <summary>
/// 探险: the team picker for the discovery (three characters), its power and treasure chance.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class DiscoveryPanel : MonoBehaviour
{
    public DiscoverySelectCharacter selectCharacter;

    void Awake()
    {
        GetComponent<OpenClosePanel>().OnOpenStartEvent += OnOpenPanelStart;
    }

    private void OnOpenPanelStart(object param)
    {
        selectCharacter.InitDiscoveryCharacterStatus();
    }
}
