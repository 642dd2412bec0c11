/*
 * Contract for being told whether an earphone is connected.
 */
using UnityEngine;

public interface IVoiceRecognition
{
	void OnEarphoneConnected(bool isConnected);
}
