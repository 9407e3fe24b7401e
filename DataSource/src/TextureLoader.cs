/*
 * Loads a texture from the StreamingAssets texture folder through WWW and polls it in Update. On
 * success it shows the texture on the UITexture and raises onFinish. Start loads textureFilename
 * when it is set.
 */
using System;
using UnityEngine;

public class TextureLoader : MonoBehaviour
{
    public string textureFilename;
    public bool makePixelPerfect;
    public UITexture uiTexture;
    public event Action<TextureLoader, Texture> onFinish;

    private WWW m_www;

    void OnLoaded(Texture texture)
    {
        if (null != uiTexture)
        {
            uiTexture.mainTexture = texture;
            if (makePixelPerfect)
            {
                uiTexture.MakePixelPerfect();
            }
        }

        if (onFinish != null)
        {
            onFinish(this, texture);
        }
    }


    void Start()
    {
        if (!string.IsNullOrEmpty(textureFilename))
        {
            Reload(textureFilename);
        }
    }

    void Update()
    {
        if (m_www != null)
        {
            if (m_www.isDone)
            {
                if (!string.IsNullOrEmpty(m_www.error))
                {
                    Debug.LogError("找不到" + m_www.error);
                }
                else
                {
                    OnLoaded(m_www.texture);
                }

                // Cleared on error too, so a later Reload can start; onFinish is not raised on
                // failure.
                m_www = null;
            }
        }
    }

    public void Reload(string url)
    {
        // Only one request runs at a time; a call made while one is pending is dropped, not
        // queued.
        if (m_www != null)
        {
            // www 正在加载中，放弃新加载
            return;
        }

        url = Application.streamingAssetsPath + "/texture/" + url;
        if(!url.Contains("://"))
        {
            url = "file://" + url;
        }

        m_www = new WWW(url);
    }
}
