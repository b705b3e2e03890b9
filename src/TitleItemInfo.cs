/*
 * Holds a title id and level and opens the title preview with them, packed into an ItemTipsParam's
 * two constructor slots.
 */
using UnityEngine;

public class TitleItemInfo : MonoBehaviour
{
	public int TitleId
	{
		get { return _titleId; }
		set { _titleId = value; }
	}

	public int TitleLevel
	{
		get { return _titleLevel; }
		set { _titleLevel = value; }
	}

	private int _titleId;
	private int _titleLevel;

	public void ShowTitlePanel()
	{
		UIManager uiMgr = UIManager.Instance;
        uiMgr.OpenPanel(PanelType.TitlePreviewPanel, false, new ItemTipsParam(_titleId, _titleLevel));
	}
}
