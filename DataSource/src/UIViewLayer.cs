/*
 * Shows one view at a time under a layer's transform. Setting viewId closes the current ViewLoader
 * and starts a new one named after the id, while None only closes. UIViewStack keeps an ordered
 * history of ids for a layer and calls Show with its top entry or the layer's default view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIViewLayer : MonoBehaviourEx {
    public UIViewId defaultViewId;

    private UINavigation.ViewLoader m_curLoader;
    private UIViewId m_currentId;
    private UIViewStack m_stack;

    public bool debugEnable;
    public UIViewId debugViewId;
    #region public
    public UIViewStack stack
    {
        get {
            if (m_stack == null) {
                m_stack = new UIViewStack(this);
            }
            return m_stack;
        }
    }
    #endregion
    #region native
    void Update() {
        if (debugEnable) {
            // With debugEnable on, debugViewId wins every frame and overrides any Show call.
            viewId = debugViewId;
        }
    }
    #endregion
    #region private
    public UIViewId viewId {
        get { return m_currentId; }
        private set {
            // Setting the id already shown does nothing, so showing the same view twice does not
            // reload it.
            if (m_currentId != value) {
                m_currentId = value;
                Reload();
            }
        }
    }

    private void Reload() {
        if (m_curLoader != null) {
            Debug.Log("-------->Close UI:" + m_curLoader.views[0]);
            m_curLoader.Close();
            m_curLoader = null;
        }
        if (UIViewId.None != m_currentId) {
            Debug.Log("-------->Open UI:" + m_currentId);
            m_curLoader = new UINavigation.ViewLoader(transform, new string[] { m_currentId.ToString() });
            StartCoroutine(m_curLoader.Open());
        }
    }
    #endregion
    #region usage
    public void Show(UIViewId id) {
        viewId = id;
    }
    public void Show(UIViewId id, float waitTime) {
        StartCoroutine(wait(id, waitTime));
    }
    IEnumerator wait(UIViewId second, float time) {
        // Real time ignores Time.timeScale, so the delay holds even while the game is slowed or
        // paused.
        float endTime = Time.realtimeSinceStartup + time;
        while(Time.realtimeSinceStartup < endTime) {
            yield return new WaitForEndOfFrame();
        }
        viewId = second;
    }
    #endregion
}

[Serializable]
public class UIViewStack
{
    #region public main feature 
    public void Push(UIViewId id, bool present) {        
        if (UIViewId.None != id) {
            // Removing before adding keeps each id once and moves it to the top: [A, B, C] pushed
            // with A becomes [B, C, A].
            stack.Remove(id);
            stack.Add(id);
        }
        if (present) {
            m_layer.Show(stack[stack.Count - 1]);
        }
    }

    public void Pop(bool present) {
        if (0 < stack.Count) {
            stack.RemoveAt(stack.Count - 1);
            // Popping [A, B] shows A; popping the last entry, or popping an empty stack, shows the
            // default view when present is true.
            if (present && 0 < stack.Count) {
                m_layer.Show(stack[stack.Count - 1]);
                return;
            }
        }
        if (present) {
            m_layer.Show(m_layer.defaultViewId);
        }
    }
    public void Clear(bool present) {
        stack.Clear();
        if (present) {
            m_layer.Show(m_layer.defaultViewId);
        }
    }
    #endregion
    #region native
    public UIViewStack(UIViewLayer layer) {
        m_layer = layer;
    }    
    #endregion
    #region private
    private List<UIViewId> stack {
        get {
            if (m_stack == null) {
                m_stack = new List<UIViewId>();
            }
            return m_stack;
        }
    }
    private List<UIViewId> m_stack;

    private UIViewLayer m_layer;
    #endregion
}
