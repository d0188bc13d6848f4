// Stands in for Google Play Games sign-in and saved games: nobody is signed in here.
using System;
using UnityEngine;

namespace GooglePlay
{
    public static class PlayServices
    {
        public static void SignIn(Action<bool> callback)
        {
            Debug.Log("Google Play: not signed in");
            callback(false);
        }

        // Cloud saves need a signed-in player, so these do nothing.
        public static void SaveGame(string data)
        {
        }

        public static void DeleteSavedGame()
        {
        }
    }
}
