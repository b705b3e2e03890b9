/*
 * Fills a detail view for one title: name, description, attributes, unlock condition and level
 * text, plus a preview over the player's fighting character. UndateTitleInfo is the entry point,
 * called directly by other panels or from the open event when an ItemTipsParam is passed.
 * Depending on the config resource type, the title shows as a label, a sprite or a spawned 3D
 * prefab kept in titlePrew. Closing the panel shuts the character preview and hands that prefab
 * back to the ActorResourceManager.
 */
using UnityEngine;

public class PreviewTitlePanel : MonoBehaviour
{
    public UILabel titleDec;
    public TitleAttribute titleAttributes;
    public UILabel activeCondtion;
    public UILabel titleLevel;
    public UILabel titleName;
    public Transform titlePos;
    public UISprite picTitle;
    public UILabel labTitle;

    private OpenClosePanel _PreviewPanel;
    public OpenClosePanel ShowTitlePanel { get { return _PreviewPanel; } }


    /// <summary>
    /// Only SpawanPreviewTitle sets this and only RemovePreviewTitle clears it; it is null while no
    /// 3D title is shown.
    /// </summary>
    Transform titlePrew = null;

    /// <summary>
    /// Local scale for the spawned prefab, 110 on each axis unless changed in the inspector.
    /// </summary>
    public float localX = 110;
    public float localY = 110;
    public float LocalZ = 110;
    private void Awake()
    {
        if (titleDec == null || titleAttributes == null || activeCondtion == null || titleLevel == null || titleName ==null ||picTitle == null||labTitle ==null)
        {
            if (Global.DEBUG)
                Debug.LogError("TitleItem bind error");
            // With a missing binding, Awake returns before subscribing, so opening and closing
            // then do nothing here.
            return;
        }
        _PreviewPanel = this.gameObject.GetComponent<OpenClosePanel>();
        _PreviewPanel.OnOpenStartEvent += OnOpenCloseStart;
        _PreviewPanel.OnCloseStartEvent += OnPanelCloseStart;

    }

    private void OnOpenCloseStart(object parm)
    {
        // Opening without a parameter leaves the contents as they were last filled.
        if (parm != null)
        {
            ItemTipsParam item = (ItemTipsParam)parm;
            int id = item.itemId;
            UndateTitleInfo(id);
        }

    }

    public void UndateTitleInfo(int id)
    {
        TitleConfig config = TitleMgr.GetTitleConfig(id);
        if (config == null)
        {
            return;
        }
        GameManager gm = GameManager.Instance;
        TitleMgr titleMgr = gm.TitleMgr;
        // The shown stage is reset to the current one, so the preview uses that stage's skin.
        gm.SoulPressMgr.ShowStage = gm.SoulPressMgr.CurStage;
        CharacterPreviewManager mgr = SceneSingleton<CharacterPreviewManager>.Instance;
        Character character = gm.MainPlayer.GetCharacterById(gm.Mission.FightingCharacter);
        mgr.PreloadCharacter(character.CharId, character.Stage, SoulPressMgr.GetSkinId(gm.SoulPressMgr.ShowStage), true, ResourcePriority.High, CharacterPreviewManager.PreviewType.Title);
        mgr.PreviewCharacter();
        TitleOverViewType titleOverViewType = (TitleOverViewType)config.ResourceType;
        picTitle.gameObject.SetActive(titleOverViewType == TitleOverViewType.Pic);
        labTitle.gameObject.SetActive(titleOverViewType == TitleOverViewType.Lable);
        // Lable gets the localized name. Pic gets a sprite from the Title resource table, left
        // unchanged if the sprite name is empty. Any other type spawns a 3D prefab at titlePos.
        if (titleOverViewType == TitleOverViewType.Lable)
        {
            labTitle.text = LanUtil.GetLanStr(config.TitleName);
        }
        else if (titleOverViewType == TitleOverViewType.Pic)
        {
            ResourceConfig configR = null;
            ResourceConfig.Resource r = ResourceConfig.GetResource(ResourceConfig.ResourceType.Title, config.ShowID, out configR);
            if (!string.IsNullOrEmpty(r.iconSprite))
            {
                picTitle.atlas = configR.IconAtlas;
                picTitle.spriteName = r.iconSprite;
            }
        }
        else
        {
            SpawanPreviewTitle(id, titlePos.position);
        }
        titleName.text = LanUtil.GetLanStr(config.TitleName);
        titleDec.text = LanUtil.GetLanStr(config.TitleDesc);
        titleAttributes.Init(id);
        activeCondtion.text = LanUtil.GetLanStr(config.ConditionID);
        titleLevel.text = TitleMgr.GetTitleLevel((TitleOverViewType)config.ResourceType);
    }
    private void Distory()
    {
        if (_PreviewPanel != null)
        {
            _PreviewPanel.OnCloseStartEvent -= OnPanelCloseStart;
        }
    }
    private void OnPanelCloseStart()
    {
        ClosePreview();
        RemovePreviewTitle();
    }

    private void RemovePreviewTitle()
    {
        if (titlePrew == null)
        {
            return;
        }
        // Layer and scale are set to Default and 320 before the despawn, so the object does not
        // keep its NGUI preview settings.
        titlePrew.gameObject.layer = LayerMask.NameToLayer("Default");
        titlePrew.localScale = new Vector3(320, 320, 320);
        ActorResourceManager mgr = Singleton<ActorResourceManager>.Instance;
        mgr.DespawnEx(titlePrew, 1f);
        titlePrew = null;
    }

    private void SpawanPreviewTitle(int titleId, Vector3 pos)
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        int resourceID = TitleMgr.GetTitleConfig(titleId).ResourceID;
        ActorSpecialConfig.Config config = ActorSpecialConfig.GetResource(ActorSpecialConfig.ResourceType.title, resourceID);
        titlePrew = resourceMgr.Spawn(config.actorPrefab, pos, Quaternion.identity,titlePos, true);
        // Moved onto the NGUI layer and scaled by localX, localY and LocalZ.
        titlePrew.gameObject.layer = LayerMask.NameToLayer("NGUI");
        titlePrew.localScale = new Vector3(localX, localY, LocalZ);
    }


    private void ClosePreview()
    {


        CharacterPreviewManager mgr = SceneSingleton<CharacterPreviewManager>.Instance;
        if (mgr != null)
        {
            mgr.ClosePreview();
        }

    }
}
