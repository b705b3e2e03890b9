// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: a value from 0 to 1 that runs
// onChange when it changes; a scroll bar also has the size of its thumb.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float alpha = 1f;

    private float _value = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1)
            {
                return Mathf.Round(_value * (numberOfSteps - 1)) / (numberOfSteps - 1);
            }
            return _value;
        }
        set
        {
            float before = this.value;
            _value = Mathf.Clamp01(value);
            if (before != this.value && current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
    private float _size = 1f;

    public float barSize
    {
        get { return _size; }
        set { _size = Mathf.Clamp01(value); }
    }
}
