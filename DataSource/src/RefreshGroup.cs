/*
 * Spawns one weighted-random prefab from table as a child on Awake and sets the item count on its
 * CmdAddItem if present. Awake turns each node's power into a running cumulative weight, so after
 * that power no longer holds the original weight.
 */
using UnityEngine;

public class RefreshGroup : UnityEngine.MonoBehaviour 
{
    [System.Serializable]
    public class Node
    {
        public GameObject prefab;
        public float power = 1;
        public int addItemMin = 1;
        public int addItemMax = 1;

        public int randomCount
        {
            get
            {
                if (addItemMin < addItemMax)
                    return Random.Range(addItemMin, addItemMax + 1);
                else if (addItemMin == addItemMax)
                    return addItemMin;

                Debug.LogError("不允许maxCount小于minCount!");
                return addItemMin;
            }
        }
    }

	public Node[] table;

    float m_maxField = 0;

    void RandomCreate()
    {
        if(null == table || 0 == table.Length)
        {
            Debug.LogError("不接受空表!");
            return;
        }

        int index = RandomIndex();


        if(0 <= index && index < table.Length)
        {
            Node node = table[index];
            GameObject prefabClone = CreateUtility.CloneTo(node.prefab, transform);
            CmdAddItem addItemCmd = prefabClone.GetComponent<CmdAddItem>();
            if(null != addItemCmd)
            {
                addItemCmd.count = node.randomCount;
            }
        }
        else
        {
            Debug.LogError("RefreshGroup表中索引越界。可能是表成员数为0.");
        }
    }

	void Awake () 
	{
        // Example: powers 1, 3, 1 become 1, 4, 5 and m_maxField becomes 5.
        foreach (var node in table)
        {
            m_maxField += node.power;
            node.power = m_maxField;
        }
        RandomCreate();
	}
	
    int RandomIndex()
    {
        float randomValue = Random.Range(0f, m_maxField);
        // The last node is never compared and takes any roll above the second-to-last weight: with
        // 1, 4, 5 a roll of 4.5 returns index 2.
        for(int i = 0; i < table.Length - 1; i ++)
        {
            if (randomValue <= table[i].power)
                return i;
        }

        return table.Length - 1;
    }
}
