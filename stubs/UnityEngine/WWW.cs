// Stand-in for UnityEngine.WWW (Unity 4 API). file: URLs (file://x, file:///abs, file:////abs) and
// plain paths are read in the constructor, so isDone is true at once (the project busy-waits on it
// without running frames); http(s): URLs download with HttpClient on a worker thread and isDone,
// progress, bytes and error change when it ends. error is null on success.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        private volatile bool m_Done;
        private float m_Progress;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private AssetBundle m_AssetBundle;
        private bool m_AssetBundleRead;

        public WWW(string url)
        {
            string path = ToFilePath(url);
            if (path != null)
            {
                if (File.Exists(path))
                {
                    m_Bytes = File.ReadAllBytes(path);
                }
                else
                {
                    m_Error = "Couldn't open file " + path;
                }
                Complete();
            }
            else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => Download(url));
            }
            else
            {
                m_Error = "<url> malformed";
                Complete();
            }
        }

        // file: URLs with 2 slashes keep the rest as it is; 3 or more name an absolute path.
        private static string ToFilePath(string url)
        {
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                string rest = url.Substring(5);
                int slashes = rest.Length - rest.TrimStart('/').Length;
                if (slashes == 2)
                {
                    return rest.Substring(2);
                }
                return slashes == 0 ? rest : "/" + rest.TrimStart('/');
            }
            return url.Contains("://") || !Path.IsPathRooted(url) ? null : url;
        }

        private async Task Download(string url)
        {
            try
            {
                using (HttpResponseMessage response = await s_Http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    long total = response.Content.Headers.ContentLength ?? -1;
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    using (MemoryStream buffer = new MemoryStream())
                    {
                        byte[] chunk = new byte[81920];
                        int read;
                        while ((read = await stream.ReadAsync(chunk, 0, chunk.Length)) > 0)
                        {
                            buffer.Write(chunk, 0, read);
                            m_Progress = total > 0 ? Math.Min(0.99f, (float)buffer.Length / total) : 0.5f;
                        }
                        m_Bytes = buffer.ToArray();
                    }
                    if (!response.IsSuccessStatusCode)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            Complete();
        }

        private void Complete()
        {
            m_Progress = 1f;
            m_Done = true;
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public float progress
        {
            get { return m_Progress; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get { return TextAsset.Decode(bytes); }
        }

        public int size
        {
            get { return bytes.Length; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (!m_AssetBundleRead && m_Done && m_Error == null)
                {
                    m_AssetBundleRead = true;
                    m_AssetBundle = AssetBundle.FromBytes(m_Bytes);
                }
                return m_AssetBundle;
            }
        }

        /// <summary>
        /// Ignores the downloaded bytes and always returns a new blank 2×2 texture, where Unity
        /// decodes the PNG or JPG data into it.
        /// </summary>
        public Texture2D texture
        {
            get { return new Texture2D(2, 2, TextureFormat.ARGB32, false); }
        }

        /// <summary>
        /// Does nothing here, and a running http download goes on; Unity's Dispose stops the
        /// request and releases its data.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
