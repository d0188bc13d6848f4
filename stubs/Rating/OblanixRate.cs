// Stands in for the app store's rating page: counts how often it was asked for.
using UnityEngine;

namespace Utilities
{
    public static class OblanixRate
    {
        public static int TimesAsked;

        public static void ShowCafeBazaarRate()
        {
            TimesAsked++;
            Debug.Log("Rating page asked for");
        }
    }
}
