/*
 * Forwards speech recognition and playback calls to one Android Java object, created on first use,
 * by invoking its methods by name with the given arguments.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class FenmeLixVoiceRecognition	{
	static AndroidJavaObject _javaObj = null;
	[DllImport("__Internal")]
	private static extern void aiengine_iOS_start_paragraphs(string str, int apiType);
	[DllImport("__Internal")]
	private static extern void aiengine_iOS_stop();
	[DllImport("__Internal")]
	private static extern void aiengine_iOS_init();
	[DllImport("__Internal")]
	private static extern void destroyAiengine();
	public static void InitRecognition()	{
		GetJavaObject().Call("init",AndroidActivity.Current());
	}
	public static void StartRecognition(string[] strArray,bool isProgram)
	{
		// A null strArray throws at strArray.Length before any Java call is made; the fourth Java
		// argument is always null.
		GetJavaObject().Call("setData",strArray,strArray.Length,isProgram,null);
		GetJavaObject().Call("start");
	}
	//播放录制的声音
	public static void PlayBack(string path)
	{
		GetJavaObject().Call("playback", path);
	}
	public static void StopRecognition()
	{
		GetJavaObject().Call("stop");
	}
	//销毁录制的声音
	public static void Destroy()	{
		GetJavaObject().Call("destory");
	}
	//使用Android Studio开发的功能只能如此调用
	private static AndroidJavaObject GetJavaObject()	{
		// The ?? assignment creates the Java object only on the first call, and every later call
		// reuses the cached instance.
		return _javaObj ?? (_javaObj = new AndroidJavaObject ("com.chivox.android.VoiceRecognition"));
	}
}
