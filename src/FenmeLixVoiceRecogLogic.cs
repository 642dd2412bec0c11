/*
 * Runs a voice command session. A click starts a coroutine that sends every recognisable phrase to
 * FenmeLixVoiceRecognition, pauses the video if it is playing, and counts down a limit before
 * stopping. SendVoiceChoice receives the result. "-1" means failure: it shows a tip for three
 * seconds and resumes any video this session paused. Any other value is a 1-based choice number
 * that triggers the matching hotspot item as if it were clicked.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Threading;

public class FenmeLixVoiceRecogLogic : MonoBehaviour {
    public GameObject   m_ImageSelectObj;
    /// <summary>
    /// Found by scene path in Start, so Start must run before SendVoiceChoice or HideTip use it.
    /// </summary>
    private Text        m_TipText;
	public Text			m_Tips;
	public bool			m_IsRecognising;        
	public float		m_Timer;
    /// <summary>
    /// Records whether this session paused a playing video, so a failed recognition resumes
    /// playback only in that case.
    /// </summary>
    public bool         m_VideoPlaying;

    private Thread      m_Thread;

    // Use this for initialization    
    void Start()    
    {
        // GameObject.Find returns null if the path is missing, and GetComponent called on that
        // null then throws.
        m_TipText = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        this.InitRecognition();
        this.gameObject.SetActive(false);
    }

	// Update is called once per frame    
	void Update()    
	{        
	}

    void OnEnable()    
    {        
    	EventTriggerListener.Get(this.gameObject).onClick = OnPointerDown;
    }

    void OnDisable()    
    {        
    }

	void OnDestroy()    
	{        
		if (this.m_IsRecognising)        
		{            
			this.m_IsRecognising = false;        
		}        
				
		this.StopAllCoroutines();
		this.m_Tips.text = string.Empty;
		this.m_Timer = 0;

		FenmeLixVoiceRecognition.Destroy();    
	}

	void OnPointerDown(GameObject obj)    
	{        
		if (this.m_IsRecognising)        
		{            
			FenmeLixUtility.LogInfomation("VoiceRecognition is starting.");            
			return;        
		}
		this.StartCoroutine(this.StartVoice());
		this.m_ImageSelectObj.SetActive(true);
		FenmeLixUtility.SetButtonInteractable(this.gameObject, false);        
		this.m_IsRecognising = true;    
	}

	public IEnumerator StartVoice()    
	{
        string[] strArray = FenmeLixVoiceDataManager.GetVoiceRecogStrings();
        
        int timeTotal = 0;
        
        // The limit sums the word counts over all phrases, plus 5 seconds: "turn left" and "stop"
        // give 2 + 1 + 5 = 8.
        for (int i = 0; i < strArray.Length; i++)
        {
            string[] temp = strArray[i].Split(' ');
            timeTotal += temp.Length;
        }
        
        timeTotal += 5;

		FenmeLixVoiceRecognition.StartRecognition(strArray, false);        
				
        this.m_VideoPlaying = false;
        // Pauses only a video that is playing at this moment, and records that in m_VideoPlaying.
        if(FenmeLixHotSpotManager.Instance.m_pSphere_play.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
        {
            this.m_VideoPlaying = true;
            FenmeLixHotSpotManager.Instance.PausedVideoPermanently();
        }
        
		while (this.m_Timer < timeTotal)
		{
			this.m_Tips.text = string.Format("正在录音,剩余 <size=25><color=green>{0}</color></size> 秒", System.Convert.ToInt32(timeTotal - this.m_Timer));
			this.m_Timer += Time.deltaTime;            
			yield return null;        
		}        
		
		this.m_Tips.text = "正在识别...";        
		this.m_Timer = 0;        
		this.StopVoice(); 
	}
	

	public void StopVoice()    
	{        
		FenmeLixVoiceRecognition.StopRecognition();    
	}

	
	public void SendVoiceChoice(string result)
	{
		Debug.Log(result);
        
        this.m_ImageSelectObj.SetActive(false);
        FenmeLixUtility.SetButtonInteractable(this.gameObject, true);   
        this.m_IsRecognising = false;
        this.m_Tips.text = string.Empty;
        
        // Exactly "-1" marks a failed recognition; any other string is parsed as a number.
        if(result.Equals("-1"))
        {
            this.m_TipText.text = "语音识别失败,请重新尝试.";
            this.m_TipText.color = new Color(this.m_TipText.color.r,
                                            this.m_TipText.color.g,
                                            this.m_TipText.color.b,
                                            1);
            DOTween.ToAlpha(() => m_TipText.color, x => m_TipText.color = x, 1f, 0.5f);
            // Invoke calls HideTip by name after 3 seconds, so renaming that method silently
            // breaks the hide.
            this.Invoke("HideTip", 3.0f);
            
            if(this.m_VideoPlaying)
            {
                FenmeLixHotSpotManager.Instance.UnPausedVideo();
            }
        }
        else
        {
            // Parsed with the invariant culture, rounded, then shifted to a 0-based index, so "2"
            // selects item 1. On success the video stays paused here.
            FenmeLixHotSpotItemBase item = FenmeLixVoiceDataManager.GetVoiceRecogItem(System.Convert.ToInt32(float.Parse(result, System.Globalization.CultureInfo.InvariantCulture)) - 1);
            if (item != null)
            {
                // Reuses the item's click path. A null item means the choice had no match, and
                // nothing happens.
                item.OnPointerDown(item.gameObject);
            }
        }
		
	}

	public void SendVoiceScore(string result)
	{
		Debug.Log(result);
	}
    
    /// <summary>
    /// Runs when HideTip's fade ends and clears the text, which the fade has left transparent.
    /// </summary>
    private void HideSelf()
    {
        this.m_TipText.text = string.Empty;
    }
    
    /// <summary>
    /// This fades the tip's alpha to zero over half a second, then clears its text.
    /// </summary>
    private void HideTip()
    {
        this.m_TipText.color = new Color(this.m_TipText.color.r,
                                        this.m_TipText.color.g,
                                        this.m_TipText.color.b,
                                        this.m_TipText.color.a);
        DOTween.ToAlpha(() => m_TipText.color, x => m_TipText.color = x, 0f, 0.5f).OnComplete(this.HideSelf);
    }
    

	private void InitRecognition()
	{
		FenmeLixVoiceRecognition.InitRecognition();
	}

}
