using UnityEngine;

[System.Serializable]
public class SpringSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int[] _bubbleText;

    public int ConfigID
    {
        get { return _configID; }
    }

    /// <summary>
    /// Text ids of the hot spring's random bubble lines.
    /// </summary>
    public int[] BubbleText
    {
        get { return _bubbleText; }
    }
}
