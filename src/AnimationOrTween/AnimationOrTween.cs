/*
 * Shared enums for tween and animation playback: a signed play direction, when to disable an
 * object after playing, how to treat a disabled target before playing, and which input event
 * starts playback.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
