/*
 * Keeps the current landscape direction in a static field and raises a static event when a
 * recognised direction string arrives, but only on devices flagged for adaptation.
 */
using System;
using UnityEngine;

public class AdaptiveListener : MonoBehaviour
{
    public static Action ScreenLandscapeDirectoryChange;

    static ScreenLandscapeDirectory currentLandscapeDirectory = ScreenLandscapeDirectory.LandscapeLeft;
    public static ScreenLandscapeDirectory CurrentLandscapeDirectory
    {
        get
        {
             return currentLandscapeDirectory;
        }
    }

    void OnScreenLandscapeDirectoryChange(string param)
    {
        if(Global.IsUiNeedAdaptive == AdaptiveMachine.None)
            return;

        // Strings other than landscapeRight and landscapeLeft leave the direction unchanged and
        // fire no event.
        switch (param)
        {
            case "landscapeRight":
                currentLandscapeDirectory = ScreenLandscapeDirectory.LandscapeRight;
                break;
            case "landscapeLeft":
                currentLandscapeDirectory = ScreenLandscapeDirectory.LandscapeLeft;
                break;
            default:
                return;

        }

        if (ScreenLandscapeDirectoryChange != null)
            ScreenLandscapeDirectoryChange();
    }

    protected void Awake()
    {
        // Starts flagged devices in LandscapeRight and notifies subscribers. On other devices the
        // direction stays LandscapeLeft.
        OnScreenLandscapeDirectoryChange("landscapeRight");
    }


    private string GetDirName()
    {
        if (CurrentLandscapeDirectory == ScreenLandscapeDirectory.LandscapeLeft)
            return "left";

        return "Right";
    }
}
