// Stand-in for the channel SDK manager (Java class com.lorviro.meltalia.manager.SDKManager). Login
// answers with the user name it is given (UserName); pay always answers unpaid, and only a test's own
// ReportPaySuccess reports a payment; the other calls are accepted and recorded in Calls.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Sdk
{
    public class SDKManager
    {
        public const string SDK_OBJECT = "SDK_Object";

        public static string UserName = "player";
        /// <summary>The device's answer to IsNeedAdapt ("vivo" for a notched screen); empty for none.</summary>
        public static string AdaptDevice = string.Empty;
        public static string ChannelLabel = "pf_android_daldemex_ssjxbt";
        public static readonly List<string> Calls = new List<string>();

        private static readonly SDKManager _instance = new SDKManager();

        public static SDKManager getInstance()
        {
            return _instance;
        }

        /// <summary>A test's own report that the pending payment was made.</summary>
        public static void ReportPaySuccess(string json)
        {
            UnityPlayer.UnitySendMessage(SDK_OBJECT, "OnPaySuccess", json);
        }

        public void Init()
        {
            Record("Init");
        }

        public void Login(string customparams)
        {
            Record("Login " + customparams);
            SendLogin(customparams);
        }

        public void LoginRapidly()
        {
            Record("LoginRapidly");
            SendLogin(string.Empty);
        }

        public void Logout()
        {
            Record("Logout");
            UnityPlayer.UnitySendMessage(SDK_OBJECT, "OnLogout", string.Empty);
        }

        public void Pay(int total, int productId, int count, string extData, string extInfo)
        {
            Record(string.Format("Pay {0} {1} {2} {3} {4}", total, productId, count, extData, extInfo));
            UnityPlayer.UnitySendMessage(SDK_OBJECT, "OnPayFailed", string.Empty);
        }

        public void QuitGame()
        {
            Record("QuitGame");
            UnityPlayer.UnitySendMessage(SDK_OBJECT, "OnNo3rdExiterProvide", string.Empty);
        }

        public void SendStatisticsEvent(int type)
        {
            Record("SendStatisticsEvent " + type);
        }

        public void SendRoleInfo(string json)
        {
            Record("SendRoleInfo " + json);
        }

        public void ReleaseResource()
        {
            Record("ReleaseResource");
        }

        public void OnApplicationPause(bool paused)
        {
            Record("OnApplicationPause " + paused);
        }

        public void ShowCenter()
        {
            Record("ShowCenter");
        }

        public string GetChannelLabel()
        {
            return ChannelLabel;
        }

        /// <summary>0: neither QQ nor WeChat.</summary>
        public int GetPlatform()
        {
            return 0;
        }

        public string GetNickName()
        {
            return UserName;
        }

        public string IsNeedAdapt()
        {
            return AdaptDevice;
        }

        private void SendLogin(string customparams)
        {
            if (string.IsNullOrEmpty(UserName))
            {
                UnityPlayer.UnitySendMessage(SDK_OBJECT, "OnLoginFailed", "no user");
                return;
            }
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("username", UserName);
            data.Add("uid", UserName);
            data.Add("channelid", "1");
            data.Add("productcode", "lhsl");
            data.Add("token", "token-" + UserName);
            data.Add("channeluid", UserName);
            data.Add("customparams", customparams);
            data.Add("channellabel", ChannelLabel);
            UnityPlayer.UnitySendMessage(SDK_OBJECT, "OnLoginSuccess", JsonConvert.SerializeObject(data));
        }

        private static void Record(string call)
        {
            lock (Calls)
            {
                Calls.Add(call);
            }
            Debug.Log("SDKManager: " + call);
        }
    }
}
