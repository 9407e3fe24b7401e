/*
 * Gives table subclasses a shared loaded flag and an untyped Hashtable for their rows.
 */
using System.Collections;


namespace DataSource
{
    public abstract class TableBaseClassic : TableBase
    {
        protected bool m_bLoaded = false;									// 是否已经加载
        protected Hashtable m_Data = new Hashtable();		// 数据表
    }
}
