// Stand-in for the Unity engine (UnityEngine.Networking, AsyncOperation): real HTTP through one HttpClient, done inside SendWebRequest.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Internal in this stub, unlike Unity, where AsyncOperation.isDone is a public read-only
        /// property.
        /// </summary>
        internal bool isDone { get; set; }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly List<KeyValuePair<string, string>> _requestHeaders = new List<KeyValuePair<string, string>>();
        private readonly Dictionary<string, string> _responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly string _url;
        private readonly string _method;

        public UnityWebRequest(string url, string method)
        {
            _url = url;
            _method = method;
        }

        public UploadHandler uploadHandler { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError { get; private set; }

        public string error { get; private set; }

        public void SetRequestHeader(string name, string value) => _requestHeaders.Add(new KeyValuePair<string, string>(name, value));

        public string GetResponseHeader(string name) => _responseHeaders.TryGetValue(name, out var value) ? value : null;

        /// <summary>Sends the request and waits for the answer; the operation is done when this returns.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var request = new HttpRequestMessage(new HttpMethod(_method), _url);
            if (uploadHandler?.data != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data);
            }
            foreach (var header in _requestHeaders)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            try
            {
                // This blocks until the whole response is read, so the returned operation is
                // already done; in Unity, SendWebRequest returns at once and the request completes
                // over later frames.
                using (var response = Client.Send(request))
                {
                    foreach (var header in response.Headers)
                    {
                        _responseHeaders[header.Key] = string.Join(", ", header.Value);
                    }
                    foreach (var header in response.Content.Headers)
                    {
                        _responseHeaders[header.Key] = string.Join(", ", header.Value);
                    }
                    var body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (downloadHandler != null)
                    {
                        downloadHandler.data = body;
                    }
                    if ((int) response.StatusCode >= 400)
                    {
                        isHttpError = true;
                        error = $"HTTP/1.1 {(int) response.StatusCode} {response.ReasonPhrase}";
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        /// <summary>
        /// Empty in this stub; in Unity, Dispose frees the request's native resources and its
        /// upload and download handlers.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
