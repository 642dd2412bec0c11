/*
 * Polls keys each frame and forwards presses to Client. While the input type is not Joystick, a
 * matching key only records a pending switch and is swallowed. LateUpdate then sets the joystick
 * type and raises the change event once. The object survives scene loads.
 */
using UnityEngine;

/// <summary>
/// 输入管理：把按键转成 Client 的事件。头控时的第一个按键只切换到摇杆模式（帧末切换）。
/// </summary>
public class FenmeLixInputManager : MonoBehaviour
{
    private string m_strChangeKey;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (PlayerData.CurInputType != InputType.Joystick)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.LeftArrow) ||
                Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton1) ||
                Input.GetButtonDown("Submit") || Input.GetKeyDown(KeyCode.JoystickButton5) || Input.GetAxis("Horizontal") != 0)
            {
                m_strChangeKey = "Joystick";
                // Returning here stops the switching key from also triggering its action in the
                // same frame. Backspace, Menu and Escape are not in the list, so when pressed
                // alone they still reach the handlers below.
                return;
            }
        }
        Client client = Singleton<Client>.Instance;
        if (Input.GetKeyDown(KeyCode.UpArrow)) client.DoinputUp(true);
        if (Input.GetKeyDown(KeyCode.DownArrow)) client.DoinputDown(true);
        if (Input.GetKeyDown(KeyCode.LeftArrow)) client.DoinputLeft(true);
        if (Input.GetKeyDown(KeyCode.RightArrow)) client.DoinputRight(true);
        if (Input.GetKeyDown(KeyCode.Return)) client.DoinputA(default(CrossNodeType), true);
        if (Input.GetKeyDown(KeyCode.JoystickButton1)) client.DoinputB(default(CrossNodeType), true);
        if (Input.GetKeyDown(KeyCode.Backspace)) client.DoinputBack(default(CrossNodeType), true);
        if (Input.GetKeyDown(KeyCode.Menu)) client.DoinputMenu(default(CrossNodeType), true);
        //返回键
        if (Input.GetKeyDown(KeyCode.Escape)) client.DoEscEvent();
    }

    //按键来自摇杆
    void LateUpdate()
    {
        // m_strChangeKey is null unless Update saw a switching key this frame, so the change is
        // raised at most once per frame.
        if (m_strChangeKey == null)
            return;
        PlayerData.CurInputType = InputType.Joystick;
        Singleton<Client>.Instance.DoinputchangeEvent(m_strChangeKey, InputType.Joystick);
        m_strChangeKey = null;
    }
}
