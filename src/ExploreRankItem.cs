using UnityEngine;

/// <summary>
/// One row of the explore rank list.
/// </summary>
public class ExploreRankItem : MonoBehaviour
{
    public UILabel labelRank;
    public UILabel labelPlayerName;
    public UILabel labelFinishCount;
    public UISprite topIcon;
    public GameObject selfMark;

    void Awake()
    {
        if (labelRank == null || labelPlayerName == null || labelFinishCount == null || topIcon == null ||
            selfMark == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreRankItem component not bind!");
        }
    }

    public void SetInfo(ExploreRankBean bean, int rank)
    {
        labelRank.text = rank.ToString();
        labelPlayerName.text = bean.PlayerName;
        labelFinishCount.text = bean.FinishCount.ToString();
        // Ranks 1 to 3 get the medal sprite named by rank, as in the other rank lists.
        topIcon.gameObject.SetActive(rank <= 3);
        if (rank <= 3)
        {
            topIcon.spriteName = string.Format("ico_ranking_No{0}", rank);
        }
        selfMark.SetActive(GameManager.Instance.ExploreMgr.isSelfRank(bean.PlayerId));
    }
}
