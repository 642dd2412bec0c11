/*
 * Runs a voice scoring session from a clickable dialog. A click starts a coroutine that passes the
 * last voice score string to FenmeLixVoiceRecognition, counts down a time limit, and then stops
 * recording. SendVoiceScore then shows the score on the star energy bar, fades the score panel in
 * and, after five seconds, out again, and re-enables the button. m_IsRecognising blocks a second
 * click until that score arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class FenmeLixVoiceDlgLogic : MonoBehaviour {
    
	public GameObject			m_VedioContinueObj;		
	public GameObject			m_ImageSelectObj;
	public CanvasGroup			m_ScoreCanvasGroup;
	public FenmeLixStarEnergyBar	m_EnergyBar;
	public Text					m_Tips;
	public bool					m_IsRecognising;        
	/// <summary>
	/// Seconds elapsed in the current countdown; reset to 0 when the countdown ends or the object
	/// is destroyed.
	/// </summary>
	public float				m_Timer;                

	// Use this for initialization    
	void Start()    
	{        
		// Initialises recognition once here, then hides the dialog until something activates it.
		this.InitRecognition();
		this.gameObject.SetActive(false);
    }    
         
	// Update is called once per frame    
	void Update()    
	{        
	}

    void OnEnable()    
    {        
    	// Assigning rather than adding means each enable replaces the click handler instead of
    	// stacking another one.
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

		if (this.m_ScoreCanvasGroup != null)
		{
			this.m_ScoreCanvasGroup.alpha = 0.0f;
			this.m_ScoreCanvasGroup.gameObject.SetActive(false);
		}
		FenmeLixVoiceRecognition.Destroy();    
	}

	void OnPointerDown(GameObject obj)    
	{        
		// Ignores clicks while a session runs, so a second recognition is not started on top of
		// the first.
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
		string dialogInfo = FenmeLixVoiceDataManager.GetLastVoiceScoreString();

		string[] strArray = new string[] {dialogInfo};
		int timeTotal = 0;
		// The limit is the word count plus 5 seconds: "good morning everyone" gives 3 + 5 = 8. The
		// split is on single spaces, so a double space adds an empty entry and one extra second.
		string[] temp = dialogInfo.Split(' ');
		timeTotal += temp.Length;
		timeTotal += 5;

		FenmeLixUtility.LogInfomation("Start Recognition. The array is "+dialogInfo);
		FenmeLixVoiceRecognition.StartRecognition(strArray, true);        
				
		while (this.m_Timer < timeTotal)
		{            
			// Convert.ToInt32 rounds the remaining seconds to the nearest whole number, with
			// halves going to even.
			this.m_Tips.text = string.Format("正在录音,剩余 <size=25><color=green>{0}</color></size> 秒", System.Convert.ToInt32(timeTotal - this.m_Timer));
			this.m_Timer += Time.deltaTime;            
			yield return null;        
		}        
		
		this.m_Tips.text = "正在评分...";        
		this.m_Timer = 0;        
		// Only recording stops here; the button, flag and selection image are restored when
		// SendVoiceScore runs.
		this.StopVoice(); 
	}
	

	public void StopVoice()    
	{        
		FenmeLixVoiceRecognition.StopRecognition();    
	}

	
	public void SendVoiceChoice(string result)
	{
		Debug.Log(result);
	}

	public void SendVoiceScore(string result)
	{
		this.m_Tips.text = string.Empty;
		if (this.m_ScoreCanvasGroup != null)
		{
			this.m_ScoreCanvasGroup.gameObject.SetActive(true);
			this.m_ScoreCanvasGroup.DOFade(1.0f, 1.5f).OnComplete(this.OnShow);
		}

		if (this.m_EnergyBar != null)
		{
			// float.Parse uses the current culture here, and the score is rounded to an int before
			// it drives the bar.
			this.m_EnergyBar.SetValue(System.Convert.ToInt32(float.Parse(result)));
		}

		// Hide waits 5 seconds, then fades the panel out over 1.5 seconds; OnHide deactivates it
		// when that fade ends.
		this.StartCoroutine(Hide());

		this.m_ImageSelectObj.SetActive(false);
		FenmeLixUtility.SetButtonInteractable(this.gameObject, true);   
		this.m_IsRecognising = false;
	}

	public IEnumerator Hide()
	{
		yield return new WaitForSeconds(5.0f);
		if (this.m_ScoreCanvasGroup != null)
		{
			this.m_ScoreCanvasGroup.DOFade(0.0f, 1.5f).OnComplete(this.OnHide);
		}
	}

	public void OnShow()
	{

	}

	public void OnHide()
	{
		if (this.m_ScoreCanvasGroup != null)
		{
			this.m_ScoreCanvasGroup.gameObject.SetActive(false);
		}
	}

	private void InitRecognition()
	{
		FenmeLixVoiceRecognition.InitRecognition();
	}
}
