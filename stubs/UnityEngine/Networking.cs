// Stand-in for the engine's web requests (UnityWebRequest, WWWForm), made over HttpClient. The
// request runs in the background; a coroutine that yields SendWebRequest() resumes once it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Sent as application/x-www-form-urlencoded.
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; }

        /// <summary>
        /// Reading isDone here waits up to pollWaitSeconds for the request to finish, blocking the
        /// caller, while Unity's isDone only reports the state and never waits.
        /// </summary>
        public override bool isDone => webRequest.Poll();
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        /// <summary>
        /// Every request here gives up after 20 s, while Unity's UnityWebRequest.timeout defaults
        /// to 0, which means no timeout.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        // How long a poll from the coroutine scheduler may wait for the answer (default 20 s), so a
        // coroutine sees the answer on the frame after it sent; 0 polls without waiting.
        public static float pollWaitSeconds = 20f;

        private readonly string method;
        private HttpContent content;
        private Task task;

        private UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone => task != null && task.IsCompleted;


        public static UnityWebRequest Post(string url, WWWForm form)
        {
            return new UnityWebRequest(url, "POST") { content = new FormUrlEncodedContent(form.fields) };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task ??= Task.Run(Run);
            return new UnityWebRequestAsyncOperation(this);
        }

        private async Task Run()
        {
            try
            {
                using HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url) { Content = content };
                using HttpResponseMessage response = await client.SendAsync(message);
                string body = await response.Content.ReadAsStringAsync();
                responseCode = (long)response.StatusCode;
                downloadHandler.text = body;
                if (response.IsSuccessStatusCode)
                {
                    result = Result.Success;
                }
                else
                {
                    error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                    result = Result.ProtocolError;
                }
            }
            catch (Exception e)
            {
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
                result = Result.ConnectionError;
            }
        }

        internal bool Poll()
        {
            if (task != null && !task.IsCompleted && pollWaitSeconds > 0f)
            {
                task.Wait(TimeSpan.FromSeconds(pollWaitSeconds));
            }
            return isDone;
        }

        public void Dispose()
        {
            content?.Dispose();
        }
    }
}
