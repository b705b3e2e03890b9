using UnityEngine;

/// <summary>
/// One "go to" link of an event entry: its button opens the target's system from the main scene.
/// </summary>
public class StrategyLinkItem : MonoBehaviour
{
    public UIButton btnLink;

    private TextTargetSystem _target;

    void Awake()
    {
        if (btnLink != null)
        {
            EventDelegate.Add(btnLink.onClick, OnClickLink);
        }
    }

    public void UpdateLinkInfo(TextTargetSystem target)
    {
        _target = target;
    }

    private void OnClickLink()
    {
        TargetSystem target = new TargetSystem();
        target.systemType = _target.systemType;
        target.param1 = _target.param1;
        target.param2 = _target.param2;
        target.param3 = _target.param3;
        SceneSingleton<MainSceneUIManager>.Instance.OpenTargetSystemEx(target);
    }
}
