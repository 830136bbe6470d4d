namespace MemberRiskClient
{
    /// <summary>
    /// 持仓浮动盈亏
    /// </summary>
    public class HoldFloatInfo
    {
        /// <summary>
        /// 成交订单
        /// </summary>
        public long m_lOrderId = -1;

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
        /// 持仓
        /// </summary>
        public decimal m_dbHoldPrice = 0;

        /// <summary>
        /// 成交
        /// </summary>
        public decimal m_dbClosePrice = 0;

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public decimal m_dbFloat = 0;

        /// <summary>
        /// 数量
        /// </summary>
        public decimal m_dbQty = 0;
    }
}
