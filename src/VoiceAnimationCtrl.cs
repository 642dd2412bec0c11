/*
 * Keeps one Animator bool, IsPressed, true while the pointer is over the object or it is selected,
 * and false on exit or deselect. Enter and select write the same flag, so whichever ending event
 * comes first clears it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class VoiceAnimationCtrl : MonoBehaviour,
ISelectHandler,
IPointerExitHandler,
IDeselectHandler,
IPointerEnterHandler
{
    private Animator m_Ani;

    // Use this for initialization
    void Start ()
    {
        // Fetched in Start; until then, or with no Animator attached, every handler skips.
        m_Ani = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (m_Ani)
        {
            m_Ani.SetBool("IsPressed", true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (m_Ani)
        {
            m_Ani.SetBool("IsPressed", false);
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (m_Ani)
        {
            m_Ani.SetBool("IsPressed", true);
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if (m_Ani)
        {
            m_Ani.SetBool("IsPressed", false);
        }
    }
}
