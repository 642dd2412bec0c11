/*
 * Sizes a speech bubble image around its text, and fades the bubble's CanvasGroup toward opaque on
 * enable and toward transparent on disable. Short single-line text keeps its own width and the
 * image grows with it. Long or multi-line text wraps at m_MaxTextWidth, and the image grows in
 * height instead.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FenmeLixTextBubble : MonoBehaviour {


    public RectTransform m_ImageBubble;
    public RectTransform m_TextBubble;

    public float m_MaxTextWidth = 240f;
    public float m_MaxImgWidth = 300f;
    public float m_BubbleHigher = 60f;

    public float m_FadeDuration = 1.5f;

    void Start () {
    }
	
	void Update () {
		
	}

    void OnEnable()
    {
        StartCoroutine(CalculateLayout());

        CanvasGroup group = transform.GetComponent<CanvasGroup>();
        if (group)
        {
            group.DOFade(1, m_FadeDuration);
        }
    }

    void OnDisable()
    {
        CanvasGroup group = transform.GetComponent<CanvasGroup>();
        if (group)
        {
            group.DOFade(0, m_FadeDuration);
        }
    }

    public IEnumerator CalculateLayout()
    {
        // Waits one fixed update before reading the rect, so text assigned just before the call
        // can be laid out first.
        yield return new WaitForFixedUpdate();

        ContentSizeFitter textBubbleFitter = m_TextBubble.GetComponent<ContentSizeFitter>();
        if (textBubbleFitter == null)
        {
            yield break;
        }

        if (m_TextBubble.rect.width <= m_MaxTextWidth &&
            !m_TextBubble.GetComponent<Text>().text.Contains("\n"))
        {
            // The image width is the text width plus the 60-unit gap between the two maxima, so a
            // 200-wide text gives a 260-wide image.
            m_ImageBubble.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (m_TextBubble.rect.width + m_MaxImgWidth) - m_MaxTextWidth);
        }
        else
        {
            m_ImageBubble.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_MaxImgWidth);
            textBubbleFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            textBubbleFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            m_TextBubble.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_MaxTextWidth);

            // Waits for the fitter to recompute the wrapped height before reading it: a text 100
            // tall gives an image 160 tall and a preferred height of 184.
            yield return new WaitForEndOfFrame();
            float textHeight = m_TextBubble.rect.height;
            m_ImageBubble.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, textHeight + m_BubbleHigher);

            LayoutElement element = GetComponent<LayoutElement>();
            if (element)
            {
                element.preferredHeight = textHeight + m_BubbleHigher + 24;
            }

        }



    }
}
