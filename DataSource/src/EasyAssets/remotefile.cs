/*
 * Builds RemoteFile URLs from a host prefix. An empty host leaves the path unchanged; otherwise
 * host and path are joined with one slash, so "cdn" and "a/b.txt" give "cdn/a/b.txt".
 */
namespace EasyAssets
{
    public class RemoteHost
    {
        private string m_host;
        public RemoteHost(string host)
        {
            m_host = host;
        }
        /// <summary>
        /// Shared host used by UpdateTaskClassic.DownloadFile; it starts empty, so paths are used
        /// unchanged.
        /// </summary>
        public static RemoteHost assets = new RemoteHost(string.Empty);


        public RemoteFile GetFile(string path)
        {
            if (string.IsNullOrEmpty(m_host))
            {
                return new RemoteFile(path);
            }
            else
            {
                return new RemoteFile(m_host + "/" + path);
            }
        }

        public string host { get { return m_host; } }
    }



    public class RemoteFile
    {
        public RemoteFile(string url)
        {
            this.url = url;
        }
        public string url { get; private set; }

        public static string remoteHost = string.Empty;
    }

}
