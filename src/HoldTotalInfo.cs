namespace MemberRiskClient
{
    /// <summary>
    /// 合计持仓
    /// </summary>
    public class HoldTotalInfo
    {
        /// <summary>
        /// 合约ID
        /// </summary>
        public long m_lContractId = -1;

        /// <summary>
        /// trade fid 
        /// </summary>
        public long m_lTradeRivalFid = -1;

        /// <summary>
        /// 买卖类型
        /// </summary>
        public int m_iBSType = 1;

        /// <summary>
        /// 合计持仓单价
        /// </summary>
        public decimal m_dbTotalHoldPrice = 0;

        /// <summary>
        /// 合计持仓开盘价
        /// </summary>
        public decimal m_dbTotalOpenPrice = 0;

        /// <summary>
        /// 合计持仓量
        /// </summary>
        public decimal m_dbTotalQty = 0;

        /// <summary>
        /// Total Float
        /// </summary>
        public decimal m_dbTotalFloatPL = 0;

        /// <summary>
        /// 收盘价
        /// </summary>
        public decimal m_dbClosePrice;
    }
}
