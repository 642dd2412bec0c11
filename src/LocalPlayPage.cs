/*
 * Plays a local video file on one of several flat or sphere MediaPlayerCtrl screens, chosen by the
 * global file-type code, and hands that player to the head-gaze and joystick control panels. Start
 * loads and plays the file and registers PlayEnd as the end callback. One second later, SetPlayer
 * binds the player to whichever controller EnableControl picked for the current input type. When
 * playback ends, PlayEnd blacks out the screens and schedules ShowTip, HideTip and AnimationOver,
 * which fade a completion message in and out and then return to the channel scene.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 本地播放
/// </summary>
public class LocalPlayPage : MonoBehaviour
{
    /// <summary>
    /// Single flat screen for type "1" and for any unrecognised type.
    /// </summary>
    public MediaPlayerCtrl m_pPlane;
    /// <summary>
    /// Left flat screen for type "2"; only this one loads the file and reports the end, while
    /// m_pPlane_right is only shown.
    /// </summary>
    public MediaPlayerCtrl m_pPlane_left;
    public MediaPlayerCtrl m_pPlane_right;

    /// <summary>
    /// Sphere player for types "3" and "6".
    /// </summary>
    public MediaPlayerCtrl m_pSphere_play;
    /// <summary>
    /// Left sphere player for types "4" and "5"; the right sphere is a plain GameObject that Start
    /// only activates.
    /// </summary>
    public MediaPlayerCtrl m_pSphere_play_left;
    public GameObject m_pSphere_play_right;

    /// <summary>
    /// Texture put on the screens in place of the video texture when playback ends.
    /// </summary>
    public Texture m_pBlackImg;

    /// <summary>
    /// 0.原有视频播放器 1:原有平面播放器 2:原有3d播放器 3:原有顶顶播放器
    /// </summary>
    int m_nPlayerType = 0;

    /// <summary>
    /// Active controller, chosen by EnableControl; SetPlayer writes the playing player into it and
    /// PlayEnd reads position and duration back from it.
    /// </summary>
    PlayerCtr m_pControl;
    public INVRPlayerCtr m_invrControl;
    public GameObject m_invrPanel;
    public PlayControlLogic m_headControl;
    public GameObject m_headPanel;
    public Canvas m_headCanvas;
    public Canvas m_INVRCanvas;
    public PlayerInputCtr m_inputCtr;
    // Use this for initialization
    void Start()
    {
        LocalVideoDataManger.Instance.ifSelect = true;
        // Subscribed here and removed in OnDestroy, so input switches swap the controller and
        // canvases only while the page exists.
        Singleton<Client>.Instance.inputchangeEvent += EnableControl;
        // The flat screens and m_pSphere_play start hidden, and the switch below shows only those
        // the file type needs; the left and right sphere objects are not hidden here.
        m_pPlane.gameObject.SetActive(false);
        m_pPlane_left.gameObject.SetActive(false);
        m_pPlane_right.gameObject.SetActive(false);

        m_pSphere_play.gameObject.SetActive(false);

        // Types "4" to "6" set m_bIsDubi to true only in the switch below, so this call passes the
        // flag's value from before that.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject m_jo = null;

            if (m_jo == null)
            {
                m_jo = new AndroidJavaObject("com.EasyMovieTexture.EasyMovieTexture");
            }

            if (m_jo != null)
            {
                m_jo.Call("SetVideoDolbyType", GlobleData.GetInstance().m_bIsDubi);
                m_jo.Call("SetSysPlayerOn", true);
            }
        }

        // Example: type "2" shows both left and right planes but loads and plays only the left
        // one, and an unrecognised type such as "9" falls to default and behaves like "1".
        switch (GlobleData.GetInstance().m_strLocalFileType)
        {
            case "1":
                m_pPlane.gameObject.SetActive(true);
                m_pPlane.Load(GlobleData.GetInstance().m_strLocalFileName);
                m_pPlane.Play();
                m_pPlane.OnEnd = PlayEnd;
                m_nPlayerType = 1;
                break;
            case "2":
                m_pPlane_left.gameObject.SetActive(true);
                m_pPlane_right.gameObject.SetActive(true);
                m_pPlane_left.Load(GlobleData.GetInstance().m_strLocalFileName);
                m_pPlane_left.Play();
                m_pPlane_left.OnEnd = PlayEnd;
                m_nPlayerType = 2;
                break;
            case "3":
                m_pSphere_play.gameObject.SetActive(true);
                m_pSphere_play.Load(GlobleData.GetInstance().m_strLocalFileName);
                m_pSphere_play.Play();
                m_pSphere_play.OnEnd = PlayEnd;
                m_nPlayerType = 3;
                break;
            // Types "4" and "5" run the same steps and differ only in the stored m_nPlayerType.
            case "4":
                GlobleData.GetInstance().m_bIsDubi = true;
                m_pSphere_play_left.gameObject.SetActive(true);
                m_pSphere_play_right.SetActive(true);
                m_pSphere_play_left.Load(GlobleData.GetInstance().m_strLocalFileName);
                m_pSphere_play_left.Play();
                m_pSphere_play_left.OnEnd = PlayEnd;
                m_nPlayerType = 4;
                break;
            case "5":
                GlobleData.GetInstance().m_bIsDubi = true;
                m_pSphere_play_left.gameObject.SetActive(true);
                m_pSphere_play_right.SetActive(true);
                m_pSphere_play_left.Load(GlobleData.GetInstance().m_strLocalFileName);
                m_pSphere_play_left.Play();
                m_pSphere_play_left.OnEnd = PlayEnd;
                m_nPlayerType = 5;
                break;
            case "6":
                GlobleData.GetInstance().m_bIsDubi = true;
                m_pSphere_play.gameObject.SetActive(true);
                m_pSphere_play.Load(GlobleData.GetInstance().m_strLocalFileName);
                m_pSphere_play.Play();
                m_pSphere_play.OnEnd = PlayEnd;
                m_nPlayerType = 6;
                break;
            default:
                m_pPlane.gameObject.SetActive(true);
                m_pPlane.Load(GlobleData.GetInstance().m_strLocalFileName);
                m_pPlane.Play();
                m_pPlane.OnEnd = PlayEnd;
                m_nPlayerType = 1;
                break;
        }


        // GetPlay repeats the switch above, so both panels receive the player that is now playing,
        // whichever input is active.
        m_headControl.SetMediaPlay(GetPlay());
        m_invrControl.SetMediaPlay(GetPlay());

        // Delayed by one second, SetPlayer runs after the EnableControl call below has set
        // m_pControl, which it dereferences.
        Invoke("SetPlayer", 1.0f);

        // Applies the current input type directly instead of waiting for the event.
        EnableControl("", PlayerData.CurInputType);

        Singleton<FenmeLixVideoManager>.Instance.CurVideoType = FenmeLixVideoType.VOD_QJ;
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.inputchangeEvent -= EnableControl;
        Reset();
    }

    /// <summary>
    /// Joystick input uses the INVR controller and canvas, and any other input type uses the
    /// head-gaze controller and canvas. Both paths clear the input action state and fire the client
    /// play event, and the key argument is not read.
    /// </summary>
    private void EnableControl(string key, InputType inputType)
    {
        if (inputType == InputType.Joystick)
        {
            m_pControl = m_invrControl;
            m_INVRCanvas.gameObject.SetActive(true);
            m_headCanvas.gameObject.SetActive(false);

            m_inputCtr.m_curActionState = PlayerInvrActionState.EMPUTY;

            Singleton<Client>.Instance.DoPlayEvent();
        }
        else
        {
            m_pControl = m_headControl;
            m_inputCtr.m_curActionState = PlayerInvrActionState.EMPUTY;
            Singleton<Client>.Instance.DoPlayEvent();
            m_INVRCanvas.gameObject.SetActive(false);
            m_headCanvas.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Must stay in step with Start's switch and SetPlayer's cases, which map the same types to the
    /// same players.
    /// </summary>
    MediaPlayerCtrl GetPlay()
    {
        switch (GlobleData.GetInstance().m_strLocalFileType)
        {
            case "1":
                return m_pPlane;
            case "2":
                return m_pPlane_left;
            case "3":
                return m_pSphere_play;
            case "4":
                return m_pSphere_play_left;
            case "5":
                return m_pSphere_play_left;
            case "6":
                return m_pSphere_play;
        }

        // An unknown file type plays on m_pPlane, as in Start's default branch.
        return m_pPlane;
    }

    /// <summary>
    /// Type 0, the value before Start sets it, matches no case and leaves m_pControl untouched.
    /// </summary>
    void SetPlayer()
    {
        switch (m_nPlayerType)
        {
            case 1:
                m_pControl.m_pSpherePlayerCtrl_left = m_pPlane;
                break;
            case 2:
                m_pControl.m_pSpherePlayerCtrl_left = m_pPlane_left;
                break;
            case 3:
                m_pControl.m_pSpherePlayerCtrl_left = m_pSphere_play;
                break;
            case 4:
                m_pControl.m_pSpherePlayerCtrl_left = m_pSphere_play_left;
                break;
            case 5:
                m_pControl.m_pSpherePlayerCtrl_left = m_pSphere_play_left;
                break;
            case 6:
                m_pControl.m_pSpherePlayerCtrl_left = m_pSphere_play;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns 0 before Start and 1 to 6 after it; unrecognised file types report 1.
    /// </summary>
    public int GetPlayType()
    {
        return m_nPlayerType;
    }

    void PlayEnd()
    {
        //平面播放器
        MeshRenderer _meshRenderer = m_pPlane.gameObject.GetComponent<MeshRenderer>();
        // Each flat screen and m_pSphere_play is blanked only if it has a MeshRenderer, and the
        // left and right sphere objects are not touched.
        if (_meshRenderer)
        {
            _meshRenderer.material.mainTexture = m_pBlackImg;
        }
        MeshRenderer _meshRenderer_left = m_pPlane_left.gameObject.GetComponent<MeshRenderer>();
        if (_meshRenderer_left)
        {
            _meshRenderer_left.material.mainTexture = m_pBlackImg;
        }
        MeshRenderer _meshRenderer_right = m_pPlane_right.gameObject.GetComponent<MeshRenderer>();
        if (_meshRenderer_right)
        {
            _meshRenderer_right.material.mainTexture = m_pBlackImg;
        }

        //顶顶播放器
        MeshRenderer _meshRenderer_sphere = m_pSphere_play.gameObject.GetComponent<MeshRenderer>();
        if (_meshRenderer_sphere)
        {
            _meshRenderer_sphere.material.mainTexture = m_pBlackImg;
        }

        // Integer division by 1000 drops the remainder before the float conversion, e.g. 65432
        // becomes 65.
        int nSeekPosition = m_pControl.m_pSpherePlayerCtrl_left.GetSeekPosition();
        int nDuration = m_pControl.m_pSpherePlayerCtrl_left.GetDuration();
        float watchSeconds = nSeekPosition / 1000;
        float totalSeconds = nDuration / 1000;
        string name = GlobleData.GetInstance().m_strLocalFileName;
        // Keeps the text after the last '/', e.g. a/b/clip.mp4 gives clip.mp4, and a name with no
        // '/' is kept whole.
        string[] nameArray = GlobleData.GetInstance().m_strLocalFileName.Split('/');
        name = nameArray[nameArray.Length - 1];
        Debug.Log("PlayEndPlayEndPlayEndPlayEndPlayEnd");
        Invoke("ShowTip", 1.0f);
    }

    /// <summary>
    /// Shows the tip icon and fades the text to full alpha over 1.5 seconds, then schedules HideTip
    /// two seconds later, so the fade-out starts 0.5 seconds after the fade-in ends.
    /// </summary>
    void ShowTip()
    {
        Debug.Log("PlayEndPlayEndPlayEndPlayEndPlayEnd");
        // Reset hides the icon, so it is found under its canvas: GameObject.Find skips inactive objects.
        Image setIcon = GameObject.Find("CardboardMain/Head/Canvas_Loading").transform.Find("Image_Tip").GetComponent<Image>();
        if (setIcon)
        {
            Debug.Log("Image_tipImage_tip");
            setIcon.gameObject.SetActive(true);
        }
        Debug.Log("PlayEndPlayEndPlayEndPlayEndPlayEnd");
        // Unlike the icon, the text is found by full path, so it has to be active at this point.
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = "播放完成啦";
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 1f, 1.5f).OnComplete(() =>
        {
        });

        Invoke("HideTip", 2.0f);
    }

    /// <summary>
    /// Fades the same text to zero alpha over 1.5 seconds and leaves the scene only from the
    /// tween's completion callback.
    /// </summary>
    void HideTip()
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = "播放完成啦";
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 0f, 1.5f).OnComplete(() =>
        {
            AnimationOver();
        });
    }

    /// <summary>
    /// Hides the tip icon before switching to the channel scene with the dark transition.
    /// </summary>
    void AnimationOver()
    {
        Reset();
        SceneLoading.GetInstance().ChangeToScene("channelScene", FenmeLixVideoTransitionType.toDark);
    }

    /// <summary>
    /// Returns quietly when the path finds no active object or no Image, so a second call after the
    /// icon is hidden does nothing.
    /// </summary>
    void Reset()
    {
        GameObject animationObj = GameObject.Find("CardboardMain/Head/Canvas_Loading/Image_Tip");
        if (animationObj == null)
        {
            return;
        }

        Image setIcon = animationObj.GetComponent<Image>();
        if (setIcon == null)
        {
            return;
        }
        setIcon.gameObject.SetActive(false);
    }
}
