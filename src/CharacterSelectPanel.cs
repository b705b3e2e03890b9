/*
 * Each opening rebuilds the buttons from the manager's current list, and
 * SelectCharacterChangedEvent keeps their labels in step between openings. A button's GameObject
 * name is the only link back to its character: clicks, relabelling and event matching all read it.
 * A click does not relabel its own button; the label follows only once the manager reports the
 * change.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色选择: the characters of SelectCharacterMgr's list that the player has, one button a
/// character named after its id and labelled with the character's name; a click picks or drops it (the manager keeps the limits and tells
/// the panel that opened this one). Close confirms the picks.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class CharacterSelectPanel : MonoBehaviour
{
    public UIGrid characterGrid;
    public UIButton btnClose;

    private OpenClosePanel _openClosePanel;
    private List<GameObject> _items = new List<GameObject>();

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        EventDelegate.Add(btnClose.onClick, OnCloseClick);
        GameManager.Instance.SelectCharacterMgr.SelectCharacterChangedEvent += OnSelectCharacterChanged;
    }

    void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        // Unsubscribing is skipped when no GameManager instance is left.
        if (gameMgr != null)
        {
            gameMgr.SelectCharacterMgr.SelectCharacterChangedEvent -= OnSelectCharacterChanged;
        }
    }

    private void OnOpenPanelStart(object param)
    {
        // Buttons of the last opening are removed so the list matches the manager's current list
        // and unlock state.
        for (int i = 0; i < _items.Count; i++)
        {
            Destroy(_items[i]);
        }
        _items.Clear();
        List<SelectCharacter> characters = GameManager.Instance.SelectCharacterMgr.CharacterList;
        for (int i = 0; i < characters.Count; i++)
        {
            // A locked character gets no button, so it can be neither clicked nor relabelled.
            if (!characters[i].IsUnlock)
            {
                continue;
            }
            // Character 1001 gives a button named "1001", which OnItemClick and UpdateItem turn
            // back into 1001 with int.Parse.
            GameObject item = new GameObject(characters[i].CharId.ToString());
            item.transform.SetParent(characterGrid.transform, false);
            GameObject label = new GameObject("label");
            label.transform.SetParent(item.transform, false);
            label.AddComponent<UILabel>();
            item.AddComponent<UIButton>();
            // The assignment replaces any handler already set on this listener.
            UIEventListener.Get(item).onClick = OnItemClick;
            _items.Add(item);
            UpdateItem(item);
        }
        characterGrid.Reposition();
    }

    private void OnItemClick(GameObject item)
    {
        SelectCharacterMgr mgr = GameManager.Instance.SelectCharacterMgr;
        int charId = int.Parse(item.name);
        // The label is not changed here; OnSelectCharacterChanged relabels the button when the
        // manager reports the change.
        if (mgr.IsCharacterSelected(charId))
        {
            mgr.UnselectCharacter(charId);
        }
        else
        {
            mgr.SelectCharacter(charId);
        }
    }

    private void OnSelectCharacterChanged(int charId, SelectState state)
    {
        // Only buttons of the current opening are searched; a change for a character without a
        // button is ignored.
        GameObject item = _items.Find(go => go.name == charId.ToString());
        if (item != null)
        {
            UpdateItem(item);
        }
    }

    /// <summary>
    /// The item's label: the character's name, marked while picked.
    /// </summary>
    private void UpdateItem(GameObject item)
    {
        int charId = int.Parse(item.name);
        string name = LanUtil.GetLanStr(Singleton<ConfigManager>.Instance.Character.GetConfigById(charId).Name);
        item.GetComponentInChildren<UILabel>(true).text = GameManager.Instance.SelectCharacterMgr.IsCharacterSelected(charId) ? name + " *" : name;
    }

    private void OnCloseClick()
    {
        // The picks are confirmed before the panel starts closing.
        GameManager.Instance.SelectCharacterMgr.ConfirmSelection();
        _openClosePanel.Close();
    }
}
