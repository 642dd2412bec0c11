/*
 * Reads joystick input each frame while the player's input type is Joystick and forwards it to the
 * Client singleton. It handles submit, the menu button, the horizontal axis, and a double press of
 * button B within 0.3 s, which calls the light-change callback. Separately, OnJoyStickLongClick
 * records a held key code, and while that code is not "0", Update sends repeated long-key events
 * until OnJoyStickRelease sets it back to "0".
 */
using UnityEngine;

public class JoystickInput : VirtualInput
{
    private float curDownTime = 0;
    private float curDragTime = 0;
    private float curDoubleTime = 0;
    System.Collections.Generic.Dictionary<string, bool> _ButtonData = new System.Collections.Generic.Dictionary<string, bool>();
    /// <summary>
    /// Hold time in seconds at which the next long-key event fires; it grows by 1 after each event.
    /// </summary>
    private float curDruationTime = 1;
    /// <summary>
    /// "0" means no key is held.
    /// </summary>
    private string curKeyCode = "0";
    private string lastKeyCode = "0";

    /// <summary>
    /// The ContainsKey guards stop Add from throwing on a key that is already present. Only the
    /// codes registered here are accepted by OnJoyStickLongClick.
    /// </summary>
    private void Awake()
    {
        if (!_ButtonData.ContainsKey("11"))
        {
            _ButtonData.Add("11", false);
        }
        if (!_ButtonData.ContainsKey("12"))
        {
            _ButtonData.Add("12", false);
        }
        if (!_ButtonData.ContainsKey("13"))
        {
            _ButtonData.Add("13", false);
        }
        if (!_ButtonData.ContainsKey("14"))
        {
            _ButtonData.Add("14", false);
        }
        if (!_ButtonData.ContainsKey("24"))
        {
            _ButtonData.Add("24", false);
        }
        if (!_ButtonData.ContainsKey("25"))
        {
            _ButtonData.Add("25", false);
        }
        if (!_ButtonData.ContainsKey("96"))
        {
            _ButtonData.Add("96", false);
        }
        if (!_ButtonData.ContainsKey("97"))
        {
            _ButtonData.Add("97", false);
        }
        if (!_ButtonData.ContainsKey("4"))
        {
            _ButtonData.Add("4", false);
        }
        if (!_ButtonData.ContainsKey("103"))
        {
            _ButtonData.Add("103", false);
        }
    }

    public override void Update()
    {
        base.Update();
        // Returning after base.Update skips all handling below, long-hold timing included, when
        // the input type differs.
        if (PlayerData.CurInputType != InputType.Joystick) return;
        // The else-if chain runs at most one action per frame, in this priority. The axis tests
        // are not press events, so Right or Left fires on every frame the stick stays deflected.
        if (Input.GetButtonDown("Submit"))
        {
            Singleton<Client>.Instance.DoJoysticSumbit();
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton5))
        {
            Singleton<Client>.Instance.DoJoysitcMenu();
        }
        else if (Input.GetAxis("Horizontal") > 0)
        {
            Singleton<Client>.Instance.DoJoysticRight();
        }
        else if (Input.GetAxis("Horizontal") < 0)
        {
            Singleton<Client>.Instance.DoJoysticLeft();
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton1))
        {
            Debug.Log("click joystick button B");
            // Resetting to 0 after a double press stops a third quick press from counting as
            // another double, since Time.time minus 0 is large.
            if (Time.time - curDoubleTime < 0.3f)
            {
                Debug.Log("Double click joystick button B");
                AndroidCallback.GetInstance().LightChangeCallback("0");
                curDoubleTime = 0;
            }
            else 
            {
                curDoubleTime = Time.time;
            }
        }

        // While nothing is held, the timers reset every frame, including curDruationTime to 0.
        if (curKeyCode == "0")
        {
            curDownTime = 0;
            curDragTime = 0;
            curDruationTime = 0;
            return;
        }
        curDownTime += Time.deltaTime;
        curDragTime += Time.deltaTime;
        if (curDownTime >= 0.2f)
        {
            curDownTime = 0;
        }
        // drag joystick to dispatch key down event
        if (curDragTime >= curDruationTime)
        {
            // The time argument is always 1.
            DispatchLongerJoystickDownEvent(curKeyCode,1);
            curDruationTime++;
        }
    }

    // split time to dispatch the different long key down event
    private void DispatchLongerJoystickDownEvent(string button, float time)
    {
        // Only "13" (left, flag false) and "14" (right, flag true) produce events. The other
        // registered codes set curKeyCode but dispatch nothing.
        if (button == "13")
        {
            Singleton<Client>.Instance.DolongKeyLeftEvent(false,time);
            Debug.Log("iiiiiiiiiiiiiDispatchLongerJoystickDownEvent" + System.Convert.ToString(time));
        }
        if (button == "14")
        {
            Singleton<Client>.Instance.DolongKeyRightEvent(true, time);
            Debug.Log("iiiiiiiiiiiiDispatchLongerJoystickDownEvent" + System.Convert.ToString(time));
        }
        
    }

    public void OnJoyStickLongClick(string keyCode)
    {
        Debug.Log("Button Joy Long Click:" + keyCode);
        // Unregistered codes are ignored, and curKeyCode stays as it was.
        if (_ButtonData.ContainsKey(keyCode))
        {
            _ButtonData[keyCode] = true;
            curKeyCode = keyCode;
        }
    }

    public void OnJoyStickClick(string keyCode)
    {
        Debug.Log("Button Joy Click:" + keyCode);
    }
    public void OnJoyStickDoubleClick(string keyCode)
    {
        Debug.Log("Button Joy Double Click:" + keyCode);
    }
    public void OnJoyStickRelease(string keyCode)
    {
        Debug.Log("Button Joy Release:" + keyCode);
        // Only four flags are cleared, and curKeyCode resets whatever code is released.
        _ButtonData["11"] = false;
        _ButtonData["12"] = false;
        _ButtonData["13"] = false;
        _ButtonData["14"] = false;
        curKeyCode = "0";
        Debug.Log("Button joy stick end:" + keyCode);
    }
}
