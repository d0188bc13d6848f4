/*
 * Lists the gestures the console distinguishes: none, or a downward swipe.
 */
using UnityEngine;

namespace LunarConsolePlugin
{
	public enum Gesture
	{
		None,
		SwipeDown,
	}
	
}
