/*
 * Defines VideoRecordingSetting, a serializable record of three ints, an id and two recording
 * times, with public properties over private fields that Unity serializes.
 */
using UnityEngine;

[System.Serializable]
public class VideoRecordingSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _recordingTime;
    /// <summary>
    /// Held separately from RecordingTime, and nothing here checks one against the other.
    /// </summary>
    [SerializeField]
    private int _minRecordingTime;

    public int ConfigID
    {
        get
        {
            return _configID;
        }
        set
        {
            _configID = value;
        }
    }

    public int RecordingTime
    {
        get
        {
            return _recordingTime;
        }
        set
        {
            _recordingTime = value;
        }
    }

    public int MinRecordingTime
    {
        get
        {
            return _minRecordingTime;
        }
        set
        {
            _minRecordingTime = value;
        }
    }
}
