/*
 * Declares callbacks for native messages, taking either a raw string or a string-to-string
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;



namespace LunarConsolePlugin
{
	internal delegate void LunarConsoleNativeMessageCallback(string message);
	internal delegate void LunarConsoleNativeMessageHandler(IDictionary<string, string> data);
	
}
