/*
 * A serialized compose recipe: its id and the RewardItem array that synthesis needs.
 */
using UnityEngine;

[System.Serializable]
public class ItemComposeConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private RewardItem[] _synthesisNeedItem;

    public int Id
    {
        get { return _id; }
    }

    public RewardItem[] SynthesisNeedItem
    {
        get { return _synthesisNeedItem; }
    }
}
