/*
 * Serializable holder of FAQTypeConfig rows, kept in one private Unity-serialized list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FAQTypeConfigs
{
    [SerializeField]
    private List<FAQTypeConfig> _configList;
}
