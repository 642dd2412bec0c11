/*
 * Shows a text tip by fading its alpha to 1 over half a second, and after three seconds HideTip
 * fades it back to 0 and clears the text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipsTool : MonoBehaviour {

    private static TipsTool _instance;
    public Text pTextTip;
    public static TipsTool GetInstance()
    {
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
    }


    public void ShowTips(string str, bool hidequik)
    {
        pTextTip.text = str;
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        // When hidequik is true, the text is cleared as soon as the fade-in completes.
        DOTween.ToAlpha(()=>pTextTip.color, x=>pTextTip.color = x, 1, 0.5f).OnComplete(()=> { if (hidequik){ HideSelf(); } });
        Invoke("HideTip", 3);
    }

    public void HideSelf()
    {
        pTextTip.text = string.Empty;
    }
    public void HideTip()
    {
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 0, 0.5f).OnComplete(()=> {
            HideSelf();
        });
    }
}
