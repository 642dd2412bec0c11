/*
 * Serves as the Selectable base for the tiles. It routes Unity UI focus and pointer events into a
 * virtual SetSelect that subclasses implement. It also holds the node type, reporting flag and
 * click code that subclasses read on click. Joystick focus and pointer hover both select; pointer
 * exit and disabling deselect only when isHideitemSelect is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CrossNodeBase : Selectable
{
    public CrossNodeType NodeType = CrossNodeType.VideoNode;

    public Vector2 Index;
    public float HoverTime = 1.0f;
    public float ClickTime = 1.5f;
    public bool Clickable = true;           //冷却状态
    public bool isHideitemSelect = true;

    [HideInInspector]
    public bool m_bSelect;
    public Vector3 m_ptHitPosition;
    public CallFuncOnClick OnClick;

    public delegate void CallFuncOnClick(GameObject sender);

    public bool ifReport = false;
    public ClickActionType m_ClickCode;
    public virtual void SetSelect(bool bFlag)
    {
        
    }

    //1.5s冷却
    public void DelayClick()
    {
        // Clears Clickable and restores it through a by-name Invoke of ClickableFun, so renaming
        // that method leaves the node blocked.
        Clickable = false;
        Invoke("ClickableFun", 1.5f);
    }

    private void ClickableFun()
    {
        Clickable = true;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Disabling a tile that keeps isHideitemSelect drops its highlight, so it is not still
        // highlighted when re-enabled.
        if(isHideitemSelect)
        {
            SetSelect(false);
        }
    }

    //for keyboard，joystick
    public override void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        base.OnSelect(eventData);

        // Focus changes from the event system highlight only when the current input type is
        // Joystick, while pointer hover highlights under any input type.
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            SetSelect(true);
        }
    }

    public override void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        base.OnDeselect(eventData);

        if (PlayerData.CurInputType == InputType.Joystick)
        {
            SetSelect(false);
        }
    }

    //for touch，mouse
    public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        SetSelect(true);
    }

    public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if(isHideitemSelect)
        {
            SetSelect(false);
        }
        
    }

}
