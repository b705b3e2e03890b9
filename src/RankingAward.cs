/*
 * A serialized ranking award row exposing only its id.
 */
using UnityEngine;

[System.Serializable]
public class RankingAward
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
