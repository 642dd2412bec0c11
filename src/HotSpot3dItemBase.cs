/*
 * Display-only right-eye copy of a hotspot. The left eye calls these virtual methods with its own
 * state. The base class drives the bubble, close button, selection frame, timer fills and
 * microphone icon, and leaves the content hooks empty for subclasses. The close button's active
 * state records whether a click opened the bubble, which decides whether leaving the hotspot hides
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 3D 视频右眼热点的基类：左眼的 FenmeLixHotSpotItemBase 通过 m_RightHotSpot 把显示状态同步过来，
/// 右眼只显示，不接收输入。文字、图片、音频、泡泡由子类显示各自的内容。
/// </summary>
public class HotSpot3dItemBase : MonoBehaviour
{
    [SerializeField]
    protected GameObject m_TargetObj;       //弹出的气泡
    [SerializeField]
    protected GameObject m_ClosedButton;    //关闭按钮
    [SerializeField]
    protected Image m_TimerImage;           //跳转倒计时
    [SerializeField]
    protected Image m_TimerImageSH;         //消失倒计时
    [SerializeField]
    protected GameObject m_MicrophoneObj;   //语音图标

    //提示是否显示：隐藏时只透明，同左眼
    public virtual void OnItemIsShow(bool isShow)
    {
        if (isShow)
        {
            transform.parent.gameObject.SetActive(true);
        }
        else
        {
            // Hiding keeps the object active and only zeroes the alpha of the Image on this same
            // object.
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }
    }

    //自动弹出的气泡没有关闭按钮
    public virtual void OnBubbleIsShow(bool isShow)
    {
        m_TargetObj.SetActive(isShow);
        // A bubble shown automatically never shows the close button, so a later OnPointerExit
        // hides it.
        m_ClosedButton.SetActive(false);
    }

    //点击打开气泡
    public virtual void OnPointerDown()
    {
        m_TargetObj.SetActive(true);
        m_ClosedButton.SetActive(true);
        SetSelect(gameObject, true);
    }

    public virtual void OnPointerEnter()
    {
        SetSelect(gameObject, true);
        m_TargetObj.SetActive(true);
    }

    //关闭按钮显示着（气泡是点开的）时气泡留着
    public virtual void OnPointerExit()
    {
        // Example: after OnPointerDown the button is active and the bubble stays on exit. After
        // OnPointerEnter alone the button is inactive and exit closes the bubble.
        if (!m_ClosedButton.activeSelf)
        {
            m_TargetObj.SetActive(false);
        }
        SetSelect(gameObject, false);
    }

    //打开的气泡失去焦点：只去掉选中框
    public virtual void OnPointerExitAnimation()
    {
        SetSelect(gameObject, false);
    }

    public virtual void OnPointerEnterClosedButton()
    {
        SetSelect(m_ClosedButton, true);
    }

    public virtual void OnPointerExitClosedButton()
    {
        SetSelect(m_ClosedButton, false);
    }

    public virtual void OnCloseButtonClicked()
    {
        m_TargetObj.SetActive(false);
        m_ClosedButton.SetActive(false);
        SetSelect(gameObject, false);
    }

    public virtual void OnTimerLoop(float fill)
    {
        // fill is the filled Image's fraction from 0 to 1, passed through unchanged from the left
        // eye's timer.
        m_TimerImage.fillAmount = fill;
    }

    public virtual void OnTimerSHLoop(float fill)
    {
        m_TimerImageSH.fillAmount = fill;
    }

    public virtual void OnMicrpphoneVideo(bool isShow)
    {
        m_MicrophoneObj.SetActive(isShow);
    }

    public virtual void OnAudioTotalTime(string time)
    {
    }

    public virtual void OnAudioSliderChange(float value)
    {
    }

    public virtual void OnImageLoad(Sprite sprite)
    {
    }

    public virtual void OnTextBubble(string text)
    {
    }

    public virtual void OnAnimatorBubble(bool isHG, bool isSelect, bool isPlay)
    {
    }

    void SetSelect(GameObject go, bool isSelect)
    {
        // The frame is looked up by name among all descendants on every call. If none exists, the
        // call does nothing.
        GameObject selectImage = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(isSelect);
        }
    }
}
