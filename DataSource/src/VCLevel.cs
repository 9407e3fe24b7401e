/*
 * Draws an IMGUI level stepper. The Left and Right buttons move m_levelIndex through the level
 * table and ask LevelMngr to switch to that level by name, with the current level name shown
 * between them.
 */
using UnityEngine;
using DataSource;

public class VCLevel : MonoBehaviour
{
    int m_levelIndex = 0;

    public string currentLevelName
    {
        get
        {
            return string.Empty;
        }
    }

    private int GetLevelIndexByName(string name)
    {
        for (int i = 0; i < CDataMngr.levelDataCount; ++i)
        {
            if (CDataMngr.GetLevelDataByIndex(i).name == name)
                return i;
        }
        // Returns -1 when no level has the given name.
        return -1;
    }

    void OnGUI()
    {
        GUILayout.Space(100);
        GUILayout.BeginHorizontal();
        GUI.enabled = (0 < m_levelIndex);
        if (GUILayout.Button("Left"))
        {
            --m_levelIndex;
            SingleBehaviour<LevelMngr>.main.SetLevelByName(currentData.name);
        }
        GUI.enabled = true;
        GUILayout.Label(currentData.name);
        // Disables Right at the last entry. With 3 levels, index 2 greys it out, just as index 0
        // greys out Left.
        GUI.enabled = (m_levelIndex < CDataMngr.levelDataCount - 1);
        if (GUILayout.Button("Right"))
        {
            ++m_levelIndex;
            SingleBehaviour<LevelMngr>.main.SetLevelByName(currentData.name);
        }
        GUI.enabled = true;
        GUILayout.EndHorizontal();
    }
    DataSource.LevelData currentData
    {
        get
        {
            return DataSource.CDataMngr.GetLevelDataByIndex(m_levelIndex);
        }
    }
}
