using UnityEngine;
using System.Collections;

/// <summary>
/// The path from startLevelId to endLevelId on the explore map. It is drawn once the run has
/// gone that way; SetLineState animates the drawing of the step just taken.
/// </summary>
public class ExploreMapLine : MonoBehaviour
{
    public int startLevelId;
    public int endLevelId;
    public UISprite line;
    public float showTime = 1f;

    public event Callback lineShowFinishEvent;

    void Awake()
    {
        if (line == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreMapLine component not bind!");
        }
    }

    public void SetExploredState()
    {
        StopAllCoroutines();
        ExploreMgr mgr = GameManager.Instance.ExploreMgr;
        // A step to the current level whose effect is still to be played stays undrawn until
        // SetLineState draws it.
        bool isReached = mgr.IsFinishExplored(endLevelId) ||
                         (mgr.IsCurLevel(endLevelId) && !mgr.IsNeedPlayEffect(endLevelId));
        line.fillAmount = mgr.IsFinishExplored(startLevelId) && isReached ? 1f : 0f;
    }

    public void SetLineState(int curLevelId, int preLevelId)
    {
        if (startLevelId != preLevelId || endLevelId != curLevelId)
            return;

        StopAllCoroutines();
        StartCoroutine(ShowLine());
    }

    IEnumerator ShowLine()
    {
        float time = 0f;
        line.fillAmount = 0f;
        while (time < showTime)
        {
            yield return null;
            time += Time.deltaTime;
            line.fillAmount = Mathf.Clamp01(time / showTime);
        }
        // The step has been shown, so later refreshes draw this line at once.
        GameManager.Instance.ExploreMgr.SetIsNeedPlayEffect = false;
        if (lineShowFinishEvent != null)
        {
            lineShowFinishEvent();
        }
    }
}
