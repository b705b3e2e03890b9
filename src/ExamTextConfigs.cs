/*
 * Serialized list of exam text rows, with no lookup exposed.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExamTextConfigs
{
    [SerializeField]
    private List<ExamTextConfig> _configList;
}
