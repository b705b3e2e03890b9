/*
 * Implements SDKConnectorInterface for an Android channel by calling Java singletons through JNI.
 * Most calls go to the SDK manager class, voice listening goes to a separate voice class, and
 * ShimingCheck4399 goes to a third class. Getters return the Java method's result directly.
 * Results the SDK reports back arrive as string messages on the private callback methods: these
 * parse login data, log it and hand it to PlatformUtil. The public voice methods pass their
 * strings on to SogouVoiceManager.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// Connector of the LengJing channel SDK. Calls go to the SDK manager through JNI; the SDK answers
/// through UnitySendMessage to this object (SDK_Object).
/// </summary>
public class LengJingConnector : MonoBehaviour, SDKConnectorInterface
{
    private const string SDK_MANAGER = "com.lorviro.meltalia.manager.SDKManager";
    private const string SOGOU_VOICE = "com.sdk.sogoVoice.SogoVoice";
    private const string SDK_4399 = "com.u8.sdk.FourThreeSDK";

    #region SDK联系器接口实现

    public void Init()
    {
        CallSdk(SDK_MANAGER, "Init");
    }

    public void Login(string customparams)
    {
        CallSdk(SDK_MANAGER, "Login", customparams);
    }

    public void Logout(string reason)
    {
        CallSdk(SDK_MANAGER, "Logout");
    }

    public void Exit()
    {
        CallSdk(SDK_MANAGER, "QuitGame");
    }

    public void ReleaseResource()
    {
        CallSdk(SDK_MANAGER, "ReleaseResource");
    }

    public string GetChannelLabel()
    {
        return CallSdk<string>(SDK_MANAGER, "GetChannelLabel");
    }

    public void Pay(int total, int productId, string unitName, int count, string callbackInfo, string callbackUrl)
    {
        CallSdk(SDK_MANAGER, "Pay", total, productId, count, callbackInfo, callbackUrl);
    }

    public void ShowUserCenter()
    {
        CallSdk(SDK_MANAGER, "ShowCenter");
    }

    /// <summary>
    /// Answered on the C# side without any SDK call, and always true.
    /// </summary>
    public bool CanPurchase()
    {
        return true;
    }

    public int GetPlatform()
    {
        return CallSdk<int>(SDK_MANAGER, "GetPlatform");
    }

    public string GetNickName()
    {
        return CallSdk<string>(SDK_MANAGER, "GetNickName");
    }

    public void StartListener()
    {
        CallSdk(SOGOU_VOICE, "StartListen");
    }

    public void EndListener()
    {
        CallSdk(SOGOU_VOICE, "EndListen");
    }

    public void VoiceSpeechResult(string json)
    {
        Singleton<SogouVoiceManager>.Instance.OnVoiceResult(json);
    }

    public void VoiceListenVolumChange(string value)
    {
        Singleton<SogouVoiceManager>.Instance.OnVoiceVolumChange(value);
    }

    public void VoiceSpeechError(string error)
    {
        Singleton<SogouVoiceManager>.Instance.OnVoiceError(error);
    }

    public void ShimingCheck4399()
    {
        CallSdk(SDK_4399, "shimingCheck");
    }

    public string getIsNeedAndroid()
    {
        return CallSdk<string>(SDK_MANAGER, "IsNeedAdapt");
    }

    #endregion

    #region SDK接口回调

    /// <summary>
    /// Unity calls these by name when the SDK sends a message to this object, so renaming one stops
    /// that callback even though no C# code calls it.
    /// </summary>
    private void OnLoginSuccess(string msg)
    {
        // The login log is sent before PlatformUtil.OnLogin runs. Each field is cast to string, so
        // the SDK must send every key as a JSON string.
        JsonData data = JsonMapper.ToObject(msg);
        string uid = (string)data["uid"];
        HttpLogMgr.SendLog(5, "sdk登录成功!", 0, string.Empty, uid);
        PlatformUtil.OnLogin(uid, (string)data["channelid"], (string)data["token"], (string)data["productcode"],
            (string)data["channellabel"], (string)data["username"], (string)data["customparams"]);
    }

    private void OnLoginFailed(string msg)
    {
        HttpLogMgr.SendLog(4, "sdk登录失败!");
    }

    private void OnLogout(string msg)
    {
        PlatformUtil.OnLogout(msg);
    }

    private void OnQuitGame(string msg)
    {
        PlatformUtil.OnQuitGame();
    }

    /// <summary>
    /// Quits directly through QuitGameUtil, unlike OnQuitGame, which leaves quitting to
    /// PlatformUtil.
    /// </summary>
    private void OnNo3rdExiterProvide(string msg)
    {
        QuitGameUtil.QuitGame(true);
    }

    private void OnPayFailed()
    {
        if (Global.LOG)
        {
            Debug.Log("LengJing pay failed");
        }
    }

    #endregion

    /// <summary>
    /// Resolves the Java class, asks its static getInstance for the singleton, and calls method
    /// with args as a void call. The using blocks dispose both Java references once the call
    /// returns.
    /// </summary>
    private static void CallSdk(string className, string method, params object[] args)
    {
        using (AndroidJavaClass sdkClass = new AndroidJavaClass(className))
        {
            using (AndroidJavaObject sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call(method, args);
            }
        }
    }

    /// <summary>
    /// Takes no arguments, so it only serves getters; T must match the Java return type, which here
    /// is string or int.
    /// </summary>
    private static T CallSdk<T>(string className, string method)
    {
        using (AndroidJavaClass sdkClass = new AndroidJavaClass(className))
        {
            using (AndroidJavaObject sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                return sdkObj.Call<T>(method);
            }
        }
    }
}
