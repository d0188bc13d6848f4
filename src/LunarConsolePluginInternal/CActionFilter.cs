/*
 * Predicate delegate: returns true for each CAction that should pass the filter.
 */
using UnityEngine;

namespace LunarConsolePluginInternal
{
	internal delegate bool CActionFilter(CAction action);
}
