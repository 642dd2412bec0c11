/// <summary>
/// 摇杆操作板的状态：EMPUTY 正常播放，PAUSE 暂停，FAST 长按快进快退，MENUE 菜单，
/// MENUE_VOL 菜单中调音量，MENUE_LIGHT 菜单中调亮度
/// </summary>
public enum PlayerInvrActionState
{
    EMPUTY,
    PAUSE,
    FAST,
    MENUE,
    MENUE_VOL,
    MENUE_LIGHT,
}
