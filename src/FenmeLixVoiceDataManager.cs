/*
 * Static state for voice interaction: one de-duplicated list of hot-spot items for voice choices
 * and another for voice scoring dialogue, plus record and voice state fields and two events.
 * Adding or removing a choice item fires m_VoiceChoiceEvent so listeners can refresh, while
 * changes to the scoring list fire nothing. Readers pull display names, the longest name, items by
 * index, or the last scoring item's target name and ownership. GetVoiceState derives the mode from
 * the lists, giving choice priority over score. Because every member is static, all callers share
 * one set of lists.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 全局控制语音交互的显示
/// </summary>
public class FenmeLixVoiceDataManager
{
    public enum RecordState
    {
        Ready,
        Recording,
        RecordEnd,
        RecordResult,
        RecordPlayback
    }

    public enum VoiceState
    {
        None,
        Score,
        Choice
    }

    public static RecordState m_RecrodState = RecordState.Ready;
    public static VoiceState m_VoiceState = VoiceState.None;

    //事件
    public static UnityEvent m_VoiceChoiceEvent;
    public static UnityEvent m_VoiceScoreEvent;

    //实时语音交互列表
    private static List<FenmeLixHotSpotItemBase> m_VoiceRecognitionItemList = new List<FenmeLixHotSpotItemBase>();
    //实时语音得分列表
    private static List<FenmeLixHotSpotItemBase> m_RecognitionDlgItemList = new List<FenmeLixHotSpotItemBase>();

    /// <summary>
    /// 增加实时语音交互物体
    /// </summary>
    public static void AddVoiceRecogItem(FenmeLixHotSpotItemBase item)
    {
        // The Contains check keeps each item once; a duplicate adds nothing and fires no event.
        if (!m_VoiceRecognitionItemList.Contains(item))
        {
            m_VoiceRecognitionItemList.Add(item);

            if (m_VoiceChoiceEvent != null)
            {
                m_VoiceChoiceEvent.Invoke();
            }
        }
    }

    /// <summary>
    /// 隐藏实时语音交互物体
    /// </summary>
    public static void RemoveVoiceRecogItem(FenmeLixHotSpotItemBase item)
    {
        // Removing an absent item does nothing and fires no event.
        if (m_VoiceRecognitionItemList.Contains(item))
        {
            m_VoiceRecognitionItemList.Remove(item);

            if (m_VoiceChoiceEvent != null)
            {
                m_VoiceChoiceEvent.Invoke();
            }
        }
    }

    /// <summary>
    /// 获取实时语音识别文本
    /// </summary>
    /// <returns></returns>
    public static string[] GetVoiceRecogStrings()
    {
        // The array matches the list size, so an item with a null name leaves a null slot at its
        // index instead of shifting later names; indexes stay aligned with GetVoiceRecogItem.
        string[] result = new string[m_VoiceRecognitionItemList.Count];

        for (int i = 0; i < m_VoiceRecognitionItemList.Count; i++)
        {
            string text = m_VoiceRecognitionItemList[i].m_HotSpotInfo.m_DisplayName;

            if (text != null)
            {
                result[i] = text;
            }
        }

        return result;
    }

    /// <summary>
    /// 获取最长文本
    /// </summary>
    /// <returns></returns>
    public static string GetMaxVoiceRecogString()
    {
        // Starting from an empty string makes an empty list or all-null names return "" rather
        // than null; the strict > keeps the first of equal-length names, e.g. "ab", "cd", "x"
        // gives "ab".
        string maxString = string.Empty;

        for (int i = 0; i < m_VoiceRecognitionItemList.Count; i++)
        {
            string text = m_VoiceRecognitionItemList[i].m_HotSpotInfo.m_DisplayName;
            if (text != null)
            {
                if (text.Length > maxString.Length)
                {
                    maxString = text;
                }
            }
        }

        return maxString;
    }

    /// <summary>
    /// 获取某一个实时交互物体
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static FenmeLixHotSpotItemBase GetVoiceRecogItem(int index)
    {
        // Only the upper bound is checked; a negative index makes List throw
        // ArgumentOutOfRangeException.
        return index < m_VoiceRecognitionItemList.Count ? m_VoiceRecognitionItemList[index] : null;
    }

    /// <summary>
    /// 获取实时交互物体的数量
    /// </summary>
    /// <returns></returns>
    public static int GetVoiceRecogLength()
    {
        return m_VoiceRecognitionItemList.Count;
    }

    /// <summary>
    /// 清空列表
    /// </summary>
    public static void ClearVoiceRecogList()
    {
        // Unlike RemoveVoiceRecogItem, clearing does not invoke m_VoiceChoiceEvent.
        m_VoiceRecognitionItemList.Clear();
    }

    /// <summary>
    /// 增加实时语音交互文本
    /// </summary>
    public static void AddVoiceScoreItem(FenmeLixHotSpotItemBase item)
    {
        // Same de-duplication as the choice list, but no event is raised.
        if (!m_RecognitionDlgItemList.Contains(item))
        {
            m_RecognitionDlgItemList.Add(item);
        }
    }

    /// <summary>
    /// 删除实时语音交互文本
    /// </summary>
    public static void RemoveVoiceScoreItem(FenmeLixHotSpotItemBase item)
    {
        if (m_RecognitionDlgItemList.Contains(item))
        {
            m_RecognitionDlgItemList.Remove(item);
        }
    }

    /// <summary>
    /// 获取实时语音交互文本
    /// </summary>
    /// <returns></returns>
    public static string GetLastVoiceScoreString()
    {
        if (m_RecognitionDlgItemList.Count > 0)
        {
            // The last entry is the most recently added item still in the list.
            return m_RecognitionDlgItemList[m_RecognitionDlgItemList.Count - 1].m_HotSpotInfo.m_TargetName;
        }

        return null;
    }

    /// <summary>
    /// 修改实时语音评测文本
    /// </summary>
    public static void SetVoiceScoreString(string score)
    {

        if (m_RecognitionDlgItemList.Count > 0)
        {
            // Updates the last item, passing its own target name together with the new score.
            m_RecognitionDlgItemList[m_RecognitionDlgItemList.Count - 1].SetVoiceScoreString(GetLastVoiceScoreString(), score);
        }

    }

    /// <summary>
    /// 获取实时语音交互文本是不是个人
    /// </summary>
    /// <returns></returns>
    public static bool GetLastVoiceScoreIsMine()
    {
        if (m_RecognitionDlgItemList.Count > 0)
        {
            // An empty list reports false, which GetVoiceState reads as not scoring.
            return m_RecognitionDlgItemList[m_RecognitionDlgItemList.Count - 1].m_HotSpotInfo.m_IsMine;
        }

        return false;
    }
    
    /// <summary>
    /// 获取整个语音评测对象
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static FenmeLixHotSpotItemBase GetVoiceScoreItem(int index)
    {
        return index < m_RecognitionDlgItemList.Count ? m_RecognitionDlgItemList[index] : null;
    }

    /// <summary>
    /// 获取整个语音评测对象数量
    /// </summary>
    /// <returns></returns>
    public static int GetVoiceScoreLength()
    {
        return m_RecognitionDlgItemList.Count;
    }

    /// <summary>
    /// 清空语音评测对象
    /// </summary>
    public static void ClearVoiceScoreList()
    {
        m_RecognitionDlgItemList.Clear();
    }

    /// <summary>
    /// 获取当前是语音交互还是语音识别
    /// </summary>
    public static VoiceState GetVoiceState()
    {
        // Choice wins whenever any choice item exists; Score additionally needs the last scoring
        // item to belong to the user.
        if (GetVoiceRecogLength() > 0)
        {
            return VoiceState.Choice;
        }
        else if (GetLastVoiceScoreIsMine())
        {
            return VoiceState.Score;
        }

        return VoiceState.None;
    }
}
