/*
 * Each test runs one boot of the game through GameRun and checks each stage by polling a condition
 * that is named for the failure message. Dispose stops the run so the next test starts from a
 * fresh boot.
 */
using System;
using UnityEngine;
using Xunit;

// From the start to the login screen, then login and the main level.
public class BootTests : IDisposable
{
    public void Dispose()
    {
        GameRun.Stop();
    }

    [Fact]
    public void BootsToLoginThenLogsInToTheMainLevel()
    {
        GameRun.Boot();
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/LoginPanel"), "the login screen");

        bool gameStarted = false;
        GameRun.Until(() => GameManager.Instance.MainPlayer != null, "the game's systems");
        // The handler is attached after MainPlayer exists, so GameManager's systems are up, and
        // before LoginAs, so the start event that the login raises is caught.
        GameManager.Instance.GameStartEvent += isInit => gameStarted = isInit;
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => LevelManager.Instance.IsMainLevel, "the main level");

        Assert.Equal(LoginState.GameStart, GameRun.Login.State);
        Assert.True(gameStarted);
        Assert.Equal("Tester", GameManager.Instance.MainPlayer.PlayerInfo.PlayerName);
        Assert.Null(GameObject.Find("UI Root (Login)"));
    }
}
