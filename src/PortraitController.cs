/*
 * Shows a portrait for a character, monster, resource or archive entry on one of two targets: an
 * atlas sprite or a palette texture. The public setters turn an id into a resource id, stage and
 * name id using config tables. SetPortrait then draws with the sprite when one is bound, and falls
 * back to the texture otherwise. The name label is filled only when both the label and a nonzero
 * name id are present.
 */
using UnityEngine;

public class PortraitController : MonoBehaviour
{
    public enum ResourceConfigType
    {
        CharacterResourceConfig = 0,
        ResourceConfig = 1,
    }

    public UISprite portrait;
    public UIPaletteTexture portraitTexture;
    public UILabel labName;

    /// <summary>
    /// When true, the sprite is resized to its native pixel size after each change, and the flag is
    /// also passed to the palette texture.
    /// </summary>
    public bool isMakePixelPerfect = true;

    private void Start()
    {
        // Warns only under Global.DEBUG; with neither target bound, the setters still update the
        // label but never change an image.
        if(portrait == null && portraitTexture == null && Global.DEBUG)
        {
            Debug.LogError("SpriteController component not bind!");
        }
    }

    public void SetPortraitByCharacterId(int id, int stage = 0, bool isDesaturate = false)
    {
        int resourceId = 0;
        int name = 0;
        // The character table is checked first, so an id found in both tables resolves to the
        // character; an id in neither returns before the label or image is touched.
        CharacterConfig characterConfig = Singleton<ConfigManager>.Instance.Character.FindConfigById(id);
        if (characterConfig != null)
        {
            resourceId = characterConfig.ResourceId;
            name = characterConfig.Name;
        }
        else
        {
            MonsterConfig monsterConfig = Singleton<ConfigManager>.Instance.MonsterConfig.GetConfigById(id);
            if (monsterConfig != null)
            {
                resourceId = monsterConfig.ResourceId;
                name = monsterConfig.Name;
            }
            else
            {
                return;
            }
        }
        // Monster ids also use the character resource path, so their stage selects a
        // CharacterResource the same way.
        SetPortrait(ResourceConfigType.CharacterResourceConfig, ResourceConfig.ResourceType.None, resourceId, stage, name, isDesaturate, id);
    }

    public void SetPortrait(ResourceConfigType type, ResourceConfig.ResourceType resourceType, int resourceId, int stage = 0, int nameId = 0, bool isDesaturate = false, int id = 0)
    {
        // A nameId of 0 means no name, so the label keeps its previous text.
        if (labName != null && nameId != 0)
        {
            labName.text = LanUtil.GetLanStr(nameId);
        }

        if (portrait != null)
        {
            UIAtlas atlas = null;
            string spriteName = null;
            // ResourceConfig lookups use resourceType and resourceId and ignore stage; the other
            // type looks up by resourceId and stage.
            if (type == ResourceConfigType.ResourceConfig)
            {
                ResourceConfig outConfig = null;
                ResourceConfig.Resource resource = ResourceConfig.GetResource(resourceType, resourceId, out outConfig);
                if (resource != null)
                {
                    atlas = outConfig.IconAtlas;
                    spriteName = resource.iconSprite;
                }
            }
            else
            {
                CharacterResourceConfig outConfig = null;
                CharacterResourceConfig.CharacterResource resource = CharacterResourceConfig.GetResource(resourceId, stage, out outConfig);
                if (resource != null)
                {
                    atlas = outConfig.PortraitAtlas;
                    spriteName = resource.portrait;
                }

            }

            // Assigned even when the lookup failed, so a missing resource leaves the sprite with a
            // null atlas and name rather than the previous image.
            portrait.atlas = atlas;
            portrait.spriteName = spriteName;
            if (isMakePixelPerfect)
            {
                portrait.MakePixelPerfect();
            }
            // Setting null when not desaturated removes desaturation left by an earlier call.
            portrait.CustomMaterial = isDesaturate ? Singleton<UIManager>.Instance.DesaturateMaterial : null;
        }
        else if(portraitTexture != null)
        {

            CharacterPortraitConfigs portraitConfigs = null;
            CharacterPortraitConfigs.PortraitConfig config = CharacterPortraitConfigs.GetConfig(resourceId, stage, out portraitConfigs);
            // The texture path ignores type and resourceType; an invalid config or missing texture
            // leaves the previous texture in place.
            if (config.IsValid && portraitConfigs != null)
            {
                Texture portaitTexture = portraitConfigs.GetTexture(config.portraitTextureName);

                if (portaitTexture != null)
                {
                    portraitTexture.SetTexture(portaitTexture, config.paletteTexture, config.offset, isMakePixelPerfect, isDesaturate);
                }
            }
        }
    }

    public void SetPortraitByArchiveId(int id, int stage = 0, bool isDesaturate = false)
    {
        // With no archive config, all three stay 0 and are still passed to GetArchiveConfig.
        int portraitId = 0; 
        int name = 0;
        int headId = 0;
        ArchiveConfig archiveConfig = Singleton<ConfigManager>.Instance.ArchiveConfig.GetConfigById(id);
        if (archiveConfig != null)
        {
            portraitId = archiveConfig.PictureID;
            name = archiveConfig.NameID;
            headId = archiveConfig.HeadID;
        }
        if (labName != null && name != 0)
        {
            labName.text = LanUtil.GetLanStr(name);
        }

        // Archive portraits only use the texture target; a bound sprite is left unchanged.
        if (portraitTexture != null)
        {
            CharacterPortraitConfigs portraitConfigs = null;
            CharacterPortraitConfigs.PortraitConfig config = CharacterPortraitConfigs.GetArchiveConfig(portraitId, headId, out portraitConfigs);
            if (config.IsValid)
            {
                Texture portaitTexture = portraitConfigs.GetTexture(config.portraitTextureName);

                if (portaitTexture != null)
                {
                    portraitTexture.SetTexture(portaitTexture, config.paletteTexture, config.offset, isMakePixelPerfect, isDesaturate);
                }
            }
        }
    }


}
