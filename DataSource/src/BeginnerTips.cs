/*
 * Raise starts the beginner tip chain by setting loaded on the child named "1", so that child's
 * BeginnerTipsView clones its prefab.
 */
using UnityEngine;


    public class BeginnerTips : MonoBehaviour
    {
        public string[] have;
        public string[] not;
        public string[] commit;
        public GameObject tipsPrefab;

        public void Raise()
        {
            Transform child = this.transform.Find(1.ToString());
            BeginnerTipsView view = child.GetComponent<BeginnerTipsView>();
            view.loaded = true;
        }
    }
