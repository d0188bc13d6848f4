using System;
using System.Collections.Generic;
using Contracts;
using Menu.Controllers;
using Models;
using UnityEngine;
using Utilities;

namespace Controllers
{
    /// <summary>
    /// Opens popups from their prefabs and closes them by controller type. Each opened popup is
    /// kept per instance, since several prefabs share a controller type.
    /// </summary>
    public class PopupController : Singleton<PopupController>
    {
        #region fields

        private readonly List<(Type ControllerType, GameObject Popup, ControllerBase Controller)> _popups =
            new List<(Type ControllerType, GameObject Popup, ControllerBase Controller)>();

        #endregion

        #region properties

        public bool IsAnyPopupShown
        {
            get
            {
                _popups.RemoveAll(p => !p.Popup);
                return _popups.Count > 0;
            }
        }

        /// <summary>
        /// The controller of the popup opened last, or null.
        /// </summary>
        internal ControllerBase TopPopup => IsAnyPopupShown ? _popups[_popups.Count - 1].Controller : null;

        #endregion

        #region methods

        /// <summary>
        /// Instantiates the prefab and hands the data to its controller of the given type.
        /// </summary>
        public void ShowPopup(Type controllerType, GameObject popup, PopupData data)
        {
            var instance = Instantiate(popup);
            var controller = Array.Find(instance.GetComponentsInChildren<ControllerBase>(true), c => c.GetType() == controllerType);
            _popups.Add((controllerType, instance, controller));
            ((IPopupController)controller).InitializePopup(data);
        }

        /// <summary>
        /// Destroys the last opened popup of that controller type.
        /// </summary>
        public void ClosePopup(Type controllerType)
        {
            var index = _popups.FindLastIndex(p => p.ControllerType == controllerType && p.Popup);
            if (index < 0)
            {
                return;
            }

            Destroy(_popups[index].Popup);
            _popups.RemoveAt(index);
        }

        #endregion
    }
}
