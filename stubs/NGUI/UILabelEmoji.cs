// Stand-in for the game's NGUI add-on UILabelEmoji: puts the text (emoji codes left as they are) on its UILabel.
using UnityEngine;

public class UILabelEmoji : MonoBehaviour
{
    public void InitLabel(string text)
    {
        GetComponent<UILabel>().text = text;
    }
}
