using System;
using UnityEngine;
using Xunit;

// J70 and the way into every system: the main screen after login.
public class MainSceneTests : IDisposable
{
    private const string GRID = Boot.MAIN_SCREEN + "/SystemGrid/";

    public void Dispose()
    {
        Boot.Stop();
    }

    [Fact]
    public void LockedSystemButtonAppearsOnLevelUpAndOpensItsPanel()
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN) != null, "the main screen");
        Assert.Null(GameObject.Find(GRID + "Pet"));

        GameServer.Player player = Boot.Server.World.FindAccount("tester").FindPlayer(37);
        Boot.Server.World.SetLevel(player, 20);
        GameRun.Until(() => GameObject.Find(GRID + "Pet") != null, "the pet button");

        Assert.Null(GameRun.Run("click " + GRID + "Pet"));
        GameRun.Until(() => GameRun.IsOpened("UI Root/UI Root Main(Clone)/PetPanel(Clone)"), "the pet panel");
    }
}
