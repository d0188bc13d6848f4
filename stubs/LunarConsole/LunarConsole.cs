// Stands in for Lunar Mobile Console: only the types the game's delegates name.
namespace LunarConsolePlugin
{
    public class CVar
    {
    }
}

namespace LunarConsolePluginInternal
{
    public class CAction
    {
    }
}
