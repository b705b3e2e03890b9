/*
 * Base for notification markers. Subclasses supply Init and Unit to subscribe and unsubscribe,
 * UpdateState to compute the state, and GetIconId to pick the sprite. Awake, OnDestroy and
 * OnEnable call these over the component's lifetime.
 */
using UnityEngine;

public abstract class Infotip : MonoBehaviour
{
    public GameObject tipRoot;
    public UISprite icon;

    protected abstract void Init();

    protected abstract void Unit();

    protected abstract void UpdateState();

    protected abstract int GetIconId();



    private bool _isEnabled = true;

    public bool IsEnabled
    {
        get { return _isEnabled; }
        // When enabling, the sprite, atlas and size are reset only if the looked-up name differs;
        // tipRoot is toggled in every case.
        set
        {
            _isEnabled = value;

            if (_isEnabled)
            {
                ResourceConfig conf = null;
                var resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.Infotip, GetIconId(), out conf);
                if (resource != null && icon.spriteName != resource.iconSprite)
                {
                    icon.spriteName = resource.iconSprite;
                    icon.atlas = conf.IconAtlas;
                    icon.MakePixelPerfect();
                }
            }

            tipRoot.SetActive(_isEnabled);
        }
    }

    void Awake()
    {
        if (tipRoot == null || icon == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Infotip components not bind properly!");
            }
        }

        Init();
    }

    void OnDestroy()
    {
        Unit();
    }

    void OnEnable()
    {
        UpdateState();
    }
}
