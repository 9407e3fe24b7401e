/*
 * Draws an immediate-mode debug panel while the game is in GameState.Run and debugGUI is set. One
 * toggle opens the panel, and a second toggle inside it shows a scroll view listing SystemInfo
 * values. The scroll position is kept in m_scrollPos across frames.
 */
using UnityEngine;

public class GameSetting : MonoBehaviour
{
    public bool showPanel = false;
    public bool showHardwareInfo = false;
    public bool debugGUI;
    private Vector2 m_scrollPos = Vector2.zero;

    void Update()
    {
        if (Game.gameState != GameState.Run)
        {
            return;
        }
    }

    void OnGUI()
    {
        if (debugGUI)
        {
            // OnGUI can run several times per frame, for layout and for each event, and this check
            // skips all of them outside GameState.Run.
            if (Game.gameState != GameState.Run)
            {
                return;
            }

            GUILayout.BeginVertical(GUI.skin.box);

            Toggle(ref showPanel, "Open Game Setting");
            if (showPanel)
            {
                Toggle(ref showHardwareInfo, "Show Hardware Info");
            }
            GUILayout.EndVertical();

            // Checked outside the panel block, so the hardware list stays visible after the panel
            // is closed if it was switched on.
            if (showHardwareInfo)
            {
                DrawShowHardwareInfo();
            }
        }
    }

    private void DrawInfo(string title, object obj)
    {
        GUILayout.Label(title + "=" + obj.ToString());
    }

    private void DrawShowHardwareInfo()
    {

        // BeginScrollView returns the updated position, which must be stored back or scrolling
        // would reset every frame.
        m_scrollPos = GUILayout.BeginScrollView(m_scrollPos, GUI.skin.box);

        DrawInfo("deviceModel", SystemInfo.deviceModel);
        DrawInfo("deviceName", SystemInfo.deviceName);
        DrawInfo("deviceType", SystemInfo.deviceType);
        DrawInfo("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
        DrawInfo("graphicsDeviceID", SystemInfo.graphicsDeviceID);
        DrawInfo("graphicsDeviceName", SystemInfo.graphicsDeviceName);
        DrawInfo("graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor);
        DrawInfo("graphicsDeviceVendorID", SystemInfo.graphicsDeviceVendorID);
        DrawInfo("graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion);
        DrawInfo("graphicsMemorySize", SystemInfo.graphicsMemorySize);
        DrawInfo("graphicsPixelFillrate", SystemInfo.graphicsPixelFillrate);
        DrawInfo("graphicsShaderLevel", SystemInfo.graphicsShaderLevel);
        DrawInfo("maxTextureSize", SystemInfo.maxTextureSize);
        DrawInfo("npotSupport", SystemInfo.npotSupport);
        DrawInfo("operatingSystem", SystemInfo.operatingSystem);
        DrawInfo("processorCount", SystemInfo.processorCount);
        DrawInfo("processorType", SystemInfo.processorType);
        DrawInfo("supportedRenderTargetCount", SystemInfo.supportedRenderTargetCount);
        DrawInfo("supports3DTextures", SystemInfo.supports3DTextures);
        DrawInfo("supportsAccelerometer", SystemInfo.supportsAccelerometer);
        DrawInfo("supportsComputeShaders", SystemInfo.supportsComputeShaders);
        DrawInfo("supportsGyroscope", SystemInfo.supportsGyroscope);
        DrawInfo("supportsImageEffects", SystemInfo.supportsImageEffects);
        DrawInfo("supportsInstancing", SystemInfo.supportsInstancing);
        DrawInfo("supportsLocationService", SystemInfo.supportsLocationService);
        DrawInfo("supportsRenderTextures", SystemInfo.supportsRenderTextures);
        DrawInfo("supportsRenderToCubemap", SystemInfo.supportsRenderToCubemap);
        DrawInfo("supportsShadows", SystemInfo.supportsShadows);
        DrawInfo("supportsStencil", SystemInfo.supportsStencil);
        DrawInfo("supportsVertexPrograms", SystemInfo.supportsVertexPrograms);
        DrawInfo("supportsVibration", SystemInfo.supportsVibration);
        DrawInfo("systemMemorySize", SystemInfo.systemMemorySize);

        GUILayout.EndScrollView();
    }

    /// <summary>
    /// Reports whether this toggle alone changed. GUI.changed is cleared before drawing, and if the
    /// toggle did not change, the earlier flag is restored so changes from controls drawn before
    /// are kept. The height is a fifteenth of the screen in integer pixels, for example 72 on a
    /// screen 1080 pixels high.
    /// </summary>
    private bool Toggle(ref bool enable, string text)
    {
        bool change = GUI.changed;
        GUI.changed = false;
        enable = GUILayout.Toggle(enable, text, GUILayout.Height(Screen.height / 15));
        if (GUI.changed)
        {
            return true;
        }
        else
        {
            GUI.changed = change;
        }
        return false;
     
    }
}
