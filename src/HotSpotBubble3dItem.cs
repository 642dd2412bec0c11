/*
 * A text hotspot whose bubble animation is driven by three Animator bools, all set together from
 * one callback.
 */
using UnityEngine;

public class HotSpotBubble3dItem : HotSpotText3dItem
{
    private Animator m_Animator;

    // Use this for initialization
    void Start()
    {
        // Read once at start; without an Animator, OnAnimatorBubble does nothing.
        m_Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region overload func
    public override void OnAnimatorBubble(bool isHG,bool isSelect,bool isPlay)
    {
        if(m_Animator != null)
        {
            m_Animator.SetBool("isHG", isHG);
            m_Animator.SetBool("isSelect", isSelect);
            m_Animator.SetBool("isPlay", isPlay);
        }
    }
    #endregion
}
