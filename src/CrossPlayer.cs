/*
 * A Unity component on a cross node that stores its video data and remembers its position, and
 * forwards hold and release to SetSelect, which here only logs the flag.
 */
using UnityEngine;

public class CrossPlayer : CrossNodeBase
{
    //自身的起始位置
    private Vector3 m_ptOldPosition;
    //视频数据
    public VideoItemData m_pVideoData;
    public bool m_bSelectMove = true;
    private void Start()
    {
        // Records the starting position; only ResetOldPos replaces it later.
        m_ptOldPosition = transform.position;
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    public void DoHold()
    {
        SetSelect(true);
    }

    public void DoHoldOut()
    {
        SetSelect(false);
    }


    public void SetVideoItemData(VideoItemData data)
    {
        m_pVideoData = data;
    }
    public void DelayResetOldPos(float fTime)
    {
        // Invoke looks ResetOldPos up by name, so renaming that method stops this call; after
        // fTime seconds the current position becomes the new baseline.
        Invoke("ResetOldPos", fTime);
    }

    private void ResetOldPos()
    {
        m_ptOldPosition = transform.position;
    }

    /// <summary>
    /// Neither branch stores the selection; both log the flag.
    /// </summary>
    public override void SetSelect(bool bFlag)
    {

        if (bFlag)
        {
            Debug.Log("ssssssssssss" + bFlag);
        }
        else
        {
            Debug.Log("ssssssssssss" + bFlag);
        }

    }
}
