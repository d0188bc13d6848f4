using UnityEngine;

namespace GameplayScripts
{
    /// <summary>
    /// The swipe line, which GameplayManager hides when a word ends.
    /// </summary>
    public class Line : MonoBehaviour
    {
    }
}
