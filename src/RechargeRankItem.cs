/*
 * Fills one ranking row with a rank number and a player name, showing a medal sprite for ranks up
 * to 3 and a background on odd ranks.
 */
using UnityEngine;

public class RechargeRankItem : MonoBehaviour
{
    public UILabel labelRank;
    public UILabel labelPlayerName;
    public UISprite TopIcon;
    public GameObject back;
    void Awake()
	{
        if (labelRank == null || labelPlayerName == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogError("RechargeRankItem component not bind!");
			}
		}
    }

    public void SetRankInfo(int rank, string name)
    {
        labelRank.text = rank.ToString() ;
        labelPlayerName.text = name;
        if (rank <= 3)
        {
            this.TopIcon.gameObject.SetActive(true);
            this.TopIcon.spriteName = string.Format("ico_ranking_No{0}", rank);
        }
        else
        {
            this.TopIcon.gameObject.SetActive(false);
        }
        // Odd ranks get the background, so rows 1, 3 and 5 alternate with rows 2 and 4.
        back.SetActive( rank % 2 == 1);
    }
}
