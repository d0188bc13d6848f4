using Menu.Controllers;
using Menu.ViewModels;

namespace Packages.M4u.Scripts.Rallenex
{
    /// <summary>
    /// A view model with its controller on the same GameObject. Awake finds or adds the controller
    /// and binds to it; the back key reaches OnBackPressed of the shown view or the top popup
    /// only, never of a list item.
    /// </summary>
    public class OblanixViewModel<TController> : ViewModelBase where TController : ControllerBase
    {
        #region fields

        private readonly OblanixProp<bool> _isShown = new OblanixProp<bool>();

        #endregion

        #region properties

        public bool IsShown
        {
            get => _isShown.Value;
            set => _isShown.Value = value;
        }

        protected TController Controller { get; private set; }

        #endregion

        #region methods

        protected virtual void Awake()
        {
            Controller = GetComponent<TController>();
            if (!Controller)
            {
                Controller = gameObject.AddComponent<TController>();
            }

            Controller.BindViewModel(() => IsShown, shown => IsShown = shown, IsListView ? null : OnBackPressed);
        }

        protected virtual void OnBackPressed()
        {
        }

        #endregion
    }
}
