/*
 * Static entry point for startup progress logging. Entries go to an HttpLog created on first use
 * from a cache file under the persistent data path, the version passed to Init, and a fixed game
 * name and endpoint. Every SendLog overload fills missing fields with 0 or empty strings and ends
 * in the six-argument form. That form stamps each entry with a rising step number and the current
 * time since startup.
 */
using UnityEngine;
using System.Text;

public class HttpLogMgr
{
    public enum TYPE
    {
        DEBUG = 2
    }

    public class LOG_TYPE
    {
        public const int LOGIN_SDK = 4;
        public const int LOGIN_SELF = 6;
    }

    private static HttpLog httplog ;

    private static string gameName = "lhsl";
	public static string url = "http://www.gamelogs.example:8120/front-node/node"; 

    private static string _gameVersion = "-1";
    private static float _lastStartTime;

	/// <summary>
	/// Should run before the first log. Otherwise HttpLog is built with version "-1" and debug
	/// builds print a warning.
	/// </summary>
	public static void Init(string gameVersion)
	{
		HttpLogMgr._gameVersion = gameVersion;
	}

	public static HttpLog getHttpLog()
	{
	    if (httplog != null)
	    {
		  return httplog;
	    }

	    _lastStartTime = Time.realtimeSinceStartup;

	    string _cachePath = ResourceManager.PersistentDataPath;

            StringBuilder strb = Global.defaultStringBuilder;
            strb.Clear();
            string _filePath = strb.Append(_cachePath).Append("Cache/HttpLogCache").Append(".txt").ToString();

            if (HttpLogMgr._gameVersion == "-1" && Global.DEBUG)
            {
				Debug.LogWarning("HttpLogMgr gameVersion not init");	
            }

	    // The field is assigned before SendStart because SendStart's own SendLog call re-enters
	    // this method and must find the instance rather than build another.
	    httplog = new HttpLog (_filePath, HttpLogMgr._gameVersion, gameName, url);
	

	    SendStart ();
	    return httplog;
	}

	private static int _stepIndex = 0;
	/// <summary>
	/// Each read advances the counter, so the first entry gets 1 and no two reads return the same
	/// value.
	/// </summary>
	public static int StepIndex
	{
		get{
			_stepIndex ++;
			return _stepIndex;
		}
	}

	private static void SendStart()
	{
		SendLog (1, "日志记录初始化!");
	}

	public static void WorkEnd()
    {

	}
    public static void SendLog(int step,string content) 
    {
		SendLog (step, content, 0);
    }
	
    public static void SendLog(int step,string content,int serverId) 
    {
		SendLog (step, content, serverId,string.Empty);
	}

	public static void SendLog(int step,string content,int serverId,string account)
	{
		SendLog (step, content, serverId,account,string.Empty);
	}

	public static void SendLog(int step,string content,int serverId,string account,string platfromUid)
	{
		SendLog (step, content, serverId, account, platfromUid, string.Empty);
	}

	public static void SendLog(int step,string content,int serverId,string account,string platfromUid,string name)
	{
		if (Global.DEBUG) {
			Debug.LogFormat (
				"httplogMsg : step {0} , content {1} serverid {2} account {3} platfromUid {4} name {5}",
				step, content, serverId, account, platfromUid, name);
		}

		float curTime = Time.realtimeSinceStartup;
		float deltaTime = curTime - _lastStartTime;
		_lastStartTime = curTime;

		string jinghao = string.Format ("{0} -->当前启动总时间{1}<--", content, curTime);

		getHttpLog ().WritLog (new HttpLogData(StepIndex,curTime,jinghao,account,serverId,name,PlatformUtil.GetChannelLabel(),platfromUid));
	}
}
