/*
 * Drives a pulsing play prompt. The play button and arrow tip start hidden and are toggled
 * together, while the button's highlight fades to transparent and back in a looping yoyo tween.
 * Pointer enter makes the highlight opaque and pauses the pulse; pointer exit makes it opaque and
 * resumes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CurvedUI;

public class HotSpot3dVoiceDlgItem : MonoBehaviour
{
    public GameObject m_PlayBtnObj;
    public GameObject m_ArrowTipObj;
    public Image m_PlayBtnHighlight;
    public CurvedUISettings m_CurvedUISettings;
    private Tweener m_MyTween;

    // Use this for initialization
    void Start()
    {
        m_PlayBtnObj.SetActive(false);
        m_ArrowTipObj.SetActive(false);
        m_MyTween = m_PlayBtnHighlight.DOFade(0f, 0.5f);
        // Each half-cycle lasts 0.5 s, so 999999 loops run for about 5.8 days, which in practice
        // lasts the object's lifetime.
        m_MyTween.SetLoops(999999, LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPlayBtnIsActive(bool active)
    {
        if (m_PlayBtnObj != null)
            m_PlayBtnObj.SetActive(active);
        if (m_ArrowTipObj != null)
            m_ArrowTipObj.SetActive(active);
    }

    public void OnPointerEnter()
    {
        if (m_PlayBtnHighlight != null)
        {
            m_PlayBtnHighlight.color = new Color(1f, 1f, 1f, 1f);
        }
        if(m_MyTween != null)
        {
            m_MyTween.Pause();
        }
    }

    public void OnPointerExit()
    {
        if (m_PlayBtnHighlight != null)
        {
            m_PlayBtnHighlight.color = new Color(1f, 1f, 1f, 1f);
        }
        if (m_MyTween != null)
        {
            m_MyTween.Play();
        }
    }

    public void OnAddEffectToChildren()
    {
        if (m_CurvedUISettings != null)
        {
            m_CurvedUISettings.AddEffectToChildren();
        }
    }
}
