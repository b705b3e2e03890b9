using UnityEngine;

/// <summary>
/// A price: the currency's text and the amount.
/// </summary>
public class IconController : MonoBehaviour
{
    public UILabel typeLabel;
    public UILabel priceLabel;

    public void SetIcon(int priceType, int price, string text)
    {
        typeLabel.text = text;
        priceLabel.text = price.ToString();
    }
}
