/*
 * Reports player actions: ActionData is a serializable set of report fields, and ActionImplement
 * keeps one shared instance, stamps the action code into act_name, passes it to RunApp and logs it
 * as JSON.
 */
using System;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class ActionData
{
    public int ipt = 0;
    public int network_type = 0;
    public int length = 0;
    public int heartbeat = 0;
    public int props = 0;
    public int act_name = 0;
    public int from_type = 0;
    public int moveStart = 0;
    public int moveEnd = 0;
    public string app_name = String.Empty;
    public string app_version = String.Empty;
    public string type = String.Empty;
    public string steam = String.Empty;
    public string url = String.Empty;
    public string vid = String.Empty;
    public string live_id = String.Empty;
    public string category = String.Empty;
    public string interaction_id = String.Empty;
}

/// <summary>
/// Action 上报
/// </summary>
public class ActionImplement : Singleton<ActionImplement>
{
    /// <summary>
    /// Reused across calls, so fields set by other code carry into every later report.
    /// </summary>
    public ActionData m_actiondata = new ActionData();

    public void sendActionDataByAction(ActionType type)
    {
        FenmeLixUtility.LogInfomation("发送播放器动作" + type);
        // The enum's underlying integer is what gets reported.
        int action = (int)type;
        m_actiondata.act_name = action;
        RunApp.UnitySendPlayActionData(m_actiondata);
        // Serialized after sending only to log the same data, shown green via rich-text color
        // tags.
        var jsonData = JsonConvert.SerializeObject(m_actiondata);
        FenmeLixUtility.LogInfomation(string.Format("<color=green>{0}</color>", jsonData));
    }
}
