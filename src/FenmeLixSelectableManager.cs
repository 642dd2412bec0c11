/*
 * Keeps gamepad UI focus alive. When the current input type is joystick, it selects a default
 * Selectable at start and whenever the client reports an input change. Each frame it restores the
 * last remembered selection if the EventSystem's selection has become empty. Awake stores the
 * instance in the static Instance field so other code can call the helpers: change the default
 * target, set the selection directly, or replace a Selectable's navigation with explicit,
 * automatic or vertical mode. The handler subscribed to the client's input-change event in Start
 * is removed again in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 通过管理到UI选中消息的交互
/// </summary>
public class FenmeLixSelectableManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so each newly woken instance replaces the previous reference; OnDestroy does
    /// not clear it.
    /// </summary>
    public static FenmeLixSelectableManager Instance;

    //手柄默认选中交互物体
    public Selectable m_DefaultSelected;

    //记录手柄上次选中物体
    private GameObject m_PreSelected;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            // EnableControl ignores the key argument, so an empty string is passed; this covers a
            // joystick that is already active before any input-change event fires.
            EnableControl(string.Empty, InputType.Joystick);
        }

        Singleton<Client>.Instance.inputchangeEvent += new Client.InputChangeDelegate(EnableControl);
    }

    void OnDestroy()
    {
        // A new delegate for the same method on the same instance compares equal, so this removes
        // the handler added in Start; without it the client event would keep calling a destroyed
        // component.
        Singleton<Client>.Instance.inputchangeEvent -= new Client.InputChangeDelegate(EnableControl);
    }

    void Update()
    {
        // With other input types, nothing selected is a valid state and is left alone.
        if (PlayerData.CurInputType != InputType.Joystick)
        {
            return;
        }

        //记录上次选中物体，用于在被清空物体后进行设置
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            // Only non-null selections are remembered, so m_PreSelected holds the last real target
            // rather than the empty state.
            if (EventSystem.current.currentSelectedGameObject != m_PreSelected)
            {
                m_PreSelected = EventSystem.current.currentSelectedGameObject;
            }
        }

        //当选中物体为空时将自动跳转到最后手柄点击的物体上
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            // If nothing has been selected yet, m_PreSelected is null and the selection simply
            // stays empty.
            EventSystem.current.SetSelectedGameObject(m_PreSelected);
        }
    }

	/// <summary>
	/// 当模式改变时触发事件,启用选中交互
	/// </summary>
	public void EnableControl(string key, InputType inputType)
	{
	    // Other input types are ignored, and a null default leaves the current selection
	    // untouched.
	    if (inputType == InputType.Joystick &&
            m_DefaultSelected != null)
	    {
            EventSystem.current.SetSelectedGameObject(m_DefaultSelected.gameObject);

            // Runs the select handlers on the object now selected, passing a new PointerEventData
            // tied to the current EventSystem.
            ExecuteEvents.Execute(EventSystem.current.currentSelectedGameObject,
                          new PointerEventData(EventSystem.current),
                          ExecuteEvents.selectHandler);
        }
	}

    /// <summary>
    /// 设置交互物体
    /// </summary>
    public void SetSelectedGameObject()
    {
        // Requires m_DefaultSelected to be set; unlike EnableControl there is no null check here.
        EventSystem.current.SetSelectedGameObject(m_DefaultSelected.gameObject);
    }

    /// <summary>
    /// 设置交互物体
    /// </summary>
    public void SetSelectedGameObject(GameObject select)
    {
        EventSystem.current.SetSelectedGameObject(select);
    }

    /// <summary>
    /// 设置默认交互物体
    /// </summary>
    /// <param name="crossNode"></param>
    public void SetDefaultSelectObject(Selectable crossNode)
    {
        m_DefaultSelected = crossNode;
    }

    /// <summary>
    /// 设置Selectable的Mode为explicit navigation模式
    /// </summary>
    /// <param name="selectable"></param>
    /// <param name="leftSelectable"></param>
    /// <param name="rightSelectable"></param>
    /// <param name="upSelectable"></param>
    /// <param name="downSelectable"></param>
    public void SetSelecableNavigation(Selectable selectable,Selectable leftSelectable, Selectable rightSelectable, Selectable upSelectable, Selectable downSelectable)
    {
        // Navigation is a struct, so a fresh value is filled in and assigned as a whole; a null
        // neighbour means the cursor cannot move in that direction.
        Navigation navigation = new Navigation();
        navigation.mode = Navigation.Mode.Explicit;
        navigation.selectOnLeft = leftSelectable;
        navigation.selectOnRight = rightSelectable;
        navigation.selectOnUp = upSelectable;
        navigation.selectOnDown = downSelectable;
        selectable.navigation = navigation;
    }

    /// <summary>
    /// 设置Selecatble的Mode为Automatic模式
    /// </summary>
    /// <param name="selectable"></param>
    public void SetAutomaticNavigation(Selectable selectable)
    {
        // Starting from a new struct drops any explicit neighbours set earlier, so Unity finds
        // neighbours from the layout.
        Navigation navigation = new Navigation();
        navigation.mode = Navigation.Mode.Automatic;
        selectable.navigation = navigation;
    }

    /// <summary>
    /// 设置为垂直模式
    /// </summary>
    /// <param name="selectable"></param>
    public void SetVerticalNavigation(Selectable selectable)
    {
        // Vertical mode allows only up and down moves between selectables.
        Navigation navigation = new Navigation();
        navigation.mode = Navigation.Mode.Vertical;
        selectable.navigation = navigation;
    }
}
