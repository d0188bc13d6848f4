// Stands in for the phone SDK: counts how often it was activated.
using UnityEngine;

namespace SytaVel
{
    public static class Phone
    {
        public static int TimesActivated;

        public static void Activate()
        {
            TimesActivated++;
            Debug.Log("Phone activated");
        }
    }
}
