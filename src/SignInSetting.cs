/*
 * Serializable row holding one sign-in config id, read through ConfigID.
 */
using UnityEngine;

[System.Serializable]
public class SignInSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
