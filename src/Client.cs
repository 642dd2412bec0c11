/*
 * Acts as one shared relay for input, media, network, earphone and hotspot signals: some code
 * subscribes handlers to its public events, and other code calls the matching Do method to raise
 * one. Each Do method passes its arguments unchanged to its event and does nothing when no handler
 * is subscribed, so raising a signal before anyone listens is a silent no-op. Handlers run
 * synchronously on the caller's thread in the order they were added, and the class keeps no other
 * state between calls.
 */
using UnityEngine;
using UnityEngine.Events;

public class Client : Singleton<Client> {
  /// <summary>
  /// Carries a CrossNodeType and a selection flag; inputA, inputB, inputBack and inputMenu all
  /// share this signature, so one handler method can be attached to several of them.
  /// </summary>
  public delegate void InputDelegateForChoosen(CrossNodeType type, bool bselect);
  public event InputDelegateForChoosen inputA;
  /// <summary>
  /// Shared by the four direction events; the flag is passed through untouched, so its meaning is
  /// set by whoever calls the Do method.
  /// </summary>
  public delegate void InputDelegate(bool modebool);
  public event InputDelegate inputUp;
  public event InputDelegate inputDown;
  public event InputDelegate inputLeft;
  public event InputDelegate inputRight;
  public event InputDelegateForChoosen inputB;
  public event InputDelegateForChoosen inputBack;
  public event InputDelegateForChoosen inputMenu;

  ////////////////////////////////// 鼠标按键 左 右 KEY_W  KEY_S
  public delegate void ChangeInputMode(bool modebool);
  public event ChangeInputMode inputChange;
  public delegate void EnableInput();
  public event EnableInput enableInputEvent;
  ////////////////////////////////左右摇杆  长按左 右键快退快进
  ///////////////////////////////////////////////////////////long key
  public event LongKeyPress longKeyLeftEvent;
  public event LongKeyPress longKeyRightEvent;
  public event LongKeyPress FastEvent;
  /// <summary>
  /// Handlers get a key flag and a float time exactly as the caller gives them; for example
  /// DolongKeyLeftEvent(true, 1.5f) hands true and 1.5 to every longKeyLeftEvent handler.
  /// </summary>
  public delegate void LongKeyPress(bool keybool, float time);


  /// <summary>
  /// All eight parameterless events share one delegate type, so their handlers take no arguments
  /// and the same method can subscribe to any of them.
  /// </summary>
  public event VolLightAddSub VolAddEvent;
  public event VolLightAddSub VolSubEvent;
  public event VolLightAddSub LightAddEvent;
  public event VolLightAddSub LightSubEvent;
  public event VolLightAddSub PlayEvent;
  public event VolLightAddSub PauseEvent;
  public event VolLightAddSub MenueEvent;
  public event VolLightAddSub ResetEvent;
  public delegate void VolLightAddSub();
  /// <summary>
  /// EscEvent and EscEvent2 keep separate invocation lists, so a handler added to one is not called
  /// by the other's Do method.
  /// </summary>
  public event EscDelegate EscEvent;
  public event EscDelegate EscEvent2;
  public delegate void EscDelegate();

  public event TipsDelegate TipsEvent;
  public delegate void TipsDelegate(string content, bool show);
  //////////////////////////////////////keys
  public event InputChangeDelegate inputchangeEvent;
  public delegate void InputChangeDelegate(string key, InputType type);

  /// <summary>
  /// 显示 网络连接超时的提示框
  /// </summary>
  public event NetTipShow netTipsShowEvent;
  public delegate void NetTipShow(bool show);
  /// <summary>
  /// 收到socket 返回的网络是否ok的信号
  /// </summary>
  public event NetStateDelegate netStateEvent;
  public delegate void NetStateDelegate(bool havenet);
  public event SelectLocalPlayType selectPlayMode;
  public delegate void SelectLocalPlayType(int type);

  /// <summary>
  /// These events are parameterless like VolLightAddSub but use Unity's delegate type, so existing
  /// UnityAction variables can be subscribed directly.
  /// </summary>
  public event UnityAction EventHandlerJoysticRight;
  public event UnityAction EventHandlerJoysticLeft;
  public event UnityAction EventHandlerJoysitcSubmit;
  public event UnityAction EventHandlerJoysitcMenuClick;

  public delegate void EventHandlerEarphoneConnected(bool isConnected);
  public event EventHandlerEarphoneConnected EarphoneConnectedCallback;

  public event UnityAction EarphoneStartRecordCallback;

  public event UnityAction EarphoneStopRecordCallback;

  public event UnityAction EarphonePlayCallback;

  public event UnityAction VideoPlayCallback;

  public event UnityAction VideoPauseCallback;

  public event UnityAction HotSpotClickCallback;

  public delegate void AutoSelectNode(Vector2 index, string log);
  public event AutoSelectNode autoSelectNode;

