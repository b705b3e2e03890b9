using UnityEngine;

/// <summary>
/// Shown after a loss: the ways to grow stronger.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class IncreaseApproachPanel : MonoBehaviour
{
    public OpenClosePanel OpenClosePanel
    {
        get { return GetComponent<OpenClosePanel>(); }
    }
}
