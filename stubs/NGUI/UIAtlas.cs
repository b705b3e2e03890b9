// Stand-in for NGUI's UIAtlas and UISpriteData: the atlas's sprite list, looked up by name.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField]
    private List<UISpriteData> mSprites = new List<UISpriteData>();

    public Material spriteMaterial;

    public Texture texture
    {
        get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; }
    }

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        foreach (UISpriteData sp in mSprites)
        {
            if (sp != null && sp.name == name)
            {
                return sp;
            }
        }
        return null;
    }
}

public class UISpriteData
{
    /// <summary>
    /// Only name and size here; NGUI's UISpriteData also keeps the atlas position, borders and
    /// padding.
    /// </summary>
    public string name = "Sprite";
    public int width;
    public int height;
}
