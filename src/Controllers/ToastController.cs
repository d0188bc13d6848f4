using System.Collections.Generic;
using Utilities;

namespace Controllers
{
    /// <summary>
    /// Short messages for the player. Nothing is drawn here: the shown toasts are kept in order
    /// for the reader.
    /// </summary>
    public class ToastController : Singleton<ToastController>
    {
        #region properties

        public List<string> Toasts { get; } = new List<string>();

        #endregion

        #region methods

        public void ShowToast(string message)
        {
            Toasts.Add(message);
        }

        #endregion
    }
}
