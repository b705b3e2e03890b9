using UnityEngine;

[System.Serializable]
public class LotteryCharacterConfig
{
    [SerializeField]
    private int _soulPiece;
    [SerializeField]
    private int _discount;

    public int SoulPiece
    {
        get { return _soulPiece; }
    }

    /// <summary>
    /// Soul pieces needed before the character counts as discounted.
    /// </summary>
    public int Discount
    {
        get { return _discount; }
    }
}
