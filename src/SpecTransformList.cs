/*
 * Serializable list of named Transforms, with lookup by name, replacement by index and bulk
 * activation of every listed object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpecTransformList : MonoBehaviour
{
    [Serializable]
    public struct SpecTransform
    {
        public string Name;
        public Transform SpecObjTran;
    }
    
    public List<SpecTransform> specTransformList;
    
    /// <summary>
    /// Linear search in which the first entry with a matching name wins. Null comes back for an
    /// empty list or a missing name, with a warning only under Global.DEBUG.
    /// </summary>
    public Transform GetTransform(string name)
    {
        if (specTransformList == null || specTransformList.Count == 0)
        {
            return null;
        }

        for (int i = 0; i < specTransformList.Count; ++i)
        {
            if (specTransformList[i].Name == name)
            {
                return specTransformList[i].SpecObjTran;
            }
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning("Failed to find spec transform for: " + name);
        }
        return null;
    }

    public void SetTransform(Transform transform, int index)
    {
        if (transform == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Set Null Transform!");
            }
            return;
        }

        if (specTransformList == null || index >= specTransformList.Count)
        {
            return;
        }

        // The list indexer returns a copy of the struct, so the stored entry cannot be edited in
        // place. The copy is changed and written back instead.
        SpecTransform specTran = specTransformList[index];

        specTran.SpecObjTran = transform;
        specTransformList[index] = specTran;
    }

    public void SetTransformEnable(bool isEnable)
    {
        if (specTransformList == null || specTransformList.Count <= 0)
        {
            return;
        }

        for(int i = 0; i < specTransformList.Count; ++i)
        {
            specTransformList[i].SpecObjTran.gameObject.SetActive(isEnable);
        }
    }
}
