using UnityEngine;

/// <summary>
/// A tab button that stays selected once clicked: its highlight shows while it is selected.
/// </summary>
public class CustomButton : MonoBehaviour
{
    public UISprite hightLight;

    public event Callback SelectEvent;

    private bool _value;

    public bool GetValue()
    {
        return _value;
    }

    /// <summary>
    /// Selecting it (by a click or by its owner) raises SelectEvent.
    /// </summary>
    public void SetValue(bool value)
    {
        _value = value;
        hightLight.gameObject.SetActive(value);
        if (value && SelectEvent != null)
        {
            SelectEvent();
        }
    }

    void OnClick()
    {
        SetValue(true);
    }
}
