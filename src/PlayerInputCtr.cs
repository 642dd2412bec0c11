/*
 * Turns the input events raised by the Client singleton into a playback and menu state machine for
 * a video player, and moves a highlight over CrossNode items on a canvas. Start subscribes the
 * handlers and OnDestroy removes them. Each handler branches on m_curActionState and either
 * changes it, calls a Do…Event method on Client, or moves the highlight through SetSelectNode or
 * SetNode. Opening the menu records the state to come back to in m_lastActionState. Update returns
 * to that state after more than three seconds without menu input. While m_tipsPanel is active,
 * most input only moves between its two buttons.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.Events;

public class PlayerInputCtr : INVRInputBase {
	public CrossNodeBase _selectedNode;

	public Canvas m_invrCanvas;
	
	/// <summary>
	/// Seconds since the last menu interaction; Update uses it as the menu idle timer, and menu
	/// open, left, right and A reset it.
	/// </summary>
	public PlayerInvrActionState m_curActionState;
	/// <summary>
	/// State to go back to when the menu closes; this class only ever writes EMPUTY or PAUSE here.
	/// </summary>
	public PlayerInvrActionState m_lastActionState;
	public float m_curActionTime;
	float m_curTime;
	/// <summary>
	/// Index keys matched against CrossNode.Index: (0,1) is the menu's volume item and (0,2) its
	/// light item.
	/// </summary>
	Vector2 m_volVector = new Vector2(0,1);
	Vector2 m_lightVector = new Vector2(0,2);

	public CrossNodeBase m_tipsReturnBtn;
	public CrossNodeBase m_tipsContiueBtn;

	public GameObject m_tipsPanel;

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
		Singleton<Client>.Instance.longKeyLeftEvent += LongKeyLeftEvent;
		Singleton<Client>.Instance.longKeyRightEvent += LongKeyRightEvent;
		Singleton<Client>.Instance.enableInputEvent += EnableInput;
		Singleton<Client>.Instance.inputchangeEvent += EnableControl;
		Singleton<Client>.Instance.netTipsShowEvent += netTipsShow;
		Singleton<Client>.Instance.EventHandlerJoysitcMenuClick += OnMenuClick;
		Singleton<Client>.Instance.EventHandlerJoysitcSubmit += OnSumbit;
		Singleton<Client>.Instance.EventHandlerJoysticRight += OnJoysticRight;
		Singleton<Client>.Instance.EventHandlerJoysticLeft += OnJoysticLeft;
	}

	/// <summary>
	/// Removes the same handlers Start added, so the singleton no longer calls into a destroyed
	/// component.
	/// </summary>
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
		Singleton<Client>.Instance.longKeyLeftEvent -= LongKeyLeftEvent;
		Singleton<Client>.Instance.longKeyRightEvent -= LongKeyRightEvent;
		Singleton<Client>.Instance.enableInputEvent -= EnableInput;
		Singleton<Client>.Instance.inputchangeEvent -= EnableControl;
		Singleton<Client>.Instance.netTipsShowEvent -= netTipsShow;
		Singleton<Client>.Instance.EventHandlerJoysitcMenuClick -= OnMenuClick;
		Singleton<Client>.Instance.EventHandlerJoysitcSubmit -= OnSumbit;
		Singleton<Client>.Instance.EventHandlerJoysticRight -= OnJoysticRight;
		Singleton<Client>.Instance.EventHandlerJoysticLeft -= OnJoysticLeft;
	}
	
	void EnableInput()
	{
	}
	
	
	void Update()
	{
		// While the tips panel is shown, the idle timer is frozen and the once-per-second state
		// log stops.
		if (m_tipsPanel.activeInHierarchy)
		{
			return;
		}
		
		m_curActionTime += Time.deltaTime;
		// Closes the menu after more than 3 s without left, right or A, restoring the recorded
		// state; for example, a menu opened from PAUSE returns to PAUSE and fires DoPauseEvent
		// again.
		if (m_curActionTime > 3f && ( m_curActionState == PlayerInvrActionState.MENUE 
		                             || m_curActionState == PlayerInvrActionState.MENUE_LIGHT 
		                             ||  m_curActionState == PlayerInvrActionState.MENUE_VOL ) )
		{
			if (m_lastActionState == PlayerInvrActionState.EMPUTY)
			{
				Singleton<Client>.Instance.DoResetEvent();
				m_curActionState = PlayerInvrActionState.EMPUTY;
				m_curActionTime = 0;
			}
			else if (m_lastActionState == PlayerInvrActionState.PAUSE)
			{
				m_curActionState = PlayerInvrActionState.PAUSE;
				Singleton<Client>.Instance.DoPauseEvent();
				m_curActionTime = 0;
			}
		}

		// Separate timer that logs both states roughly once a second.
		m_curTime += Time.deltaTime;
		if (m_curTime > 1f)
		{
			MyDebug();
			m_curTime = 0;
		}
	}

	//显示返回桌面提示
	private void netTipsShow(bool show)
	{
		if(show)
		{
			// Shown dialog: the highlight goes straight to the return button, and the previous
			// node is deselected first.
			SetNode(m_tipsReturnBtn);
		}
		else {
			// Hiding the dialog leaves no node selected; the next menu open selects one again, and a
			// menu still open gets its volume node back, as on opening.
			if(_selectedNode != null){
				_selectedNode.SetSelect(false);
				_selectedNode = null;
			}
			if (m_curActionState == PlayerInvrActionState.MENUE)
				SetSelectNode(m_volVector, "netTipsShow menu select m_volVector");
		}
	}

	public override void InputUp(bool up)
	{
	}
	
	public override void InputDown(bool down)
	{
	}
	
	public override void InputLeft(bool left)
	{
		// With the dialog up, left always highlights the return button.
		if(m_tipsPanel.activeInHierarchy)
		{
			SetNode(m_tipsReturnBtn);
			return;
		}

		// In MENUE, left and right move between the volume and light items. Once MENUE_VOL or
		// MENUE_LIGHT is entered, they step that setting down or up instead. Each step resets the
		// idle timer, which keeps the menu open.
		if (m_curActionState == PlayerInvrActionState.MENUE)
		{
			SetSelectNode(m_volVector, "InputMenu default select InputLeft m_volVector");
			m_curActionTime = 0f;
		}
		else if (m_curActionState == PlayerInvrActionState.MENUE_VOL)
		{
			Singleton<Client>.Instance.DoVolSubEvent();
			m_curActionTime = 0f;
		}
		else if (m_curActionState == PlayerInvrActionState.MENUE_LIGHT)
		{
			Singleton<Client>.Instance.DoLightSubEvent();
			m_curActionTime = 0f;
		}
	}
	
	public override void InputRight(bool up)
	{
		if(m_tipsPanel.activeInHierarchy)
		{
			// Right moves to the continue button only when it is active, otherwise it stays on the
			// return button.
			if(m_tipsContiueBtn.gameObject.activeInHierarchy)
			{
				SetNode(m_tipsContiueBtn);
			}
			else {
				SetNode(m_tipsReturnBtn);
			}
			return;
		}

		if (m_curActionState == PlayerInvrActionState.MENUE)
		{
			SetSelectNode(m_lightVector,"InputMenu default select InputRight m_lightVector");
			m_curActionTime = 0f;
		}
		else if (m_curActionState == PlayerInvrActionState.MENUE_VOL)
		{
			Singleton<Client>.Instance.DoVolAddEvent();
			m_curActionTime = 0f;
		}
		else if (m_curActionState == PlayerInvrActionState.MENUE_LIGHT)
		{
			Singleton<Client>.Instance.DoLightAddEvent();
			m_curActionTime = 0f;
		}
	}

	public override void InputA(CrossNodeType nodeType,bool bselect)
	{
		if (m_tipsPanel.activeInHierarchy)
		{
			// Inside the dialog, A only clicks a selected node whose Index.x is -1, the marker the
			// dialog buttons carry here.
			if(_selectedNode != null && _selectedNode.Index.x == -1)
			{
				EventTriggerListener ev = _selectedNode.gameObject.GetComponent<EventTriggerListener>();
				if (ev)
					ev.OnPointerClick(null);
			}

			return;
		}

		if (m_curActionState == PlayerInvrActionState.MENUE)
		{
			// Picks the sub-state from the highlighted item: (0,1) goes to MENUE_VOL, (0,2) to
			// MENUE_LIGHT. Any other item leaves the state at MENUE but is still clicked.
			if (_selectedNode.Index == m_volVector)
			{
				m_curActionState = PlayerInvrActionState.MENUE_VOL;
			}
			else if (_selectedNode.Index == m_lightVector)
			{
				m_curActionState = PlayerInvrActionState.MENUE_LIGHT;
			}
			
			EventTriggerListener ev = _selectedNode.gameObject.GetComponent<EventTriggerListener>();
			if (ev)
				ev.OnPointerClick(null);
			
			m_curActionTime = 0;
		}
		//待机
		else if (m_curActionState == PlayerInvrActionState.EMPUTY)
		{
			// A toggles playback: from EMPUTY it pauses, from PAUSE it plays and returns to
			// EMPUTY, and from FAST it pauses.
			m_curActionState = PlayerInvrActionState.PAUSE;
			Singleton<Client>.Instance.DoPauseEvent();
		}//播放
		else if (m_curActionState == PlayerInvrActionState.PAUSE)
		{
			m_curActionState = PlayerInvrActionState.EMPUTY;
			Singleton<Client>.Instance.DoPlayEvent();
		}
		else if (m_curActionState == PlayerInvrActionState.FAST)
		{
			m_curActionState = PlayerInvrActionState.PAUSE;
			Singleton<Client>.Instance.DoPauseEvent();
		}
	}
	
	public override void InputB(CrossNodeType nodeType,bool bselect)
	{

	}
	public override void InputMenu(CrossNodeType nodeType,bool bselect)
	{
		// Menu input is ignored for the VOD_DD and VOD_COURSE_DD video types and while the dialog
		// is shown.
		if (Singleton<FenmeLixVideoManager>.Instance.CurVideoType == FenmeLixVideoType.VOD_DD ||
		    Singleton<FenmeLixVideoManager>.Instance.CurVideoType == FenmeLixVideoType.VOD_COURSE_DD)
		{
			return;
		}

		if (m_tipsPanel.activeInHierarchy)
		{
			return;
		}
		
		// FAST is recorded as EMPUTY, so closing a menu opened during fast seek resets to normal
		// play rather than resuming the seek.
		if (m_curActionState == PlayerInvrActionState.EMPUTY 
		   || m_curActionState == PlayerInvrActionState.FAST)
		{
			m_curActionState = PlayerInvrActionState.MENUE;
			
			m_lastActionState = PlayerInvrActionState.EMPUTY;
			m_curActionTime = 0;
			Singleton<Client>.Instance.DoMenueEvent();
			// Opening the menu always starts with the volume item highlighted.
			SetSelectNode(m_volVector,"InputMenu default select PlayerInvrActionState.MENUE");
		}
		else if (m_curActionState  == PlayerInvrActionState.PAUSE)
		{
			m_curActionState = PlayerInvrActionState.MENUE;
			
			m_lastActionState = PlayerInvrActionState.PAUSE;
			m_curActionTime = 0;
			Singleton<Client>.Instance.DoMenueEvent();
			SetSelectNode(m_volVector,"InputMenu default select PlayerInvrActionState.MENUE");
		}
		else if (m_curActionState == PlayerInvrActionState.MENUE
		        || m_curActionState == PlayerInvrActionState.MENUE_VOL
		        || m_curActionState == PlayerInvrActionState.MENUE_LIGHT)
		{
			// Pressing menu in any menu state closes it the same way the idle timeout does.
			if (m_lastActionState == PlayerInvrActionState.EMPUTY)
			{
				m_curActionState = PlayerInvrActionState.EMPUTY;
				Singleton<Client>.Instance.DoResetEvent();
			}
			else if (m_lastActionState == PlayerInvrActionState.PAUSE)
			{
				m_curActionState = PlayerInvrActionState.PAUSE;
				Singleton<Client>.Instance.DoPauseEvent();
				m_curActionTime = 0;
			}
		}
	}
	public override void InputBack(CrossNodeType nodeType,bool bselect)
	{

	}

	public override void SetSelectNode(Vector2 Index, string log)
	{
		CrossNodeBase obj = null;
		
		// Scans every CrossNode under the canvas. If several share the index, the last one found
		// wins. If none matches, the old highlight is still cleared and nothing ends up selected.
		CrossNode[] aa = m_invrCanvas.GetComponentsInChildren<CrossNode>();

		foreach (CrossNode one in aa)
		{
			if (one.Index == Index)
			{
				obj = one;
			}
		}
		
		if (_selectedNode != null)
		{
			_selectedNode.SetSelect(false);
			_selectedNode = null;
		}
		
		if (obj != null)
		{
			_selectedNode = obj;
			_selectedNode.SetSelect(true);
		}
		
		Debug.Log(log);
	}

	
	
	void LongKeyLeftEvent(bool back,float time)
	{
		// Long presses seek only from EMPUTY, FAST or PAUSE. From PAUSE the seek runs without
		// leaving PAUSE, and menu states ignore it.
		if (m_curActionState == PlayerInvrActionState.EMPUTY || m_curActionState == PlayerInvrActionState.FAST)
		{
			m_curActionState = PlayerInvrActionState.FAST;
			Singleton<Client>.Instance.DoFastEvent(back,time);
		}
		else if (m_curActionState == PlayerInvrActionState.PAUSE)
		{
			Singleton<Client>.Instance.DoFastEvent(back,time);
		}
	}
	
	void LongKeyRightEvent(bool forward,float time)
	{
		if (m_curActionState == PlayerInvrActionState.EMPUTY || m_curActionState == PlayerInvrActionState.FAST)
		{
			m_curActionState = PlayerInvrActionState.FAST;
			Singleton<Client>.Instance.DoFastEvent(forward,time);
		}
		else if (m_curActionState == PlayerInvrActionState.PAUSE)
		{
			Singleton<Client>.Instance.DoFastEvent(forward,time);
		}
	}


	public void SetNode(CrossNodeBase node)
	{
		CrossNodeBase obj = node;
		// Same deselect-then-select order as SetSelectNode, but with a given node. Passing null
		// just clears the highlight.
		if (_selectedNode != null)
		{
			_selectedNode.SetSelect(false);
			_selectedNode = null;
		}
		
		if (obj != null)
		{
			_selectedNode = obj;
			_selectedNode.SetSelect(true);
		}
	}


	public override void MyDebug()
	{
		Debug.Log("ccccccccccccccc"+"curState"+System.Convert.ToString(m_curActionState)+"  lastState"+System.Convert.ToString(m_lastActionState));
	}

	/// <summary>
	/// Joystick events reuse the button handlers with fixed arguments, so both input paths share
	/// one state machine.
	/// </summary>
	private void OnMenuClick()
	{
		InputMenu(CrossNodeType.VideoNode,true);
	}

	private void OnSumbit()
	{
		InputA(CrossNodeType.VideoNode,true);
	}

	private void OnJoysticRight()
	{
		InputRight(true);
	}

	private void OnJoysticLeft()
	{
		InputLeft(true);
	}
}
