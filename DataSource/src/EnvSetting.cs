/*
 * Copies ambient light and fog values between this component and Unity's global RenderSettings.
 * Enabling the component pushes its fields into RenderSettings through ApplySetting; LoadSetting
 * does the reverse, capturing the scene's current values into the fields. RenderSettings is
 * global, so whichever instance is enabled last decides.
 */
using UnityEngine;

public class EnvSetting : MonoBehaviour 
{
    public bool fog;
    public bool preview;
    public Color ambientLight = Color.gray;
    public FogMode fogMode = FogMode.Linear;
    public float fogStartDistance = 50;
    public float fogEndDistance = 100;
    public float fogDensity = 100;
    public Color fogColor = Color.gray;

    //Update is quit because it will be calll repeat in editor play model;
    void OnEnable()
    {
        Debug.Log("env setting apply!");
        // OnEnable runs on every enable, not only once, so re-enabling the component puts these
        // values back over changes made elsewhere.
        ApplySetting();
    }

    public void LoadSetting()
    {
        this.ambientLight = RenderSettings.ambientLight;
        this.fog = RenderSettings.fog;
        this.fogMode = RenderSettings.fogMode;
        this.fogColor = RenderSettings.fogColor;
        
        this.fogStartDistance = RenderSettings.fogStartDistance;
        this.fogEndDistance = RenderSettings.fogEndDistance;
        this.fogDensity = RenderSettings.fogDensity;
    }

    public void ApplySetting()
    {
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.fog = fog;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogColor = fogColor;

        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.fogDensity = fogDensity;
    }
}
