using Models;

namespace Contracts
{
    /// <summary>
    /// A popup's controller; PopupController hands it the data once the popup is instantiated.
    /// </summary>
    public interface IPopupController
    {
        void InitializePopup(PopupData popupData);
    }
}
