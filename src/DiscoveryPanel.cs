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
        // The picker's heads take their icons when they start, so it is set up once the panel is open.
        GetComponent<OpenClosePanel>().OnOpenFinishedEvent += OnOpenFinished;
    }

    private void OnOpenFinished()
    {
        selectCharacter.InitDiscoveryCharacterStatus();
    }
}
