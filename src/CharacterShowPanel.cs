using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the characters a system can give, e.g. a lottery box. The characters of each quality
/// are laid out in the prefab under qualityRoots, indexed by Character.CharacterQualityType.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class CharacterShowPanel : MonoBehaviour
{
    /// <summary>
    /// Open parameter: the system asking and the quality to show.
    /// </summary>
    public class PreviewType
    {
        public SystemType systemType;
        public Character.CharacterQualityType qualityType;
    }

    public List<GameObject> qualityRoots;
    public UIButton closeBtn;

    private OpenClosePanel _openClosePanel;

    void Awake()
    {
        if (qualityRoots == null || closeBtn == null)
        {
            if (Global.DEBUG)
                Debug.LogError("CharacterShowPanel component not bind!");
        }
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        EventDelegate.Add(closeBtn.onClick, OnCloseClick);
    }

    void OnDestroy()
    {
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnOpenStart;
        }
    }

    void OnOpenStart(object param)
    {
        PreviewType preview = (PreviewType)param;
        for (int i = 0; i < qualityRoots.Count; i++)
        {
            qualityRoots[i].SetActive(i == (int)preview.qualityType);
        }
    }

    void OnCloseClick()
    {
        _openClosePanel.ClosePanel();
    }
}
