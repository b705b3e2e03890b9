// Stand-in for UIPaletteTexture (a texture widget drawn through a palette texture): keeps the
// textures, offset and desaturate flag it is given.
using UnityEngine;

public class UIPaletteTexture : UITexture
{
    public Texture paletteTexture { get; private set; }

    public Vector2 paletteOffset { get; private set; }

    public bool isDesaturate { get; private set; }

    public void SetTexture(Texture texture, Texture palette, Vector2 offset, bool isMakePixelPerfect, bool desaturate)
    {
        mainTexture = texture;
        paletteTexture = palette;
        paletteOffset = offset;
        isDesaturate = desaturate;
        if (isMakePixelPerfect)
        {
            MakePixelPerfect();
        }
    }
}
