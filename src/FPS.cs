/*
 * Shows a smoothed frame rate on the attached UI Text each late update, after logging a
 * quaternion, its inverse and their product once on wake.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class FPS : MonoBehaviour {

	
	
	private UnityEngine.UI.Text textField;
	private float fps = 160.0f;
	
	void Awake()
	{
		textField = GetComponent<UnityEngine.UI.Text>();
        Quaternion test = new Quaternion(-1, -1, 0, 1);
        Quaternion i_test = Quaternion.Inverse(test);

        Quaternion result = test * i_test;

        Debug.Log("test:" + test.ToString());
        Debug.Log("i_test:" + i_test.ToString());
        Debug.Log("result:" + result.ToString());

    }
	
		
	void LateUpdate () 
	{
		string text = "Direct ";
		// The weight grows with frame time: at 0.02 s it is 0.02/0.52, about 0.038, so slow frames
		// move the average more.
		float harmonic = Time.deltaTime / (0.5f + Time.deltaTime);
		float frate = (1.0f / Time.deltaTime);
		fps = Mathf.Lerp (fps, frate, harmonic);
	    		
		text += Mathf.RoundToInt(fps) + "fps   " + Mathf.RoundToInt(harmonic);
		textField.text = text;
	}
}
