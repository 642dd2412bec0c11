/*
 * Shows a play button that resumes a paused video, with a pulsing highlight that stops while the
 * button is hovered or selected. The button and arrow tip start hidden and are shown or hidden
 * together through SetPlayBtnIsActive. Every change and hover is mirrored to m_RightDlgItem when
 * it is set. The last item to run Awake is reachable through Instance.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CurvedUI;

public class FenmeLixHotSpotVoiceItem : FenmeLixHotSpotItemBase
{
    public GameObject m_PlayBtnObj;

    public GameObject m_ArrowTipObj;

    public Image m_PlayBtnHighlight;

    public CurvedUISettings m_CurvedUISettings;

    private Tweener m_MyTween;

    public static FenmeLixHotSpotVoiceItem Instance = null;

    public HotSpot3dVoiceDlgItem m_RightDlgItem { get; set; }

    public void Awake()
    {
        Instance = this;
        m_PlayBtnObj.SetActive(false);
        m_ArrowTipObj.SetActive(false);
    }

    public override void OnEnable()
    {
        EventTriggerListener.Get(m_PlayBtnObj).onClick = OnMideaPlay;
        EventTriggerListener.Get(m_PlayBtnObj).onSubmit = OnMideaPlay;
        EventTriggerListener.Get(m_PlayBtnObj).onEnter = OnPointerEnter;
        EventTriggerListener.Get(m_PlayBtnObj).onExit = OnPointerExit;
        EventTriggerListener.Get(m_PlayBtnObj).onSelect = OnPointerEnter;
        EventTriggerListener.Get(m_PlayBtnObj).onDeselect = OnPointerExit;

        // Fades the highlight to transparent over 0.5 s and back again, repeating as a yoyo, which
        // reads as a pulse.
        m_MyTween = m_PlayBtnHighlight.DOFade(0, 0.5f);
        m_MyTween.SetLoops(999999, LoopType.Yoyo);
    }

    public override void OnDisable()
    {
        // OnEnable starts the pulse again.
        m_MyTween.Kill();
    }

    /// <summary>
    /// Auto-show does nothing for this item; its play button is shown and hidden through
    /// SetPlayBtnIsActive.
    /// </summary>
    public override void JudgeAutoShow()
    {

    }

    public override void RemoveListener()
    {

    }

    public void SetPlayBtnIsActive(bool active)
    {
        if (m_PlayBtnObj != null)
        {
            m_PlayBtnObj.SetActive(active);
        }

        if (m_ArrowTipObj != null)
        {
            m_ArrowTipObj.SetActive(active);
        }

        if (m_RightDlgItem != null)
        {
            m_RightDlgItem.OnPlayBtnIsActive(active);
        }
        
    }

    public void OnMideaPlay(GameObject obj)
    {
        FenmeLixHotSpotManager.Instance.UnPausedVideo();
        // Hides the play button and arrow once playback has been resumed.
        SetPlayBtnIsActive(false);
    }

    public void OnPointerEnter(GameObject obj)
    {
        if (m_PlayBtnHighlight != null)
        {
            // Hover sets the highlight to opaque white and pauses the pulse, so the button stays
            // fully lit.
            m_PlayBtnHighlight.color = new Color(1, 1, 1, 1);
        }

        if (m_MyTween != null)
        {
            m_MyTween.Pause();
        }

        if (m_RightDlgItem != null)
        {
            m_RightDlgItem.OnPointerEnter();
        }
    }

    public void OnPointerExit(GameObject obj)
    {
        if (m_PlayBtnHighlight != null)
        {
            // Exit also restores opaque white before the pulse resumes from where it was paused.
            m_PlayBtnHighlight.color = new Color(1,1,1,1);
        }


        if (m_MyTween != null)
        {
            m_MyTween.Play();
        }

        if (m_RightDlgItem != null)
        {
            m_RightDlgItem.OnPointerExit();
        }
    }
    

    public void ResetCurveUi()
    {
        StartCoroutine(RunAddEffectToChildrenCoroutine());
    }

    IEnumerator RunAddEffectToChildrenCoroutine()
    {
        // Waits one fixed update before reapplying the CurvedUI effect, so children added just
        // before ResetCurveUi are curved too.
        yield return new WaitForFixedUpdate();
        if (m_CurvedUISettings!=null)
        {
            m_CurvedUISettings.AddEffectToChildren();
        }

        if (m_RightDlgItem!=null)
        {
            m_RightDlgItem.OnAddEffectToChildren();
        }
    }

}
