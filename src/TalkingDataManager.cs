//*************************************************************************
//	创建日期:	2016-2-15 15:08
//	文件名称:	TalkingDataManager.cs
//	说明:		talkingdata数据统计管理器
//*************************************************************************

using System;
using UnityEngine;
using Object = UnityEngine.Object;


/// <summary>
/// talking-data数据统计管理器
/// </summary>
public class TalkingDataManager : Singleton<TalkingDataManager>
{

	/// <summary>
	/// Identifier for the statistics service, kept as a public field so other code can read it from
	/// the singleton.
	/// </summary>
	public string appId = "YOUR_TALKINGDATA_APP_ID";



}
