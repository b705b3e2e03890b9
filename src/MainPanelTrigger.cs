/*
 * Runs the activate delegates when enabled in the scene type given by condition, and the deactive
 * delegates otherwise, checking again on every enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainPanelTrigger : MonoBehaviour
{
    public SceneType condition;
    public List<EventDelegate> deactive;
    public List<EventDelegate> activate;

    void OnEnable()
    {
        if (condition == SceneSingleton<MainSceneManager>.Instance.CurSceneType)
        {
            EventDelegate.Execute(activate);
        }
        else
        {
            EventDelegate.Execute(deactive);
        }
    }
}
