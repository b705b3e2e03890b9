/*
 * A function-open notice row that exposes only its serialized id.
 */
using UnityEngine;

[System.Serializable]
public class FuncOpenNoticeConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
