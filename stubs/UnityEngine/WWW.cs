// Part of the stand-in for the Unity engine: WWW and WWWForm, real HTTP requests (and file:// reads) made with
// HttpClient in the background. The frame loop never waits for them: a coroutine that yields a
// WWW resumes once it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool done;
        private string errorText;
        private byte[] data = new byte[0];
        private AssetBundle bundle;

        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        // With postData the request is a POST, otherwise a GET.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Fetch(url, postData, headers));
        }

        private async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    data = await System.IO.File.ReadAllBytesAsync(new Uri(url).LocalPath, cancel.Token);
                    return;
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        if (request.Content != null && header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            request.Content.Headers.Remove("Content-Type");
                            request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                }
                using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
                {
                    data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (!response.IsSuccessStatusCode)
                    {
                        errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }
            finally
            {
                done = true;
            }
        }

        public bool isDone { get { return done; } }

        /// <summary>
        /// Unlike Unity, which reports the fraction downloaded so far, this stub jumps straight
        /// from 0 to 1 when the request finishes.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }

        // Null when the request succeeded.
        public string error { get { return done ? errorText : null; } }

        public byte[] bytes { get { return done ? data : new byte[0]; } }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        /// <summary>
        /// Unlike Unity, which builds the bundle from the downloaded bytes, this stub gives a new
        /// AssetBundle made without the data and keeps reusing it.
        /// </summary>
        public AssetBundle assetBundle
        {
            get { return bundle ?? (bundle = new AssetBundle()); }
        }

        public void Dispose()
        {
            if (!done) cancel.Cancel();
        }
    }

    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        // The fields url-encoded, as Unity sends a form without files.
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var pair in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}
