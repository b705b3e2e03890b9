/*
 * Level-filtered wrapper over Unity's Debug logging. Init splits a LogEnableType bit mask into one
 * static flag per level. Every public method checks its flag and returns early, otherwise it hands
 * off to LogOut or Format, which add rich-text color tags for errors and warnings and a prefix for
 * exceptions. All flags start true, so everything prints until Init is called.
 */
using UnityEngine;
using System;

public class LogUtil
{
    //Cache/PlayerFightAttribute
    public const string PLAYER_ATTRIBUTE_CACHE = "Cache/PlayerFightAttribute";
    public const string ENEMY_ATTRIBUTE_CACHE = "Cache/EnemyFightAttribute";
    
    public static bool IsOpenLog
    {
        get
        {
            // True when at least one level is enabled.
            return _isShowLog || _isShowAssert || _isShowWarning || _isShowException || _isShowError;
        }
    }
    public static bool IsShowLog
    {
        get
        {
            return _isShowLog;
        }
    }

    public static bool IsShowAssert
    {
        get
        {
            return _isShowAssert;
        }
    }

    public static bool IsShowWarning
    {
        get
        {
            return _isShowWarning;
        }
    }

    public static bool IsShowException
    {
        get
        {
            return _isShowException;
        }
    }

    public static bool IsShowError
    {
        get
        {
            return _isShowError;
        }
    }
    private static bool _isShowLog = true;

    private static bool _isShowAssert = true;

    private static bool _isShowWarning = true;

    private static bool _isShowError = true;

    private static bool _isShowException = true;
    private static LogEnableType _logEnableType;

    /// <summary>
    /// Each level is on when its bit is set in the mask. Passing Log | Error, for example, leaves
    /// warnings, asserts and exceptions off.
    /// </summary>
    public static void Init(LogEnableType logEnableType)
    {
        _logEnableType = logEnableType;
        _isShowLog = (_logEnableType & LogEnableType.Log) != 0;
        _isShowAssert = (_logEnableType & LogEnableType.Assert) != 0;
        _isShowWarning = (_logEnableType & LogEnableType.Warning) != 0;
        _isShowError = (_logEnableType & LogEnableType.Error) != 0;
        _isShowException = (_logEnableType & LogEnableType.Exception) != 0;
    }

    
    /// <summary>
    /// Error and Warning text is wrapped in color tags, and Exception goes through LogError with an
    /// "exception: " prefix. Assert, or any other type, falls to default and prints nothing.
    /// </summary>
    private static void LogOut(object str_, LogType logType_ = LogType.Log)
    {
        switch (logType_)
        {
            case LogType.Log:
                Debug.Log(str_);
                break;
            case LogType.Error:
                Debug.LogError("<color=#FF0000>" + str_ + "</color>");
                break;
            case LogType.Exception:
                Debug.LogError(string.Format("exception: {0}", str_));
                break;
            case LogType.Warning:
                Debug.LogWarning("<color=#CFB53B>" + str_ + "</color>");
                break;
            default:
                break;
        }
    }
    

    /// <summary>
    /// Same routing as the overload above, but the Unity object is passed as the log context so the
    /// console entry can point at it.
    /// </summary>
    private static void LogOut(object str_, UnityEngine.Object content, LogType logType_ = LogType.Log)
    {
        switch (logType_)
        {
            case LogType.Log:
                Debug.Log(str_, content);
                break;
            case LogType.Error:
                Debug.LogError("<color=#FF0000>" + str_ + "</color>", content);
                break;
            case LogType.Exception:
                Debug.LogError(string.Format("exception: {0}", str_), content);
                break;
            case LogType.Warning:
                Debug.LogWarning("<color=#CFB53B>" + str_ + "</color>", content);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The color tags and prefix are joined into the format string itself, so args are substituted
    /// after they are added. The exception branch first inserts str_ into the prefix with
    /// string.Format.
    /// </summary>
    private static void Format(string str_, LogType logType = LogType.Log, params object[] args_)
    {
        switch (logType)
        {
            case LogType.Log:
                Debug.LogFormat(str_, args_);
                break;
            case LogType.Error:
                Debug.LogErrorFormat("<color=#FF0000>" + str_ + "</color>", args_);
                break;
            case LogType.Exception:
                Debug.LogErrorFormat(string.Format("exception: {0}", str_), args_);
                break;
            case LogType.Warning:
                Debug.LogWarningFormat("<color=#CFB53B>" + str_ + "</color>", args_);
                break;
            default:
                break;
        }
    }

    #region Debug
    /// <summary>
    /// No public method logs at the Exception or Assert level; those flags only feed IsOpenLog and
    /// the getters.
    /// </summary>
    public static void Log(object content)
    {
        if (!IsShowLog)
        {
            return;
        }

        LogOut(content, LogType.Log);
    }

    
    public static void Log(object message, UnityEngine.Object content)
    {
        if (!IsShowLog)
        {
            return;
        }

        LogOut(message, content, LogType.Log);
    }

    public static void LogFormat(string format, params object[] args)
    {
        if (!IsShowLog)
        {
            return;
        }
        Format(format, LogType.Log, args);
    }

    public static void LogWarning(object message)
    {
        if (!IsShowWarning)
        {
            return;
        }

        LogOut(message, LogType.Warning);
    }

    public static void LogWarning(object message, UnityEngine.Object content)
    {
        if (!IsShowWarning)
        {
            return;
        }

        LogOut(message, content, LogType.Warning);
    }

    public static void LogWarningFormat(string format, params object[] args)
    {
        if (!IsShowWarning)
        {
            return;
        }
        Format(format, LogType.Warning, args);
    }


    public static void LogError(object content)
    {
        if (!IsShowError)
        {
            return;
        }

        LogOut(content, LogType.Error);
    }

    public static void LogError(object message, UnityEngine.Object content)
    {
        if (!IsShowError)
        {
            return;
        }

        LogOut(message, content, LogType.Error);
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
        if (!IsShowError)
        {
            return;
        }
        Format(format, LogType.Error, args);
    }

    #endregion
}
