/*
 * Shifts the local x of chosen UI transforms by a base value for the current direction plus an
 * offset for the device, on enable and on every AdaptiveListener direction change. The device
 * offset comes from GameInitializer's table, matched against Global.IsUiNeedAdaptive.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdaptiveIphoneX : MonoBehaviour
{
    /// <summary>
    /// Entries are paired by index with leftPosition and rightPosition, so all three lists must
    /// have the same count.
    /// </summary>
    public List<Transform> needApdativeTrans;
    public List<int> leftPosition;
    public List<int> rightPosition;

    protected void OnEnable()
    {
        // The handler is subscribed before the first pass, and removed on disable so disabled
        // objects ignore later changes.
        RigsiterDirectoryChangeEvent();
        Apdative();
    }

    protected void OnDisable()
    {
        RemvoeDirectoryChangeEvent();
    }


    protected void Apdative()
    {
        if (needApdativeTrans.Count != leftPosition.Count || needApdativeTrans.Count != rightPosition.Count)
        {
            Debug.LogError("please check apdative param count");
            return;
        }

        var apdativeMachine = Global.IsUiNeedAdaptive;
        if (apdativeMachine == AdaptiveMachine.None)
            return;

        // When the direction is LandscapeLeft, rightPosition and the table's leftOffset are used,
        // and otherwise leftPosition and rightOffset.
        var isRightDirectory = AdaptiveListener.CurrentLandscapeDirectory == ScreenLandscapeDirectory.LandscapeLeft;

        List<int> offsetList = isRightDirectory ? rightPosition : leftPosition;

        var offset = 0;
        //計算出左右方向補償的偏移値
        var list = Singleton<GameInitializer>.Instance.needAdaptiveMachineList;
        foreach (var item in list)
        {
            if (item.machine == apdativeMachine)
            {
                // If no table entry matches the device, offset stays 0.
                offset = isRightDirectory ? item.leftOffset : item.rightOffset;
                break;
            }
        }

        for (int i = 0, iMax = needApdativeTrans.Count; i < iMax; i++)
        {
            Transform tempTran = needApdativeTrans[i];
            if (tempTran != null)
            {
                TweenPosition tp = tempTran.GetComponent<TweenPosition>();
                if (tp != null)
                {
                    Destroy(tp);
                }
                Vector2 temp = tempTran.localPosition;
                // For example, a base of 120 and an offset of 30 give x = 150. Assigning through a
                // Vector2 also sets local z to 0.
                temp.x = offsetList[i] + offset;
                tempTran.localPosition = temp;
            }
        }
    }

    protected void OnDirectoryChangeEvent()
    {
        Apdative();
    }

    protected void RigsiterDirectoryChangeEvent()
    {
        AdaptiveListener.ScreenLandscapeDirectoryChange += Apdative;
    }

    protected void RemvoeDirectoryChangeEvent()
    {
        AdaptiveListener.ScreenLandscapeDirectoryChange -= Apdative;
    }
}
