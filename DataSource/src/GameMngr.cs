using UnityEngine;

/// <summary>
/// 游戏管理器基类: OnGameBegin runs each time a run (re)starts, and goldMngr finds the scene's
/// gold manager.
/// </summary>
public class GameMngr : MonoBehaviour
{
    private static GoldMngr m_goldMngr;
    public static GoldMngr goldMngr
    {
        get
        {
            if (null == m_goldMngr)
            {
                m_goldMngr = FindObjectOfType<GoldMngr>();
            }
            return m_goldMngr;
        }
    }

    void OnEnable()
    {
        GameEvents.OnGameRestart += OnGameBegin;
    }

    void OnDisable()
    {
        GameEvents.OnGameRestart -= OnGameBegin;
    }

    protected virtual void OnGameBegin()
    {
    }
}
