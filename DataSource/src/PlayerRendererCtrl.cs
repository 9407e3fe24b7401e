/*
 * Finds the first Renderer in a role's hierarchy and drives its enabled flag from two independent
 * switches: a general visibility flag and a blink flag. Setters skip writes that change nothing,
 * and each real change goes through one shared update step.
 */
using UnityEngine;

public class PlayerRendererCtrl
{
    private Renderer m_meshRenderer;

    private bool m_visible = true;
    private bool m_blinkVisible = true;

    public PlayerRendererCtrl(GameObject role)
    {
        // The visible flag starts from the renderer's current enabled state. With no renderer,
        // both flags still store values but nothing is shown or hidden.
        m_meshRenderer = role.GetComponentInChildren<Renderer>();

        if (null != m_meshRenderer)
        {
            m_visible = m_meshRenderer.enabled;
        }
    }

    public bool blinkVisible
    {
        get
        {
            return m_blinkVisible;
        }

        set
        {
            if (m_blinkVisible != value)
            {
                m_blinkVisible = value;
                UpdateVisibleState();
            }
        }
    }

    public bool visible
    {
        get
        {
            return m_visible;
        }

        set
        {
            if (m_visible != value)
            {
                m_visible = value;
                UpdateVisibleState();
            }
        }
    }

    private void UpdateVisibleState()
    {
        if (null != m_meshRenderer)
        {
            // The mesh draws only when both flags are true; visible true with blinkVisible false
            // hides it.
            m_meshRenderer.enabled = m_visible && m_blinkVisible;
        }
    }
}
