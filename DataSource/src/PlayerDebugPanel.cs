/*
 * An immediate-mode GUI panel kept as a lazily created singleton, whose Draw must run inside an
 * OnGUI pass. A Debug button toggles a scroll view for stepping the main player's run speed, jump
 * speed and move cooldown up and down; Reset puts back 8, 7 and 0.25, and Stop sets the run speed
 * to 0.
 */
using UnityEngine;

public class PlayerDebugPanel
{
    static PlayerDebugPanel m_debugPanel;
    public static PlayerDebugPanel panel
    {
        get
        {
            if (m_debugPanel == null)
            {
                m_debugPanel = new PlayerDebugPanel();
            }
            return m_debugPanel;
        }
    }
    const float ChangeStep = 0.1f;

    Vector2 m_scrollView = new Vector2();

    bool m_showPanel = false;

    public void Draw()
    {
        if (DrawBigButton("Debug"))
        {
            m_showPanel = !m_showPanel;
        }
        if (m_showPanel)
        {
            DrawPanel();
        }
    }

    void DrawPanel()
    {
        m_scrollView = GUILayout.BeginScrollView(m_scrollView, GUI.skin.box,
            GUILayout.Width(Screen.width), GUILayout.Height(Screen.height * 0.9f));

        Player.main.motion.speedRun = DrawValue("Run Speed", Player.main.motion.speedRun, ChangeStep);
        Player.main.motion.jumpSpeed = DrawValue("Jump Speed", Player.main.motion.jumpSpeed, ChangeStep);
        Player.main.motion.moveCooldown = DrawValue("Move Cooldown", Player.main.motion.moveCooldown, 0.01f);

        if (DrawBigButton("Reset"))
        {
            Player.main.motion.jumpSpeed = 7;
            Player.main.motion.speedRun = 8;
            Player.main.motion.moveCooldown = 0.25f;
        }
        if (DrawBigButton("Stop"))
        {
            Player.main.motion.speedRun = 0;
        }

        GUILayout.EndScrollView();
    }

    bool DrawBigButton(string text)
    {
        // The buttons are square, a tenth of the screen height on each side after integer
        // division: 108 pixels on a screen 1080 pixels tall.
        return GUILayout.Button(text, GUILayout.Width(Screen.height / 10), GUILayout.Height(Screen.height / 10));
    }

    float DrawValue(string text, float value, float step)
    {
        GUILayout.BeginHorizontal();
        DrawBigLabel(text);
        // The decrease button works only while the value is greater than the step, so the panel
        // never takes a value to zero or below; with step 0.1, a value of 0.15 can drop to 0.05,
        // but 0.1 cannot drop.
        GUI.enabled = value > step;
        if (DrawBigButton("<"))
        {
            value -= step;
        }
        // Re-enabled before the rest of the row so the label and the increase button are always
        // active.
        GUI.enabled = true;
        DrawBigLabel(value.ToString("f2"));
        if (DrawBigButton(">"))
        {
            value += step;
        }
        GUILayout.EndHorizontal();
        return value;
    }

    void DrawBigLabel(string text)
    {
        GUILayout.Label(text, bigLabelStyle, GUILayout.Width(Screen.width / 5));
    }

    static GUIStyle m_style = null;
    static GUIStyle bigLabelStyle
    {
        get
        {
            if (null == m_style)
            {
                m_style = new GUIStyle(GUI.skin.label);
                // The font size is fixed from the screen height when the style is first built, 27
                // on a 1080-pixel screen, and later resolution changes do not update it.
                m_style.fontSize = Screen.height / 40;
            }
            return m_style;
        }
    }
}
