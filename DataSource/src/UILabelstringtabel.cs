/*
 * On Start, replaces the attached UILabel's text with the string-table entry named by StringIndex,
 * unless StringIndex is empty.
 */
using UnityEngine;
using DataSource;

[AddComponentMenu("GlobalScript/UI/UILabelstringtabel")]
public class UILabelstringtabel : MonoBehaviour
{
    public string StringIndex = string.Empty;

    void Start()
    {
        UILabel label = this.gameObject.GetComponent<UILabel>();
        if (StringIndex != string.Empty)
        {
            label.text = CDataMngr.GetString(this.StringIndex);
        }
    }
}
