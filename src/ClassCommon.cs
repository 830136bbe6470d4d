/*
 * Holds the client-side data model for contracts, trader parameters, funds and market status.
 * ContractInfo carries a contract's static settings, its five trader parameter objects and its
 * live quote and depth, and turns them into display strings that fall back to
 * GlobalInfo.g_szPriceBlankFlag when a value is missing or not positive. Most types pair a
 * field-by-field Equals overload with a Copy that builds a fresh instance. ContractArrayList
 * stores ContractInfo objects in an ArrayList guarded by its SyncRoot lock and hands out copies,
 * so readers get snapshots rather than the stored objects. TraderFundInfo derives balance, a risk
 * ratio and a withdrawable amount from its stored margin and profit fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MemberRiskClient
{
     #region 行情相关类

    /// <summary>
    /// Mutable record of one contract whose fields are public and written directly by callers.
    /// m_lId is the key ContractArrayList uses to find, replace and remove entries, so it has to be
    /// set before the object is added.
    /// </summary>
    public class ContractInfo
    {
        /// <summary>
        /// Starts at -1; ContractArrayList matches entries on this value alone, so two contracts
        /// left at -1 are treated as the same entry.
        /// </summary>
        public long m_lId = -1;
        public string m_szSymbol = string.Empty;
        public string m_szName = string.Empty;

        /// <summary>
        /// Number of price decimals; PrcieFormat turns it into an "f" format string and the factor
        /// methods raise 10 or 0.1 to this power.
        /// </summary>
        public int m_iScale = 0;
        
        /// <summary>
        /// Minimum quantity step; FormatQty and QtyDecimalPlaces count its significant decimals to
        /// decide how many decimals quantities show.
        /// </summary>
        public decimal m_dbStepUnit = 0;
        
        public int m_iAgreeUnit = 1;

        public int m_iShowOrder = 0;
        
        public int m_iTradeStatus = -1;

        public string m_szQTunit = string.Empty;        //报价单位(block_52)
        public int m_iPriceFileNumber = 1;//是档位 block_123

        //前收盘价-收盘价 08:29
        public decimal m_dbYesClosePrice = 0;
        //前结算价 08:29
        public decimal m_dbYesReckonPrice = 0;
        //开盘价 20:30
        public decimal m_dbTodayOpenPrice = 0;

        /// <summary>
        /// Each parameter object is created up front so Equals and Copy can call into them without
        /// null checks; assigning null to any of them makes those calls throw.
        /// </summary>
        public CParameterQty m_cCParameterQty = new CParameterQty();
        public CParameterMargin m_cCParameterMargin = new CParameterMargin();
        public CParameterCharge m_cCParameterCharge = new CParameterCharge();
        public CParameterDeferred m_cCParameterDeferred = new CParameterDeferred();
        public CParameterRights m_cCParameterRights = new CParameterRights();


        #region  行情相关字段

        /// <summary>
        /// The QuoteInfo setter never stores null here, but the formatting methods below read this
        /// field directly and still test it for null.
        /// </summary>
        private Quote m_oQuoteInfo = new Quote();
        public Quote QuoteInfo
        {
            // Recreates an empty Quote if the field has become null, so readers of the property
            // never receive null.
            get
            {
                if (m_oQuoteInfo == null)
                {
                    m_oQuoteInfo = new Quote();
                }
                return m_oQuoteInfo;
            }

            set
            {
                // A null assignment is ignored and the previous quote stays in place instead of
                // being cleared.
                if (value != null)
                {
                    m_oQuoteInfo = value;
                }
            }
        }

        /// <summary>
        /// Depth data: s holds the sell levels and b the buy levels, with index 0 as the first
        /// level, as the depth methods below read them.
        /// </summary>
        private QuotePV m_oQuotePVInfo = new QuotePV();
        /// <summary>
        /// Same pattern as QuoteInfo: the getter replaces a null field and the setter ignores null.
        /// </summary>
        public QuotePV QuotePVInfo
        {
            get
            {
                if (m_oQuotePVInfo == null)
                {
                    m_oQuotePVInfo = new QuotePV();
                }
                return m_oQuotePVInfo;
            }

            set
            {
                if (value != null)
                {
                    m_oQuotePVInfo = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// 是否相同对象
        /// </summary>
        public bool Equals(ContractInfo obj)
        {
            // Overloads rather than overrides Equals, so ArrayList searches and other
            // object.Equals calls still compare references. Compares the scalar fields and the
            // five parameter objects through their own Equals; QuoteInfo, QuotePVInfo and the tick
            // list are not compared, so two contracts that differ only in live quotes count as
            // equal. obj and the string fields must be non-null, since their Equals calls
            // dereference them.
            bool isSameObj = false;

            if (m_lId.Equals(obj.m_lId)
                && m_szSymbol.Equals(obj.m_szSymbol)
                && m_szName.Equals(obj.m_szName)
                && m_iScale.Equals(obj.m_iScale)
                && m_iAgreeUnit.Equals(obj.m_iAgreeUnit)
                && m_dbStepUnit.Equals(obj.m_dbStepUnit)
                && m_iTradeStatus.Equals(obj.m_iTradeStatus)
                && m_iShowOrder.Equals(obj.m_iShowOrder)
                && m_szQTunit.Equals(obj.m_szQTunit)
                && m_iPriceFileNumber.Equals(obj.m_iPriceFileNumber)

                && m_dbYesClosePrice.Equals(obj.m_dbYesClosePrice)
                 && m_dbYesReckonPrice.Equals(obj.m_dbYesReckonPrice)
                  && m_dbTodayOpenPrice.Equals(obj.m_dbTodayOpenPrice)


                && m_cCParameterQty.Equals(obj.m_cCParameterQty)
                && m_cCParameterMargin.Equals(obj.m_cCParameterMargin)
                && m_cCParameterCharge.Equals(obj.m_cCParameterCharge)
                && m_cCParameterDeferred.Equals(obj.m_cCParameterDeferred)
                && m_cCParameterRights.Equals(obj.m_cCParameterRights))
            {
                isSameObj = true;
            }

            return isSameObj;
        }

        /// <summary>
        /// 复制对象
        /// </summary>
        public ContractInfo Copy()
        {
            // Value and string fields are assigned directly, while the parameter objects and both
            // quote objects are duplicated through their Copy methods. TickPriceList is not
            // carried over, so the copy starts with the empty list from its initializer. A field
            // added to the class has to be added here and in Equals.
            ContractInfo ret = new ContractInfo();

            ret.m_lId = m_lId;
            ret.m_szSymbol = m_szSymbol;
            ret.m_szName = m_szName;
            ret.m_iScale = m_iScale;
            ret.m_iAgreeUnit = m_iAgreeUnit;
            ret.m_dbStepUnit = m_dbStepUnit;
            ret.m_iTradeStatus = m_iTradeStatus;
            ret.m_iShowOrder = m_iShowOrder;
            ret.m_szQTunit = m_szQTunit;
            ret.m_iPriceFileNumber = m_iPriceFileNumber;

            ret.m_dbYesClosePrice = m_dbYesClosePrice;
            ret.m_dbYesReckonPrice = m_dbYesReckonPrice;
            ret.m_dbTodayOpenPrice = m_dbTodayOpenPrice;

            // Parameter objects are copied, not shared, so changing the copy's parameters leaves
            // this contract unchanged.
            ret.m_cCParameterQty = m_cCParameterQty.Copy();
            ret.m_cCParameterMargin = m_cCParameterMargin.Copy();
            ret.m_cCParameterCharge = m_cCParameterCharge.Copy();
            ret.m_cCParameterDeferred = m_cCParameterDeferred.Copy();
            ret.m_cCParameterRights = m_cCParameterRights.Copy();

            // Reads through the getters, which turn a null field into an empty object before Copy
            // is called on it.
            ret.QuoteInfo = QuoteInfo.Copy();
            ret.QuotePVInfo = QuotePVInfo.Copy();

            return ret;
        }

        #region 股票合约行情相关方法
        //查询股票合约卖一价
        public string GetCurSellPrice_sz()
        {
            // Each display method here starts from the blank marker and replaces it only when a
            // positive value is found, so zero and negative prices display the same as missing
            // data.
            string ret = GlobalInfo.g_szPriceBlankFlag;
            decimal dbPrice = 0;
            // The first sell level is s[0]; a null or empty list leaves dbPrice at 0 and so yields
            // the blank marker.
            if (m_oQuotePVInfo != null && m_oQuotePVInfo.s != null && m_oQuotePVInfo.s.Count > 0)
            {
                dbPrice = m_oQuotePVInfo.s[0].p;
            }

            if (dbPrice > 0)
            {
                ret = dbPrice.ToString(PrcieFormat);
            }

            return ret;
        }

        /// <summary>
        /// 查询股票合约买一价 2015年5月11日
        /// </summary>
        /// <returns></returns>
        public string GetCurBuyPrice_sz()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            decimal dbPrice = 0;
            // Mirror of the sell-one lookup using b[0], the first buy level.
            if (m_oQuotePVInfo != null && m_oQuotePVInfo.b != null && m_oQuotePVInfo.b.Count > 0)
            {
                dbPrice = m_oQuotePVInfo.b[0].p;
            }

            if (dbPrice > 0)
            {
                ret = dbPrice.ToString(PrcieFormat);
            }

            return ret;
        }

        //查询股票合约最高价
        public string GetCurHighPrice_sz()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            // High and low come straight from the quote; a zero value, as in a freshly created
            // Quote, shows the blank marker.
            if (m_oQuoteInfo != null && m_oQuoteInfo.h > 0)
            {
                ret = m_oQuoteInfo.h.ToString(PrcieFormat);
            }

            return ret;
        }

        //查询股票合约最低价
        public string GetCurLowPrice_sz()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_oQuoteInfo != null && m_oQuoteInfo.l > 0)
            {
                ret = m_oQuoteInfo.l.ToString(PrcieFormat);
            }

            return ret;
        }

        //查询股票合约最新价
        public string GetCurLastPrice_sz()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_oQuoteInfo != null && m_oQuoteInfo.n > 0)
            {
                ret = m_oQuoteInfo.n.ToString(PrcieFormat);
            }

            return ret;
        }

        /// <summary>
        /// 当日开盘价 2015年5月11日
        /// </summary>
        /// <returns></returns>
        public string GetOpenPrice_sz()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            // The opening price comes from the contract's own field, not from the quote object, so
            // it changes only when m_dbTodayOpenPrice is reassigned.
            if (m_dbTodayOpenPrice > 0)
            {
                ret = m_dbTodayOpenPrice.ToString(PrcieFormat);
            }
            return ret;
        }

        /// <summary>
        /// 查询股票合约昨收盘价 2015年5月11日
        /// </summary>
        /// <returns></returns>
        public string GetZuoShouPrice_sz()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_dbYesClosePrice > 0)
            {
                ret = m_dbYesClosePrice.ToString(PrcieFormat);
            }
            return ret;
        }

        /// <summary>
        /// 查询股票合约昨结算价 2015年5月11日
        /// </summary>
        /// <returns></returns>
        public string GetZuoJiePrice_sz()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_dbYesReckonPrice > 0)
            {
                ret = m_dbYesReckonPrice.ToString(PrcieFormat);
            }
            return ret;
        }

        /// <summary>
        /// 得到涨幅
        /// </summary>
        /// <returns></returns>
        public string GetChangePercent()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            // Needs both a positive last price n and a positive previous settlement price; the
            // latter is also the divisor, so this test rules out division by zero.
            if (m_oQuoteInfo != null && m_oQuoteInfo.n > 0 && m_dbYesReckonPrice > 0)
            {
                // Change is measured against the previous settlement price, not the previous
                // close. Example: n 105 against settlement 100 gives (105-100)/100*100 = 5, shown
                // as "5.00"; n 95 gives "-5.00".
                decimal dbTmp = m_oQuoteInfo.n - m_dbYesReckonPrice;
                dbTmp = dbTmp / m_dbYesReckonPrice;
                dbTmp = dbTmp * 100;
                // Always two decimals, regardless of m_iScale, because the result is a percentage.
                ret = dbTmp.ToString("f2");
            }

            return ret;
        }

        /// <summary>
        /// 得到金额
        /// </summary>
        /// <returns></returns>
        public string GetChangeValue()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_oQuoteInfo != null && m_oQuoteInfo.n > 0 && m_dbYesReckonPrice > 0)
            {
                // Raw difference from the previous settlement price, so it can be negative: n 98.5
                // against 100 with scale 2 gives "-1.50". Unlike FormatPrice, the sign is kept.
                decimal dbTmp = m_oQuoteInfo.n - m_dbYesReckonPrice;
                ret = dbTmp.ToString(PrcieFormat);
            }
            return ret;
        }

        /// <summary>
        /// 得到振幅
        /// </summary>
        /// <returns></returns>
        public string GetAmplitude()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            // Requires positive high, low and previous close; the previous close is the divisor.
            if (m_oQuoteInfo != null && m_oQuoteInfo.h > 0 && m_oQuoteInfo.l > 0 && m_dbYesClosePrice > 0)
            {
                // Range is divided by the previous close, not the settlement price: high 110, low
                // 100 and close 100 give 10/100*100, shown as "10.00".
                decimal dbTmp = m_oQuoteInfo.h - m_oQuoteInfo.l;
                dbTmp = dbTmp / m_dbYesClosePrice;
                dbTmp = dbTmp * 100;
                ret = dbTmp.ToString("f2");
            }
            return ret;
        }

        //查询股票合约现量
        public string GetCurVolume()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_oQuoteInfo != null && m_oQuoteInfo.cv > 0)
            {
                // Volumes use the quantity decimals derived from m_dbStepUnit, not the price
                // scale.
                ret = FormatQty(m_oQuoteInfo.cv);
            }

            return ret;
        }

        //查询股票合约持仓量
        public string GetHoldVolume()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_oQuoteInfo != null && m_oQuoteInfo.hv > 0)
            {
                ret = FormatQty(m_oQuoteInfo.hv);
            }

            return ret;
        }

        //查询股票合约总量
        public string GetVolume()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_oQuoteInfo != null && m_oQuoteInfo.v > 0)
            {
                ret = FormatQty(m_oQuoteInfo.v);
            }

            return ret;
        }

        //查询股票合约成交额
        public string GetTurnover()
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            if (m_oQuoteInfo != null && m_oQuoteInfo.tr > 0)
            {
                // Turnover also goes through FormatQty, so its decimals follow m_dbStepUnit rather
                // than m_iScale.
                ret = FormatQty(m_oQuoteInfo.tr);
            }

            return ret;
        }

        //查询股票合约卖几的数据
        public string GetCurSellBuyBuyFile_Price(int filenumber)
        {
            string ret = GlobalInfo.g_szPriceBlankFlag;
            //取当前文件指定档数数据

            if (m_oQuotePVInfo != null)
            {
                // The sign of filenumber picks the side and its magnitude picks the 1-based level:
                // 2 reads s[1], the second sell level; -1 reads b[0], the first buy level; 0
                // returns the blank marker.
                int iFileNumber = Math.Abs(filenumber);
                if (iFileNumber>0)
                {
                    //取卖档数据
                    if (filenumber > 0 && m_oQuotePVInfo.s.Count >= iFileNumber)
                    {
                        decimal dbPrice = m_oQuotePVInfo.s[iFileNumber - 1].p;
                        if (dbPrice > 0)
                        {
                            ret = dbPrice.ToString(PrcieFormat);
                        }
                    }
                    else if (filenumber < 0 && m_oQuotePVInfo.b.Count >= iFileNumber)//取买档数据
                    {
                        decimal dbPrice = m_oQuotePVInfo.b[iFileNumber - 1].p;
                        if (dbPrice > 0)
                        {
                            ret = dbPrice.ToString(PrcieFormat);
                        }

                    }
                }
            }


            return ret;
        }

        //查询股票合约卖几的数量
        public string GetCurSellBuyBuyFile_Qty(int filenumber)
        {

            string ret = GlobalInfo.g_szPriceBlankFlag;
            //取当前文件指定档数数据

            if (m_oQuotePVInfo != null)
            {
                // Same level selection as the price variant, but returns the quantity q formatted
                // with FormatQty.
                int iFileNumber = Math.Abs(filenumber);
                if (iFileNumber > 0)
                {
                    //取卖档数据
                    if (filenumber > 0 && m_oQuotePVInfo.s.Count >= iFileNumber)
                    {
                        decimal dbQty = m_oQuotePVInfo.s[iFileNumber - 1].q;
                        if (dbQty > 0)
                        {
                            ret = FormatQty(dbQty);
                        }
                    }
                    else if (filenumber < 0 && m_oQuotePVInfo.b.Count >= iFileNumber)//取买档数据
                    {
                        decimal dbQty = m_oQuotePVInfo.b[iFileNumber - 1].q;
                        if (dbQty > 0)
                        {
                            ret = FormatQty(dbQty);
                        }

                    }
                }
            }

            return ret;


        }


        /// <summary>
        /// 分时堆积盘面数据
        /// </summary>
        private TickQuoteArrayList m_PriceList_tick = new TickQuoteArrayList();
        /// <summary>
        /// Unlike QuoteInfo, the setter accepts null; the getter then recreates an empty list on
        /// the next read, so assigning null acts as a reset.
        /// </summary>
        public TickQuoteArrayList TickPriceList
        {
            get
            {
                if (m_PriceList_tick == null)
                {
                    m_PriceList_tick = new TickQuoteArrayList();
                }
                return m_PriceList_tick;
            }
            set { m_PriceList_tick = value; }
        }
        #endregion 

        #region 基础功能方法
        /// <summary>
        /// 减涨跌停板价格
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        public decimal SubLimitPrice(decimal price)
        {
            // Only clamps a negative price to 0 and returns any other price unchanged; no limit
            // offset is applied here.
            if (price >= 0)
            {
                return price;
            }
            return 0;
        }

        /// <summary>
        /// 加涨跌停板价格
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        public decimal AddLimitPrice(decimal price)
        {
            // Same behavior as SubLimitPrice: negative input becomes 0 and everything else passes
            // through.
            if (price >= 0)
            {
                return price;
            }
            return 0;
        }

        /// <summary>
        /// Builds the numeric format for prices from m_iScale, e.g. scale 2 gives "f2" so 12.5
        /// prints as "12.50"; scale 0 gives "f0", which rounds to a whole number.
        /// </summary>
        private string PrcieFormat
        {
            get
            {
                return string.Format("f{0}", m_iScale);
            }
        }

        /// <summary>
        /// 按小数位数量获取一个最小的数值单位
        /// </summary>
        /// <returns></returns>
        public decimal GetFactor_Narrow()
        {
            // Smallest price unit for the scale, computed in double and converted to decimal:
            // scale 2 gives 0.01 and scale 0 gives 1.
            return Convert.ToDecimal(Math.Pow(0.1, m_iScale));
        }

        /// <summary>
        /// 按小数位数量获取一个放大的数值单位
        /// </summary>
        /// <returns></returns>
        public int GetFactor_Amplificate()
        {
            // Multiplier that turns a price into a whole count of smallest units: scale 2 gives
            // 100. A scale of 10 or more exceeds the int range, and Convert.ToInt32 then throws
            // OverflowException.
            return Convert.ToInt32(Math.Pow(10, m_iScale));
        }

        /// <summary>
        /// 格式化指定数值的价格单位符
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        public string FormatPrice(decimal price)
        {

            string retStr = GlobalInfo.g_szPriceBlankFlag;
            // Zero and negative prices print as the blank marker, so this method never shows a
            // negative value.
            if (price > 0)
            {
                retStr = price.ToString(PrcieFormat);
            }
            return retStr;

        }

        /// <summary>
        /// 格式化指定数值的数量单位符
        /// </summary>
        /// <param name="qty"></param>
        /// <returns></returns>
        public string FormatQty(decimal qty)
        {
            int iScale = 0;
            //得到可以手数后面的小数
            string szTemp = m_dbStepUnit.ToString();
            szTemp = szTemp.TrimEnd('0');
            if (szTemp.Contains("."))
            {
                iScale = szTemp.IndexOf('.');
                iScale = szTemp.Length - iScale - 1;
            }
            // Rounds qty to that many decimals, e.g. step 0.01 and qty 3.456 give "3.46".
            return qty.ToString(string.Format("f{0}",iScale));

        }
        /// <summary>
        /// 得到交易数量小数点
        /// </summary>
        /// <returns></returns>
        public int QtyDecimalPlaces()
        {
            // Same decimal count as FormatQty, returned as a number instead of being applied to a
            // value.
            int iScale = 0;
            //得到可以手数后面的小数
            string szTemp = m_dbStepUnit.ToString();
            szTemp = szTemp.TrimEnd('0');
            if (szTemp.Contains("."))
            {
                iScale = szTemp.IndexOf('.');
                iScale = szTemp.Length - iScale - 1;
            }
            return iScale;
        }

        /// <summary>
        /// 得到唯一标识
        /// </summary>
        /// <returns></returns>
        public string GetIdentity()
        {
            // The id as text; an unset contract yields "-1".
            return string.Format("{0}", m_lId);
        }

        #endregion

    }

    /// <summary>
    /// ArrayList of ContractInfo whose *Lock methods hold SyncRoot for each whole scan or update.
    /// Inherited members such as Add, the indexer and Count stay public and do not lock, so the
    /// *Lock methods are serialized only against each other. Elements are expected to be
    /// ContractInfo: the scans cast with as and then read m_lId, which throws on a null or
    /// differently typed element.
    /// </summary>
    public class ContractArrayList : ArrayList
    {

        public bool ContainLock(long id)
        {
            bool bContain = false;
            lock (SyncRoot)
            {
                for (int i = 0; i < Count; i++)
                {
                    ContractInfo ofo = this[i] as ContractInfo;
                    // Matching is by id alone; no other field of the stored contract is compared.
                    if (ofo.m_lId == id)
                    {
                        bContain = true;
                        break;
                    }
                }
            }
            return bContain;
        }

        /// <summary>
        /// Scans without locking, for use inside AddLock, which already holds SyncRoot; called
        /// without the lock it gives no protection against concurrent changes.
        /// </summary>
        private bool ContainNoLock(long id)
        {
            bool bContain = false;
            for (int i = 0; i < Count; i++)
            {
                ContractInfo ofo = this[i] as ContractInfo;
                if (ofo.m_lId == id)
                {
                    bContain = true;
                    break;
                }
            }
            return bContain;
        }



        /// <summary>
        /// Returns a Copy of the first entry with that id, or null if none matches, so callers can
        /// change the result without touching the stored object.
        /// </summary>
        public ContractInfo GetLock(long id)
        {
            ContractInfo retOfo = null;
            lock (SyncRoot)
            {
                for (int i = 0; i < Count; i++)
                {
                    ContractInfo ofo = this[i] as ContractInfo;
                    if (ofo.m_lId == id)
                    {
                        retOfo = ofo.Copy();
                        break;
                    }
                }
            }
            return retOfo;
        }

        /// <summary>
        /// Removes only the first entry with the id; the loop stops right after RemoveAt, so the
        /// index shift it causes does not matter.
        /// </summary>
        public void RemoveLock(long id)
        {
            lock (SyncRoot)
            {
                for (int i = 0; i < Count; i++)
                {
                    ContractInfo ofo = this[i] as ContractInfo;
                    if (ofo.m_lId == id)
                    {
                        RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds or replaces by id under one lock, so another *Lock call cannot slip between the
        /// existence check and the write. A new id stores obj itself, while an existing id is
        /// overwritten with obj.Copy(). In the first case later changes to obj show up in the list;
        /// in the second they do not.
        /// </summary>
        public void AddLock(ContractInfo obj)
        {
            lock (SyncRoot)
            {
                if (!ContainNoLock(obj.m_lId))
                {
                    Add(obj);
                }
                else
                {
                    for (int i = 0; i < Count; i++)
                    {
                        ContractInfo ofo = this[i] as ContractInfo;
                        if (ofo != null && ofo.m_lId == obj.m_lId)
                        {
                            this[i] = obj.Copy();
                            break;
                        }
                    }
                }
            }
        }

        public void ClearLock()
        {
            lock (SyncRoot)
            {
                Clear();
            }
        }

        /// <summary>
        /// Returns a new list of copies taken under the lock, so it can be enumerated without
        /// holding SyncRoot. Any exception is logged through Program.g_HSLog, and the list built so
        /// far is returned, possibly empty.
        /// </summary>
        public ContractArrayList CopyLock()
        {
            ContractArrayList tmpList = new ContractArrayList();
            try
            {
                ContractInfo[] infoArray;
                lock (SyncRoot)
                {
                    infoArray = new ContractInfo[Count];
                    // ArrayList.CopyTo into a ContractInfo[] throws InvalidCastException if an
                    // element has another type; that lands in the catch and leaves the result
                    // empty.
                    this.CopyTo(infoArray);

                    for (int i = 0; i < infoArray.Length; i++)
                    {
                        ContractInfo tObj = infoArray[i];
                        // Null entries are skipped, so the result can be shorter than Count.
                        if (tObj != null)
                        {
                            tmpList.Add(tObj.Copy());
                        }
                    }
                }
            }
            catch (Exception err)
            {

                Program.g_HSLog.Write(err);
            }

            return tmpList;
        }

    }

    #endregion 

    #region 交易员参数相关类
    /// <summary>
    /// 交易员可交易数量参数
    /// </summary>
    public class CParameterQty
    {
        //最小交易数量 16:10增加
        public decimal m_dbMinQty = 0;

        //最大交易数量 16:10增加
        public decimal m_dbMaxQty = 0;

        //产品买方向最大开仓数量
        public decimal m_dbBuyMaxQty = 0;

        //产品卖方向最大开仓数量
        public decimal m_dbSellMaxQty = 0;

        //产品净开仓最大合计数量
        public decimal m_dbNetMaxQty = 0;

        /// <summary>
        /// 是否相同对象
        /// </summary>
        public bool Equals(CParameterQty obj)
        {
            // Compares all five quantity limits with decimal equality, which ignores trailing
            // zeros, so 1.0 equals 1.00; obj must be non-null.
            bool isSameObj = false;

            if (
                m_dbMinQty.Equals(obj.m_dbMinQty) &&
                m_dbMaxQty.Equals(obj.m_dbMaxQty) &&
                m_dbBuyMaxQty.Equals(obj.m_dbBuyMaxQty) &&
                m_dbSellMaxQty.Equals(obj.m_dbSellMaxQty) &&
                m_dbNetMaxQty.Equals(obj.m_dbNetMaxQty)
                )
            {
                isSameObj = true;
            }

            return isSameObj;
        }
        /// <summary>
        /// 复制对象
        /// </summary>
        public CParameterQty Copy()
        {
            // Field-by-field copy; every field is a decimal, so the copy shares nothing with the
            // source.
            CParameterQty objRet = new CParameterQty();

            objRet.m_dbMinQty = m_dbMinQty;
            objRet.m_dbMaxQty = m_dbMaxQty;
            objRet.m_dbBuyMaxQty = m_dbBuyMaxQty;
            objRet.m_dbSellMaxQty = m_dbSellMaxQty;
            objRet.m_dbNetMaxQty = m_dbNetMaxQty;

            return objRet;
        }


    }
    /// <summary>
    /// 交易员保证金参数(注意:交易员保证金参数需要与产品参数合并 才是交易员的保证金参数)
    /// </summary>
    public class CParameterMargin
    {
        //保证金计算方式(1,总金额x保证金百分比,2,数量x保证金值,3按杠杆比例buy_price*qty/m_dbMargin_Userd+手续费) --暂时只有 1有效
        public int m_iMarginType = 1;

        //占用保证金(当保证金计算方式 为 1时，对应占合约值的比例,为2-3时，直接用于计算保证金)
        public decimal m_dbMargin_Userd = 0;

        //冻结保证金(当保证金计算方式 为 1时，对应占合约值的比例,为2-3时，直接用于计算保证金)
        public decimal m_dbMargin_Freezed = 0;


        /// <summary>
        /// 自动止损参数 起始添加于2011-10-14
        /// 自动止损参数 界面上暂时保留并只读
        /// </summary>

        //自动平仓止损期限 自动止损起始日期 参数填入格式待定 起始时间暂定为添加日期
        //比如该参数有效的起始日期为添加日期+1开始
        public decimal m_dbMargin_Hold_1 = 0;
        //自动平仓止损的持续天期天数
        //设为0则该项参数无效 不进行自动平仓讲演
        public int m_iMargin_Hold_Days_1 = 0;

        /// <summary>
        /// Second pair in the same layout as m_dbMargin_Hold_1 and m_iMargin_Hold_Days_1; the third
        /// pair below follows it.
        /// </summary>
        public decimal m_dbMargin_Hold_2 = 0;
        public int m_iMargin_Hold_Days_2 = 0;

        public decimal m_dbMargin_Hold_3 = 0;
        public int m_iMargin_Hold_Days_3 = 0;

        /// <summary>
        /// 是否相同对象
        /// </summary>
        public bool Equals(CParameterMargin obj)
        {
            // Compares all nine fields, including the three hold pairs; obj must be non-null.
            bool isSameObj = false;

            if (m_iMarginType.Equals(obj.m_iMarginType) &&
                m_dbMargin_Userd.Equals(obj.m_dbMargin_Userd) &&
                m_dbMargin_Freezed.Equals(obj.m_dbMargin_Freezed) &&
                 m_dbMargin_Hold_1.Equals(obj.m_dbMargin_Hold_1) &&
                m_iMargin_Hold_Days_1.Equals(obj.m_iMargin_Hold_Days_1) &&
                m_dbMargin_Hold_2.Equals(obj.m_dbMargin_Hold_2) &&
                m_iMargin_Hold_Days_2.Equals(obj.m_iMargin_Hold_Days_2) &&
                m_dbMargin_Hold_3.Equals(obj.m_dbMargin_Hold_3) &&
                m_iMargin_Hold_Days_3.Equals(obj.m_iMargin_Hold_Days_3))
            {
                isSameObj = true;
            }

            return isSameObj;
        }
        /// <summary>
        /// 复制对象
        /// </summary>
        public CParameterMargin Copy()
        {
            // Copies every field that Equals compares, and all of them are value types, so a copy
            // always compares equal to its source.
            CParameterMargin objRet = new CParameterMargin();

            objRet.m_iMarginType = m_iMarginType;
            objRet.m_dbMargin_Userd = m_dbMargin_Userd;
            objRet.m_dbMargin_Freezed = m_dbMargin_Freezed;
            objRet.m_dbMargin_Hold_1 = m_dbMargin_Hold_1;
            objRet.m_iMargin_Hold_Days_1 = m_iMargin_Hold_Days_1;
            objRet.m_dbMargin_Hold_2 = m_dbMargin_Hold_2;
            objRet.m_iMargin_Hold_Days_2 = m_iMargin_Hold_Days_2;
            objRet.m_dbMargin_Hold_3 = m_dbMargin_Hold_3;
            objRet.m_iMargin_Hold_Days_3 = m_iMargin_Hold_Days_3;

            return objRet;
        }

    }
    /// <summary>
    /// 交易员手续费参数
    /// </summary>
    public class CParameterCharge
    {
        //手续费计算方法类型,(1.总价x手续费百分比2.总共数量x每手手续费3.固定)
        public int m_iChargeType = 1;
        //开仓手续费(当手续费计算方式为1-2时,对应为比例或金额)
        public decimal m_dbCharge_Open = 0;
        //平仓手续费(当手续费计算方式为1-2时,对应为比例或金额)
        public decimal m_dbCharge_Close = 0;

        /// <summary>
        /// 是否相同对象
        /// </summary>
        public bool Equals(CParameterCharge obj)
        {
            // Compares the charge type and both charge values; obj must be non-null.
            bool isSameObj = false;

            if (m_iChargeType.Equals(obj.m_iChargeType) &&
                m_dbCharge_Open.Equals(obj.m_dbCharge_Open) &&
                m_dbCharge_Close.Equals(obj.m_dbCharge_Close))
            {
                isSameObj = true;
            }

            return isSameObj;
        }
        /// <summary>
        /// 复制对象
        /// </summary>
        public CParameterCharge Copy()
        {
            // All three fields are value types, so the copy is fully independent of the source.
            CParameterCharge objRet = new CParameterCharge();

            objRet.m_iChargeType = m_iChargeType;
            objRet.m_dbCharge_Open = m_dbCharge_Open;
            objRet.m_dbCharge_Close = m_dbCharge_Close;

            return objRet;
        }
    }
    /// <summary>
    /// 交易员递延费参数
    /// </summary>
    public class CParameterDeferred
    {
        //隔夜利息计算类型(1-不按价格倍数,2-按照价格倍数)
        public int m_iDeferredType = 1;
        //买持仓隔夜利息值(当隔夜利息类型为不按价格倍数时，为万分比,当隔夜利息类型为按价格倍数时，为价格百分比)
        public decimal m_dbDeferred_buy = 0;
        //卖持仓隔夜利息值(同上)
        public decimal m_dbDeferred_sell = 0;

        /// <summary>
        /// 是否相同对象
        /// </summary>
        public bool Equals(CParameterDeferred obj)
        {
            // All three fields must match; obj must be non-null.
            bool isSameObj = false;

            if (m_iDeferredType.Equals(obj.m_iDeferredType) &&
                m_dbDeferred_buy.Equals(obj.m_dbDeferred_buy) &&
                m_dbDeferred_sell.Equals(obj.m_dbDeferred_sell))
            {
                isSameObj = true;
            }

            return isSameObj;
        }
        /// <summary>
        /// 复制对象
        /// </summary>
        public CParameterDeferred Copy()
        {
            CParameterDeferred objRet = new CParameterDeferred();

            objRet.m_iDeferredType = m_iDeferredType;
            objRet.m_dbDeferred_buy = m_dbDeferred_buy;
            objRet.m_dbDeferred_sell = m_dbDeferred_sell;

            return objRet;
        }
    }
    /// <summary>
    /// 交易员权限参数
    /// </summary>
    public class CParameterRights
    {
        //界面显示与。不显示(1显示,2-不显示,0禁止交易)
        public int m_iRights_Show = 0;

        //开多订货权限(0禁止买开仓,1允许买开仓)
        public int m_iOpen_Order_Buy = 0;
        //开空订货权限(0禁止卖开仓,1允许卖开仓)
        public int m_iOpen_Order_Sell = 0;
        //开仓撤单权限(0禁止开仓撤单,1允许开仓撤单)
        public int m_iOpen_Order_Cancle = 0;
        //平多订货权限(0禁止买平仓,1允许买平仓)
        public int m_iClose_Order_Buy = 0;
        //平空订货权限(0禁止卖平仓,1允许卖平仓)
        public int m_iClose_Order_Sell = 0;
        //平仓撤单权限(0禁止平单仓撤单,1允许平仓撤单)
        public int m_iClose_Order_Cancle = 0;

        /// <summary>
        /// 是否相同对象
        /// </summary>
        public bool Equals(CParameterRights obj)
        {
            // True only when all seven permission flags match; obj must be non-null.
            bool isSameObj = false;

            if ( m_iRights_Show.Equals(obj.m_iRights_Show) &&
                m_iOpen_Order_Buy.Equals(obj.m_iOpen_Order_Buy) &&
                m_iOpen_Order_Sell.Equals(obj.m_iOpen_Order_Sell) &&
                m_iOpen_Order_Cancle.Equals(obj.m_iOpen_Order_Cancle) &&
                m_iClose_Order_Buy.Equals(obj.m_iClose_Order_Buy) &&
                m_iClose_Order_Sell.Equals(obj.m_iClose_Order_Sell) &&
                m_iClose_Order_Cancle.Equals(obj.m_iClose_Order_Cancle))
            {
                isSameObj = true;
            }

            return isSameObj;
        }
        /// <summary>
        /// 复制对象
        /// </summary>
        public CParameterRights Copy()
        {
            // Copies the seven flags one by one; a flag added to the class has to be added both
            // here and in Equals.
            CParameterRights objRet = new CParameterRights();

            objRet.m_iRights_Show = m_iRights_Show;
            objRet.m_iOpen_Order_Buy = m_iOpen_Order_Buy;
            objRet.m_iOpen_Order_Sell = m_iOpen_Order_Sell;
            objRet.m_iOpen_Order_Cancle = m_iOpen_Order_Cancle;
            objRet.m_iClose_Order_Buy = m_iClose_Order_Buy;
            objRet.m_iClose_Order_Sell = m_iClose_Order_Sell;
            objRet.m_iClose_Order_Cancle = m_iClose_Order_Cancle;

            return objRet;
        }
    }
    #endregion

    #region 资金相关类
    /// <summary>
    /// 交易员资金详细类
    /// </summary>
    public class TraderFundInfo
    {
        //唯一ID
        public long m_lUid =-1;
        //交易员标志
        public long m_lFid =-1;

        //可用保证金
        public decimal m_dbFreeMargin = 0;  
        //使用保证金
        public decimal m_dbUsedMargin = 0;   
        //冻结保证金
        public decimal m_dbFreezeMargin = 0; 
        //合计手续费
        public decimal m_dbCharge = 0;   
        //冻结手续费
        public decimal m_dbFreezeCharge = 0; 
        //平仓盈亏
        public decimal m_dbClosePL = 0;  
        //持仓盈亏
        public decimal m_dbFloatPL = 0;
        //账户结余(可用保证金+使用保证金+冻结保证金)
        public decimal m_dbBalance = 0;

        //昨日可用保证金金额
        public decimal m_dbYestodayFreeMargin = 0;

        //入金总金额
        public decimal m_dbMoneyInTotal = 0;
        //出金总金额
        public decimal m_dbMoneyOutTotal = 0;

        //状态(1-可用，2-暂停)
        public int m_iStatus = 0;

        /// <summary>
        /// 账户结余 =可用资金 + 保证金 + 其它冻结项 + 浮动盈亏;
        /// </summary>
        public decimal CurBalance
        {
            // Computed on each read from four fields and independent of the stored m_dbBalance.
            // Example: free 1000, used 200, frozen 50 and float -100 give 1150.
            get
            {
                return m_dbFreeMargin + m_dbUsedMargin + m_dbFreezeMargin + m_dbFloatPL;
            }
        }
        /// <summary>
        /// 账户风险
        /// </summary>
        public string Risk
        {
            get
            {
                // Default label, returned when no margin is in use or when the ratio is 10 or
                // more.
                string szRisk = "安全";
                if (m_dbUsedMargin > 0)
                {
                    // Ratio of current balance to used margin. With the numbers above, 1150/200 =
                    // 5.75, which is below 10 and prints with "p2" as 575.00%; the percent format
                    // multiplies by 100, and its symbol follows the current culture. A negative
                    // balance gives a negative ratio, which is also shown.
                    decimal dbRiskUnit = CurBalance / m_dbUsedMargin;
                    //低于1000 会触发风险
                    if (dbRiskUnit < 10)
                    {
                        szRisk = dbRiskUnit.ToString("p2");
                    }
                }

                return szRisk;
            }
        }
        /// <summary>
        /// 今日可出金金额
        /// </summary>
        public decimal TodayCanOutMoney
        {
            get
            {

                // The withdrawable amount is the smaller of yesterday's free margin and today's
                // free margin plus floating P/L, and 0 unless both are positive. Example:
                // yesterday 800, free 1000 and float -100 give min(800, 900) = 800; a float of
                // -1200 makes the second term -200 and the result 0.
                if (m_dbYestodayFreeMargin > 0 && m_dbFreeMargin + m_dbFloatPL > 0)
                {
                    return Math.Min(
                            m_dbYestodayFreeMargin,
                            m_dbFreeMargin + m_dbFloatPL
                        );
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// 可用资金 = 价平总盈亏-持仓合计保证金-止损保证金-冻结保证金-结算手续费-持仓合计手续费
        /// 这句话 是想 与 m_dbFreeMargin 区分开来   和CApiResFund中的FreeMargin一样。
        /// </summary>
        public decimal FreeMargin
        {
            // The same sum that TodayCanOutMoney tests, exposed separately from the raw
            // m_dbFreeMargin field.
            get { return m_dbFreeMargin + m_dbFloatPL; }
        }

        /// <summary>
        /// 是否相同对象
        /// </summary>
        public bool Equals(TraderFundInfo obj)
        {
            // Compares every stored field, the ids with == and the rest with Equals; obj must be
            // non-null.
            bool isSameObj = false;

            if (   m_lUid == obj.m_lUid
                && m_lFid == obj.m_lFid
                && m_dbFreeMargin.Equals(obj.m_dbFreeMargin)
                && m_dbUsedMargin.Equals(obj.m_dbUsedMargin)
                && m_dbFreezeMargin.Equals(obj.m_dbFreezeMargin)
                && m_dbCharge.Equals(obj.m_dbCharge)
                && m_dbClosePL.Equals(obj.m_dbClosePL)
                && m_dbFloatPL.Equals(obj.m_dbFloatPL)
                && m_dbBalance.Equals(obj.m_dbBalance)
                && m_dbYestodayFreeMargin.Equals(obj.m_dbYestodayFreeMargin)
                && m_dbMoneyInTotal.Equals(obj.m_dbMoneyInTotal)
                && m_dbMoneyOutTotal.Equals(obj.m_dbMoneyOutTotal)
                && m_dbFreezeCharge.Equals(obj.m_dbFreezeCharge)
                && m_iStatus.Equals(obj.m_iStatus))
            {
                isSameObj = true;
            }

            return isSameObj;
        }

        /// <summary>
        /// 复制对象
        /// </summary>
        public TraderFundInfo Copy()
        {
            // Field-by-field copy of all stored values; the computed properties need no copying
            // because they are derived from these fields.
            TraderFundInfo obj = new TraderFundInfo();

            obj.m_lUid = m_lUid;
            obj.m_lFid = m_lFid;
            obj.m_dbFreeMargin = m_dbFreeMargin;
            obj.m_dbUsedMargin = m_dbUsedMargin;
            obj.m_dbFreezeMargin = m_dbFreezeMargin;
            obj.m_dbCharge = m_dbCharge;
            obj.m_dbClosePL = m_dbClosePL;
            obj.m_dbFloatPL = m_dbFloatPL;
            obj.m_dbBalance = m_dbBalance;
            obj.m_dbYestodayFreeMargin = m_dbYestodayFreeMargin;
            obj.m_dbMoneyInTotal = m_dbMoneyInTotal;
            obj.m_dbMoneyOutTotal = m_dbMoneyOutTotal;
            obj.m_dbFreezeCharge = m_dbFreezeCharge;
            obj.m_iStatus = m_iStatus;
            return obj;
        }
    }

    #endregion

    #region 其它相关类

    /// <summary>
    /// Market status plus trade date; m_iStatus starts at -1, which lies outside the 0 to 2 range
    /// described beside the field.
    /// </summary>
    public class MarketStatusInfo
    {
        //行情服务器状态(0-未开市;1-开市;2-收市)
        public int m_iStatus = -1;

        //交易日
        public string m_szTradeDate = "";


        /// <summary>
        /// 是否相同对象
        /// </summary>
        public bool Equals(MarketStatusInfo obj)
        {
            bool isSameObj = false;

            // String == compares text, so two separately built date strings with the same
            // characters count as equal; obj must be non-null.
            if (m_iStatus == obj.m_iStatus
               && m_szTradeDate == obj.m_szTradeDate)
            {
                isSameObj = true;
            }

            return isSameObj;
        }

        /// <summary>
        /// 复制对象
        /// </summary>
        public MarketStatusInfo Copy()
        {
            MarketStatusInfo obj = new MarketStatusInfo();

            obj.m_iStatus = m_iStatus;
            obj.m_szTradeDate = m_szTradeDate;

            return obj;
        }
    }





    /// <summary>
    /// 分页帮助类
    /// </summary>
    public class MyPage
    {
        /// <summary>
        /// 表示当前第几页
        /// </summary>
        public int page;
        /// <summary>
        /// 表示一共有多少记录条数
        /// </summary>
        public int tlcount;
        /// <summary>
        /// 表示每页几条记录
        /// </summary>
        public int pecount = int.MaxValue;
    }


    /// <summary>
    /// 挂单提交需要用到的数据包括 平仓使用
    /// </summary>
    public class OrderSubmitInfo
    {
        //合约唯一标识
        public long m_lContractId = -1;
        //编辑方式(买入,卖出,平多,平空,修改,撤单)
        public enEditOrderType m_enEditOrderType;

        /// <summary>
        /// 买还是卖(2-买，3-卖)
        /// </summary>
        public int m_iBuyOrSellType = 2;

        /// <summary>
        /// 挂单价格
        /// </summary>
        public decimal m_dbSumitPrice = 0;
        /// <summary>
        /// 挂单数量
        /// </summary>
        public decimal m_dbSumitQty = 0;
        /// <summary>
        /// 平仓订单编号
        /// </summary>
        public string m_strHoldOrderNumber = string.Empty;
    }

    #endregion
}
