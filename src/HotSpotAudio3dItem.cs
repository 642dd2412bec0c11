/*
 * Shows an audio hotspot's total-time label and progress slider, both written through overridden
 * base-class callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotSpotAudio3dItem : HotSpot3dItemBase
{
    [SerializeField]
    private Text m_TextAudioLength;
    [SerializeField]
    private Slider m_SliderAudioProgress;

    public override void OnAudioTotalTime(string time)
    {
        m_TextAudioLength.text = time;
    }

    public override void OnAudioSliderChange(float value)
    {
        m_SliderAudioProgress.value = value;
    }
}
