using UnityEngine;

/// <summary>
/// just for local test
/// </summary>
public enum BGMIndex
{
    /// <summary>
    /// None is 0, so Level01 through Level09 take the values 2 through 10.
    /// </summary>
    None,
    MainUI,
    Level01,
    Level02,
    Level03,
    Level04,
    Level05,
    Level06,
    Level07,
    Level08,
    Level09,
}
