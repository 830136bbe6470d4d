using System.Collections.Generic;

namespace MemberRiskClient
{
    /// <summary>
    /// 行情
    /// </summary>
    public class Quote
    {
        /// <summary>
        /// 合约编号
        /// </summary>
        public long id
        {
            get;
            set;
        }

        /// <summary>
        /// H
        /// </summary>
        public decimal h
        {
            get;
            set;
        }

        /// <summary>
        /// L
        /// </summary>
        public decimal l
        {
            get;
            set;
        }

        /// <summary>
        /// N 指数
        /// </summary>
        public decimal n
        {
            get;
            set;
        }

        /// <summary>
        /// C 成交量
        /// </summary>
        public decimal v
        {
            get;
            set;
        }

        /// <summary>
        /// C 现成交量
        /// </summary>
        public decimal cv
        {
            get;
            set;
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        public decimal tr
        {
            get;
            set;
        }

        /// <summary>
        /// 持仓量>=cost
        /// </summary>
        public decimal hv
        {
            get;
            set;
        }

        /// <summary>
        /// 报价日期
        /// </summary>
        public string qt
        {
            get;
            set;
        }

        /// <summary>
        /// O
        /// </summary>
        public decimal o
        {
            get;
            set;
        }

        /// <summary>
        /// 昨收价
        /// </summary>
        public decimal ycp
        {
            get;
            set;
        }

        /// <summary>
        /// 昨结算价
        /// </summary>
        public decimal yrp
        {
            get;
            set;
        }

        /// <summary>
        /// type 0实时行情 1分钟K线 2日K线
        /// </summary>
        public int type
        {
            get;
            set;
        }

        /// <summary>
        /// 复制行情
        /// </summary>
        /// <returns></returns>
        public Quote Copy()
        {
            Quote quote = new Quote();
            quote.id = this.id;
            quote.h = this.h;
            quote.l = this.l;
            quote.n = this.n;
            quote.v = this.v;
            quote.cv = this.cv;
            quote.hv = this.hv;
            quote.tr = this.tr;
            quote.o = this.o;
            quote.ycp = this.ycp;
            quote.yrp = this.yrp;
            quote.type = this.type;
            quote.qt = this.qt;
            return quote;
        }
    }

    /// <summary>
    /// 买卖盘口
    /// </summary>
    public class PV
    {
        /// <summary>
        /// 价格
        /// </summary>
        public decimal p
        {
            get;
            set;
        }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal q
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 买卖盘口
    /// </summary>
    public class QuotePV
    {
        public QuotePV()
        {
            s = new List<PV>();
            b = new List<PV>();
        }

        /// <summary>
        /// 合约GTID
        /// </summary>
        public long ctid
        {
            get;
            set;
        }

        /// <summary>
        /// 0~4 卖盘
        /// </summary>
        public List<PV> s
        {
            get;
            set;
        }

        /// <summary>
        /// 0~4 买盘
        /// </summary>
        public List<PV> b
        {
            get;
            set;
        }

        /// <summary>
        /// 复制行情的买卖盘口
        /// </summary>
        /// <returns></returns>
        public QuotePV Copy()
        {
            QuotePV obj = new QuotePV();
            obj.ctid = ctid;
            obj.b = b == null ? null : b.ConvertAll(pv => new PV() { p = pv.p, q = pv.q });
            obj.s = s == null ? null : s.ConvertAll(pv => new PV() { p = pv.p, q = pv.q });
            return obj;
        }
    }

}
