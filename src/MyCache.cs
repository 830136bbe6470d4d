/*
 * Takes server responses and stores their contents in global state, chosen by the message id:
 * login details, the contract list, last-price quotes with the reference prices they set on
 * contracts, group snapshots and one-minute history per symbol. Message ids not listed are
 * ignored, and any exception during storing is logged and swallowed, so a part-read message may
 * leave part of its fields already written. SaveNoticeMsgToXml adds a notice to a per-day XML file
 * under the user's service and account folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HolyskyComm.library;
using System.Data;
using System.IO;

namespace MemberRiskClient
{
    /// <summary>
    /// 设计为二进制形式保存，查询从内存cache取得
    /// </summary>
    class MyCache
    {
        /// <summary>
        /// Returns a new instance on each call; the class has no fields, so every instance behaves
        /// the same.
        /// </summary>
        public static MyCache Instance()
        {
            return new MyCache();
        }

        public void SaveToCache(HSMessageStruct msg)
        {
            try
            {
                switch (msg.MsgId)
                {
                    case (int)MsgId.MsgId_LoginReq:
                        {
                            // The login time is stamped before the content is checked, so it is
                            // set even when the content is not a dictionary.
                            GlobalInfo.g_oLoginInfo.m_dtLoginTime = DateTime.Now;

                            MyDictionary<string, object> dir_LoginInfo = msg.Content as MyDictionary<string, object>;
                            if (dir_LoginInfo != null)
                            {
                                object obj_sessionid = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_sessionid, out obj_sessionid))
                                {
                                    GlobalInfo.g_oLoginInfo.m_szSession = obj_sessionid.ToString();
                                }

                                object obj_uid = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_uid, out obj_uid))
                                {
                                    // Parsed straight into the global field; a value that does not
                                    // parse sets it to 0, and the same holds for each TryParse
                                    // below.
                                    Int64.TryParse(obj_uid.ToString(), out GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_lUid);
                                }

                                object obj_clientticket = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_clientticket, out obj_clientticket))
                                {
                                    String szHismac = obj_clientticket.ToString();
                                    // The ticket is decrypted with a key built from the client
                                    // password field, and only the text before the first '|' is
                                    // kept as the client ticket.
                                    szHismac = HSAESCrypto.Instance().DecryptAsString(szHismac, HSMD5.Instance().StringToHexbyte(GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szClientPassWord));
                                    String[] szArray = szHismac.Split('|');
                                    if (szArray.Length > 0)
                                    {
                                        GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szClientTicket = szArray[0];
                                    }
                                }

                                object obj_EncryptionType = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_EncryptionType, out obj_EncryptionType))
                                {
                                    int.TryParse(obj_EncryptionType.ToString(), out GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_iEncryptionType);
                                }

                                object obj_serverticket = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_serverticket, out obj_serverticket))
                                {
                                    GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szServerTicket = obj_serverticket.ToString();
                                }

                                object obj_did = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_did, out obj_did))
                                {
                                    Int64.TryParse(obj_did.ToString(), out GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_lDid);
                                }

                                object obj_Name = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_name, out obj_Name))
                                {
                                    GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szName = obj_Name.ToString();
                                }
                                object obj_UpdateFlag = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_UpdateFlag, out obj_UpdateFlag))
                                {
                                    int.TryParse(obj_UpdateFlag.ToString(), out GlobalInfo.g_oLoginInfo.m_iUpdateFlag);
                                }
                                object obj_UpdateUrl = null;
                                if (dir_LoginInfo.TryGetValue(MyKeys.LoginInfo_UpdateUrl, out obj_UpdateUrl))
                                {
                                    GlobalInfo.g_oLoginInfo.m_szUpdateUrl = obj_UpdateUrl.ToString();
                                }
                            }
                        }
                        break;
                    case (int)MsgId.MsgId_BaseTradeInfoReq:
                        {
                            DataTable dt = msg.Content as DataTable;
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // The old list is cleared only when the new table has rows, so an
                                // empty or missing table leaves the current contracts in place.
                                GlobalInfo.g_oContractList.ClearLock();
                                foreach (DataRow dr in dt.Rows)
                                {
                                    ContractInfo oContractInfo = new ContractInfo();
                                    Int64.TryParse(dr[MyKeys.Contract_id].ToString(), out oContractInfo.m_lId);
                                    oContractInfo.m_szSymbol = dr[MyKeys.Contract_symbol].ToString();
                                    oContractInfo.m_szName = dr[MyKeys.Contract_symbolname].ToString();
                                    Int32.TryParse(dr[MyKeys.Contract_scale].ToString(), out oContractInfo.m_iScale);
                                    Int32.TryParse(dr[MyKeys.Contract_agreeunit].ToString(), out oContractInfo.m_iAgreeUnit);
                                    // Like the TryParse lines, an empty or non-numeric step unit
                                    // gives 0, and the contract is still listed.
                                    double dbStepUnit = 0;
                                    Double.TryParse(dr[MyKeys.Contract_stepunit].ToString(), out dbStepUnit);
                                    oContractInfo.m_dbStepUnit = (decimal)dbStepUnit;
                                    Int32.TryParse(dr[MyKeys.Contract_tradestatus].ToString(), out oContractInfo.m_iTradeStatus);
                                    Int32.TryParse(dr[MyKeys.Contract_showorder].ToString(), out oContractInfo.m_iShowOrder);
                                    Int32.TryParse(dr[MyKeys.Contract_filenumber].ToString(), out oContractInfo.m_iPriceFileNumber);
                                    oContractInfo.m_szQTunit = dr[MyKeys.Contract_qtunit].ToString();
                                    GlobalInfo.g_oContractList.AddLock(oContractInfo);
                                }

                            }
                        }
                        break;
                    // Adds each quote only when its id is not already listed, so later quotes for
                    // a known id do not replace the stored one, while the contract's open,
                    // previous close and previous reckon prices are refreshed.
                    case (int)MsgId.Rsp_FrontQryLastPrice:
                        {
                            List<Quote> lstQuote = msg.Content as List<Quote>;
                            if (lstQuote != null)
                            {
                                foreach (Quote q in lstQuote)
                                {
                                    if (!GlobalInfo.g_oQuoteList.ContainLock(q.id))
                                    {
                                        GlobalInfo.g_oQuoteList.AddLock(q);
                                    }
                                    lock (GlobalInfo.g_oContractList)
                                    {
                                        ContractInfo oContractInfo = GlobalInfo.g_oContractList.GetLock(q.id);
                                        if (oContractInfo != null)
                                        {
                                            oContractInfo.m_dbTodayOpenPrice = q.o;
                                            oContractInfo.m_dbYesClosePrice = q.ycp;
                                            oContractInfo.m_dbYesReckonPrice = q.yrp;
                                        }
                                        GlobalInfo.g_oContractList.AddLock(oContractInfo);
                                    }
                                }
                            }
                        }
                        break;
                    case (int)MsgId.MsgId_GroupQuoteSnapshotReq:
                        {
                            List<QuotePV> lstQuotePv = msg.Content as List<QuotePV>;
                            if (lstQuotePv != null)
                            {
                                foreach (QuotePV q in lstQuotePv)
                                {
                                    // Snapshots are keyed by contract id, and only the first one
                                    // seen for an id is stored.
                                    if (!GlobalInfo.g_oQuotePVList.ContainLock(q.ctid))
                                    {
                                        GlobalInfo.g_oQuotePVList.AddLock(q.Copy());
                                    }
                                }
                            }
                        }
                        break;
                    case (int)MsgId.Rsp_FrontQry1MinK:
                        {
                            List<Quote> lstData = msg.Content as List<Quote>;
                            if (lstData != null && lstData.Count > 0)
                            {
                                HisQuoteArrayList oList = new HisQuoteArrayList();
                                // The history is filed under the id of the last non-null quote in
                                // the list; with no non-null quote it stays -1 and nothing is
                                // stored.
                                long lsymbol = -1;
                                foreach (Quote oQuote in lstData)
                                {
                                    if (oQuote != null)
                                    {
                                        oList.AddLock(oQuote);
                                        lsymbol = oQuote.id;
                                    }
                                }
                                if (lsymbol >= 0)
                                {
                                    // Removing before Add replaces any earlier history for the
                                    // symbol whole, instead of merging with it.
                                    if (GlobalInfo.m_dirHisQuote.ContainsKey(lsymbol))
                                    {
                                        GlobalInfo.m_dirHisQuote.Remove(lsymbol);
                                    }
                                    GlobalInfo.m_dirHisQuote.Add(lsymbol, oList);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void SaveNoticeMsgToXml(string title, string descript, string time)
        {
            // One file per service, account and day under the domain path, named by the current
            // date in yyyyMMdd form, so each day's notices are kept in their own file.
            string szFileName = string.Format("{0}\\userconfig\\{1}_{2}\\{3}\\servicemsg\\{4}.xml",
                                                    GlobalInfo.g_szDomainPath,
                                                    GlobalInfo.g_oCurSelService.m_szName,
                                                    GlobalInfo.g_oCurSelService.m_lId,
                                                    GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount,
                                                    DateTime.Now.ToString("yyyyMMdd"));
            string szDir = Path.GetDirectoryName(szFileName);
            if (!Directory.Exists(szDir))
            {
                Directory.CreateDirectory(szDir);
            }
            DataTable dtMsg = new DataTable("noticeinfo");
            dtMsg.Columns.Add(MyKeys.NoticeMsg_title);
            dtMsg.Columns.Add(MyKeys.NoticeMsg_descript);
            dtMsg.Columns.Add(MyKeys.NoticeMsg_time);
            // An existing file is read first so the new row is appended to that day's notices; a
            // read error is logged, and a table left without columns is rebuilt with the three
            // notice columns.
            if (System.IO.File.Exists(szFileName))
            {
                try
                {
                    dtMsg.ReadXml(szFileName);
                }
                catch (Exception ex)
                {
                    Program.g_HSLog.Write(ex);
                }
                if (dtMsg == null || dtMsg.Columns.Count <= 0)
                {
                    dtMsg = new DataTable("noticeinfo");
                    dtMsg.Columns.Add(MyKeys.NoticeMsg_title);
                    dtMsg.Columns.Add(MyKeys.NoticeMsg_descript);
                    dtMsg.Columns.Add(MyKeys.NoticeMsg_time);
                }
            }

            DataRow dr = dtMsg.NewRow();
            dr[MyKeys.NoticeMsg_title] = title;
            dr[MyKeys.NoticeMsg_descript] = descript;
            dr[MyKeys.NoticeMsg_time] = time;
            dtMsg.Rows.Add(dr);
            // Writes the whole table back, so the file ends up holding every earlier row of the
            // day plus the new one.
            dtMsg.WriteXml(szFileName);
        }
    }
}
