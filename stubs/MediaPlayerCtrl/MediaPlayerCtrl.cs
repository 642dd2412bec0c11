// Stand-in for the movie-texture plug-in's player component (a renderer, not rebuilt): MediaPlayerCtrl
// keeps the URL it is told to load and a position that moves with game time while it plays; every
// video lasts VideoSeconds. It calls the first-frame, buffer and end callbacks at the moments the
// plug-in would: the first frame on the first Update that plays after a Load, the end once when the
// position reaches the duration, the buffer pair around a stall that the host starts with Buffer.
// Nothing is decoded or drawn.
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR, BUFFER }
    public enum MEDIA_SCALE { SCALE_X_TO_Z }

    /// <summary>How long every loaded video lasts, in seconds (the host's --video-seconds).</summary>
    public static float VideoSeconds = 60f;
    // the size every loaded video reports (a 2:1 panorama)
    const int c_nVideoWidth = 3840, c_nVideoHeight = 1920;
    const string c_strJavaClass = "com.EasyMovieTexture.EasyMovieTexture";

    public MEDIA_SCALE m_ScaleValue;
    public Action OnEnd;
    public Action OnVideoFirstFrameReady;
    /// <summary>true when the player stalls for data, false when it goes on.</summary>
    public Action<bool> onBuffer;

    MEDIAPLAYER_STATE m_State = MEDIAPLAYER_STATE.NOT_READY;
    string m_strUrl;
    float m_fPosition;      // ms
    int m_nDuration;        // ms
    float m_fBufferLeft;    // s of a stall still to run
    bool m_bFirstFrame;
    AndroidJavaObject m_JavaObject;

    /// <summary>
    /// The host's hook: every active player that has a video loaded stalls for the given seconds of
    /// game time. It calls onBuffer(true) now (unless already stalled) and onBuffer(false) when the
    /// stall ends; while it lasts a playing player reports BUFFER and its position stands still.
    /// </summary>
    public static void Buffer(float seconds)
    {
        foreach (MediaPlayerCtrl player in FindObjectsOfType<MediaPlayerCtrl>())
        {
            if (player.m_State == MEDIAPLAYER_STATE.NOT_READY || player.m_State == MEDIAPLAYER_STATE.ERROR) continue;
            bool wasBuffering = player.m_fBufferLeft > 0f;
            player.m_fBufferLeft = Math.Max(player.m_fBufferLeft, seconds);
            if (!wasBuffering && player.m_fBufferLeft > 0f)
            {
                Debug.Log("[MediaPlayerCtrl] " + player.name + ": buffering " + seconds + " s");
                if (player.onBuffer != null) player.onBuffer(true);
            }
        }
    }

    public void Load(string strFileName)
    {
        m_strUrl = strFileName;
        m_fPosition = 0f;
        m_fBufferLeft = 0f;
        m_bFirstFrame = false;
        m_nDuration = (int)(VideoSeconds * 1000f);
        Debug.Log("[MediaPlayerCtrl] " + name + ": load " + strFileName);
        SetState(string.IsNullOrEmpty(strFileName) ? MEDIAPLAYER_STATE.ERROR : MEDIAPLAYER_STATE.READY);
    }

    public void Play()
    {
        if (m_State == MEDIAPLAYER_STATE.NOT_READY || m_State == MEDIAPLAYER_STATE.ERROR || m_State == MEDIAPLAYER_STATE.PLAYING) return;
        if (m_State == MEDIAPLAYER_STATE.END && m_fPosition >= m_nDuration) m_fPosition = 0f; // playing again from the start
        SetState(MEDIAPLAYER_STATE.PLAYING);
    }

    public void Pause()
    {
        if (m_State == MEDIAPLAYER_STATE.PLAYING) SetState(MEDIAPLAYER_STATE.PAUSED);
    }

    public void UnLoad()
    {
        m_strUrl = null;
        m_fPosition = 0f;
        m_nDuration = 0;
        m_fBufferLeft = 0f;
        m_bFirstFrame = false;
        SetState(MEDIAPLAYER_STATE.NOT_READY);
    }

    /// <summary>Moves to a position in ms, kept within the video.</summary>
    public void SeekTo(int iSeek)
    {
        if (m_State == MEDIAPLAYER_STATE.NOT_READY || m_State == MEDIAPLAYER_STATE.ERROR) return;
        m_fPosition = Mathf.Clamp(iSeek, 0, m_nDuration);
        Debug.Log("[MediaPlayerCtrl] " + name + ": seek " + (int)m_fPosition + " ms");
    }

    /// <summary>The position as a fraction of the duration, 0..1.</summary>
    public float GetSeekBarValue()
    {
        return m_nDuration > 0 ? m_fPosition / m_nDuration : 0f;
    }

    /// <summary>Seeks to a fraction of the duration, 0..1.</summary>
    public void SetSeekBarValue(float fValue)
    {
        SeekTo((int)(Mathf.Clamp01(fValue) * m_nDuration));
    }

    /// <summary>The position in ms; -1 with no video.</summary>
    public int GetSeekPosition()
    {
        return HasVideo() ? (int)m_fPosition : -1;
    }

    /// <summary>The duration in ms; -1 with no video.</summary>
    public int GetDuration()
    {
        return HasVideo() ? m_nDuration : -1;
    }

    public MEDIAPLAYER_STATE GetCurrentState()
    {
        return m_State == MEDIAPLAYER_STATE.PLAYING && m_fBufferLeft > 0f ? MEDIAPLAYER_STATE.BUFFER : m_State;
    }

    public int GetVideoWidth() { return HasVideo() ? c_nVideoWidth : 0; }
    public int GetVideoHeight() { return HasVideo() ? c_nVideoHeight : 0; }

    /// <summary>The plug-in's Java object (the host registers its stand-in).</summary>
    public AndroidJavaObject GetJavaObject()
    {
        if (m_JavaObject == null) m_JavaObject = new AndroidJavaObject(c_strJavaClass);
        return m_JavaObject;
    }

    void Update()
    {
        if (m_fBufferLeft > 0f)
        {
            m_fBufferLeft -= Time.deltaTime;
            if (m_fBufferLeft > 1e-4f) return; // a frame's rounding is not worth another frame
            m_fBufferLeft = 0f;
            Debug.Log("[MediaPlayerCtrl] " + name + ": buffered");
            if (onBuffer != null) onBuffer(false);
        }
        if (m_State != MEDIAPLAYER_STATE.PLAYING) return;
        if (!m_bFirstFrame)
        {
            // the first frame shows position 0; time moves from the next frame on
            m_bFirstFrame = true;
            if (OnVideoFirstFrameReady != null) OnVideoFirstFrameReady();
            return;
        }
        m_fPosition += Time.deltaTime * 1000f;
        if (m_fPosition < m_nDuration) return;
        m_fPosition = m_nDuration;
        SetState(MEDIAPLAYER_STATE.END);
        if (OnEnd != null) OnEnd();
    }

    bool HasVideo()
    {
        return m_State != MEDIAPLAYER_STATE.NOT_READY && m_State != MEDIAPLAYER_STATE.ERROR;
    }

    void SetState(MEDIAPLAYER_STATE state)
    {
        if (m_State == state) return;
        m_State = state;
        Debug.Log("[MediaPlayerCtrl] " + name + ": " + state);
    }
}
