using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Menu.Controllers
{
    /// <summary>
    /// Base of the menu's controllers. A view model binds itself here through its own channel
    /// (shown state and back key), apart from OnIsShownChanged, which the view models assign.
    /// </summary>
    public class ControllerBase : MonoBehaviour
    {
        #region fields

        /// <summary>
        /// Every controller whose view model is bound, in the order they woke.
        /// </summary>
        private static readonly List<ControllerBase> BoundControllers = new List<ControllerBase>();

        private Func<bool> _isShown;
        private Action<bool> _setShown;
        private Action _backPressed;

        #endregion

        #region properties

        protected internal virtual bool IsSingleView { get; set; }

        protected internal virtual bool IsPopup { get; set; }

        /// <summary>
        /// Told (shown, data) when ShowView shows or hides this view; setting IsShown from the
        /// view model does not call it.
        /// </summary>
        public Action<bool, object> OnIsShownChanged { get; set; }

        #endregion

        #region methods

        internal void BindViewModel(Func<bool> isShown, Action<bool> setShown, Action backPressed)
        {
            _isShown = isShown;
            _setShown = setShown;
            _backPressed = backPressed;
            BoundControllers.Add(this);
        }

        /// <summary>
        /// Hides the other shown single views when the target is one, then shows the target and
        /// hands it the data.
        /// </summary>
        public void ShowView(Type controllerType, object data = null)
        {
            BoundControllers.RemoveAll(c => !c);
            var target = BoundControllers.Find(c => c.GetType() == controllerType);
            if (!target)
            {
                return;
            }

            if (target.IsSingleView)
            {
                foreach (var view in BoundControllers.Where(c => c != target && c.IsSingleView && c._isShown()).ToList())
                {
                    view._setShown(false);
                    view.OnIsShownChanged?.Invoke(false, null);
                }
            }

            target._setShown(true);
            target.OnIsShownChanged?.Invoke(true, data);
        }

        /// <summary>
        /// The back key goes to one view only: the given top popup, else the shown single view.
        /// </summary>
        internal static void PressBack(ControllerBase topPopup)
        {
            BoundControllers.RemoveAll(c => !c);
            var target = topPopup ? topPopup : BoundControllers.LastOrDefault(c => c.IsSingleView && c._isShown());
            if (target)
            {
                target._backPressed?.Invoke();
            }
        }

        #endregion
    }
}
