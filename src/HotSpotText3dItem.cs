/*
 * Sets a text hotspot's description, then has the bubble recompute its layout in a coroutine run
 * by this object. Disabling clears the text, so the next text starts from empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotSpotText3dItem : HotSpot3dItemBase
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
                // Started after the text is assigned, so the layout is measured on the new
                // content.
                StartCoroutine(m_TextBubble.CalculateLayout());
            }
            else
            {
                Debug.LogError("Not Find FenmeLixTextBubble Script!");
            }
        }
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
