// Stand-in for NGUI's UIWidget, UILabel, UISprite and UITexture: the state the game sets and reads.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    private Color _color = Color.white;
    private int _width = 100;
    private int _height = 100;

    public int depth { get; set; }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }

    /// <summary>Width in pixels; NGUI keeps a widget at least 2 pixels wide.</summary>
    public int width
    {
        get { return _width; }
        set { _width = value < 2 ? 2 : value; }
    }

    public int height
    {
        get { return _height; }
        set { _height = value < 2 ? 2 : value; }
    }
}

public class UILabel : UIWidget
{
    /// <summary>Serialized, as NGUI's is: a prefab's label keeps its text in each copy.</summary>
    [SerializeField]
    private string _text = string.Empty;

    public int fontSize { get; set; } = 16;

    public string text
    {
        get { return _text; }
        set { _text = value ?? string.Empty; }
    }
}

public class UISprite : UIWidget
{
    private float _fillAmount = 1f;

    public UIAtlas atlas { get; set; }

    public string spriteName { get; set; }

    /// <summary>The material drawn instead of the atlas's (the game's desaturate material).</summary>
    public Material CustomMaterial { get; set; }

    public float fillAmount
    {
        get { return _fillAmount; }
        set { _fillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>Takes the size of the sprite in the atlas, when the atlas has it.</summary>
    public void MakePixelPerfect()
    {
        UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sp != null)
        {
            width = sp.width;
            height = sp.height;
        }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }

    public void MakePixelPerfect()
    {
        if (mainTexture != null)
        {
            width = mainTexture.width;
            height = mainTexture.height;
        }
    }
}
