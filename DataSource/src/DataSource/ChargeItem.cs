/*
 * Plain holder for one charge request: cost, charge ID, charge type, description, and
 * parameterless callbacks for success and failure.
 */
using System;

namespace DataSource
{
    [Serializable]
    public class ChargeItem
    {
        public int m_nCost;
        public CallBack OnSunccess;
        public CallBack OnFailed;
        public string m_nChargeId = string.Empty;
        public ChargeType m_nChargeType = ChargeType.E_TYPE_NONE;
        public string m_strChargeDesc = string.Empty;

        public ChargeItem()
        {
        }

        public delegate void CallBack();
    }
}
