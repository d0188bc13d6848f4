/*
 * Predicate delegates for selecting types and methods found through reflection.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace LunarConsolePluginInternal
{
	public delegate bool ReflectionTypeFilter(Type type);
	public delegate bool ListMethodsFilter(MethodInfo method);	
}
