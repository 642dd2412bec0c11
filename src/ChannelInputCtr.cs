/*
 * Moves a highlight over a channel menu with directional keys, and the confirm key clicks the
 * highlighted item. Start hooks each handler onto the Client singleton's input events, and
 * OnDestroy removes them again. Each key handler turns the current node's NodeType and Index into
 * a target Vector2 index. SetSelectNode then resolves that index to one of the three
 * inspector-assigned arrow and quit nodes, or to a CrossNode on the current page under
 * m_pObjContent, and moves the selection there. Update keeps the selected node's NodeType in step
 * with its row, and the handlers branch on that type, so EnableInput must select the starting tile
 * first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 节目菜单链表，
/// 思路1：菜单左上角为(1,1)向上（当前位置y+1）、向下（当前位置y-1）、向左（当前位置x-1）、向右（当前位置x+1）移动
/// 思路2: 菜单左上角为(1,1)向上（当前位置x-1）、向下（当前位置x+1）、向左（当前位置y-1）、向右（当前位置y+1）移动
/// V1.0 采用此思路，组成一张二维链表
/// </summary>
public class ChannelInputCtr : INVRInputBase
{
    /// <summary>
    /// The highlighted node; it stays where it is when the target index matches no node, so the key
    /// handlers that dereference it assume only that a first node was selected.
    /// </summary>
    private CrossNodeBase _selectedNode;
    public CrossNodeBase m_DefaultNode;
    /// <summary>
    /// The visibility of this image and m_pImage_Right decides which arrow index is reachable; see
    /// GoToArrow.
    /// </summary>
    public GameObject m_pImage_Left;
    public GameObject m_pImage_Right;
    public GameObject m_pObjContent;
    public CrossNode m_Left_Node;
    public CrossNode m_Right_Node;
    public CrossNode m_Quit_Node;
    /// <summary>
    /// Index of the quit node. Both GetNodeByIndex overloads map it to m_Quit_Node, and Down from
    /// the arrow or quit row always targets it.
    /// </summary>
    public Vector2 m_quitVector = new Vector2(4, 1);
    /// <summary>
    /// Set true by EnableInput; nothing here resets it.
    /// </summary>
    public static bool isEnable;
    //控制向左/向右，焦点落在上面还是下面
    private List<Vector2> m_pointVector = new List<Vector2>();
    // Use this for initialization
    void Start()
    {
        // InitVector runs before the subscriptions, so m_pointVector is filled before any key or
        // enable event indexes into it.
        InitVector();
        Singleton<Client>.Instance.inputUp += InputUp;
        Singleton<Client>.Instance.inputDown += InputDown;
        Singleton<Client>.Instance.inputLeft += InputLeft;
        Singleton<Client>.Instance.inputRight += InputRight;
        Singleton<Client>.Instance.inputA += InputA;
        Singleton<Client>.Instance.inputB += InputB;
        Singleton<Client>.Instance.inputMenu += InputMenu;
        Singleton<Client>.Instance.inputBack += InputBack;
        Singleton<Client>.Instance.enableInputEvent += EnableInput;
        // autoSelectNode lets other code move the highlight through the same index-based
        // SetSelectNode.
        Singleton<Client>.Instance.autoSelectNode += SetSelectNode;
        Singleton<Client>.Instance.inputchangeEvent += EnableControl;
    }

    public override void EnableControl(string key, InputType inputType)
    {
        bool b = inputType == InputType.HeadCtrl;
        // Head control turns this component off. Unity's enabled flag stops Update, but the
        // delegates subscribed in Start still reach the key handlers, which do not read it.
        GetComponent<ChannelInputCtr>().enabled = !b;
    }
    void EnableInput()
    {
        // Under head control the keys are not used, so no starting tile is chosen.
        if (PlayerData.CurInputType == InputType.HeadCtrl)
            return;
        isEnable = true;
        //此处到达选择节点的初始化，按下确定按钮
        SetSelectNode(m_pointVector[0], " ");
    }
    /// <summary>
    /// 初始化二维坐标的起始位置索引
    /// </summary>
    private void InitVector()
    {
        // The four corners of the two video rows: [0] top-left, [1] top-right, [2] bottom-left,
        // [3] bottom-right. InputLeft and InputRight wrap between [1] and [2].
        m_pointVector.Add(new Vector2(1, 1));
        m_pointVector.Add(new Vector2(1, 4));
        m_pointVector.Add(new Vector2(2, 1));
        m_pointVector.Add(new Vector2(2, 4));
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.inputUp -= InputUp;
        Singleton<Client>.Instance.inputDown -= InputDown;
        Singleton<Client>.Instance.inputLeft -= InputLeft;
        Singleton<Client>.Instance.inputRight -= InputRight;
        Singleton<Client>.Instance.inputA -= InputA;
        Singleton<Client>.Instance.inputB -= InputB;
        Singleton<Client>.Instance.inputMenu -= InputMenu;
        Singleton<Client>.Instance.inputBack -= InputBack;
        Singleton<Client>.Instance.enableInputEvent -= EnableInput;
        Singleton<Client>.Instance.autoSelectNode -= SetSelectNode;
        Singleton<Client>.Instance.inputchangeEvent -= EnableControl;
    }
    void Update()
    {
        //使类型随着Index改变而改变
        if (_selectedNode == null)
            return;
        // Rows 1 and 2 are video tiles, row 4 is the quit control and row 6 holds the arrows;
        // other rows keep their type. The key handlers branch on this type.
        if (_selectedNode.Index.x <=2 && _selectedNode.Index.x >=1)
            _selectedNode.NodeType = CrossNodeType.VideoNode;
        else if (_selectedNode.Index.x ==4)
            _selectedNode.NodeType = CrossNodeType.CtrNode_Quit;
        else if (_selectedNode.Index.x == 6)
            _selectedNode.NodeType = CrossNodeType.ArrowNode;
        else
            return;
    }

    #region Keys
    public override void InputUp(bool up)
    {
        // The default target is the top-left tile, kept when the node type matches none of the
        // branches below.
        Vector2 selectIndex = m_pointVector[0];
        // All key handlers dereference _selectedNode without a null check, so a key before
        // EnableInput throws.
        if (_selectedNode.NodeType == CrossNodeType.CtrNode_Quit)
        {
            // When both arrows are visible, Up from quit goes to (6,1), which GetNodeByIndex maps
            // to m_Right_Node.
            if (m_pImage_Left.activeInHierarchy && m_pImage_Right.activeInHierarchy)
                selectIndex = new Vector2(6, 1);
            else
                selectIndex = GoToArrow();
        }
        else
        {
            if (_selectedNode.NodeType == CrossNodeType.ArrowNode)
            {
                // From an arrow, Up aims at the bottom-right tile (2,4) through the directional
                // overload, which falls back to the page's last child when a short page has no
                // (2,4).
                selectIndex = m_pointVector[3];
                SetSelectNode(_selectedNode.NodeType, InVRMoveDir.UP, selectIndex, "");
                return;
            }
            else if (_selectedNode.NodeType == CrossNodeType.VideoNode)
            {
                // Row 1 is the top row, so Up does nothing there; row 2 moves to the same column
                // in row 1.
                if (_selectedNode.Index.x == 1)
                    return;
                else if (_selectedNode.Index.x == 2)
                    selectIndex = new Vector2(_selectedNode.Index.x - 1, _selectedNode.Index.y);
            }
        }
        SetSelectNode(selectIndex, "currentIndex.Index:" + System.Convert.ToString(selectIndex) + "channel input input UP");
    }

    public override void InputDown(bool down)
    {
        Vector2 selectIndex = m_pointVector[0];
        if (_selectedNode.NodeType == CrossNodeType.CtrNode_Quit)
        {
            // Down from quit keeps the quit index, so the highlight stays put.
            selectIndex = m_quitVector;
        }
        else if (_selectedNode.NodeType == CrossNodeType.ArrowNode)
        {
            selectIndex = m_quitVector;
        }
        else if (_selectedNode.NodeType == CrossNodeType.VideoNode)
        {
            if (_selectedNode.Index.x == 1)
            {
                // Row 1 to row 2 goes through the directional overload, so a missing tile below
                // falls back to the last tile of row 2 or to an arrow.
                selectIndex = new Vector2(_selectedNode.Index.x + 1, _selectedNode.Index.y);
                SetSelectNode(_selectedNode.NodeType, InVRMoveDir.DOWN, selectIndex, "");
                return;
            }
            else if (_selectedNode.Index.x == 2)
            {
                // From the bottom row, Down goes to (6,2), which is m_Left_Node, when both arrows
                // show; otherwise it goes to whichever arrow is visible, or to quit.
                if (m_pImage_Left.activeInHierarchy && m_pImage_Right.activeInHierarchy)
                    selectIndex = new Vector2(6, 2);
                else
                    selectIndex = GoToArrow();
            }
        }

        SetSelectNode(selectIndex, "currentIndex.Index:" + System.Convert.ToString(selectIndex) + "channel input InputDown");
    }

    public override void InputLeft(bool left)
    {
        Vector2 selectIndex = m_pointVector[0];
        if (_selectedNode.NodeType == CrossNodeType.CtrNode_Quit)
        {
            selectIndex = m_quitVector;
        }
        else if (_selectedNode.NodeType == CrossNodeType.ArrowNode)
        {
            // From an arrow, Left goes to (6,1), which is m_Right_Node, when both arrows show.
            if (m_pImage_Left.activeInHierarchy && m_pImage_Right.activeInHierarchy)
                selectIndex = new Vector2(6, 1);
            else
                selectIndex = GoToArrow();
        }
        else if (_selectedNode.NodeType == CrossNodeType.VideoNode)
        {
            // (1,1) stays put, and (2,1) wraps back to the end of row 1, (1,4). Anything else
            // steps one column left, e.g. (2,3) gives (2,2).
            if (_selectedNode.Index == m_pointVector[0])
                selectIndex = m_pointVector[0];
            else if (_selectedNode.Index == m_pointVector[2])
                selectIndex = m_pointVector[1];
            else
                selectIndex = new Vector2(_selectedNode.Index.x, _selectedNode.Index.y - 1);
        }

        SetSelectNode(selectIndex, "currentIndex.Index:" + System.Convert.ToString(selectIndex) + "channel input InputLeft");
    }

    public override void InputRight(bool up)
    {
        Vector2 selectIndex = m_pointVector[0];

        if (_selectedNode.NodeType == CrossNodeType.CtrNode_Quit)
        {
            selectIndex = m_quitVector;
        }
        else if (_selectedNode.NodeType == CrossNodeType.ArrowNode)
        {
            if (m_pImage_Left.activeInHierarchy && m_pImage_Right.activeInHierarchy)
                selectIndex = new Vector2(6, 2);
            else
                selectIndex = GoToArrow();
        }
        else if (_selectedNode.NodeType == CrossNodeType.VideoNode)
        {
            // (2,4) stays put, and (1,4) wraps to the start of row 2, (2,1). Otherwise the target
            // is one column right, e.g. (1,2) gives (1,3); a target with no tile leaves the
            // highlight where it is.
            if (_selectedNode.Index == m_pointVector[3])
                selectIndex = m_pointVector[3];
            else if (_selectedNode.Index == m_pointVector[1])
                selectIndex = m_pointVector[2];
            else
                selectIndex = new Vector2(_selectedNode.Index.x, _selectedNode.Index.y + 1);
        }
        SetSelectNode(selectIndex, "currentIndex.Index:" + System.Convert.ToString(selectIndex) + "channel input InputRight");
    }
    public override void InputA(CrossNodeType nodeType, bool bselect)
    {
        if (_selectedNode != null)
        {
            ClickCurrentNode(_selectedNode);
        }
    }

    public override void InputB(CrossNodeType nodeType, bool bselect)
    {
    }

    /// <summary>
    /// 退回到上一级菜单（ID:单击出现在视线中频道提示，点击菜单少许时间，出现选择菜单）
    /// </summary>
    public override void InputBack(CrossNodeType nodeType, bool bselect)
    {
        // Back leaves this menu by loading the "startnew" scene with a fade to dark.
        SceneLoading.GetInstance().ChangeToScene("startnew", FenmeLixVideoTransitionType.toDark);
    }
    #endregion

    /// <summary>
    /// 当点击菜单箭头，去到箭头位置
    /// </summary>
    /// <returns>The to arrow.</returns>
    private Vector2 GoToArrow()
    {
        // Picks the arrow that is still visible: with the left image hidden (6,1) maps to
        // m_Right_Node, with the right hidden (6,2) maps to m_Left_Node; with both shown or both
        // hidden it returns the quit index.
        if (!m_pImage_Left.activeInHierarchy && m_pImage_Right.activeInHierarchy)
            return new Vector2(6, 1);
        if (!m_pImage_Right.activeInHierarchy && m_pImage_Left.activeInHierarchy)
            return new Vector2(6, 2);
        return m_quitVector;
    }

    /// <summary>
    /// Simulates a pointer click with no event data by calling the node's EventTriggerListener
    /// directly; a node without one is ignored.
    /// </summary>
    private void ClickCurrentNode(CrossNodeBase _selectedNode)
    {
        EventTriggerListener _event = _selectedNode.gameObject.GetComponent<EventTriggerListener>();
        if (_event)
        {
            _event.OnPointerClick(null);
        }
    }

    #region node
    /// <summary>
    /// 根据当前节点坐标，获取下一节点Node
    /// </summary>
    /// <returns>The node by index.</returns>
    /// <param name="index">Index.</param>
    private CrossNodeBase GetNodeByIndex(Vector2 index)
    {
        CrossNode _node = null;
        // The fixed arrow and quit nodes are picked first. A page node with the same Index
        // replaces them, because the page loop runs afterwards.
        if (index == new Vector2(6, 1))
            _node = m_Right_Node;
        else if (index == new Vector2(6, 2))
            _node = m_Left_Node;
        else if (index == m_quitVector)
            _node = m_Quit_Node;
        // CurPage is used one-based: page 1 is child 0 of m_pObjContent.
        GameObject objPage = m_pObjContent.transform.GetChild(ChangePageLogic.CurPage - 1).gameObject;
        FenmeLixUtility.LogInfomation("ChangePageLogic.CurPage     :" + ChangePageLogic.CurPage);
        CrossNode[] crossNodes = objPage.GetComponentsInChildren<CrossNode>();
        // Every match overwrites _node, so the last matching CrossNode in hierarchy order wins.
        // With no match the result is null, or the fixed node chosen above.
        foreach (CrossNode crossNode in crossNodes)
        {
            //变化前的index
            if (index == crossNode.Index)
            {
                _node = crossNode;
                continue;
            }
        }
        return _node;
    }
    



    #region 上下左右必须的焦点(此函数主要用来找子节点，如果存在则选则子节点的方法，如果没有对这种方法不会选择子节点)
    /// <summary>
    /// 根据当前节点坐标，获取下一节点Node
    /// </summary>
    /// <returns>The node by index.</returns>
    /// <param name="index">Index.</param>
    private CrossNodeBase GetNodeByIndex(Vector2 index, InVRMoveDir dir, CrossNodeType nodeType)
    {
        // When the loop ends, i holds the count of CrossNodes on the current page, and the Down
        // fallback uses it.
        int i = 0;
        CrossNode _node = null;
        if (index == new Vector2(6, 1))
            _node = m_Right_Node;
        else if (index == new Vector2(6, 2))
            _node = m_Left_Node;
        else if (index == m_quitVector)
            _node = m_Quit_Node;
        GameObject objPage = m_pObjContent.transform.GetChild(ChangePageLogic.CurPage - 1).gameObject;


        CrossNode[] crossNodes = objPage.GetComponentsInChildren<CrossNode>();
        foreach (CrossNode crossNode in crossNodes)
        {
            i++;
            if (index == crossNode.Index) { _node = crossNode; }
        }
        #region 处理上下左右FOCUS
        // Up from an arrow to an index with no tile takes the page's last child instead.
        if (_node == null && dir == InVRMoveDir.UP && nodeType == CrossNodeType.ArrowNode)
        {
            int childs = objPage.transform.childCount;
            _node = objPage.transform.GetChild(childs - 1).GetComponent<CrossNode>();
        }
        else
        if (_node == null && dir == InVRMoveDir.DOWN && nodeType == CrossNodeType.VideoNode)
        {
            // Four or fewer nodes means the page has no second row. Down then leaves the grid for
            // m_Left_Node when both arrows show, for the visible arrow otherwise, or for quit.
            if (i <= 4)
            {
                if (m_pImage_Left.activeInHierarchy && m_pImage_Right.activeInHierarchy) _node = m_Left_Node;
                else if (!m_pImage_Left.activeInHierarchy) _node = m_Right_Node;
                else if (!m_pImage_Right.activeInHierarchy) _node = m_Left_Node;
                else _node = m_Quit_Node;
            }
            else
            {
                // Otherwise the target becomes the last tile of row 2, counting four tiles in row
                // 1: with six nodes, (2,4) becomes (2,2).
                index = new Vector2(index.x, i - 4);
                GameObject objPage1 = m_pObjContent.transform.GetChild(ChangePageLogic.CurPage - 1).gameObject;


                CrossNode[] crossNodes1 = objPage1.GetComponentsInChildren<CrossNode>();
                foreach (CrossNode crossNode in crossNodes1)
                {

                    if (index == crossNode.Index) { _node = crossNode; }
                }
            }
        }
        #endregion
        return _node;
    }
    #endregion
    #endregion

    /// <summary>
    /// Sets the index of the select node.
    /// </summary>
    /// <param name="Index">Index.</param>
    /// <param name="log">Log.</param>
    public override void SetSelectNode(Vector2 Index, string log)
    {
        CrossNodeBase _node = null;
        _node = GetNodeByIndex(Index);
        // The old node is unselected only when the target exists; otherwise the highlight stays.
        if (_node != null && _selectedNode != null)
        {
            // The old highlight is cleared only here, after a target was found, so a miss keeps
            // the current selection.
            _selectedNode.SetSelect(false);
            _selectedNode = null;
        }
        if (_node != null)
        {
            _selectedNode = _node;
            _selectedNode.SetSelect(true);
        }
        Debug.Log(log);
    }

    public override void SetSelectNode(CrossNodeType nodeType, InVRMoveDir dir, Vector2 Index, string log)
    {
        CrossNodeBase _node = null;
        _node = GetNodeByIndex(Index, dir, nodeType);
        // Unlike the index-only overload, this one clears the old highlight even when no node is
        // found, which leaves _selectedNode null.
        if (_selectedNode != null)
        {
            _selectedNode.SetSelect(false);
            _selectedNode = null;
        }
        if (_node != null)
        {
            _selectedNode = _node;
            _selectedNode.SetSelect(true);
        }
        Debug.Log(log);
    }
}
