/*
 * Loads an icon texture into one slot of a fixed group of objects, chosen by index.
 */
using UnityEngine;

public class package_Item_Group : MonoBehaviour {

    public GameObject[] itemgroup;

	// Use this for initialization
	void Start () {
	
	}

    //通过设置URl来做到图片显示
    public void SetUI(string strIconPath,int nIndex)
    {
        int nCount = itemgroup.Length;
        // Indexes past the last slot are ignored, but negative indexes are not checked and would
        // throw.
        if ((nCount - 1) < nIndex)
        {
            return;
        }

        TextureLoader texutreloader = itemgroup[nIndex].GetComponent<TextureLoader>();
        if(texutreloader)
        {
            texutreloader.Reload(strIconPath);
        }
    }

}
