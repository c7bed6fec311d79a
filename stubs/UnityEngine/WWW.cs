// Stand-in for the Unity engine: WWW and WWWForm do real HTTP (and read file:// and plain paths from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? string.Empty))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }
        /// <summary>
        /// fileName and mimeType are dropped, and binary data is later sent as url-encoded text,
        /// unlike Unity, which posts such fields as multipart file parts.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }

        public Dictionary<string, string> headers
        {
            // Always url-encoded, unlike Unity, which switches to multipart/form-data once binary
            // data has been added.
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        /// <summary>The fields, url-encoded as a form post body.</summary>
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (KeyValuePair<string, byte[]> f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(Encoding.UTF8.GetString(f.Value)));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string m_Url;
        volatile bool m_Done;
        byte[] m_Bytes;
        string m_Error;
        Dictionary<string, string> m_Headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                Task.Run(() => Fetch(url, postData, headers));
            }
            else
            {
                // Files are read at once on the calling thread, so isDone is already true when the
                // constructor returns.
                ReadFile(url);
            }
        }

        void ReadFile(string url)
        {
            try
            {
                string path = url ?? string.Empty;
                if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = path.Substring("file://".Length);
                m_Bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_Error = "Couldn't open file " + url + ": " + e.Message;
            }
            m_Done = true;
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    string contentType;
                    if (headers != null && headers.TryGetValue("Content-Type", out contentType))
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (h.Key != "Content-Type") request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                {
                    var received = new Dictionary<string, string>();
                    foreach (var h in response.Headers) received[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    m_Headers = received;
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            m_Done = true;
        }

        public override bool keepWaiting { get { return !m_Done; } }
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Jumps from 0 to 1, unlike Unity, which reports the download's progress between the two.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }
        public string url { get { return m_Url; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Dictionary<string, string> responseHeaders { get { return m_Headers; } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
        public AssetBundle assetBundle { get { return AssetBundle.LoadFromMemory(bytes); } }
        /// <summary>
        /// The downloaded bytes are ignored and an empty clip is returned, unlike Unity, which
        /// decodes the audio data.
        /// </summary>
        public AudioClip GetAudioClip() { return new AudioClip(); }
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip(); }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
        /// <summary>
        /// Does nothing, so a running request is not aborted, unlike Unity's Dispose.
        /// </summary>
        public void Dispose() { }
    }
}
