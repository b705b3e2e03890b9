using UnityEngine;

/// <summary>
/// Tab button whose highlight object shows while the tab is the selected one.
/// </summary>
public class ShowCustomButton : MonoBehaviour
{
    public GameObject highLight;

    public void ShowLight()
    {
        highLight.SetActive(true);
    }

    public void BackLight()
    {
        highLight.SetActive(false);
    }
}
