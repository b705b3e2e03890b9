using System.IO;
using UnityEngine;

/// <summary>
/// Settings of one update run: who asks (game, channel, country, device, app version), the package
/// folders under the persistent data path that updated files go to, and whether downloading over
/// mobile data is allowed. A sub-package build unlocks SubpackagesDirectorys in order, one a level
/// threshold; the first package is always needed.
/// </summary>
public class LhslGameUpdateConfig
{
    public static string[] AllPackage = new string[] { "Package0", "Package1", "Package2" };
    public static string[] FirstPackage = new string[] { "Package0" };

    private string _gameAlias = "lhsl";
    private string _channel;
    private string _country;
    private string _deviceId;
    private int _localAppVersion;
    private bool _isAllowViaWWW;

    public string GameAlias
    {
        get { return _gameAlias; }
    }

    public string Channel
    {
        get { return _channel; }
    }

    public string Country
    {
        get { return _country; }
    }

    public string DeviceId
    {
        get { return _deviceId; }
    }

    public int LocalAppVersion
    {
        get { return _localAppVersion; }
    }

    public string[] SubpackagesDirectorys
    {
        get { return AllPackage; }
    }

    public bool IsAllowViaWWW
    {
        get { return _isAllowViaWWW; }
    }

    public void InitConfig()
    {
        _channel = AppConst.Channel;
        _country = AppConst.Country;
        _deviceId = SystemInfo.deviceUniqueIdentifier;
        _localAppVersion = AppConst.LocalAppVersion;
    }

    public void CreateFirstPackageFolder()
    {
        CreateFolders(FirstPackage);
    }

    public void CreateAllPackageFolder()
    {
        CreateFolders(AllPackage);
    }

    public void SetIsAllowViaWWW(bool isAllow)
    {
        _isAllowViaWWW = isAllow;
    }

    private static void CreateFolders(string[] folders)
    {
        for (int i = 0; i < folders.Length; ++i)
        {
            Directory.CreateDirectory(ResourceManager.PersistentDataPath + folders[i]);
        }
    }
}
