/*
 * A static facade over one PlayerEffectMngr in the scene, found on first use, that keeps the list
 * of active PlayerEffect objects and raises add, remove and change events for listeners. Lookups
 * by EffectType return the first match in the list. When the game fails, or when debugClean is
 * ticked in the Inspector, Clear destroys the game object of each effect in the list.
 */
using UnityEngine;
using System.Collections.Generic;
using DataSource;

public class PlayerEffectMngr : MonoBehaviour {
    private static PlayerEffectMngr m_main;
    public static event System.Action<PlayerEffect> OnAdd;
    public static event System.Action<PlayerEffect> OnRemove;
    public static event System.Action<PlayerEffect> OnChange;

    [SerializeField]
    List<PlayerEffect> effects = new List<PlayerEffect>();

    public static void Add(PlayerEffect target)
    {
        main.effects.Add(target);
        if (null != OnAdd)
        {
            OnAdd(target);
        }
    }

    public static void Remove(EffectType type)
    {
        // Removes only the first effect of the given type; null entries are skipped.
        for (int i = 0; i < main.effects.Count; i++)
        {
            if (null != main.effects[i] && main.effects[i].effectType == type)
            {
                Remove(main.effects[i]);
                break;
            }
        }
    }
    public static void Remove(PlayerEffect target)
    {
        // Listeners hear of the removal while the effect is still in the list, so during the event
        // it can still be found through Foreach or Get.
        if (null != OnRemove)
        {
            OnRemove(target);
        }
        main.effects.Remove(target);
    }

    public static void Change(PlayerEffect target)
    {
        if (null != OnChange)
        {
            OnChange(target);
        }
    }

    public static void Foreach(System.Action<PlayerEffect> func)
    {
        for (int i = 0; i < main.effects.Count; i++)
        {
            func(main.effects[i]);
        }
    }

    public static PlayerEffect Get(EffectType type)
    {
        var effects = main.effects;
        // Drops the first null entry from the list before searching.
        effects.Remove(null);
        for (var i = 0; i < effects.Count; i++)
        {
            if (effects[i].effectType == type)
            {
                return effects[i];
            }
        }
        return null;
    }

    void Start()
    {
        GameEvents.OnGameFail += OnGameFail;
    }

    void OnDestroy()
    {
        GameEvents.OnGameFail -= OnGameFail;
    }
    
    void OnGameFail()
    {
        Clear();
    }


    public void Clear()
    {
        for (int i = 0; i < effects.Count; i++)
        {
            CreateUtility.Destroy(effects[i].gameObject);
        }
    }

    public bool debugClean = false;
    void Update()
    {
        if (debugClean)
        {
            // The flag is reset first, so ticking it in the Inspector runs Clear exactly once.
            debugClean = false;
            Clear();
        }
    }

    static PlayerEffectMngr main
    {
        get
        {
            if (null == m_main)
            {
                m_main = FindObjectOfType<PlayerEffectMngr>();
            }
            return m_main;
        }
    }
}
