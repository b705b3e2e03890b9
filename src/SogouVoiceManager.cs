//*************************************************************************
//	创建日期:	2016/9/20
//	文件名称:	搜狗语音管理器	
//*************************************************************************

using System.Diagnostics;
using Debug = UnityEngine.Debug;

using LitJson;


using UnityEngine;
/// <summary>
/// 搜狗语音管理类
/// </summary>
public class SogouVoiceManager:Singleton<SogouVoiceManager>
{
   
    #region RecordSoundAPI回掉方法
    /// <summary>
    /// Cycles from DEFAULT to LISTEN (StartListen) to WORKING (StopListen), then back to DEFAULT on
    /// a result, an error or a timeout.
    /// </summary>
    private VoiceState state = VoiceState.DEFAULT;
    public event Callback<string> VoiceResultEvent; //语音结果返回回调
    /// <summary>
    /// The pending recognition timeout. It is cancelled and cleared when a result or error arrives.
    /// </summary>
    private TimerEvent _timer;
    public event Callback<float> VoiceLinstenVolumChangeEvent;

    /// <summary>
    /// Seconds, set to 3 in Awake and measured in unscaled time.
    /// </summary>
    private float VOICE_WORK_TIME_OUT;
    /// <summary>
    /// 语音状态
    /// </summary>
    private enum VoiceState
    {
        DEFAULT = 0,//默认
        LISTEN = 1,//监听中
        WORKING = 2,//语音识别工作中
    }

	protected override void Awake()
	{
        base.Awake();
        state = VoiceState.DEFAULT;
        VOICE_WORK_TIME_OUT = 3;
	}

    #region 公用方法
    /// <summary>
    /// 开始监听
    /// </summary>
    public void StartListen()
    {
        //非默认状态不允许操作
        if (state != VoiceState.DEFAULT)
        {
            if (Global.DEBUG)
                Debug.LogWarningFormat("Now voice state -> {0} can not linsten!", state);
            return;
        }
        // The state changes before the platform call, so a second StartListen while listening is
        // refused.
        state = VoiceState.LISTEN;

        PlatformUtil.StartListen();
    }
    /// <summary>
    /// 结束监听
    /// </summary>
    public void StopListen()
    {
        //非监听中不允许操作
        if (state != VoiceState.LISTEN)
        {
            if (Global.DEBUG)
                Debug.LogWarningFormat("Now voice state -> {0} can not stop!", state);
            return;
        }
        state = VoiceState.WORKING;
        PlatformUtil.StopListen();
        // Cancels any earlier timer so that only one timeout is ever pending.
        CancelTimer();
        // If no result arrives within 3 seconds, the state returns to DEFAULT and any later result
        // is discarded.
        _timer = Singleton<TimerEventMgr>.Instance.Add(VOICE_WORK_TIME_OUT, OnVoiceWorkingTimeOut, TimeType.Unscaled);
    }
    /// <summary>
    /// 识别超时
    /// </summary>
    void OnVoiceWorkingTimeOut()
    {
        // The timer has already fired, so the reference is dropped without cancelling it.
        _timer = null;
        if (state == VoiceState.WORKING)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarningFormat("sogou voice working time out -> {0}", VOICE_WORK_TIME_OUT);
            }
            state = VoiceState.DEFAULT;
        }
    }

    private void CancelTimer()
    {
        if (_timer != null)
        {
            _timer.Cancel();
            _timer = null;
        }
    }

    #endregion
    /// <summary>
    /// 语音识别结果
    /// </summary>
    /// <param name="str"></param>
    public void OnVoiceResult(string str)
    {
        //工作状态中才允许执行
        if(state != VoiceState.WORKING)
        {
            if (Global.DEBUG)
                Debug.LogWarningFormat("Now voice state -> {0} but receive voiceResult -> {1}!", state, str);
            return;
        }

        // A valid result stops the timeout before the state resets and listeners are notified.
        CancelTimer();
        state = VoiceState.DEFAULT;
        if(VoiceResultEvent != null)
        {
            VoiceResultEvent(str);
        }
    }
    /// <summary>
    /// 语音识别错误
    /// </summary>
    /// <param name="speechError"></param>
    public void OnVoiceError(string speechError)
    {
        // An error resets from any state, unlike results and volume updates, which require a
        // specific state.
        CancelTimer();
        state = VoiceState.DEFAULT;
        if(Global.DEBUG)
            Debug.LogWarning(speechError);
    }

    /// <summary>
    /// 监听音量变化
    /// </summary>
    /// <param name="value"></param>
    public void OnVoiceVolumChange(string value)
    {
        if(state != VoiceState.LISTEN)
        {
            if (Global.DEBUG)
                Debug.LogWarningFormat("Now voice state -> {0} but receive VoiceVolumChange -> {1}!", state, value);
            return;
        }

        int volum = 0;
        // The volume is parsed as an int and divided by 100, so "45" becomes 0.45. Strings that
        // fail to parse are ignored.
        if(int.TryParse(value,out volum))
        {
            if(VoiceLinstenVolumChangeEvent != null)
            {
                VoiceLinstenVolumChangeEvent(volum / 100f);
            }
        }
    }
    #endregion
}
