using UnityEngine;

/// <summary>
/// The main-scene actor's commands: Run moves the actor sideways to the target X at runSpeed,
/// then raises PlayerCommandFinishEvent.
/// </summary>
public class PlayerCommand : MonoBehaviour
{
    public float runSpeed = 3f;

    private bool _isRunning;
    private float _targetX;

    public event Callback<PlayerCommandType> PlayerCommandFinishEvent;

    public void DoCommand(PlayerCommandType type, float targetX)
    {
        _targetX = targetX;
        _isRunning = true;
    }

    void Update()
    {
        if (!_isRunning)
        {
            return;
        }
        Vector3 pos = transform.position;
        float step = runSpeed * Time.deltaTime;
        pos.x = Mathf.Abs(_targetX - pos.x) <= step ? _targetX : pos.x + (_targetX > pos.x ? step : -step);
        transform.position = pos;
        if (pos.x == _targetX)
        {
            _isRunning = false;
            if (PlayerCommandFinishEvent != null)
            {
                PlayerCommandFinishEvent(PlayerCommandType.Run);
            }
        }
    }
}
