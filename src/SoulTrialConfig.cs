/*
 * A serialized soul trial row holding only its Id.
 */
using UnityEngine;

[System.Serializable]
public class SoulTrialConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
