// Stands in for the Android version query: a fixed API level.
namespace Utilities
{
    public static class AndroidVersion
    {
        public static int SdkInt { get; } = 30;
    }
}
