/*
 * Runs one named guide made of a list of clip prefabs. At most one guide is open across all
 * instances, because the open id is static. Every half second, Update checks GuideDB. A guide
 * already recorded destroys its object. Otherwise it opens once its premise is empty or recorded
 * and no guide is open. Open can pause the game and shows the first clip. Each NotifyNext advances
 * the open guide, and after the last clip Finish records the id, clears the view and resumes the
 * game.
 */
using UnityEngine;
using System;

public class Guide : MonoBehaviour
{
    const float TestInterval = 0.5f;

    /// <summary>
    /// Empty means no guide is open. This value is shared by every Guide instance.
    /// </summary>
    static string m_currentId = string.Empty;

    public bool gamePause = true;// 暂停游戏
    public string premise;// 指引开启前提
    public GameObject[] clips;
    public bool debugOpening = false;
    public bool debugNext;
    public bool debugPrintCurrentId;

    string m_id;
    public string id
    {
        get
        {
            return m_id;
        }
    }

    int m_nextViewIndex = 0;
    private float m_nextTestTime = 0;

    public void Open()
    {
        if (string.IsNullOrEmpty(m_currentId))
        {
            Debug.Log("[Guide]Open:" + id);
            m_currentId = this.id;
            m_nextViewIndex = 0;
            if (gamePause)
            {
                GuideCtrl.PauseCtrl.Pause();
            }
            Next();

            debugOpening = true;
        }
    }

    public void Next()
    {
        // Every enabled Guide hears NotifyNext, so only the guide whose id is open reacts.
        if (id != m_currentId)
        {
            return;
        }

        // With two clips, Open shows clip 0, the first NotifyNext shows clip 1, and the second
        // NotifyNext calls Finish.
        if (m_nextViewIndex < clips.Length)
        {
            Debug.Log("[Guide]View:" + clips[m_nextViewIndex]);
            GuideViewCtrl.LoadView(clips[m_nextViewIndex]);
            ++m_nextViewIndex;
        }
        else
        {
            Finish();
        }
    }

    public void Finish()
    {
        Debug.Log("[Guide]Finish:" + id);
        // Clearing the open id first lets another guide open on its next check.
        m_currentId = string.Empty;

        Debug.Log("[Guide]View:Return.");

        // 保存记录
        GuideDB.Set(id);

        GuideViewCtrl.ClearView();

        if (gamePause)
        {
            GuideCtrl.PauseCtrl.Resume();
        }

        debugOpening = false;
    }

    void OnEnable()
    {
        if (Application.isPlaying)
        {
            notifyNext += Next;
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying)
        {
            notifyNext -= Next;
        }
    }

    public static void NotifyNext()
    {
        if (notifyNext != null)
        {
            notifyNext();
        }
    }
    static event Action notifyNext;

    void Start()
    {
        // The id is the GameObject's name, captured when Start runs.
        m_id = this.name;
    }

    void Update()
    {
        if (debugNext)
        {
            debugNext = !debugNext;

            NotifyNext();
        }

        if (debugPrintCurrentId)
        {
            debugPrintCurrentId = !debugPrintCurrentId;
            Debug.Log(m_currentId);
        }

        if (Time.time > m_nextTestTime)
        {
            m_nextTestTime = Time.time + TestInterval;
            if (GuideDB.Has(id))
            {
                CreateUtility.Destroy(this.gameObject);
            }
            else if (string.IsNullOrEmpty(premise) || GuideDB.Has(premise))
            {
                if (string.IsNullOrEmpty(m_currentId))
                {
                    Open();
                }
            }
        }
    }
}
