using UnityEngine;

/// <summary>
/// Values are explicit and out of declaration order, so compare by value.
/// </summary>
public enum InputType
{
    HeadCtrl = 2,//头控
    Duoduo = 4,//躲躲
    Joystick = 3,//摇杆
}
