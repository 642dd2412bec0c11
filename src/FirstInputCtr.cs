/*
 * Drives a key-controlled highlight over a first-person screen of video tiles, two control buttons
 * and a channel strip, and clicks whatever is highlighted. Start subscribes the handlers to the
 * Client singleton's input events, applies the current input type and caches the click listener of
 * m_SelectedNode; OnDestroy unsubscribes them. Each arrow key maps the highlighted node's Index to
 * a target index by fixed grid rules. SetSelectNode looks that index up among the CrossNodes under
 * the Canvas object. Update sets the selected node's NodeType from its row, and the Up and A
 * handlers read that type.
 */
using UnityEngine;
///<summary>
///第一人称的输入控制
///</summary>
public class FirstInputCtr : INVRInputBase
{
    private CrossNodeBase _selectedNode;
    public CrossNodeBase m_ImageBig;
    /// <summary>
    /// m_CA.m_showState tells whether the channel strip in row 5 is showing; the row-4 key rules
    /// enter the strip only then.
    /// </summary>
    public ChannelAnimNew m_CA;
    public GameObject m_SelectedNode;//选台框
    /// <summary>
    /// Click listener of the channel-select frame, cached in Start. A on a CtrNode_Select node uses
    /// it, and so does Menu.
    /// </summary>
    private EventTriggerListener m_SelectChannelListener;
    // Use this for initialization
    void Start()
    {
        Singleton<Client>.Instance.inputUp += InputUp;
        Singleton<Client>.Instance.inputDown += InputDown;
        Singleton<Client>.Instance.inputLeft += InputLeft;
        Singleton<Client>.Instance.inputRight += InputRight;
        Singleton<Client>.Instance.inputA += InputA;
        Singleton<Client>.Instance.inputB += InputB;
        Singleton<Client>.Instance.inputMenu += InputMenu;
        Singleton<Client>.Instance.inputBack += InputBack;
        Singleton<Client>.Instance.inputchangeEvent += EnableControl;
        // Applying the current input type at once gives the initial (1,1) highlight when keys, not
        // head control, are active.
        EnableControl("", PlayerData.CurInputType);
        m_SelectChannelListener = EventTriggerListener.Get(m_SelectedNode);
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
        Singleton<Client>.Instance.inputchangeEvent -= EnableControl;
       
    }
    void Update()
    {
        //使类型随着Index改变而改变
        if (_selectedNode == null)
            return;
        // Rows 0 to 3 are video tiles, row 5 is the channel strip and row 6 holds the arrows. In
        // row 4 the type comes from the column, cast from y+1 into CrossNodeType.
        if (_selectedNode.Index.x <= 3 && _selectedNode.Index.x >= 0)
            _selectedNode.NodeType = CrossNodeType.VideoNode;
        else if (_selectedNode.Index.x == 4)
            _selectedNode.NodeType = (CrossNodeType)(int)(_selectedNode.Index.y + 1);
        else if (_selectedNode.Index.x == 5)
            _selectedNode.NodeType = CrossNodeType.ChannelNode;
        else if (_selectedNode.Index.x == 6)
            _selectedNode.NodeType = CrossNodeType.ArrowNode;
        else
            return;
    }
    public override void EnableControl(string key,InputType inputType)
    {
        bool b = inputType == InputType.HeadCtrl;
        this.transform.gameObject.GetComponent<FirstInputCtr>().enabled = !b;
        // The keys start from the first tile, (1,1), when they take over with nothing highlighted.
        if (!b && _selectedNode == null)
            SetSelectNode(new Vector2(1, 1), "");
    }

    #region Keys

