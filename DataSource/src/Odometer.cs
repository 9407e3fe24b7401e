/*
 * Static float total shared across the game; Add increases it and Reset returns it to zero.
 */
using UnityEngine;

public static class Odometer 
{
    private static float m_amount = 0;

    public static float value { get { return m_amount; } }

    public static void Add(float value)
    {
        m_amount += value;
    }

    public static void Reset()
    {
        m_amount = 0;
    }
    
}
