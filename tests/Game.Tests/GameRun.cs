using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Boots the game through the host's own start and drives it as the player does: frames, host
/// commands, and a login.
/// </summary>
public static class GameRun
{
    public const string LOGIN_PANEL = "UI Root (Login)/LoginPanel/normalLoginPanel/";
    public const string PLATFORM_LOGIN_PANEL = "UI Root (Login)/LoginPanel/platformLoginPanel/";

    public static void Boot(string dataRoot = null)
    {
        global::Boot.Start(null, dataRoot);
    }

    /// <summary>The exceptions the game has logged (the engine stand-in logs what a handler throws).</summary>
    private static readonly List<string> _loggedExceptions = new List<string>();

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void WatchLog()
    {
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            if (type == LogType.Exception)
            {
                lock (_loggedExceptions)
                {
                    _loggedExceptions.Add(condition + "\n" + stackTrace);
                }
            }
        };
    }

    /// <summary>Ends the test's boot; the test fails if the game logged an exception on the way.</summary>
    public static void Stop()
    {
        global::Boot.Stop();
        string[] logged;
        lock (_loggedExceptions)
        {
            logged = _loggedExceptions.ToArray();
            _loggedExceptions.Clear();
        }
        Assert.True(logged.Length == 0, "the game logged an exception:\n" + string.Join("\n", logged));
    }

    /// <summary>Runs frames until the condition holds; the server answers in real time, so each
    /// frame also gives it a moment, and a busy machine gets at least 30 s.</summary>
    public static void Until(Func<bool> condition, string what, int maxFrames = 3000)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; (i < maxFrames || clock.ElapsedMilliseconds < 30000) && !condition(); ++i)
        {
            Engine.RunFrame();
            Thread.Sleep(1);
        }
        Assert.True(condition(), "timed out waiting for " + what);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            Engine.RunFrame();
            Thread.Sleep(1);
        }
    }

    public static string Run(string command)
    {
        return Program.Run(command);
    }

    /// <summary>True when the panel at the path is active and open.</summary>
    public static bool IsOpened(string path)
    {
        GameObject go = GameObject.Find(path);
        return go != null && go.GetComponent<OpenClosePanel>().IsOpened;
    }

    public static LoginManager Login
    {
        get { return Singleton<LoginManager>.Instance; }
    }

    /// <summary>Types the account into the login screen and presses login.</summary>
    public static void LoginAs(string account, string password)
    {
        Until(() => Login.CurServer != null && IsOpened("UI Root (Login)/LoginPanel"), "the login screen");
        Assert.Null(Run("input \"" + LOGIN_PANEL + "userName\" " + account));
        Assert.Null(Run("input \"" + LOGIN_PANEL + "passWord\" " + password));
        Assert.Null(Run("click " + LOGIN_PANEL + "loginButton"));
    }
}
