using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Conversation templates by id, read from the ConversationConfig text asset (JSON object of id to
/// template). LoadTemplateAsync parses on a worker thread; LoadTemplate waits for that or loads at
/// once.
/// </summary>
public class ConversationConfigs
{
    private Dictionary<int, JObject> _templateDict;
    private int _asyncTaskId;

    public void LoadTemplateAsync()
    {
        string jsonText = Singleton<ResourceManager>.Instance.LoadTextAsset(Global.CONVERSATION_CONFIG);
        _asyncTaskId = Singleton<GameInitializer>.Instance.AddAsyncTask(LoadTemplateCallback, jsonText);
    }

    private void LoadTemplateCallback(object threadContext)
    {
        // 在单独线程里调用
        LoadTemplateFromJson(threadContext as string);
        System.Threading.Interlocked.Exchange(ref _asyncTaskId, 0);
    }

    private void LoadTemplateFromJson(string json)
    {
        _templateDict = JsonConvert.DeserializeObject<Dictionary<int, JObject>>(json);

        if (_templateDict == null)
        {
            if (Global.DEBUG)
                Debug.LogWarning("Failed to load conversation template!");
            _templateDict = new Dictionary<int, JObject>();
        }
    }

    public void LoadTemplate()
    {
        int asyncTaskId = _asyncTaskId;

        // If an async load is pending, wait for it instead of loading again.
        if (asyncTaskId != 0)
        {
            Singleton<GameInitializer>.Instance.WaitForAsyncTask(asyncTaskId);
            return;
        }

        if (_templateDict != null)
            return;

        string jsonText = Singleton<ResourceManager>.Instance.LoadTextAsset(Global.CONVERSATION_CONFIG);
        LoadTemplateFromJson(jsonText);
    }
}