  /// <summary>
  /// The null check is needed because invoking an event with no subscribers throws
  /// NullReferenceException; every Do method below repeats the same guard.
  /// </summary>
  public void DoinputChange(bool modebool) {
    if (inputChange != null)
      inputChange(modebool);
  }
  public void DoinputUp(bool modebool) {
    if (inputUp != null) {
      inputUp(modebool);
    }
  }
  public void DoinputDown(bool modebool) {
    if (inputDown != null) {
      inputDown(modebool);
    }
  }
  public void DoinputLeft(bool modebool) {
    if (inputLeft != null) {
      inputLeft(modebool);
    }
  }
  public void DoinputRight(bool modebool) {
    if (inputRight != null) {
      inputRight(modebool);
    }
  }
  /// <summary>
  /// If a handler throws, the exception propagates to this caller and handlers added after it do
  /// not run, because a multicast delegate stops at the first exception.
  /// </summary>
  public void DoinputA(CrossNodeType type, bool bselect) {
    if (inputA != null) {
      inputA(type, bselect);
    }
  }
  public void DoinputB(CrossNodeType type, bool bselect) {
    if (inputB != null) {
      inputB(type, bselect);
    }
  }
  public void DoinputBack(CrossNodeType type, bool bselect) {
    if (inputBack != null) {
      inputBack(type, bselect);
    }
  }
  public void DoinputMenu(CrossNodeType type, bool bselect) {
    if (inputMenu != null) {
      inputMenu(type, bselect);
    }
  }
  public void DoenableInputEvent() {
    if (enableInputEvent != null) {
      enableInputEvent();
    }
  }
  /// <summary>
  /// The index and log string are forwarded as they are; nothing here validates the Vector2 or
  /// checks the string for null.
  /// </summary>
  public void DoautoSelectNode(Vector2 index, string log) {
    if (autoSelectNode != null) {
      autoSelectNode(index, log);
    }
  }
  public void DolongKeyLeftEvent(bool keybool, float time) {
    if (longKeyLeftEvent != null) {
      longKeyLeftEvent(keybool, time);
    }
  }
  public void DolongKeyRightEvent(bool keybool, float time) {
    if (longKeyRightEvent != null) {
      longKeyRightEvent(keybool, time);
    }
  }
  public void DoFastEvent(bool keybool, float time) {
    if (FastEvent != null) {
      FastEvent(keybool, time);
    }
  }
  public void DoVolAddEvent() {
    if (VolAddEvent != null) {
      VolAddEvent();
    }
  }
  public void DoVolSubEvent() {
    if (VolSubEvent != null) {
      VolSubEvent();
    }
  }
  public void DoLightAddEvent() {
    if (LightAddEvent != null) {
      LightAddEvent();
    }
  }
  public void DoLightSubEvent() {
    if (LightSubEvent != null) {
      LightSubEvent();
    }
  }
  public void DoPlayEvent() {
    if (PlayEvent != null) {
      PlayEvent();
    }
  }
  public void DoPauseEvent() {
    if (PauseEvent != null) {
      PauseEvent();
    }
  }
  public void DoMenueEvent() {
    if (MenueEvent != null) {
      MenueEvent();
    }
  }
  public void DoResetEvent() {
    if (ResetEvent != null) {
      ResetEvent();
    }
  }
  public void DoEscEvent() {
    if (EscEvent != null) {
      EscEvent();
    }
  }
  public void DoEscEvent2() {
    if (EscEvent2 != null) {
      EscEvent2();
    }
  }
  public void DoTipsEvent(string content, bool show) {
    if (TipsEvent != null) {
      TipsEvent(content, show);
    }
  }
  public void DoinputchangeEvent(string key, InputType type) {
    if (inputchangeEvent != null) {
      inputchangeEvent(key, type);
    }
  }
  public void DonetTipsShowEvent(bool show) {
    if (netTipsShowEvent != null) {
      netTipsShowEvent(show);
    }
  }
  /// <summary>
  /// 状态返回的确认，用于和服务器的连接
  /// </summary>
  public void DonetStateEvent(bool havenet) {
    // havenet is passed straight through; this method neither stores the last state nor skips
    // repeats, so sending false twice notifies handlers twice.
    if (netStateEvent != null) {
      netStateEvent(havenet);
    }
  }

  ///设置播放的类型如本地或者点播
  public void DoselectPlayMode(int type) {
    // The int is not range-checked, so any value, including a negative one, reaches the handlers.
    if (selectPlayMode != null) {
      selectPlayMode(type);
    }
  }


  public void DoJoysticRight() {
    if (EventHandlerJoysticRight != null) {
      EventHandlerJoysticRight();
    }
  }

  public void DoJoysticLeft() {
    if (EventHandlerJoysticLeft != null) {
      EventHandlerJoysticLeft();
    }
  }

  public void DoJoysticSumbit() {
    if (EventHandlerJoysitcSubmit != null) {
      EventHandlerJoysitcSubmit();
    }
  }

  public void DoJoysitcMenu() {
    if (EventHandlerJoysitcMenuClick != null) {
      EventHandlerJoysitcMenuClick();
    }
  }


  //麦克风连接
  public void DoEarphoneConnected(bool isConnected) {
    if (EarphoneConnectedCallback != null) {
      EarphoneConnectedCallback(isConnected);
    }
  }

  //录制语音
  public void DoEarphoneStartRecord() {
    if (EarphoneStartRecordCallback != null) {
      EarphoneStartRecordCallback();
    }
  }

  //停止录制
  public void DoEarphoneStopRecord() {
    if (EarphoneStopRecordCallback != null) {
      EarphoneStopRecordCallback();
    }
  }

  public void DoEarphonePlayRecord() {
    if (EarphonePlayCallback != null) {
      EarphonePlayCallback();
    }
  }

  public void DoVideoPlay() {
    if (VideoPlayCallback != null) {
      VideoPlayCallback();
    }
  }

  public void DoVideoPause() {
    if (VideoPauseCallback != null) {
      VideoPauseCallback();
    }
  }

  public void DoHotSpotClick() {
    if (HotSpotClickCallback != null) {
      HotSpotClickCallback();
    }
  }

}
