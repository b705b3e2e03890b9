/*
 * Holds id-to-text strings in a ScriptableObject. Unity cannot serialize a Dictionary, so the
 * serialization callbacks copy the dictionary into a list of StringPair before saving and rebuild
 * it from that list after loading. GetLanStr reads the dictionary of the instance held by
 * ConfigManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanUtil : ScriptableObject, ISerializationCallbackReceiver
{
    [Serializable]
    public struct StringPair
    {
        public StringPair(int id, string text)
        {
            this.id = id;
            this.text = text;
        }
        
        public int id;
        public string text;
    };

    [SerializeField]
    private List<StringPair> _globalStringList;

    private Dictionary<int, string> _globalString = new Dictionary<int, string>();

    public Dictionary<int,string> GlobalStringDict
    {
        get
        {
            return _globalString;
        }
    }

    public void OnAfterDeserialize()
    {
        _globalString.Clear();
        for(int i = 0; i < _globalStringList.Count; ++i)
        {
            StringPair pair = _globalStringList[i];
            // Add throws on a repeated id, so the serialized list must hold each id only once. The
            // list is then dropped until the next save rebuilds it.
            _globalString.Add(pair.id, pair.text);
        }
        _globalStringList = null;
    }

    public void OnBeforeSerialize()
    {
        _globalStringList = new List<StringPair>();
        foreach (KeyValuePair<int, string> pair in _globalString)
        {
            _globalStringList.Add(new StringPair(pair.Key, pair.Value));
        }
    }

    public static string GetLanStr(int id)
    {
        string globalStr = string.Empty;
        Dictionary<int, string> globalDict = Singleton<ConfigManager>.Instance.LanUtil.GlobalStringDict;
        if (globalDict == null)
        {
            Debug.LogWarning("lanUtil not load success");
        }
        // On a missing id, TryGetValue sets the out value to null, so the caller gets null rather
        // than the empty string. The warning is written only when Global.LOG is set.
        if (!globalDict.TryGetValue(id, out globalStr) && Global.LOG)
        {
            Debug.LogWarning("Failed to find global string: " + id);
        }
        return globalStr;
    }
}
