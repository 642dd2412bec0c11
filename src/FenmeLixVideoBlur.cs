/*
 * Tracks whether a video blur is on with a flag that StartBlur and EndBlur set only when it
 * changes, and hides the blur image at Start and in OnComplete. Instance stays null until Start
 * runs.
 */
using UnityEngine;

public class FenmeLixVideoBlur : MonoBehaviour
{
    public static FenmeLixVideoBlur Instance = null;

    public GameObject m_BlurImage = null;

    public Material m_Material = null;

    public bool m_VideoBluring = false;

    protected void OnDisable() { }

    protected void Start()
    {
        Instance = this;
        m_BlurImage.SetActive(false);
    }

    public void StartBlur()
    {
        if (m_VideoBluring) return;

        m_VideoBluring = true;
    }

    public void EndBlur()
    {
        if (!m_VideoBluring) return;

        m_VideoBluring = false;
    }

    public void OnComplete()
    {
        m_BlurImage.SetActive(false);        
    }
}
