/*
 * Holds the serialized list of SpecialTrainingSetting rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpecialTrainingSettings
{
    [SerializeField]
    private List<SpecialTrainingSetting> _configList;
}
