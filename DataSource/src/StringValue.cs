/*
 * On Start, fills a UILabel with the string-table text for stringTableIndex, using target or else
 * a UILabel on the same object, and shows "<Null>" when the text is empty.
 */
using DataSource;
using UnityEngine;

/// <summary>
/// 解析字符
/// </summary>
public class StringValue : MonoBehaviour 
{
    public string stringTableIndex;  //字符索引
    public UILabel target;           //Label对象

    private void Start()
	{
		UILabel l = target;
		
		if(null == l)
		{
			l = GetComponent<UILabel>();	
		}

		if(null != l)
		{
			string temp = CDataMngr.GetString(stringTableIndex);
            if (string.IsNullOrEmpty(temp))
            {
                temp = "<Null>";
            }
			l.text = temp;	
		}
	}
}
