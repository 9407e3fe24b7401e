/*
 * Plain pair of an amount and a money type, which starts as Invalid.
 */
using System;

namespace DataSource
{
    [Serializable]
    public class ChargeMoney
    {
        public int m_nCount;
        public MoneyType m_moneyType = MoneyType.Invalid;

        public ChargeMoney()
        {
        }
    }
}
