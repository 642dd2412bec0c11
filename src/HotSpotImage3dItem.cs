/*
 * Shows the sprite handed to an image hotspot's load callback in its Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotSpotImage3dItem : HotSpot3dItemBase
{
    [SerializeField]
    private Image m_Image;

    #region overload func
    public override void OnImageLoad(Sprite sprite)
    {
        m_Image.sprite = sprite;
    }
    #endregion
}
