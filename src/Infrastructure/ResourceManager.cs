using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Utilities;
using Object = UnityEngine.Object;

namespace Infrastructure
{
    /// <summary>
    /// Loads assets by Resources path; the "Url" route downloads an image and makes a sprite of it.
    /// </summary>
    public class ResourceManager : Singleton<ResourceManager>
    {
        #region methods

        public static T LoadResource<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }

        /// <summary>
        /// Answers through the callback: at once for a Resources path, after the download for
        /// "Url" (null when it fails).
        /// </summary>
        public void LoadResourceAsync<T>(string path, string url, Action<T> callback) where T : Object
        {
            if (path == "Url")
            {
                StartCoroutine(Download(url, sprite => callback(sprite as T)));
                return;
            }

            callback(LoadResource<T>(path));
        }

        private IEnumerator Download(string url, Action<Sprite> callback)
        {
            using (var request = new UnityWebRequest(url, "GET"))
            {
                request.downloadHandler = new DownloadHandlerBuffer();
                yield return request.SendWebRequest();
                if (request.isNetworkError || request.isHttpError)
                {
                    callback(null);
                    yield break;
                }

                var texture = new Texture2D(2, 2);
                texture.LoadImage(request.downloadHandler.data);
                callback(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f));
            }
        }

        #endregion
    }
}
