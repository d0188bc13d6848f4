// Stands in for the phone SDK: logs that it was activated.
using UnityEngine;

namespace SytaVel
{
    public static class Phone
    {
        public static void Activate()
        {
            Debug.Log("Phone activated");
        }
    }
}
