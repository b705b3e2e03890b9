// Stand-in for NGUI's UITextList: paragraphs shown on a label; the scroll bar's size is the share
// of the lines that fit the label.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public UIScrollBar scrollBar;
    public int paragraphHistory = 100;

    private readonly List<string> _paragraphs = new List<string>();

    public void Add(string text)
    {
        _paragraphs.Add(text ?? string.Empty);
        if (_paragraphs.Count > paragraphHistory)
        {
            _paragraphs.RemoveAt(0);
        }
        UpdateVisibleText();
    }

    public void Clear()
    {
        _paragraphs.Clear();
        UpdateVisibleText();
    }

    private void UpdateVisibleText()
    {
        List<string> lines = new List<string>();
        foreach (string p in _paragraphs)
        {
            // Only newlines split lines here; NGUI also wraps each paragraph to the label's width.
            lines.AddRange(p.Split('\n'));
        }
        int maxLines = lines.Count;
        if (textLabel != null && textLabel.fontSize > 0)
        {
            maxLines = Mathf.FloorToInt((float)textLabel.height / textLabel.fontSize);
        }
        int scrollHeight = Mathf.Max(0, lines.Count - maxLines);
        if (scrollBar != null)
        {
            scrollBar.barSize = lines.Count == 0 ? 1f : 1f - (float)scrollHeight / lines.Count;
        }
        if (textLabel != null)
        {
            StringBuilder text = new StringBuilder();
            // The first lines always show here; NGUI shows the lines at the scroll position.
            for (int i = 0; i < lines.Count && i < maxLines; ++i)
            {
                if (i > 0)
                {
                    text.Append('\n');
                }
                text.Append(lines[i]);
            }
            textLabel.text = text.ToString();
        }
    }
}
