/*
 * Runs a ticker for the latest chat preview inside a panel: each cycle shows the text, scrolls it
 * left if it is wider than the panel, slides it up out of view, then slides fresh text in from
 * below. One reusable tween and one wait timer drive the loop through ShowPoolRewardInfo,
 * OnPoolRewardAutoRoll and OnRollComplete, and the loop stops once the panel is closed. Opening
 * the panel cancels any running loop and restarts from the label's default position, and clicking
 * the trigger opens the chat panel.
 */
using UnityEngine;
using DG.Tweening;

public class MainSceneChatPreview : MonoBehaviour
{
	public UIEventTrigger  chatTrigger;
    public UILabel labelPoolRewardInfo;
	public int moveDistance = 30;   // 单次滚动的距离
	public Ease rollEase = Ease.Linear;
	public float stopTime = .8f;    // 停止动画时间
	public float rollSpeedX = 60;   // 横滚动动画单位距离使用时间
	public float rollSpeedY = 60;   // 纵滚动动画单位距离使用时间
	public float panelRegionWidth = 271;            // 显示区域宽度
	/// <summary>
	/// Captured in Awake; every position test in the loop compares against it.
	/// </summary>
	Vector3 _labelDefaultLocalPos = Vector3.zero;   // 滚动文本的默认位置
    Tweener _showingTweener;                        // 滚动动画
    TimerEvent _showingWaitTimer;                   // 滚动停止时间（动画停止时间）
    OpenClosePanel _openClosePanel;                 //所属面板开关

    UILabelEmoji _labelEmoji;

    private  void Awake()
    {
        if (labelPoolRewardInfo == null || chatTrigger == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("MillionPoolRewardInfoPanel component not bind!");
            }
        }

        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        _labelDefaultLocalPos = labelPoolRewardInfo.transform.localPosition;
        _labelEmoji = labelPoolRewardInfo.GetComponent<UILabelEmoji>();

        EventDelegate.Add(chatTrigger.onClick, OnOpenChatPanel);
    }

    private  void OnDestroy()
    {
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnOpenStart;
        }

        CancelShowPoolRewardInfo ();
    }

    private  void OnOpenStart(object param)
    {
        // Cancelling first keeps a reopen from running two loops at once.
        CancelShowPoolRewardInfo ();
        InitPoolRewardInfo ();
    }

    // 初始化跑马灯信息
    void InitPoolRewardInfo()
    {
        SetRewardLabelContent ();
        labelPoolRewardInfo.transform.localPosition = _labelDefaultLocalPos;
        ShowPoolRewardInfo ();
    }

    void SetRewardLabelContent()
    {
        string labelContent = GetPoolRewardString ();
        _labelEmoji.InitLabel(labelContent);
    }
    
    #region 滚动动画
    // 停止滚动动画
    void CancelShowPoolRewardInfo()
    {
        if (_showingTweener != null)
        {
            _showingTweener.Kill ();
            _showingTweener = null;
        }

        if (_showingWaitTimer != null)
        {
            _showingWaitTimer.Cancel ();
            _showingWaitTimer = null;
        }
    }
    
    // 开始跑马灯
    void ShowPoolRewardInfo()
    {
        // Above the default y means the text has just scrolled up out of view: refresh it, or
        // close the panel when there is no preview, then roll in at once.
        if (labelPoolRewardInfo.transform.localPosition.y > _labelDefaultLocalPos.y)
        {
            var previewInfo = Singleton<GameManager>.Instance.ChatMgr;
            if (previewInfo.HasPreviewInfo)
            {
                SetRewardLabelContent ();
            }
            else
            {
                _openClosePanel.ClosePanel ();
            }

            OnPoolRewardAutoRoll ();
        }
        else
        {
            // Otherwise pause before the next roll: the full stopTime when x is at its default
            // (text just arrived), half of it after a horizontal scroll, e.g. 0.8 s or 0.4 s.
            float time = labelPoolRewardInfo.transform.localPosition.x == _labelDefaultLocalPos.x ? stopTime : stopTime * 0.5f;
            _showingWaitTimer = Singleton<TimerEventMgr>.Instance.Add(time, OnPoolRewardAutoRoll, TimeType.Unscaled);
        }
    }
    
    // 获取跑马灯消息数据
    string GetPoolRewardString()
    {
        var previewInfo = Singleton<GameManager>.Instance.ChatMgr;
        return previewInfo.GetPreviewChatInfo().content;
    }
    
    // 跑马灯自动滚动
    void OnPoolRewardAutoRoll()
    {
        if (_showingWaitTimer != null)
        {
            _showingWaitTimer.Cancel ();
            _showingWaitTimer = null;
        }
        // A closed panel ends the loop here.
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        Vector3 pos = labelPoolRewardInfo.transform.localPosition;
        float posX = pos.x;
        float posY = pos.y;
        float time = 0f;

        if (posY > _labelDefaultLocalPos.y)
        {
            // Case 1: jump to twice moveDistance below the current y, then tween up by
            // moveDistance; starting from default + 30, the label jumps to default - 30 and slides
            // to default in 30 / 60 = 0.5 s.
            posY -= moveDistance * 2;
            posX = _labelDefaultLocalPos.x;
            labelPoolRewardInfo.transform.localPosition = new Vector3(_labelDefaultLocalPos.x, posY, pos.z);
            pos = labelPoolRewardInfo.transform.localPosition;
            posY += moveDistance;
            time = moveDistance / rollSpeedY;
        }
        else if (Mathf.Abs((posY - _labelDefaultLocalPos.y)) < 0.5f && posX == _labelDefaultLocalPos.x && labelPoolRewardInfo.width > panelRegionWidth)
        {
            // Case 2: text at rest and wider than the panel scrolls left by the overflow, e.g.
            // width 391 gives 120 units over 120 / 60 = 2 s; the 0.5 tolerance absorbs float drift
            // in y.
            float distance = labelPoolRewardInfo.width - panelRegionWidth;
            posX -= distance;
            time = distance / rollSpeedX;
        }
        else
        {
            // Case 3: slide up by moveDistance, out of view, which leads to case 1 on the next
            // roll.
            posY += moveDistance;
            time = moveDistance / rollSpeedY;
        }
            
        var target = new Vector3(posX, posY, pos.z);
        // The tween is created once with auto-kill off so it can be reused; later rolls restart it
        // with ChangeValues from pos, which case 1 has reset to the jumped position.
        if (_showingTweener == null)
        {
            _showingTweener = labelPoolRewardInfo.transform.DOLocalMove(target, time)
                .SetEase(rollEase).SetAutoKill(false)                                        
                .OnComplete(OnRollComplete);
        }
        else
        {
            _showingTweener.ChangeValues(pos, target, time);
            _showingTweener.Play();
        }
    }
    
    // 跑马灯滚动动画结束
    void OnRollComplete()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        ShowPoolRewardInfo ();
    }
    #endregion

    void OnOpenChatPanel()
    {
        var uiManager = MainSceneUIManager.Instance;
        if (uiManager != null)
        {
            SystemItem systemInfo = uiManager.GetSystemInfo(SystemType.Chat);
            MainSceneUIManager.Instance.OpenPanel(systemInfo.panelType, systemInfo.isExclusive);
        }
    }
}
