/*
 * Sets the application's target frame rate from renderFrameRate once, at Start.
 */
using UnityEngine;

public class QualityMngr : MonoBehaviour
{
    public int renderFrameRate = 60;
    void Start()
    {
        Application.targetFrameRate = renderFrameRate;
    }
}