    public override void InputUp(bool input)
    {
        // Disabling the component does not remove the delegates subscribed in Start, so this check
        // is what mutes the keys under head control.
        if (!enabled)
            return;
        Vector2 selectIndex = new Vector2(-1, -1);
        if (_selectedNode.NodeType == CrossNodeType.ChannelNode)
            return;
        // Rows 0 and 1 are the top of the grid, so Up does nothing there.
        if (_selectedNode.Index.x == 1 || _selectedNode.Index.x == 0)
            return;
        // From the button row, Up enters the strip at (5,1) when it is shown, else the middle tile
        // of row 3. Columns 2 and 3 go up to the (0,0) tile, and other tiles step up one row, e.g.
        // (3,1) gives (2,1).
        if (_selectedNode.Index.x == 4)
        {
            if (m_CA.m_showState)
                selectIndex = new Vector2(5, 1);
            else
                selectIndex = new Vector2(3, 3);
        }
        else if (_selectedNode.Index.y == 2 || _selectedNode.Index.y == 3)
            selectIndex = Vector2.zero;
        else
            selectIndex = new Vector2(_selectedNode.Index.x - 1, _selectedNode.Index.y);

        SetSelectNode(selectIndex, "_selectedNode.Index   :" + System.Convert.ToString(selectIndex) + "Up");
    }

    /// <summary>
    /// Inputs the down.
    /// </summary>
    /// <param name="down">If set to <c>true</c> down.</param>
    public override void InputDown(bool down)
    {
        if (!enabled)
            return;
        //根据X:Y=上：下==>0-1  1-1  1-2  2-1  3-1  4-1  4-2  5-0  0-5(4-1) 0-4(3-4、3-5)
        Vector2 selectIndex = new Vector2(-1, -1);
        // Row 4 is the bottom, so Down stops there. The strip and row 3 both drop to (4,2), (0,0)
        // drops to (3,2), and other tiles move down one row.
        if (_selectedNode.Index.x == 4) return;
        if (_selectedNode.NodeType == CrossNodeType.ChannelNode)
            selectIndex = new Vector2(4, 2);
        else if (_selectedNode.Index.x == 3)
            selectIndex = new Vector2(4, 2);
        else if (_selectedNode.Index == Vector2.zero)
            selectIndex = new Vector2(3, 2);
        else
            selectIndex = new Vector2(_selectedNode.Index.x + 1, _selectedNode.Index.y);
        SetSelectNode(selectIndex, "_selectedNode.Index   :" + System.Convert.ToString(selectIndex) + "Down");
    }
    /// <summary>
    /// Inputs the left.
    /// </summary>
    /// <param name="left">If set to <c>true</c> left.</param>
    public override void InputLeft(bool left)
    {
        if (!enabled)
            return;
        //根据X:Y==>0-1  0-2  0-3  0-4  0-5  1-1  5-1  5-2  5-3  5-4  5-5(3-5)  4-1  4-2 0-0
        Vector2 selectIndex = new Vector2(-1, -1);
        // The strip and the button row are handled before the tile rules. Among tiles, (1,1) stops
        // and column 4 outside row 3 jumps to (0,0). (0,0) returns to (1,1), column 1 wraps to
        // column 5 of the row above, e.g. (2,1) gives (1,5), and the rest step one column left.
        // Within the strip, Left stops at (5,1).
        if (_selectedNode.Index.x == 5)
        {
            selectIndex = new Vector2(5, _selectedNode.Index.y == 1 ? 1 : _selectedNode.Index.y - 1);
        }
        else if (_selectedNode.Index.x == 4)
        {
            // With the strip shown, Left from a button enters it at (5,1); otherwise it toggles
            // between (4,1) and (4,2).
            if (m_CA.m_showState)
                selectIndex = new Vector2(5, 1);
            else
                selectIndex = new Vector2(4, _selectedNode.Index.y == 1 ? 2 : 1);
        }
        else if (_selectedNode.Index == new Vector2(1, 1))
            return;
        else if (_selectedNode.Index.y == 4 && _selectedNode.Index.x != 3)
            selectIndex = Vector2.zero;
        else if (_selectedNode.Index == Vector2.zero)
            selectIndex = new Vector2(1, 1);
        else if (_selectedNode.Index.y == 1 && _selectedNode.Index.x != 1)
            selectIndex = new Vector2(_selectedNode.Index.x - 1, 5);
        else
            selectIndex = new Vector2(_selectedNode.Index.x, _selectedNode.Index.y - 1);

        SetSelectNode(selectIndex, "_selectedNode.Index   :" + System.Convert.ToString(selectIndex) + "Left");
    }
    /// <summary>
    /// Inputs the right.
    /// </summary>
    /// <param name="up">If set to <c>true</c> up.</param>
    public override void InputRight(bool up)
    {
        if (!enabled)
            return;
        //根据X:Y==>0-1  0-0  0-4  0-5  3-5  1-1  5-1  5-2  5-3  5-4  5-5(10)  4-1  4-2
        Vector2 selectIndex = new Vector2(-1, -1);
        // Within the strip, Right steps one slot and stops at (5,10). Among tiles, (3,5) stops and
        // column 1 outside row 3 jumps to (0,0). (0,0) goes to (1,4), column 5 outside row 3 wraps
        // to column 1 of the next row, e.g. (1,5) gives (2,1), and the rest step one column right.
        if (_selectedNode.Index.x == 5)
        {
            selectIndex = new Vector2(5, _selectedNode.Index.y == 10 ? 10 : _selectedNode.Index.y + 1);
        }
        else if (_selectedNode.Index.x == 4)
        {
            // With the strip shown, Right from a button enters its far end at (5,10); otherwise it
            // toggles the two buttons.
            if (m_CA.m_showState)
                selectIndex = new Vector2(5, 10);
            else
                selectIndex = new Vector2(4, _selectedNode.Index.y == 1 ? 2 : 1);
        }
        else if (_selectedNode.Index == new Vector2(3, 5))
            return;
        else if (_selectedNode.Index.y == 1 && _selectedNode.Index.x != 3)
            selectIndex = Vector2.zero;
        else if (_selectedNode.Index == Vector2.zero)
            selectIndex = new Vector2(1, 4);
        else if (_selectedNode.Index.y == 5 && _selectedNode.Index.x != 3)
            selectIndex = new Vector2(_selectedNode.Index.x + 1, 1);
        else
            selectIndex = new Vector2(_selectedNode.Index.x, _selectedNode.Index.y + 1);
        SetSelectNode(selectIndex, "_selectedNode.Index   :" + System.Convert.ToString(selectIndex) + "Right");
    }
    public override void InputA(CrossNodeType nodeType, bool bselect)
    {
        if (!enabled)
            return;
        if (_selectedNode != null)
        {
            // A CtrNode_Select node is clicked through the cached channel-select listener instead
            // of its own. Other nodes get a click on their own EventTriggerListener, if they have
            // one.
            if (_selectedNode.NodeType == CrossNodeType.CtrNode_Select)
            {
                if (m_SelectChannelListener)
                {
                    m_SelectChannelListener.OnPointerClick(null);//选台
                }
            }
            else
            {
                EventTriggerListener _event = _selectedNode.gameObject.GetComponent<EventTriggerListener>();
                if (_event)
                {
                    _event.OnPointerClick(null);
                }
            }
        }
    }



