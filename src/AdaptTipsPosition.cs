/*
 * Keeps a tooltip beside the mouse cursor, repositioning it every frame and again when the
 * OpenClosePanel on the same object starts opening. Reset sets which side of the cursor is
 * preferred on each axis, plus a pixel offset. UpdatePos flips the tip to the other side when the
 * preferred side lacks room. With a UI camera for the object's layer it works in viewport and
 * parent-local space; otherwise it works in screen pixels measured from the screen centre.
 */
using UnityEngine;

/// <summary>
/// 适应tips的位置
/// </summary>
public class AdaptTipsPosition : MonoBehaviour
{
    public UISprite background;

    private Camera _uiCamera;
    private OpenClosePanel _openClosePanel;
    private bool _isLeft;
    private bool _isUp;
    private Vector2 _offsetPos;

    void Awake()
    {
        // A missing background turns positioning off entirely, because every entry point checks it
        // first.
        if (background == null && Global.DEBUG)
        {
            Debug.LogWarning("background not bind");
        }
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelStartOpen;
        _uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        _offsetPos = Vector2.zero;
    }

    void OnPanelStartOpen(object param)
    {
        if (background != null)
        {
            UpdatePos();
        }
    }

    void Update()
    {
        if (background != null)
        {
            UpdatePos();
        }
    }

    public void Reset(bool isLeft, bool isUp, Vector2 offset)
    {
        if (background == null)
        {
            return;
        }
        _isLeft = isLeft;
        _isUp = isUp;
        _offsetPos = offset;
        UpdatePos();
    }

    private void UpdatePos()
    {
        Vector3 screenPos = Input.mousePosition;
        screenPos.x += _offsetPos.x;
        screenPos.y += _offsetPos.y;

        if (_uiCamera != null)
        {
            screenPos.x = Mathf.Clamp01(screenPos.x / Screen.width);
            screenPos.y = Mathf.Clamp01(screenPos.y / Screen.height);

            float orthographicSize = _uiCamera.orthographicSize / transform.parent.lossyScale.y;
            float originalHalfHeight = Screen.height * 0.5f / orthographicSize;
            // The background size as a screen fraction, scaled by the camera size and the parent's
            // world scale; it is compared with the cursor's viewport position to tell whether the
            // preferred side has room.
            Vector2 halfWidthAndHeight = new Vector2(originalHalfHeight * background.width / Screen.width, originalHalfHeight * background.height / Screen.height);

            // Moving to the cursor's world point and reading back localPosition converts the
            // cursor into parent space; half the background size then shifts the centre to one
            // side.
            transform.position = _uiCamera.ViewportToWorldPoint(screenPos);
            Vector3 localPos = transform.localPosition;
            float offsetX = 0.5f * background.width;
            float offsetY = 0.5f * background.height;

            int timesX = 1;
            int timesY = 1;

            // With _isLeft, a cursor at x 0.7 and a needed width of 0.2 has room, so timesX is -1
            // and the tip sits left of the cursor; at x 0.1 it flips to the right.
            if (_isLeft)
            {
                if (screenPos.x > halfWidthAndHeight.x)
                {
                    timesX = -1;
                }
                else
                {
                    timesX = 1;
                }
            }
            else
            {
                if (screenPos.x < 1.0f - halfWidthAndHeight.x)
                {
                    timesX = 1;
                }
                else
                {
                    timesX = -1;
                }
            }

            if (_isUp)
            {
                if (screenPos.y < 1.0f - halfWidthAndHeight.y)
                {
                    timesY = 1;
                }
                else
                {
                    timesY = -1;
                }
            }
            else
            {
                if (screenPos.y > halfWidthAndHeight.y)
                {
                    timesY = -1;
                }
                else
                {
                    timesY = 1;
                }
            }

            screenPos.x = localPos.x + timesX * offsetX;
            screenPos.y = localPos.y + timesY * offsetY;
        }
        else
        {
            // Keeps the tip right of and below the cursor but inside the screen; on a 1920-wide
            // screen with a 300-wide background, x 1800 becomes 1620, then -960 + 150 gives a
            // centre at 810.
            if (screenPos.x + background.width > Screen.width) screenPos.x = Screen.width - background.width;
            if (screenPos.y - background.height < 0) screenPos.y = background.height;

            screenPos.x -= Screen.width * 0.5f;
            screenPos.y -= Screen.height * 0.5f;

            screenPos.x += background.width * 0.5f;
            screenPos.y -= background.height * 0.5f;
        }

        screenPos.x = Mathf.Round(screenPos.x);
        screenPos.y = Mathf.Round(screenPos.y);

        transform.localPosition = screenPos;
    }
}
