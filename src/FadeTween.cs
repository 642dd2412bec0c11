/*
 * Fades the assigned CanvasGroup in over 1.5 seconds on enable and out over 0.5 seconds on
 * disable.
 */
using DG.Tweening;
using UnityEngine;

public class FadeTween : MonoBehaviour {

	void OnEnable ()
	{
		if (m_CanvasGroup)
		{
			m_CanvasGroup.DOFade (1f, 1.5f);
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	void OnDisable()
	{
		if (m_CanvasGroup)
		{
			m_CanvasGroup.DOFade (0f, 0.5f);
		}
	}
	
	
	public CanvasGroup m_CanvasGroup;
}
