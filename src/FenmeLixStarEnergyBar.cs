/*
 * Shows an integer value as a row of child Image fills, with 20 units per child.
 */
using UnityEngine;
using UnityEngine.UI;


public class FenmeLixStarEnergyBar : MonoBehaviour {

	public FenmeLixStarEnergyBar()
	{
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetValue(int value)
	{
		// For 47, children 0 and 1 fill fully, child 2 gets 7/20 = 0.35, and the rest get 0.
		int number = value / 20;
		float fillVaule = (float)(value % 20) / 20;
		for(int i = 0; i < transform.childCount; i++ )
		{
			if(i < number)
			{
				transform.GetChild(i).GetComponent<Image>().fillAmount = 1.0f;
			}
			else if(i == number)
			{
				transform.GetChild(i).GetComponent<Image>().fillAmount = fillVaule;
			}
			else
			{
				transform.GetChild(i).GetComponent<Image>().fillAmount = 0.0f;
			}
		}
	}
}
