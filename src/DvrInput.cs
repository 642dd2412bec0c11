/*
 * Forwards the DVR SDK's touch swipes to the inherited VirtualInput moves when enabled, mapping
 * forward to right and back to left.
 */
using DVR.Engine;
using DVR.SystemCore;
using UnityEngine;

public class DvrInput : VirtualInput
{
	void OnEnable()
	{
		DvrManager.SDK.OnTouchMoveUp += base.MoveUp;
		DvrManager.SDK.OnTouchMoveDown += base.MoveDown;
		DvrManager.SDK.OnTouchMoveForward += base.MoveRight;
		DvrManager.SDK.OnTouchMoveBack += base.MoveLeft;
	}
	void OnDisable()
	{
	}
	void Start()
	{
		
	}
	void Update()
	{
		
	}
}
