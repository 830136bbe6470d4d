using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MemberRiskClient
{
    /// <summary>
    /// 报价处理类
    /// </summary>
    public class TransQuote
    {
        /// <summary>
        /// 报价内容
        /// </summary>
        private string m_szContent = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content">内容</param>
        public TransQuote(string content)
        {
            m_szContent = content;
        }

        /// <summary>
        /// 转换为实时合约对象
        /// </summary>
        /// <returns></returns>
        public List<Quote> TransToQuoteList()
        {
            List<Quote> arrayList = new List<Quote>();
            try
            {
                if (!string.IsNullOrEmpty(m_szContent))
                {
                    // A trailing ';' yields an empty record with fewer than 10 fields, which is
                    // skipped.
                    foreach (string szTemp in m_szContent.Split(';'))
                    {
                        string[] arrContext = szTemp.Split('|');
                        // Fields 0 to 9 are all read, so a record of fewer than 10 fields is
                        // skipped and the other records are still taken.
                        if (arrContext.Length >= 10)
                        {
                            Quote quote = new Quote();
                            // Convert uses the current culture, so decimal separators depend on
                            // the machine's culture settings.
                            quote.id = Convert.ToInt64(arrContext[0]);
                            quote.h = Convert.ToDecimal(arrContext[1]);
                            quote.l = Convert.ToDecimal(arrContext[2]);
                            quote.n = Convert.ToDecimal(arrContext[3]);
                            // Turns "20240102093000" into "2024-01-02 09:30:00", the fixed-width
                            // layout that HisQuoteCompare relies on.
                            quote.qt = DateTime.ParseExact(arrContext[4], "yyyyMMddHHmmss", null).ToString("yyyy-MM-dd HH:mm:ss");
                            // These fields go through double before decimal, so values with more
                            // than about 15 significant digits lose precision.
                            quote.cv = (decimal)Convert.ToDouble(arrContext[5]);
                            quote.tr = (decimal)Convert.ToDouble(arrContext[6]);
                            quote.hv = (decimal)Convert.ToDouble(arrContext[7]);
                            quote.v = (decimal)Convert.ToDouble(arrContext[8]);
                            quote.type = Convert.ToInt32(arrContext[9]);
                            arrayList.Add(quote);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Program.g_HSLog.Write(e);
                // Null here, not an empty list, lets callers tell a parse failure apart from empty
                // content.
                arrayList = null;
            }
            return arrayList;
        }
    }
}
