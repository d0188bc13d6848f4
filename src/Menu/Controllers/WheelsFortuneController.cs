/*
 * Flags the wheel-of-fortune screen as a single view and not a popup; it has no other behaviour.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Menu.Controllers
{
    public class WheelsFortuneController : ControllerBase
    {
        #region methods

        protected internal override bool IsSingleView { [UsedImplicitly] get; set; } = true;
        protected internal override bool IsPopup { [UsedImplicitly] get; set; }

        #endregion
    }
}
