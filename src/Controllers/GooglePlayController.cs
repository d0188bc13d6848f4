using System;
using GooglePlay;
using Utilities;

namespace Controllers
{
    /// <summary>
    /// Google Play sign-in and cloud save of the player's progress, through Play services.
    /// </summary>
    public class GooglePlayController : Singleton<GooglePlayController>
    {
        #region Public Methods

        /// <summary>
        /// Calls back true once the player is signed in, false otherwise.
        /// </summary>
        public void TryLogin(Action<bool> callback)
        {
            PlayServices.SignIn(callback);
        }

        /// <summary>
        /// Writes the save data (a JSON string) to the cloud; the metadata is not used.
        /// </summary>
        public void SaveGame(object metadata, string data)
        {
            PlayServices.SaveGame(data);
        }

        public void DeleteSavedGame()
        {
            PlayServices.DeleteSavedGame();
        }

        #endregion
    }
}
