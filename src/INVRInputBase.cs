/*
 * Base MonoBehaviour whose virtual input handlers all do nothing, so subclasses override only the
 * keys they use.
 */
using UnityEngine;

public class INVRInputBase : MonoBehaviour
{

    #region Virtual
    public virtual void EnableControl(string key, InputType inputType) { }
    public virtual void InputUp(bool input) { }
    public virtual void InputDown(bool input) { }
    public virtual void InputLeft(bool input) { }
    public virtual void InputRight(bool input) { }
    public virtual void InputA(CrossNodeType nodeType, bool bselect) { }
    public virtual void InputB(CrossNodeType nodeType, bool bselect) { }
    public virtual void InputMenu(CrossNodeType nodeType, bool bselect) { }
    public virtual void InputBack(CrossNodeType nodeType, bool bselect) { }
    /// <summary>
    /// Two selection entry points: by index alone, or by index plus a move direction and the
    /// current node type for a fallback lookup.
    /// </summary>
    public virtual void SetSelectNode(Vector2 Index, string log) { }
    public virtual void SetSelectNode(CrossNodeType nodeType, InVRMoveDir dir, Vector2 Index, string log) { }
    public virtual void MyDebug() { }
    #endregion
}