    /// <summary>
    /// Inputs the menu
    /// </summary>
    public override void InputMenu(CrossNodeType nodeType, bool bselect)
    {
        if (!enabled)
            return;
        if (m_SelectChannelListener)
        {
            // The highlight moves to (4,2) first, so it is on that control when the channel-select
            // click fires.
            SetSelectNode(new Vector2(4, 2), "");
            m_SelectChannelListener.OnPointerClick(null);//选台
        }
    }
    public override void InputB(CrossNodeType nodeType, bool bselect)
    {

    }
    /// <summary>
    /// 不能退出返回
    /// </summary>
    public override void InputBack(CrossNodeType nodeType, bool bselect)
    {

    }
    #endregion

    /// <summary>
    /// Sets the index of the select node.
    /// </summary>
    /// <param name="Index">Index.</param>
    /// <param name="log">Log.</param>
    public override void SetSelectNode(Vector2 Index, string log)
    {
        CrossNodeBase _node = null;
        // Each call searches every CrossNode under the object named Canvas, and the last node
        // whose Index equals the target wins.
        CrossNode[] _nodes = GameObject.Find("Canvas").GetComponentsInChildren<CrossNode>();
        foreach (CrossNode node in _nodes)
        {
            if (node.Index == Index)
            {
                _node = node;
            }
        }
        // The old node is unselected only when the target exists; otherwise the highlight stays.
        if (_node != null && _selectedNode != null)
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
