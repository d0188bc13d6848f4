// Stand-in for the game's daily-level server: answers POST /api/LevelData/GetData with the month's levels, encrypted.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Infrastructure;

namespace LevelServer
{
    /// <summary>
    /// Serves DailyLevels.json (the same 31 days for every month) as TrixEncryption cipher text, on
    /// 127.0.0.1 only. Every answer carries a Date header: the game's clock reads the real time from it.
    /// </summary>
    public class Server
    {
        private HttpListener _listener;
        private string _levels;

        public void Start(int port)
        {
            _levels = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "DailyLevels.json"));
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            Task.Run(Listen);
        }

        public void Stop()
        {
            _listener?.Close();
        }

        private async Task Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }

                try
                {
                    Answer(context);
                }
                catch (ObjectDisposedException)
                {
                    // The listener has answered it already, e.g. 411 to a POST with no body.
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var found = request.HttpMethod == "POST" && request.Url.AbsolutePath == "/api/LevelData/GetData";
            var body = Encoding.UTF8.GetBytes(found ? TrixEncryption.HeaderEncrypt(_levels, null) : string.Empty);
            var response = context.Response;
            response.Headers["Date"] = DateTime.UtcNow.ToString("r");
            response.StatusCode = found ? 200 : 404;
            response.ContentType = "text/plain; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body);
            response.Close();
        }
    }
}
