/*
 * A video hotspot that shows its description in a text bubble the same way the text hotspot does
 * and clears it when disabled. It overrides pointer-down with an empty body, so a press on it does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotSpotVideo3dItem : HotSpot3dItemBase
{
    [SerializeField]
    private Text m_TextDescription;
    [SerializeField]
    private FenmeLixTextBubble m_TextBubble;

    #region overload func
    public override void OnTextBubble(string text)
    {
        if (m_TextDescription != null)
        {
            m_TextDescription.text = text;
            if (m_TextBubble != null)
            {
                StartCoroutine(m_TextBubble.CalculateLayout());
            }
            else
            {
                Debug.LogError("Not Find FenmeLixTextBubble Script!");
            }
        }
    }

    /// <summary>
    /// The empty override keeps the base pointer-down handling from running for this item.
    /// </summary>
    public override void OnPointerDown()
    {
        //prevent touch Events like Text/Image
    }
    #endregion

    private void OnDisable()
    {
        if (m_TextDescription != null)
        {
            m_TextDescription.text = string.Empty;
        }
    }
}
