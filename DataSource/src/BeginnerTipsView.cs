/*
 * A tip step counts as loaded exactly when it has children. Setting loaded to true clones the
 * prefab under it, and setting it to false clears its children. Next hands off to the sibling
 * named one number higher, so steps need integer names under a shared parent.
 */
using UnityEngine;

    public class BeginnerTipsView : MonoBehaviour
    {
        public GameObject prefab;
        public bool loaded
        {
            get
            {
                return this.transform.childCount > 0;
            }
            set
            {
                // This guard stops a second copy of the prefab from being cloned when the step is
                // already loaded, and skips clearing a step that is already empty.
                if (this.loaded==value) {
                    return;
                }
                if (value)
                {
                    CreateUtility.CloneTo(prefab, this.transform);

                }
                else
                {
                    ExtendTransformClear.Clear(this.transform);
                }
            }
        }

        public void Next()
        {
            if (this.loaded)
            {
                // int.Parse throws unless the object's name is an integer. For example, a step
                // named "3" looks up the sibling named "4".
                int current = int.Parse(this.name);
                string next = (current + 1).ToString();
                Transform nextObj = this.transform.parent.FindChild(next);
                if (null != nextObj)
                {
                    // Unloading this step before loading the next keeps only one step showing.
                    this.loaded = false;
                    nextObj.GetComponent<BeginnerTipsView>().loaded = true;
                }
                else
                {
                    Debug.Log("没找到下一个");
                }
                
            }
            else
            {
                Debug.Log("当前这个没启用，不能转到下一个");
            }
        }
    }
