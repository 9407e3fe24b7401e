/*
 * Runs the `tasks` array as a loop: when the current task reports `taskFinish`, its object is
 * deactivated and the next one is activated. Activating a task's object enables it, which restarts
 * its timer.
 */
using UnityEngine;

public class NpcTaskCtrl : MonoBehaviourEx
{
    public NpcTask[]   tasks;

    int m_index = -1;
	void OnEnable()
    {
        // Every enable resets the sequence so that the next `Update` starts at task 0 with all
        // child objects hidden.
        m_index = -1;
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    void Update()
    {
        if (tasks.Length == 0)
        {
            return;
        }


        if (0 > m_index)
        {
            m_index = 0;

            tasks[m_index].gameObject.SetActive(true);
        }

        if (tasks[m_index].taskFinish)
        {
            tasks[m_index].gameObject.SetActive(false);
            // Wraps around: with 3 tasks, index 2 moves on to 0.
            m_index = (m_index + 1) % tasks.Length;
            tasks[m_index].gameObject.SetActive(true);
        }
    }
}
