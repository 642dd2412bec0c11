using UnityEngine;

/// <summary>
/// Unity serializes enum fields by integer value, so reordering or inserting members changes
/// saved data.
/// </summary>
public enum FenmeLixHotSpotType
{
    video,
    image,
    text,
    audio,
    button,
    dialog
}

public enum FenmeLixHotSpotShapeType
{
    Square, //方形
    Circle //圆形
}

public enum FenmeLixHotSpotAutoShowType
{
    show,//出现
    hide //消失
}

public enum FenmeLixHotSpotShowType
{
    show,//出现
    hide //消失
}

/// <summary>
/// Here none is last (value 2), while FenmeLixVideoTransitionType puts none first (value 0), so
/// casting between the two by integer mismatches every member.
/// </summary>
public enum FenmeLixHotSpottransitionType
{
    toDark,//渐变到暗
    toLight,//渐变到明
    none//无过渡
}

public enum FenmeLixVideoActionType
{
    play, //播放
    next, //下一个视频
    pause_play, //暂停后播放
    back, //返回上一个视频
    skip, //跳过当前视频
    end //结束程序
}

public enum FenmeLixVideoTransitionType
{
    none, //无过场
    toDark, //渐变到暗
    toLight //渐变到明
}
