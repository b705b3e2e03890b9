/*
 * Serialized holder for the list of video recording setting rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VideoRecordingSettings
{
    [SerializeField]
    private List<VideoRecordingSetting> _configList;
}
