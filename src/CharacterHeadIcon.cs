using UnityEngine;

/// <summary>
/// Head portrait of a character at a stage, optionally with its growth level. Character id 0 shows
/// an empty slot.
/// </summary>
public class CharacterHeadIcon : MonoBehaviour
{
    public UISprite headSprite;
    public UILabel growthLevelLabel;

    /// <summary>
    /// A fighter not known yet: an empty head.
    /// </summary>
    public void SetUnknowState()
    {
        UpdateHead(0, 0, 0);
    }

    public void UpdateHead(int charId, int stage, int growthLevel, bool isShowGrowthLevel = false)
    {
        UIAtlas atlas = null;
        string spriteName = null;
        CharacterConfig config = charId != 0 ? Singleton<ConfigManager>.Instance.Character.FindConfigById(charId) : null;
        if (config != null)
        {
            CharacterResourceConfig resourceConfig = null;
            CharacterResourceConfig.CharacterResource resource = CharacterResourceConfig.GetResource(config.ResourceId, stage, out resourceConfig);
            if (resource != null)
            {
                atlas = resourceConfig.HeadPortraitAtlas;
                spriteName = resource.headPortrait;
            }
        }
        headSprite.atlas = atlas;
        headSprite.spriteName = spriteName;

        if (growthLevelLabel != null)
        {
            bool isShow = isShowGrowthLevel && config != null && growthLevel > 0;
            growthLevelLabel.gameObject.SetActive(isShow);
            growthLevelLabel.text = growthLevel.ToString();
        }
    }
}
