/*
 * Each test boots the game and waits until ConfigManager reports its tables loaded. The tests then
 * read rows through the table lookups and localised strings through LanUtil. They also build a
 * CharacterResourceConfig in the scene and query it through its static lookups.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Design tables, localised text, character art lookup.
public class ConfigTests : IDisposable
{
    public ConfigTests()
    {
        GameRun.Boot();
        GameRun.Until(() => ConfigManager.Instance.IsLoaded, "the design tables");
    }

    public void Dispose()
    {
        GameRun.Stop();
    }

    [Fact]
    public void StartupFillsEveryTableAndLooksUpRows()
    {
        ConfigManager configMgr = ConfigManager.Instance;
        // Reflection checks every public instance property whose type name ends in Configs or
        // Settings, so a table added later is covered without editing the test. A null value fails
        // with that property's name.
        foreach (PropertyInfo property in typeof(ConfigManager).GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.PropertyType.Name.EndsWith("Configs") || property.PropertyType.Name.EndsWith("Settings"))
            {
                Assert.True(property.GetValue(configMgr) != null, property.Name + " was not loaded");
            }
        }

        Assert.Equal(2, configMgr.ArenaConfig.GetArenaConfigByRank(5).ID);
        // A rank past the table's last row gives null rather than the last row.
        Assert.Null(configMgr.ArenaConfig.GetArenaConfigByRank(1000));
        Assert.Equal(110002, TitleMgr.GetTitleConfig(2).TitleName);
        Assert.Equal(101, configMgr.Scene.GetFirstScene().GetFirstLevel().Id);
        Assert.Equal("1.0.0", configMgr.GlobalSetting.GetConfigById(1).GameVersion);
    }

    [Fact]
    public void TextIdsGiveTheirTextAndUnknownIdsNull()
    {
        Assert.Equal("Please enter a name.", LanUtil.GetLanStr(20));
        Assert.Null(LanUtil.GetLanStr(999999));
    }

    [Fact]
    public void CharacterArtFallsBackToLowerStages()
    {
        // A resource config group as the resource config prefab holds it.
        GameObject go = new GameObject("Character Resource Config");
        // The object stays inactive while the component is added, so any Awake or OnEnable on it
        // runs only once the list is filled and the object is activated below.
        go.SetActive(false);
        CharacterResourceConfig config = go.AddComponent<CharacterResourceConfig>();
        config.characterConfigs = new List<CharacterResourceConfig.CharacterResource>();
        foreach (int grade in new[] { 0, 2 })
        {
            CharacterResourceConfig.CharacterResource resource = new CharacterResourceConfig.CharacterResource();
            resource.id = 1001;
            resource.grade = grade;
            resource.prefab = "Hero1001-" + grade;
            config.characterConfigs.Add(resource);
        }
        go.SetActive(true);

        // There is no grade 1 entry, so the lookup falls back to grade 0. Grade 3 falls back to
        // grade 2, the highest stage below it.
        Assert.Equal("Hero1001-0", CharacterResourceConfig.GetResource(1001, 1).prefab);
        Assert.Equal("Hero1001-2", CharacterResourceConfig.GetResource(1001, 3).prefab);
        // Character 1001's table row names resource 1001.
        Assert.Equal("Hero1001-2", CharacterResourceConfig.GetResourceConfigByCharacterId(1001, 2).prefab);
        // An unknown character id gives null.
        Assert.Null(CharacterResourceConfig.GetResourceConfigByCharacterId(4242, 0));
    }
}
