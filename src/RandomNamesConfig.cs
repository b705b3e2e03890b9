using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name parts for the create-character screen; a random name is a first part followed by a
/// last part.
/// </summary>
public class RandomNamesConfig : ScriptableObject
{
    [SerializeField]
    private List<string> _firstNameList;
    [SerializeField]
    private List<string> _lastNameList;

    public string GetRandomName()
    {
        string firstName = _firstNameList[Random.Range(0, _firstNameList.Count)];
        string lastName = _lastNameList[Random.Range(0, _lastNameList.Count)];
        return firstName + lastName;
    }
}
