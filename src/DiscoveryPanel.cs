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
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(101762));
        }
    }

    /// <summary>
    /// With the team out the picker is not reset; it shows the team as it was sent: its heads, power
    /// and chance through the picker's selection, and the discovery's time.
    /// </summary>
    private void OnOpenFinished()
    {
        DiscoveryMgr discoveryMgr = GameManager.Instance.DiscoveryMgr;
        if (discoveryMgr.CurDiscoveryStatus == DiscoveryStatus.None)
        {
            selectCharacter.InitDiscoveryCharacterStatus();
            return;
        }
        selectCharacter.consumeTimes.text = string.Format(LanUtil.GetLanStr(3607), discoveryMgr.DiscoveryConsumeTime / 60f);
        GameManager.Instance.SelectCharacterMgr.Init(SelectCharacterShowType.ShowUnlockUsedLimit,
            discoveryMgr.CurDiscoveryInfo.GetDiscoveryCharacters(), null, false, false, 3, 3);
    }
}
