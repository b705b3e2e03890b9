using UnityEngine;

/// <summary>
/// 探险: the team picker for the discovery (three characters), its power and treasure chance, and
/// the button that sends the team out.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class DiscoveryPanel : MonoBehaviour
{
    public DiscoverySelectCharacter selectCharacter;

    void Awake()
    {
        // The picker's heads take their icons when they start, so it is set up once the panel is open.
        GetComponent<OpenClosePanel>().OnOpenFinishedEvent += OnOpenFinished;
        EventDelegate.Add(selectCharacter.btnDiscovery.onClick, OnDiscoveryClick);
    }

    private void OnDiscoveryClick()
    {
        if (!GameManager.Instance.DiscoveryMgr.ReqStartDiscovery())
        {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(2111));
        }
    }

    private void OnOpenFinished()
    {
        selectCharacter.InitDiscoveryCharacterStatus();
    }
}
