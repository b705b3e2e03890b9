/*
 * Serializable list of sign-in settings; it exposes no accessor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SignInSettings
{
    [SerializeField]
    private List<SignInSetting> _configList;
}
