/*
 * Downloads one remote file to a local path as a task. Start launches a coroutine that fetches the
 * URL built from remoteURL and, on success, writes the bytes through AssetFile; it then sets state
 * to OK or Fail and marks isDone. progress follows the download while it runs and is 0 before and
 * after.
 */
using UnityEngine;
using System.Collections;

public class ModuleFileRemoteUpdate : ITaskBehaviour
{
    public string remoteURL;

    public string localPath;

    private WWW m_www;

    void Start()
    {
        StartCoroutine(TaskLoad());
    }

    public override float progress
    {
        get 
        {
            if (null != m_www)
            {
                return m_www.progress;
            }
            return 0;
        }
        protected set
        {
            //nothing
        }
    }

    IEnumerator TaskLoad()
    {
        string url = PersistentFileUtil.GetURL(remoteURL);
        using (m_www = new WWW(url))
        {
            Debug.Log("开始下载:" + url);

            yield return m_www;

            if (string.IsNullOrEmpty(m_www.error))
            {
                AssetFile.WriteBytes(localPath, m_www.bytes);
                
                state = TaskState.OK;

                Debug.Log("下载成功:" + url + " >> " + AssetFile.GetPersistentAssetPath(localPath));
            }
            else
            {
                state = TaskState.Fail;

                Debug.Log("下载失败:" + m_www.error);
            }
        }
        m_www = null;
        isDone = true;
    }
}
