using UnityEngine.UI;

namespace OblanixComponents
{
    /// <summary>
    /// The game's button; click and interactable come from Button.
    /// </summary>
    public class OblanixButton : Button
    {
    }
}
