// Stand-in for NGUI's UIInput: the text value, shown on its label, with onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string _value = string.Empty;

    /// <summary>Whether the input has the keyboard focus.</summary>
    public bool isSelected { get; set; }

    public string value
    {
        get { return _value; }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (_value == value)
            {
                return;
            }
            _value = value;
            if (label != null)
            {
                label.text = value;
            }
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    /// <summary>True when the text is longer than the character limit (0 means no limit).</summary>
    public bool IsValueTooLong(string val)
    {
        return characterLimit > 0 && val != null && val.Length > characterLimit;
    }
}
