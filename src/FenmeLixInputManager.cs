using UnityEngine;

/// <summary>
/// 输入管理：把按键转成 Client 的事件。有按键输入时切换到摇杆模式。
/// </summary>
public class FenmeLixInputManager : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        Client client = Singleton<Client>.Instance;
        if (Input.GetKeyDown(KeyCode.UpArrow)) { ChangeInput(KeyCode.UpArrow); client.DoinputUp(true); }
        if (Input.GetKeyDown(KeyCode.DownArrow)) { ChangeInput(KeyCode.DownArrow); client.DoinputDown(true); }
        if (Input.GetKeyDown(KeyCode.LeftArrow)) { ChangeInput(KeyCode.LeftArrow); client.DoinputLeft(true); }
        if (Input.GetKeyDown(KeyCode.RightArrow)) { ChangeInput(KeyCode.RightArrow); client.DoinputRight(true); }
        if (Input.GetButtonDown("Submit")) { ChangeInput(KeyCode.Return); client.DoinputA(default(CrossNodeType), true); }
        if (Input.GetKeyDown(KeyCode.JoystickButton1)) { ChangeInput(KeyCode.JoystickButton1); client.DoinputB(default(CrossNodeType), true); }
        if (Input.GetKeyDown(KeyCode.Backspace)) client.DoinputBack(default(CrossNodeType), true);
        if (Input.GetKeyDown(KeyCode.Menu)) client.DoinputMenu(default(CrossNodeType), true);
        //返回键
        if (Input.GetKeyDown(KeyCode.Escape)) client.DoEscEvent();
    }

    //按键来自摇杆
    void ChangeInput(KeyCode key)
    {
        if (PlayerData.CurInputType == InputType.Joystick)
            return;
        PlayerData.CurInputType = InputType.Joystick;
        Singleton<Client>.Instance.DoinputchangeEvent(key.ToString(), InputType.Joystick);
    }
}
