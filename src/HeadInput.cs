/*
 * A VirtualInput subclass whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class HeadInput : VirtualInput
{
	void Start()
	{
		
	}
	void Update()
	{
		
	}	
}
