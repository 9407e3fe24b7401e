/*
 * One package purchase record: package ID, buy date string, count bought and limit type.
 * PackageBuyRecordContainer matches records on ID plus date and prunes them by limit type, so
 * these four fields together identify and age a record. Serialize converts ID, date, count and
 * limit type in that order, which is the stored layout for both reading and writing.
 */
using System;
using Serializer;

namespace DataSource
{
    /// <summary>
    /// 礼包购买记录
    /// </summary>
    [Serializable]
    public class PackageBuyRecord : ISerializeData
    {
        private int m_nBuyCount;
        private int m_nLimitType;
        private string m_strPackageID = string.Empty;
        /// <summary>
        /// The container compares this as a string against the current date or the start date,
        /// formatted as yyyyMMdd.
        /// </summary>
        private string m_strBuyDate = string.Empty;

        public PackageBuyRecord()
        {
        }

        public void Serialize(ISerializer so)
        {
            so.Convert(ref m_strPackageID);
            so.Convert(ref m_strBuyDate);
            so.Convert(ref m_nBuyCount);
            so.Convert(ref m_nLimitType);
        }

        /// <summary>
        /// Two records are equal only when all four fields match.
        /// </summary>
        public bool DataEquals(object other)
        {
            PackageBuyRecord otherInstance = other as PackageBuyRecord;
            if (otherInstance == null)
                return false;

            return (this.m_strPackageID == otherInstance.m_strPackageID)
                && (this.m_strBuyDate == otherInstance.m_strBuyDate)
                && (this.m_nBuyCount == otherInstance.m_nBuyCount)
                && (this.m_nLimitType == otherInstance.m_nLimitType);
        }

        public string packageid
        {
            get { return m_strPackageID; }
            set { m_strPackageID = value; }
        }

        public string buydate
        {
            get { return m_strBuyDate; }
            set { m_strBuyDate = value; }
        }

        public int buycount
        {
            get { return m_nBuyCount; }
            set { m_nBuyCount = value; }
        }

        public int limittype
        {
            get { return m_nLimitType; }
            set { m_nLimitType = value; }
        }
    }
}
