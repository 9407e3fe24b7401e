/*
 * Alternates two wave sprites by counting Update calls: WAVE1 shows for the first 25 calls and
 * WAVE2 for the next 25. The counter returns to 0 when it reaches 50.
 */
using UnityEngine;

public class guidewelcome_annimation_control : MonoBehaviour
{

    public UISprite WAVE1, WAVE2;
    int nFrame = 0;
    int nFlashCount = 25;
    void Update()
    {
        if (nFrame++ < nFlashCount)
        {
            WAVE1.enabled = true;
            WAVE2.enabled = false;
        }
        if (nFrame > nFlashCount && nFrame < nFlashCount * 2)
        {
            WAVE1.enabled = false;
            WAVE2.enabled = true;
        }
        if (nFrame == nFlashCount * 2)
        {
            nFrame = 0;
        }

    }
}
