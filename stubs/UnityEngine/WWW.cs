// Stand-in for the Unity engine's WWW: a real HTTP GET (or POST when there is data to send), or a
// file:// read, started on a background task when it is made. A coroutine that yields it waits
// until isDone. Response header names come upper-cased, as the engine gives them, with the
// status line under "STATUS".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool done;
        private byte[] m_Bytes;
        private string m_Error;
        private Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private long received;
        private long expected = -1;

        public string url { get; private set; }

        public WWW(string url) : this(url, (byte[])null, (Hashtable)null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, (Hashtable)null) { }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = url;
            var h = new List<KeyValuePair<string, string>>();
            if (headers != null)
                foreach (DictionaryEntry e in headers)
                    h.Add(new KeyValuePair<string, string>(e.Key.ToString(), e.Value == null ? "" : e.Value.ToString()));
            Task.Run(() => Fetch(postData, h));
        }

        private async Task Fetch(byte[] postData, List<KeyValuePair<string, string>> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    m_Bytes = await File.ReadAllBytesAsync(new Uri(url).LocalPath, cancel.Token);
                    received = expected = m_Bytes.Length;
                    return;
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                foreach (var kv in headers)
                {
                    if (request.Headers.TryAddWithoutValidation(kv.Key, kv.Value)) continue;
                    if (request.Content != null)
                    {
                        request.Content.Headers.Remove(kv.Key);
                        request.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                }
                using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                {
                    var rh = new Dictionary<string, string>();
                    rh["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var kv in response.Headers) rh[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
                    foreach (var kv in response.Content.Headers) rh[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
                    m_Headers = rh;
                    expected = response.Content.Headers.ContentLength ?? -1;
                    var body = new MemoryStream();
                    using (Stream s = await response.Content.ReadAsStreamAsync(cancel.Token))
                    {
                        var buf = new byte[16384];
                        int n;
                        while ((n = await s.ReadAsync(buf, 0, buf.Length, cancel.Token)) > 0)
                        {
                            body.Write(buf, 0, n);
                            Interlocked.Add(ref received, n);
                        }
                    }
                    m_Bytes = body.ToArray();
                    if ((int)response.StatusCode >= 400)
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                m_Bytes = new byte[0];
                m_Error = Describe(ex);
            }
            finally
            {
                done = true;
            }
        }

        private static string Describe(Exception ex)
        {
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                var se = e as SocketException;
                if (se == null) continue;
                if (se.SocketErrorCode == SocketError.ConnectionRefused) return "Couldn't connect to host";
                if (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.TryAgain) return "Couldn't resolve host";
            }
            return ex is FileNotFoundException || ex is DirectoryNotFoundException ? "Couldn't open file " + ex.Message : ex.Message;
        }

        public bool isDone { get { return done; } }

        /// <summary>How far the download has got, from 0 to 1.</summary>
        public float progress
        {
            get
            {
                if (done) return 1f;
                long e = Interlocked.Read(ref expected), r = Interlocked.Read(ref received);
                return e > 0 ? Math.Min(1f, (float)r / e) : 0f;
            }
        }

        private void Ready()
        {
            if (!done) throw new InvalidOperationException("WWW is not ready downloading yet");
        }

        /// <summary>null while downloading and after success; else what went wrong.</summary>
        public string error { get { return done ? m_Error : null; } }

        public byte[] bytes
        {
            get { Ready(); return m_Bytes; }
        }

        /// <summary>The body as UTF-8 text, without a byte order mark.</summary>
        public string text
        {
            get
            {
                Ready();
                byte[] b = m_Bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        private AssetBundle m_Bundle;

        /// <summary>The downloaded bytes as a bundle (made once); null when the download failed.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                Ready();
                if (m_Bundle == null && m_Error == null) m_Bundle = AssetBundle.CreateFromMemoryImmediate(m_Bytes);
                return m_Bundle;
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return done ? m_Headers : new Dictionary<string, string>(); }
        }

        public void Dispose()
        {
            cancel.Cancel();
        }
    }
}
