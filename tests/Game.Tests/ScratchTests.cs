using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
public class ScratchTests : IDisposable
{
    public void Dispose() { Boot.Stop(); }
    [Fact]
    public void Scratch()
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN) != null && UIManager.Instance.GetUIGroup(UIGroupType.Main) != null, "main");
        Boot.Server.World.SetLevel(Boot.Server.World.FindAccount("tester").FindPlayer(37), 20);
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN + "/SystemGrid/Discovery") != null, "btn");
        GameRun.Run("click " + Boot.MAIN_SCREEN + "/SystemGrid/Discovery");
        GameRun.Frames(30);
        SelectCharacterMgr picker = GameManager.Instance.SelectCharacterMgr;
        Console.WriteLine("TYPE " + picker.ShowType + " sel " + picker.IsCharacterSelectable(1001) + " " + picker.SelectCharacter(1001) + " open " + UIManager.Instance.IsPanelOpend(PanelType.DiscoveryPanel));
    }
}
