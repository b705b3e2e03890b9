/*
 * Tests the resource manager's asynchronous prefab loading and instancing, how a prefab request
 * list is cleared, the atlas unloader's counting, and how widgets shift on a notched screen. Each
 * test boots the game through GameRun. Dispose resets the global flags and SDK labels that the
 * tests change and stops the run, so every test starts from the same process-wide state.
 */
using System;
using UnityEngine;
using Xunit;

// Asset loading, atlas unloading, screen-notch adaptation.
public class AssetTests : IDisposable
{
    public void Dispose()
    {
        Global.isEnableAtlasUnloader = false;
        Global.isChecked = false;
        Sdk.SDKManager.AdaptDevice = string.Empty;
        // Restores the channel label that the notch test replaces with its own.
        Sdk.SDKManager.ChannelLabel = "pf_android_daldemex_ssjxbt";
        GameRun.Stop();
    }

    [Fact]
    public void AsyncLoadCallsBackWithThePlaceholderPrefab()
    {
        GameRun.Boot();
        ResourceManager resMgr = ResourceManager.Instance;
        UnityEngine.Object loaded = null;
        Assert.True(resMgr.LoadPrefabAsync<Transform>("CreateCharacterPanel", ResourcePriority.Normal, true, (prefab, param) => loaded = prefab));
        // Right after the call the load is only queued, so the name is not yet in the finished
        // list.
        Assert.False(resMgr.IsInFinishedList("CreateCharacterPanel"));
        GameRun.Until(() => loaded != null, "the prefab");

        Assert.True(resMgr.IsInFinishedList("CreateCharacterPanel"));
        Assert.Equal("CreateCharacterPanel", loaded.name);
        Transform instance = resMgr.CreateInstance<Transform>("CreateCharacterPanel");
        Assert.NotNull(instance.GetComponent<CreateCharacterPanel>().nameInput);
        // The instance is a new object built from the loaded prefab, not the prefab itself.
        Assert.NotSame(loaded, instance);
    }

    [Fact]
    public void ClearingARequestListKeepsTheCriticalOnes()
    {
        GameRun.Boot();
        PrefabRequestList list = new PrefabRequestList(2);
        foreach (bool critical in new[] { false, true, false })
        {
            PrefabRequest request = ResourceManager.Instance.PrefabRequestPool.Get();
            request.isCritical = critical;
            list.List.Add(request);
        }
        list.CurLoadingCount = 2;

        // A plain Clear keeps only the critical requests: of the three added, one survives, and
        // the loading count drops from 2 to 1.
        list.Clear();
        Assert.Single(list.List);
        Assert.True(list.List[0].isCritical);
        Assert.Equal(1, list.CurLoadingCount);
        // Passing true drops the critical requests as well.
        list.Clear(true);
        Assert.Empty(list.List);
    }

    [Fact]
    public void AtlasesAreCountedOnlyWhenEnabledAndNotIgnored()
    {
        GameRun.Boot();
        AtlasUnloaderManager atlasMgr = AtlasUnloaderManager.Instance;
        Global.isEnableAtlasUnloader = false;
        // While the unloader is disabled, Acquire counts nothing and returns false.
        Assert.False(atlasMgr.Acquire("MainUI"));

        Global.isEnableAtlasUnloader = true;
        Assert.True(atlasMgr.Acquire("MainUI", true, null, "UI Root/Panel/Icon"));
        // Even with the unloader enabled, this atlas name is not counted.
        Assert.False(atlasMgr.Acquire("LoadingUI"));
        Assert.True(atlasMgr.Release("MainUI", "UI Root/Panel/Icon"));
        Assert.False(atlasMgr.Release("NeverAcquired"));
    }

    [Fact]
    public void NotchedScreenShiftsWidgetsByDirection()
    {
        // A unique temporary data root keeps this test's platform config file apart from other
        // runs.
        string dataRoot = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dataRoot, "persistent", "Config"));
        System.IO.File.WriteAllText(System.IO.Path.Combine(dataRoot, "persistent", "Config", "PlatformConfig.txt"), "SDK");
        Sdk.SDKManager.ChannelLabel = "pf_android_oppo";
        Sdk.SDKManager.AdaptDevice = "vivo";
        Global.isChecked = false;
        GameRun.Boot(dataRoot);
        NeedAdaptiveMachine vivo = new NeedAdaptiveMachine();
        vivo.machine = AdaptiveMachine.VivoX21;
        vivo.leftOffset = 30;
        vivo.rightOffset = 20;
        GameInitializer.Instance.needAdaptiveMachineList.Add(vivo);

        GameObject widget = new GameObject("widget");
        // The fields are filled while the object is inactive, so the component first runs on
        // activation with them already set.
        widget.SetActive(false);
        AdaptiveIphoneX adaptive = widget.AddComponent<AdaptiveIphoneX>();
        adaptive.needApdativeTrans = new System.Collections.Generic.List<Transform> { widget.transform };
        adaptive.leftPosition = new System.Collections.Generic.List<int> { 40 };
        adaptive.rightPosition = new System.Collections.Generic.List<int> { 100 };
        widget.SetActive(true);
        Assert.Equal(60f, widget.transform.localPosition.x);

        Sdk.UnityPlayer.UnitySendMessage("Adapter_Go", "OnScreenLandscapeDirectoryChange", "landscapeLeft");
        // The direction message is handled on a later frame, so frames must pass before the
        // position is checked.
        GameRun.Frames(2);
        Assert.Equal(130f, widget.transform.localPosition.x);
    }
}
