using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Task templates, read from the TaskConfig text asset: parsed on the async task queue of
/// GameInitializer, or at once by LoadTemplate (which waits for a pending async parse).
/// </summary>
public class TaskManager : Singleton<TaskManager>
{
    public const string TASK_CONFIG = "TaskConfig";

    private JToken _taskTemplates;
    private int _asyncTaskId;

    public void LoadTemplateAsync()
    {
        if (_taskTemplates != null || _asyncTaskId != 0)
        {
            return;
        }
        string json = Singleton<ResourceManager>.Instance.LoadTextAsset(TASK_CONFIG);
        _asyncTaskId = Singleton<GameInitializer>.Instance.AddAsyncTask(LoadTemplateCallback, json);
    }

    public void LoadTemplate()
    {
        if (_asyncTaskId != 0)
        {
            Singleton<GameInitializer>.Instance.WaitForAsyncTask(_asyncTaskId);
            return;
        }
        if (_taskTemplates != null)
        {
            return;
        }
        LoadTemplateCallback(Singleton<ResourceManager>.Instance.LoadTextAsset(TASK_CONFIG));
    }

    private void LoadTemplateCallback(object state)
    {
        string json = state as string;
        _taskTemplates = string.IsNullOrEmpty(json) ? new JArray() : JToken.Parse(json);
        _asyncTaskId = 0;
    }
}
