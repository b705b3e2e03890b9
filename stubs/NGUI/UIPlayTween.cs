// Stand-in for NGUI's UIPlayTween: plays the tweens of one group on its target (and the target's
// children if asked).
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;
    public bool resetOnPlay;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy)
        {
            return;
        }
        UITweener[] tweens = go.GetComponentsInChildren<UITweener>();
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup == tweenGroup && (includeChildren || tw.gameObject == go))
            {
                if (resetOnPlay)
                {
                    tw.ResetToBeginning();
                }
                tw.Play(forward);
            }
        }
    }

    public void PlayForward()
    {
        Play(true);
    }
}
