/*
 * ActionInterFace declares one method that reports a playback event of type ActionType. ActionType
 * and ClickType take implicit values counted from 0, so inserting a member renumbers every later
 * one. ClickActionType uses explicit, non-contiguous values listed out of numeric order, so stored
 * integers map to members only through those exact numbers. The last two enums are marked
 * Serializable.
 */
using UnityEngine;

public interface ActionInterFace
{
    void sendActionDataByAction(ActionType type);
}

/// <summary>
/// 播放过程统计
/// </summary>
public enum ActionType
{
    launch, //s1启动接口（开始启动H5播放器）
    init, //s2 初始化接口（H5播放器初始化完成）
    play, //s3播放接口（H5播放器通知native获取码流）
    heartbeat, //s4心跳接口（每隔60s请求一次）
    beginbuffer, //s5开始缓冲（H5缓冲状态改变的时候）
    endbuffer, //s6结束缓冲（H5缓冲状态改变的时候）
    move_to, //s8执行seek操作（H5执行seek操作）
    cancel, //s13取消播放（H5中执行了stop操作）
    finish, //s14完成播放（H5中执行reset操作）
    cload, //s15失败的接口（H5链接失败或者播放失败））
    resume, //s19通知继续播放的接口（H5中执行了resume操作）
    gslb, //s20调分配动态IP的接口（当前视频分辨率，宽带及运营商情况）
    pause, //s22暂停播放
    switch_bitStream,// 切换码率
}

[System.Serializable]
public enum ClickActionType
{
    kong = 0,
    UI_OPERATION = 2000, //界面操作
    tuijian = 31,
    mingxing = 10001,
    yinyue = 10004,
    yuanchuang = 10007,
    lvyou = 10010,
    jiaoyu = 10013,
    jixian = 19,
    zixun = 10019,
    qiche = 10022,
    erciyuan = 10025,
    hudong = 100,
    Start01 = 1,
    Start02 = 2,
    Start03 = 3,
    Start04 = 4,
    Start05 = 5,
    Start06 = 6,
    Start07 = 7,
    Start08 = 8,
    D3 = 106

}

[System.Serializable]
public enum ClickType
{
    Vr_start_recording, //VR开始录制点击按钮
    Vr_playback_recording,    //VR播放体验录制点击按钮
    Vr_playback_example,      //VR播放体验样例点击按钮
}
