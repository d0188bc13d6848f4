/*
 * Declares console variable flags, value types and the delegate for change notifications.
 */
using System;

namespace LunarConsolePlugin
{
    public enum CFlags
    {
        None    = 0,
        /// <summary>
        /// Each flag is a separate bit, so Hidden and NoArchive combine with bitwise OR.
        /// </summary>
        Hidden  = (1 << 1),
        NoArchive = (1 << 2),
    }

    public enum CVarType
    {
        Boolean,
        Integer,
        Float,
        String
    }

    public delegate void CVarChangedDelegate(CVar cvar);
}
