/*
 * Keeps the player's package purchase records and answers how many times a package has been bought
 * within its limit period. The limit type comes from the package definition fetched by
 * CDataMngr.GetPackageByID. Type -1 is not tracked, 0 counts within the current day, 1 counts from
 * the package's start time, and any other value counts all purchases. RecordBuyPackage updates or
 * appends the records that GetPackageBuyCount later reads, and Serialize drops stale daily records
 * before the list is converted.
 */
using System;
using System.Collections.Generic;
using Serializer;

namespace DataSource
{
    /// <summary>
    /// 礼包购买记录集合
    /// </summary>
    [Serializable]
    public class PackageBuyRecordContainer : ISerializeData
    {
        private List<PackageBuyRecord> m_Packagelist = new List<PackageBuyRecord>();

        public PackageBuyRecordContainer()
        {
        }

        /// <summary>
        /// Records with limit type 0 whose date differs from today are removed first, so a written
        /// file keeps only today's daily records. When reading, the reader clears the list before
        /// filling it, so this pruning has no effect on the loaded records.
        /// </summary>
        public void Serialize(ISerializer so)
        {
            if (m_Packagelist.Count != 0)
            {
                // 移除不是今天的每日限购记录
                string curDate = DateTime.Now.ToString("yyyyMMdd");
                m_Packagelist.RemoveAll((PackageBuyRecord pbData) =>
                {
                    return pbData.buydate.CompareTo(curDate) != 0 && pbData.limittype == 0;
                });
            }
            so.Convert<PackageBuyRecord>(ref m_Packagelist);
        }

        /// <summary>
        /// 取得礼包已购买次数，不限购时返回-1
        /// </summary>
        public int GetPackageBuyCount(string strPackageID)
        {
            // Unknown packages and packages with limit type -1 report -1 rather than a count.
            PackageData package = CDataMngr.GetPackageByID(strPackageID);
            if (package == null || package.m_nLimitType == -1)
            {
                return -1;
            }

            string today = DateTime.Now.ToString("yyyyMMdd");
            int buyCount = 0;
            // Only the first record whose ID matches is examined, and the loop breaks after it. If
            // that record's date does not fit the limit period, the result stays 0. For example, a
            // daily package whose first matching record is dated another day returns 0.
            foreach (PackageBuyRecord record in m_Packagelist)
            {
                if (strPackageID.CompareTo(record.packageid) == 0)
                {
                    if (package.m_nLimitType == 0)
                    {
                        if (record.buydate.CompareTo(today) == 0)
                        {
                            buyCount = record.buycount;
                        }
                    }
                    else if (package.m_nLimitType == 1)
                    {
                        // Type 1 matches the record date against the package start time
                        // reformatted as yyyyMMdd, the same form RecordBuyPackage stores for such
                        // records.
                        DateTime startTime = DateTime.Parse(package.m_startTime);
                        if (record.buydate.CompareTo(startTime.ToString("yyyyMMdd")) == 0)
                        {
                            buyCount = record.buycount;
                        }
                    }
                    else
                    {
                        buyCount = record.buycount;
                    }
                    break;
                }
            }
            return buyCount;
        }

        /// <summary>
        /// 记录一次礼包购买
        /// </summary>
        public void RecordBuyPackage(string strPackageID)
        {
            PackageData package = CDataMngr.GetPackageByID(strPackageID);
            if (package == null || package.m_nLimitType == -1)
            {
                return;
            }

            bool found = false;
            string today = DateTime.Now.ToString("yyyyMMdd");
            // Each limit type matches differently: type 0 needs today's date, type 1 needs the
            // start-time date, and other types need only the ID. A match increments that record's
            // count and stops the search.
            foreach (PackageBuyRecord record in m_Packagelist)
            {
                if (package.m_nLimitType == 0)
                {
                    if (strPackageID.CompareTo(record.packageid) == 0 && today.CompareTo(record.buydate) == 0)
                    {
                        found = true;
                        record.buycount++;
                        break;
                    }
                }
                else if (package.m_nLimitType == 1)
                {
                    DateTime startTime = DateTime.Parse(package.m_startTime);
                    if (strPackageID.CompareTo(record.packageid) == 0 && record.buydate.CompareTo(startTime.ToString("yyyyMMdd")) == 0)
                    {
                        found = true;
                        record.buycount++;
                        break;
                    }
                }
                else if (strPackageID.CompareTo(record.packageid) == 0)
                {
                    found = true;
                    record.buycount++;
                    break;
                }
            }

            if (!found)
            {
                // With no match, a record with count 1 is appended. Types 0 and 2 are dated today,
                // and every other type that reaches here is dated from the package start time.
                if (package.m_nLimitType == 0 || package.m_nLimitType == 2)
                {
                    PackageBuyRecord newRecord = new PackageBuyRecord();
                    newRecord.packageid = strPackageID;
                    newRecord.buydate = today;
                    newRecord.limittype = package.m_nLimitType;
                    newRecord.buycount = 1;
                    m_Packagelist.Add(newRecord);
                }
                else
                {
                    DateTime startTime = DateTime.Parse(package.m_startTime);
                    PackageBuyRecord newRecord = new PackageBuyRecord();
                    newRecord.packageid = strPackageID;
                    newRecord.buydate = startTime.ToString("yyyyMMdd");
                    newRecord.limittype = package.m_nLimitType;
                    newRecord.buycount = 1;
                    m_Packagelist.Add(newRecord);
                }
            }
        }

        public bool DataEquals(object other)
        {
            PackageBuyRecordContainer otherInstance = other as PackageBuyRecordContainer;
            if (otherInstance == null)
                return false;

            // Only the number of records is compared, not their contents.
            if (m_Packagelist.Count != otherInstance.m_Packagelist.Count)
                return false;
            return true;
        }
    }
}
