/*
 * Sets the score multiplier to 2 while this object lives and back to 1 when it is destroyed.
 */
using UnityEngine;

/// <summary>
/// 得分加倍
/// </summary>
public class EffectDoubleScore : MonoBehaviour
{
    private void Start()
    {
        SingleBehaviour<GameScore>.main.scoreDoubled = 2;
    }

    private void OnDestroy()
    {
        SingleBehaviour<GameScore>.main.scoreDoubled = 1;
    }
}
