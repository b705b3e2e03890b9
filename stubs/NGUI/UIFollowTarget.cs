// Stand-in for the HUD add-on's UIFollowTarget (the game's variant): keeps the object at its
// target's position plus an offset (no screen projection headless).
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public Vector3 targetOffset;

    public Transform Target { get; set; }

    private void LateUpdate()
    {
        UpdatePos();
    }

    public void UpdatePos()
    {
        if (Target != null)
        {
            transform.position = Target.position + targetOffset;
        }
    }
}
