using UnityEngine;

/// <summary>
/// A cart actor on the escort road: moves along the road with its trip and, clicked, asks to rob it.
/// </summary>
public class EscorItem : MonoBehaviour
{
    private EscortMgr.EscortPlayer _info;
    private Vector3 _startPos;
    private float _totalDistance;

    public event Callback<long> SelectEvent;

    public long PlayerId
    {
        get { return _info.Info.PlayerID; }
    }

    public void Init(EscortMgr.EscortPlayer info, Vector3 startPos, float totalDistance)
    {
        _info = info;
        _startPos = startPos;
        _totalDistance = totalDistance;
        Tick();
    }

    public void Tick()
    {
        float percent = GameManager.Instance.EscortMgr.GetEscortPercent(PlayerId);
        Vector3 pos = _startPos;
        pos.x = _startPos.x + _totalDistance * percent;
        transform.position = pos;
    }

    private void OnClick()
    {
        if (SelectEvent != null)
        {
            SelectEvent(PlayerId);
        }
    }
}
