/*
 * Names the argument kinds a persistent listener can receive, with Void meaning none.
 */
using System;

namespace LunarConsolePluginInternal
{
	public enum LunarPersistentListenerMode
	{
		Void,
		Bool,
		Int,
		Float,
		String,
		Object
	}
}
