using UnityEngine;

/// <summary>
/// One soul-resonance slot: the resonance's id, or an empty slot; a click reports the id.
/// </summary>
public class SoulResonanceIco : MonoBehaviour
{
    public UILabel labName;
    public GameObject emptyMark;

    private int _soulResonanceId;

    public event Callback<int> ClickEvent;

    public void UpdateSoulResonance(int soulResonanceId)
    {
        _soulResonanceId = soulResonanceId;
        labName.text = soulResonanceId.ToString();
        emptyMark.SetActive(false);
    }

    public void ResetEmptySkill()
    {
        _soulResonanceId = 0;
        labName.text = string.Empty;
        emptyMark.SetActive(true);
    }

    private void OnClick()
    {
        if (ClickEvent != null && _soulResonanceId != 0)
        {
            ClickEvent(_soulResonanceId);
        }
    }
}
