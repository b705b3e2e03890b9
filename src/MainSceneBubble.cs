/*
 * Shows a speech bubble that follows a transform and, for the hot-spring system, pops up random
 * text on each spring tick. SetBubbleInfo attaches the target and subscribes, and
 * ReleaseFollowTarget detaches and unsubscribes, so the two calls should be paired.
 */
using UnityEngine;

public class MainSceneBubble : MonoBehaviour
{
    public UIFollowTarget    target;
    public UIPlayTween       bubbleTween  = null;
    public UILabel           labelBubble  = null;

    private  SystemType      _systemType;

    private  void Awake()
    {
        if (target == null || bubbleTween == null  || labelBubble  == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("MainSceneBubble component not bind!");
            }
        }
    }

    private  void OnDestroy()
    {
    }

    public  void SetBubbleInfo(SystemType systemType, Transform transform, Vector3 offset)
    {
        _systemType              = systemType;
        target.Target            = transform;
        target.targetOffset      = offset;
        RegisterEvent();
    }

    private  void RegisterEvent()
    {
        // Only HotSpring subscribes; other system types leave the bubble without a tick handler.
        if (_systemType == SystemType.HotSpring)
        {
            Singleton<GameManager>.Instance.HotSpringMgr.SpringTickEvent +=  OnSpringTick;
        }
    }

    private  void UnRegisterEvent()
    {
        GameManager  mgr = Singleton<GameManager>.Instance;
        // Returns quietly when GameManager is null, so there is nothing to unsubscribe from.
        if (mgr == null)
        {
            return;
        }

        if (_systemType == SystemType.HotSpring)
        {
            mgr.HotSpringMgr.SpringTickEvent -=  OnSpringTick;
        }
    }

    public  void ReleaseFollowTarget()
    {
        target.Target = null;
        UnRegisterEvent();
    }

    private  void OnSpringTick()
    {
        // Ticks are ignored while hidden, outside the Prepare scene, or while the spring buff is
        // active.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        MainSceneManager mgr = MainSceneManager.Instance;
        if (mgr.CurSceneType != SceneType.Prepare)
        {
            return;
        }
        bool hasBuff = Singleton<GameManager>.Instance.HotSpringMgr.HasSpringBuff;
        if (!hasBuff)
        {
            int[]       textArr = HotSpringMgr.GetSpringSetting().BubbleText;
            // The integer Random.Range excludes its maximum, so the index falls in 0..Length-1.
            int         ltextId = Random.Range(0, textArr.Length);
            labelBubble.text    = LanUtil.GetLanStr(textArr[ltextId]);
            bubbleTween.PlayForward();
            // Plays the tween back after 2 unscaled seconds, so a paused time scale does not keep
            // the bubble up.
            Singleton<TimerEventMgr>.Instance.Add(2f, OnHideBubble, TimeType.Unscaled);
        }
    }

    private  void OnEnable()
    {
        if (_systemType == SystemType.HotSpring)
        {
            bool      hasBuff = Singleton<GameManager>.Instance.HotSpringMgr.HasSpringBuff;
            if (hasBuff)
            {
                // With the buff already active the bubble is hidden on enable, in line with
                // OnSpringTick, which shows nothing while the buff lasts.
                bubbleTween.gameObject.SetActive(false);
            }
        }

    }

    private  void OnHideBubble()
    {
        bubbleTween.Play(false);
    }
}
