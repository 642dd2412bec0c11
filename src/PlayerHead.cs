using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class PlayerHead : MonoBehaviour
{
    /// <summary>
    /// 头控交互监听事件
    /// </summary>
    public UnityEvent GazeNoMoveEvent;//头不动
    public UnityEvent GazeMoveEvent;//头移动

	public static PlayerHead Instance = null;
	public GameObject CanvasHeadObj;
    public GameObject HeadObj;

    private Vector3 m_PreAngle;
    private float m_Timer;

    public bool m_IsGazeInput
    {
        get;
        private set;
    }

	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start ()
    {
        Singleton<Client>.Instance.inputchangeEvent += InputChangeEvent;
        // Applies the input type already in effect instead of waiting for the next change event.
        InputChangeEvent("", PlayerData.CurInputType);
        DontDestroyOnLoad(this);
	}

    // Update is called once per frame
    void Update ()
    {
        if (!m_IsGazeInput)
        {
            return;
        }

        // A change of more than 5 in the Euler angles since the last recorded pose counts as head
        // movement. For example, (0,0,0) to (3,4,0) is exactly 5 and does not count. Movement
        // shows the canvas, records the new pose and restarts the idle timer.
        // Each angle is compared the short way round, so 359 to 1 is a change of 2.
        Vector3 angle = HeadObj.transform.localEulerAngles;
        if (new Vector3(Mathf.DeltaAngle(m_PreAngle.x, angle.x), Mathf.DeltaAngle(m_PreAngle.y, angle.y), Mathf.DeltaAngle(m_PreAngle.z, angle.z)).magnitude > 5f)
        {
            CanvasHeadObj.SetActive(true);
            if (GazeMoveEvent != null)
            {
                GazeMoveEvent.Invoke();
            }
            m_PreAngle = HeadObj.transform.localEulerAngles;
            m_Timer = 0;
        }
        else
        {
            m_Timer += Time.deltaTime;
        }

        // After more than 5 seconds without movement the canvas hides. The activeInHierarchy check
        // makes GazeNoMoveEvent fire once, not every frame.
        if (CanvasHeadObj.activeInHierarchy && m_Timer > 5)
        {
            CanvasHeadObj.SetActive(false);
            if (GazeNoMoveEvent != null)
            {
                GazeNoMoveEvent.Invoke();
            }
        }

    }

    public void SetHeadControlState(InputType inputType)
    {
        // Gaze handling is on only for HeadCtrl and Duoduo input.
        bool isOpen = (inputType == InputType.HeadCtrl) || (inputType == InputType.Duoduo);

        if (CanvasHeadObj != null)
        {
            CanvasHeadObj.SetActive(isOpen);
        }
        m_IsGazeInput = isOpen;
        m_Timer = 0;

    }
    //人为控制开启和关闭，使用前判断一下Joystick
    public void SetHeadControlState(bool isOpen)
    {
        // Under joystick input, manual toggles are ignored and gaze stays as set by the input
        // type.
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            return;
        }
        if (CanvasHeadObj != null)
        {
            CanvasHeadObj.SetActive(isOpen);
        }
        m_IsGazeInput = isOpen;
        m_Timer = 0;
    }
    void InputChangeEvent(string key, InputType inputTyle)
    {
        SetHeadControlState(inputTyle);
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.inputchangeEvent -= InputChangeEvent;
    }

}
