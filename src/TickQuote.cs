/*
 * Carries one tick of a contract: buy, sell and latest price, volume, time text and type, each as
 * an auto-property. Copy returns a separate instance, so collections can hand out ticks without
 * exposing the stored one.
 */
namespace MemberRiskClient
{
    /// <summary>
    /// tick行情
    /// </summary>
    public class TickQuote
    {
        #region

        /// <summary>
        /// 合约编号
        /// </summary>
        public long id
        {
            get;
            set;
        }

        /// <summary>
        /// 买价
        /// </summary>
        public decimal m_dbBuy
        {
            get;
            set;
        }

        /// <summary>
        /// 卖价
        /// </summary>
        public decimal m_dbSell
        {
            get;
            set;
        }

        /// <summary>
        /// 新价
        /// </summary>
        public decimal m_dbNew
        {
            get;
            set;
        }

        /// <summary>
        /// 报价日期
        /// </summary>
        public string m_szDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 成交量
        /// </summary>
        public decimal m_dbVolume
        {
            get;
            set;
        }

        /// <summary>
        /// type 0实时行情 1分钟K线 2日K线
        /// </summary>
        public int m_iType
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// 复制tick行情
        /// </summary>
        /// <returns></returns>
        public TickQuote Copy()
        {
            // Every property is a value type or a string, so copying them one by one gives a tick
            // that later changes to this one cannot reach.
            TickQuote quote = new TickQuote();
            quote.id = this.id;
            quote.m_dbBuy = this.m_dbBuy;
            quote.m_dbSell = this.m_dbSell;
            quote.m_dbNew = this.m_dbNew;
            // The copy shares the same string reference; strings are immutable, so this still
            // cannot change the original's time.
            quote.m_szDateTime = this.m_szDateTime;
            quote.m_dbVolume = this.m_dbVolume;
            quote.m_iType = this.m_iType;
            return quote;
        }
    }
}
