/*
 * Named attachments, each a prefab mounted on a humanoid bone of the Npc's animator. Show creates
 * a node's instance under its bone once and keeps it; Hide destroys it; OnDestroy clears every
 * node. Unknown names are ignored.
 */
using UnityEngine;

public class RoleMountTable : MonoBehaviour
{
    [System.Serializable]
    public class Node
    {
        public string name;
        public HumanBodyBones bone;
        public GameObject prefab;
        private Transform m_instanceTF;

        public void Load(Animator animator)
        {
            // Loading twice keeps one instance; a new one appears only after Clear or after the
            // old one is destroyed.
            if (m_instanceTF == null)
            {
                Transform skeleton = animator.GetBoneTransform(bone);
                GameObject instanceGO = CreateUtility.CloneTo(prefab, skeleton);
                MountUtility.Reset(instanceGO.transform);
                m_instanceTF = instanceGO.transform;
            }
        }

        public void Clear()
        {
            if (m_instanceTF != null)
            {
                // Nulling the reference lets a later Load create a fresh instance.
                CreateUtility.Destroy(m_instanceTF.gameObject);
                m_instanceTF = null;
            }
        }
    }

    public Node[] nodes;

    private Node Find(string nodeName)
    {
        for (int i = 0; i < nodes.Length; ++i)
        {
            // The first node with the name wins; later nodes with the same name are never reached.
            if (nodes[i].name == nodeName)
            {
                return nodes[i];
            }
        }
        return null;
    }

    public void Show(string nodeName)
    {
        Node node = Find(nodeName);
        if (node != null)
        {
            node.Load(GetComponent<Npc>().animCtrl.anim);
        }
    }

    public void Hide(string nodeName)
    {
        Node node = Find(nodeName);
        if (node != null)
        {
            node.Clear();
        }
    }

    private void OnDestroy()
    {
        for (int i = 0; i < nodes.Length; ++i)
        {
            nodes[i].Clear();
        }
    }
}
